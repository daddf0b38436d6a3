using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// Player-driven car. Expects four wheels: indices 0 and 1 are the front (steered) wheels, 2 and 3
/// the rear; Update and FixedUpdate index all four directly.
/// </summary>
public class controla_carro : MonoBehaviour {
	/// <summary>
	/// Escolher a tração do carro
	/// </summary>
	public enum Tracao { afrente, atras };

	public bool lightsOn; //variavel guarda informação se a luz está ligado ou não
	private Light luz;
	
	#region Variaveis públicas
	[Header("Controlo do carro")]
	public bool fazSom = true;
	[Header("Configuração do carro")]
    public Transform[] rodas; //Array com as transform das rodas
	public WheelCollider[] rodasColliders; //Array relativo ao collider da roda

	
	public float potenciaMotor = 150; //potencia do motor do carro
	public float maximoVolante = 25; //Angulo máximo da roda
	public float percentTravoes = 0.2f; //percentagem da força a aplicar na força de travagem

	public float velocidadeMaxima = 100; //Velocidade máxima do carro
	private float abranda = 1;
	private float abrandaForaEstrada = 0.3f;
	public float preco;

	public float rpmMax = 5000; //Rpm máximo que despoleta o som

	public Tracao _tracao = Tracao.atras; //variavel para escolher que as rodas trazeiras recebem a força

	public float capacidadeCargaMaxima = 350; //carga maxima que o carro aguenta
	public AudioClip somBater;
	public Transform centroMassa;
	public GameObject _travoesVisual;
	public AudioSource somTravar;
	public float velocidadeMinimaSomTravar = 1; //velocidade mínima para fazer o som de travar

	[Header("UI")]
	public Text txt_velocidade;
	public Text txt_rpm;
	#endregion

	#region Variaveis privadas
	#region Variaveis para efeitos visuais
    /// <summary>
    /// Sized for four wheels; Start writes one entry per element of rodas, so more than four wheels
    /// would overflow.
    /// </summary>
    private float[] guardaValorGrip = new float[4]; //array para guardar os varoles do grip quando passa o buraco na superficie
    private float[] anguloRodasFrente = new float[2]; //guarda a rotação das rodas da frente no eixo Y local (inicial)
 
    #endregion
    #endregion
    #region Variaveis consultáveis no editor
    [Header("Estado atual do carro")]
    public float potencia; //a potencia que está a ser aplicada
	public float velocidade; //Variavel que guarda a informação sobre a velocidade
	public float rpm; //Variável que guarda a informação sobre o RPM atual
	private float forcaTravoes; //valor a aplicar na travagem
	private float travoes; //guarda a informação se o carro está a travar ou não
	public float volante; //guarda o angulo das rodas da frente (volante)
	#endregion
	
	private float tamanhoRoda; //raio da roda do colisor

	private Rigidbody myRigibody; //Corpo do carro para poder aceder à sua informação
	private AudioSource somMotor;
	WheelHit hit; //variavel para obter a posição de chão das rodas
	private MobileControlRig _controlo;
	private objetoCarregar obj;
	private bool travou;

	/// <summary>
	/// On Android the touch rig drives input; on other platforms any touch rig found is switched
	/// off so keyboard input is used.
	/// </summary>
	private void Awake() {
		if (_controlo == null && Application.platform == RuntimePlatform.Android) {
			_controlo = FindObjectOfType<MobileControlRig>();
			// Releases the brake button so it does not start pressed.
			CrossPlatformInputManager.SetButtonUp("Jump");
		} else if (FindObjectOfType<MobileControlRig>() != null) {
			FindObjectOfType<MobileControlRig>().gameObject.SetActive(false);
		}
		//Caso não exista nenhum componente no array rodasColliders, obtêmos os componentes do prefab
		if (rodasColliders.Length == 0) {
			rodasColliders = new WheelCollider[rodas.Length];

			for (int i = 0; i < rodas.Length; i++) {
				rodasColliders[i] = getCollider(i);
			}
		}

		somMotor = gameObject.GetComponent<AudioSource>();
		if (!fazSom) {
			somMotor.mute = true;
		} else {
			somMotor.mute = false;
			somMotor.Play();
		}

		if (luz == null) {
			// The true argument also finds a light on an inactive child, so the lamp can start
			// switched off.
			luz = gameObject.GetComponentInChildren<Light>(true);
		}
	}

	// Use this for initialization
	void Start() {
		
		myRigibody = gameObject.GetComponent<Rigidbody>(); //Obter o corpo (RigidBody)
		if (centroMassa != null) {
			myRigibody.centerOfMass = centroMassa.transform.localPosition;
		}
		
		for (int i = 0; i < rodas.Length; i++) {
			// Stores the starting sideways grip so repoeGripPneus can restore it after a grip zone
			// changes it.
			guardaValorGrip[i] = rodasColliders[i].sidewaysFriction.extremumSlip;
            if (i < 2) {
				anguloRodasFrente[i] = rodas[i].transform.localEulerAngles.y;
				 
			}
        }
		somMotor = gameObject.GetComponent<AudioSource>();

		tamanhoRoda = rodasColliders[0].radius;
		// Brake torque scales with mass: a 1000 kg body with percentTravoes 0.2 brakes with 200.
		forcaTravoes = myRigibody.mass * percentTravoes;

		if (FindObjectOfType<LevelControl>()) {
			lightsOn = FindObjectOfType<LevelControl>().LigarLuzCarro;
			ligaDesligaLuz(lightsOn);
		}

		// With several carriable objects, the first one without a Rigidbody is chosen; return
		// leaves Start, so nothing may be added after this loop.
		objetoCarregar [] o = FindObjectsOfType<objetoCarregar>();
		if (o.Length == 1) {
			obj = o[0];
		} else {
			for (int i = 0; i < o.Length; i++) {
				if (o[i].GetComponent<Rigidbody>() == null) {
					obj = o[i];
					return;
				}
			}
		}
	}

	public void ligaDesligaLuz(bool estado) {
		lightsOn = estado;
		if (luz == null) { return; }
		luz.enabled = estado;
	}

	// Update is called once per frame
	public void Update() {
		//rotação das rodas
		rodas[0].Rotate(0, 0, -rodasColliders[0].rpm / 60 * 360 * Time.deltaTime);
		rodas[1].Rotate(0, 0, rodasColliders[1].rpm / 60 * 360 * Time.deltaTime);
		rodas[2].Rotate(0, 0, -rodasColliders[2].rpm / 60 * 360 * Time.deltaTime);
		rodas[3].Rotate(0, 0, rodasColliders[3].rpm / 60 * 360 * Time.deltaTime);

		if (_controlo == null) {
			potencia = Input.GetAxis("Vertical") * potenciaMotor;
			volante = Input.GetAxis("Horizontal") * maximoVolante;
			travoes = Input.GetKey("space") ? forcaTravoes : 0;

		} else {
			potencia = CrossPlatformInputManager.GetAxis("Vertical") * potenciaMotor;
			volante = CrossPlatformInputManager.GetAxis("Horizontal") * maximoVolante;
			travoes = CrossPlatformInputManager.GetButton("Jump") ? forcaTravoes : 0;
		}
		

		//trava
		if (_travoesVisual != null) {
			if (somTravar != null) {
				// travou still holds the previous frame's brake state, so the sound starts only on
				// the frame braking begins.
				if (somTravar != null && travoes > 0 && velocidade > velocidadeMinimaSomTravar && !somTravar.isPlaying && !travou) {
					somTravar.loop = false;
					somTravar.Play();

				} else {
					somTravar.loop = false;
				}
			}
			// Reverse power (negative) lights the brake lamps too.
			if (travoes > 0 || potencia < 0) {
				_travoesVisual.SetActive(true);
				travou = true;
			} else {
				_travoesVisual.SetActive(false);
				travou = false;
			}

		}

		//rpm dependendo da tração
		if (_tracao == Tracao.afrente) {
			rpm = rodasColliders[0].rpm;
		} else {
			rpm = rodasColliders[2].rpm;
		}
		// Scaled by ten for display only; the stored rpm stays raw.
		if (txt_rpm != null) { txt_rpm.text = (Mathf.Abs(rpm) * 10).ToString("0 rpm"); }

		// Rigidbody speed in m/s times 4 is shown as km/h, so 25 m/s reads 100 km/h.
		velocidade = myRigibody.velocity.magnitude * 4;
		if (txt_velocidade != null) { txt_velocidade.text = (velocidade).ToString("0 Km/h"); }

		//aplicar som ao motor
		atualizaSomMotor();
	}



	/// <summary>
	/// Steering and torque go to the wheel colliders here so they follow the physics step.
	/// </summary>
	private void FixedUpdate() {
		rodasColliders[0].steerAngle = volante;
		rodasColliders[1].steerAngle = volante;
		// Adds the steering angle to the starting local Y angle so wheel models that were placed
		// rotated keep their offset.
		rodas[0].localEulerAngles = new Vector3(rodas[0].localEulerAngles.x, rodasColliders[0].steerAngle + anguloRodasFrente[0], rodas[0].localEulerAngles.z);
		rodas[1].localEulerAngles = new Vector3(rodas[1].localEulerAngles.x, rodasColliders[1].steerAngle + anguloRodasFrente[1], rodas[1].localEulerAngles.z);

		aplicaPosicao(0);
		aplicaPosicao(1);
		aplicaPosicao(2);
		aplicaPosicao(3);

		// Above top speed only forward drive is cut; braking and reverse still apply.
		if (velocidade > velocidadeMaxima) {
			if (potencia > 0) { potencia = 0; }
		}

		// añlicar efeito mata/abranda
		abranda = 1;
		rodasColliders[0].GetGroundHit(out hit);
		if (hit.collider != null) {

			string tag = hit.collider.tag;
			if (tag.Equals("Barco")) {
				//barco
				transform.parent = hit.collider.transform.parent;
				if (obj != null) {
					obj.transform.parent = hit.collider.transform.parent;
				}
			} else {
				if (transform.parent != null) {
					transform.parent = null;
					if (obj != null) {
						obj.transform.parent = null;
					}
				}
				// Deadly ground: ends the mission, restores normal time in case the game was
				// paused, and returns to the menu after two seconds.
				if (tag.Equals("Mata")) {
					LevelControl.instance.missionTerminated = true;
					Time.timeScale = 1.0f;
					LevelControl.instance.missionFail.SetActive(true);
					LevelControl.instance.Invoke("voltarMenu",2.0f);
					
				} else if (tag.Equals("Abranda")) {
					// Off-road surface cuts power to 30 percent.
					abranda = abrandaForaEstrada;
				}
			}
		}

		//aplicar o motor e travoes
		if (travoes > 0) //travoes diferente de 0 trava as 4 rodas
        {
			rodasColliders[0].brakeTorque = travoes;
			rodasColliders[1].brakeTorque = travoes;
			rodasColliders[2].brakeTorque = travoes;
			rodasColliders[3].brakeTorque = travoes;

			rodasColliders[0].motorTorque = 0;
			rodasColliders[1].motorTorque = 0;
			rodasColliders[2].motorTorque = 0;
			rodasColliders[3].motorTorque = 0;
		} else if (_tracao == Tracao.atras) {
			rodasColliders[0].brakeTorque = travoes;
			rodasColliders[1].brakeTorque = travoes;
			rodasColliders[2].brakeTorque = travoes;
			rodasColliders[3].brakeTorque = travoes;

			rodasColliders[2].motorTorque = potencia * abranda;
			rodasColliders[3].motorTorque = potencia * abranda;
		} else { //tração à frente

			rodasColliders[0].brakeTorque = travoes;
			rodasColliders[1].brakeTorque = travoes;
			rodasColliders[2].brakeTorque = travoes;
			rodasColliders[3].brakeTorque = travoes;

			rodasColliders[0].motorTorque = potencia * abranda;
			rodasColliders[1].motorTorque = potencia * abranda;
		}
	}

	//obter o componente roda
	WheelCollider getCollider(int n) {
		return rodas[n].gameObject.GetComponent<WheelCollider>();
	}

	//aplica posição aos colliers (efeito da suspenção)
	void aplicaPosicao(int n) {
		Transform rodaT = rodas[n].transform;
		Vector3 posicao;
		Quaternion rotacao;
		rodasColliders[n].GetWorldPose(out posicao, out rotacao);
		// Only the position is copied; the wheel model's rotation is set by Update and
		// FixedUpdate.
		rodaT.transform.position = posicao;
	}

	//naoo utilisada
	float ClampAngle(float angulo, float min, float max) {
		// Near 0/360 the angles are moved into -180..180 so the clamp works across the wrap;
		// results below zero go back to 0..360.
		if (angulo < 90 || angulo > 270) {

			if (angulo > 180) {
				angulo -= 360;
			}
			if (max > 180) {
				max -= 360;
			}

			if (min > 180) {
				min -= 360;
			}
		}

		angulo = Mathf.Clamp(angulo, min, max);

		if (angulo < 0) {
			angulo += 360;
		}
		return angulo;
	}

	/// <summary>
	/// Changes sideways slip on every wheel, for example while the car is inside a grip zone.
	/// </summary>
	public void alteraGripPneus(float valor) {
		for (int i = 0; i < rodas.Length; i++) {
			WheelFrictionCurve sf = rodasColliders[i].sidewaysFriction;
			sf.extremumSlip = valor;
			rodasColliders[i].sidewaysFriction = sf;
		}
	}

	public void repoeGripPneus() {
		for (int i = 0; i < rodas.Length; i++) {
			WheelFrictionCurve sf = rodasColliders[i].sidewaysFriction;
			sf.extremumSlip = guardaValorGrip[i];
			rodasColliders[i].sidewaysFriction = sf;
		}

	}

	public float getVelocidade() {
		// Wheel circumference (2 pi r) per minute converted to km/h.
		float vel = tamanhoRoda * 2 * Mathf.PI * rpm * 60 / 1000;
		return vel >= 0 ? vel : -vel;
	}


	//alterar velocidade do som consoante velocidade carro
	public void atualizaSomMotor() {
		// Engine pitch rises from 0.6 at rest to 2.1 at top speed; at 50 of 100 it is 1.35.
		somMotor.pitch = 1.5f * (velocidade / velocidadeMaxima) + 0.6f;
	}

	//som da bateria do coliider
	 public void OnCollisionEnter(Collision collision) {
		if(somBater != null) {
			somMotor.PlayOneShot(somBater);
		}
	}
}
