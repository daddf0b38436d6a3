using UnityEngine;

/// <summary>
/// Computer-driven car, steered from outside through setAnguloVolante; it has the same four-wheel
/// layout as controla_carro.
/// </summary>
public class controla_carro_autonomo : MonoBehaviour {
	public enum Tracao { afrente, atras };

	#region Variaveis públicas
	[Header("Controlo do carro")]
	public bool lightsOn; //variavel guarda informação se a luz está ligado ou não
	private Light luz;

	[Header("Configuração do carro")]
	public Transform[] rodas; //Array com as transform das rodas

	public float potenciaMotor = 150; //potencia do motor do carro
	public float maximoVolante = 25; //Angulo máximo da roda
	public float percentTravoes = 0.2f; //percentagem da força a aplicar na força de travagem

	public float velocidadeMaxima = 100; //Velocidade máxima do carro

	public float rpmMax = 5000; //Rpm máximo que despoleta o som

	public Tracao _tracao = Tracao.atras; //variavel para escolher que as rodas trazeiras recebem a força

	public float capacidadeCargaMaxima = 350; //carga maxima que o carro aguenta

	public WheelCollider[] rodasColliders;
	public Transform centroMassa;
	public GameObject _travoesVisual;
	#endregion
	#region Variaveis privadas
	#region Variaveis para efeitos visuais
	private float[] guardaValorGrip = new float[4]; //array para guardar os varoles do grip quando passa o buraco na superficie

	private float[] anguloRodasFrente = new float[2]; //guarda a rotação das rodas da frente no eixo Y local (inicial)
	#endregion
	#endregion
	#region Variaveis consultáveis no editor
	[Header("Estado atual do carro")]
	public float potencia; //a potencia que está a ser aplicada
	public float velocidade; //Variavel que guarda a informação sobre a velocidade
	public float rpm; //Variável que guarda a informação sobre o RPM atual
	private float travoes; //guarda a informação se o carro está a travar ou não
	public float volante; //guarda o angulo das rodas da frente (volante)
	#endregion

	private float tamanhoRoda; //raio da roda do colisor

	private Rigidbody myRigibody; //Corpo do carro para poder aceder à sua informação
	WheelHit hit; //variavel para obter a posição de chão das rodas

	/// <summary>
	/// Sets only the stored value; FixedUpdate turns the wheel models by it.
	/// </summary>
	public void setAnguloVolante(float angulo) {
		volante = angulo;
	}

	private void Awake() {
		//Caso não exista nenhum componente no array rodasColliders, obtêmos os componentes do prefab
		if (rodasColliders.Length == 0) {
			rodasColliders = new WheelCollider[rodas.Length];

			for (int i = 0; i < rodas.Length; i++) {
				rodasColliders[i] = getCollider(i);
			}
		}
		if (luz == null) {
			// Without the true argument a light on an inactive child is not found.
			luz = gameObject.GetComponentInChildren<Light>();
		}
	}

	// Use this for initialization
	void Start() {
		myRigibody = gameObject.GetComponent<Rigidbody>(); //Obter o corpo (RigidBody)
		if (centroMassa != null) {
			myRigibody.centerOfMass = centroMassa.transform.localPosition;
		}

		// A car without wheels skips setup, and Update and FixedUpdate return early for it.
		if (rodas.Length == 0) { return; }
		for (int i = 0; i < rodas.Length; i++) {
			// Keeps the starting sideways grip for repoeGripPneus.
			guardaValorGrip[i] = rodasColliders[i].sidewaysFriction.extremumSlip;
			if (i < 2) {
				anguloRodasFrente[i] = rodas[i].transform.localEulerAngles.y;
			}
		}

		tamanhoRoda = rodasColliders[0].radius;

		if (FindObjectOfType<LevelControl>()) {
			lightsOn = FindObjectOfType<LevelControl>().LigarLuzCarro;
			ligaDesligaLuz(lightsOn);
		}
	}

	public void ligaDesligaLuz(bool estado) {
		lightsOn = estado;
		if (luz == null) { return; }
		luz.enabled = estado;
	}

	// Update is called once per frame
	public void Update() {
		if (rodas.Length == 0) { return; }
		//rotação das rodas
		rodas[0].Rotate(0, 0, -rodasColliders[0].rpm / 60 * 360 * Time.deltaTime);
		rodas[1].Rotate(0, 0, rodasColliders[1].rpm / 60 * 360 * Time.deltaTime);
		rodas[2].Rotate(0, 0, -rodasColliders[2].rpm / 60 * 360 * Time.deltaTime);
		rodas[3].Rotate(0, 0, rodasColliders[3].rpm / 60 * 360 * Time.deltaTime);


		//trava
		if (_travoesVisual != null) {
			if (travoes > 0 || potencia < 0) {
				_travoesVisual.SetActive(true);
			} else {
				_travoesVisual.SetActive(false);
			}
		}

		//rpm dependendo da tração
		if (_tracao == Tracao.afrente) {
			rpm = rodasColliders[0].rpm;
		} else {
			rpm = rodasColliders[2].rpm;
		}

		// Same factor of 4 as the player car: 25 m/s gives 100.
		velocidade = myRigibody.velocity.magnitude * 4; //velocidade em km/h
	}

	//Atualizamos as posições das rodas num FixedUpdate para diminuir a frequencia de chamadas do método do physix
	private void FixedUpdate() {
		if (rodas.Length == 0) { return; }
		// Only the wheel models are turned here; steerAngle on the colliders is not set in this
		// step.
		AtualizaRotacaoRodas();

		aplicaPosicao(0);
		aplicaPosicao(1);
		aplicaPosicao(2);
		aplicaPosicao(3);

		if (velocidade > velocidadeMaxima) {
			if (potencia > 0) { potencia = 0; }
		}

		rodasColliders[0].GetGroundHit(out hit);
		// A computer car on deadly ground is removed instead of failing the mission.
		if (hit.collider != null && hit.collider.tag.Equals("Mata")) {
			Destroy(gameObject);
		} else {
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

				rodasColliders[2].motorTorque = potencia;
				rodasColliders[3].motorTorque = potencia;
			} else { //tração à frente

				rodasColliders[0].brakeTorque = travoes;
				rodasColliders[1].brakeTorque = travoes;
				rodasColliders[2].brakeTorque = travoes;
				rodasColliders[3].brakeTorque = travoes;

				rodasColliders[0].motorTorque = potencia;
				rodasColliders[1].motorTorque = potencia;
			}
		}
	}

	private void AtualizaRotacaoRodasColliders() {
		rodasColliders[0].steerAngle = volante;
		rodasColliders[1].steerAngle = volante;
		rodas[0].localEulerAngles = new Vector3(rodas[0].localEulerAngles.x, rodasColliders[0].steerAngle + anguloRodasFrente[0], rodas[0].localEulerAngles.z);
		rodas[1].localEulerAngles = new Vector3(rodas[1].localEulerAngles.x, rodasColliders[1].steerAngle + anguloRodasFrente[1], rodas[1].localEulerAngles.z);
	}

	private void AtualizaRotacaoRodas() {
		// Starting Y angle plus steering, so wheels placed rotated keep their offset.
		rodas[0].localEulerAngles = new Vector3(rodas[0].localEulerAngles.x, volante + anguloRodasFrente[0], rodas[0].localEulerAngles.z);
		rodas[1].localEulerAngles = new Vector3(rodas[1].localEulerAngles.x, volante + anguloRodasFrente[1], rodas[1].localEulerAngles.z);
	}

	private void AtualizaRotacaoColliders() {
		rodasColliders[0].steerAngle = volante;
		rodasColliders[1].steerAngle = volante;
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
		rodaT.transform.position = posicao;
	}

	float ClampAngle(float angulo, float min, float max) {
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
		// Radius times 2 times pi times rpm times 60 divided by 1000, always returned as a
		// positive number.
		float vel = tamanhoRoda * 2 * Mathf.PI * rpm * 60 / 1000;
		return vel >= 0 ? vel : -vel;
	}

	public void OnCollisionEnter(Collision collision) {
	}
}
