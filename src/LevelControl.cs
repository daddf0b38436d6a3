/*
 * Runs one delivery mission. On Start it keeps a single active instance, then setupLevel picks
 * random start and end points, spawns the player's chosen car with optional cargo, weather and a
 * direction arrow, and starts a countdown for timed missions. Update steers the arrow, hides the
 * opening message when its time runs out and shrinks the time bar. Every tempoEntreVerificaCarga
 * seconds it also checks the car's distance to the end point and how much cargo is left. The win,
 * timeout and lost-cargo paths all set missionTerminated, show a result panel and schedule
 * voltarMenu, but only the win path writes money, score and mission progress through
 * controlaDadosJogador. OnGUI shows a smoothed frame time in Debug mode and a low-FPS warning
 * otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Utility;

public class LevelControl : MonoBehaviour {

	public enum GameMode{
		Debug,
		Final
	}

	public enum MissionType{
		NoTimer,
		TimeLimit
	}
	/// <summary>
	/// Static handle to the running level; a second LevelControl destroys its own object in Start.
	/// </summary>
	[HideInInspector]
	public static LevelControl instance = null;

	public float tempoMensagem;
	public int numeroMissao;
    public bool LigarLuzCarro;

    public bool chove;
    public bool neva;
    public Material _skybox;

    [HideInInspector]
	public int carroAtual;

	public GameMode _gameMode;
	public MissionType _missionType;
	public float tempoMissao;
	public float tempoTotalMissao;
	/// <summary>
	/// Money added to the stored total when the car reaches the end point.
	/// </summary>
	public float missionEarnings;
	/// <summary>
	/// Time.time of the last distance and cargo check; the next check runs only after
	/// tempoEntreVerificaCarga more seconds.
	/// </summary>
	public float tempoUltimaVerificacao;
	/// <summary>
	/// Weight the spawned car must be able to carry; a car whose capacidadeCargaMaxima is below it
	/// fails the mission at once.
	/// </summary>
	public float pesoCarga;
	/// <summary>
	/// Set by every win or fail path, so Update stops running the checks and a result panel is
	/// raised only once.
	/// </summary>
	[HideInInspector]
	public bool missionTerminated;

	[Header("Configuração do nível")]
	public string mensagemInicial = string.Empty;
	/// <summary>
	/// Distance in world units under which the car counts as arrived.
	/// </summary>
	public float distanciaMinima = 10.0f;
	public bool showSeta = true;
	public float altura_seta = 4.0f;
	public float distancia_seta = 5.0f;
	public float fpsMinimo = 15.0f;
	
	public float tempoEntreVerificaCarga = 2.0f;

	[HideInInspector]
	public controla_carro _carro;

	[Header("Referências")]
	public SmoothFollow _camera;
	public Text txtDistancia;
	public Text txtVelocidade;
	public Text txtTempo;
	public Image imgTempo;
	public Text txtMensagem;
	public GameObject missionFail;
	public GameObject missionDone;
	public string[] mensagensSucesso;

	public controla_carro[] carros;
	private GameObject goSetaDirecao;
	private Transform pivot;

	[Header("Prefabs a utilizar")]
	public GameObject setaDirecao;
	public objetoCarregar objetoCarregar;
	public GameObject marcadorEntrega;

	public Transform[] pontosComecar;
	public Transform[] pontosTerminar;
    public GameObject chuvaPrefab;
    public GameObject nevePrefab;


    private tempo _tempo;
	/// <summary>
	/// Smoothed frame time used by OnGUI; each frame moves it 10% of the way toward Time.deltaTime.
	/// </summary>
	private float deltaTime = 0.0f;
	/// <summary>
	/// Full width and height of imgTempo, taken at setup so the bar can be scaled as a fraction of
	/// its original size; both stay -1 if the image is missing or disabled.
	/// </summary>
	private float larguraImagem = -1;
	private float alturaImagem = -1;

	private Transform startPosition;
	private Transform endPosition;
	private int ipontoComecar;
	private int ipontoTerminar;

	private GameObject _marcadorEntrega;

    private GameObject _chuva;
    private GameObject _neve;

    void Start () {
		if (instance == null) {
			instance = this;
		} else if (instance != this) {
			Destroy (gameObject);
			return;
		}

		// The opening message shows only when there is text, a label to show it in and a positive
		// display time; Update counts the same time down and then hides it.
		if (mensagemInicial != string.Empty && txtMensagem != null && tempoMensagem > 0) {
			txtMensagem.enabled = true;
			txtMensagem.text = mensagemInicial;
		}

		setupLevel ();

	}


	void setupLevel(){
		// Sound is a stored player setting, so the global audio listener is paused when sound is
		// off.
		AudioListener.pause = !controlaDadosJogador.instance.getSom ();

        if(_skybox!= null)
        {
            RenderSettings.skybox = _skybox;
            // Lighting is refreshed after the skybox is swapped so ambient light matches the new
            // sky.
            DynamicGI.UpdateEnvironment();
        }

		if (pontosComecar.Length == 0) {
			Debug.Log ("Tens de indicar pelo menos um ponto para comecar!");
		} else {
			// Random.Range with int bounds excludes the upper bound, so with 3 points it returns
			// 0, 1 or 2.
			ipontoComecar = Random.Range (0, pontosComecar.Length);
			startPosition = pontosComecar [ipontoComecar];
		}

		if (pontosTerminar.Length == 0) {
			Debug.Log ("Tens de indicar pelo menos um ponto para terminar!");
		} else {
			ipontoTerminar = Random.Range (0, pontosTerminar.Length);
			endPosition = pontosTerminar [ipontoTerminar];
		}

		if (marcadorEntrega != null && endPosition != null) {
			_marcadorEntrega = Instantiate (marcadorEntrega);
			_marcadorEntrega.transform.position = endPosition.position;
		}

		// Must run before the light, camera, arrow and weather steps below, because they all use
		// _carro.
		selecionaCarroAtual ();

        if (LigarLuzCarro) {
			_carro.ligaDesligaLuz (true);
		}

		configuraCamera ();

		if (_missionType == MissionType.TimeLimit) {
			_tempo = new tempo (tempoMissao, txtTempo);
			_tempo.Iniciar ();
		} else {
			if (imgTempo != null) {
				imgTempo.gameObject.SetActive (false);
			}
		}

		if (showSeta && setaDirecao != null) {
			// An empty pivot at the car's origin carries the arrow; Update rotates only the pivot,
			// so the arrow swings around the car, altura_seta above it and distancia_seta out from
			// it.
			pivot = new GameObject ().transform;
			pivot.name = "pivot_da_seta";
			pivot.parent = _carro.transform;
			pivot.localPosition = Vector3.zero;

			Vector3 posicao = new Vector3 (0, altura_seta, distancia_seta);
			goSetaDirecao = Instantiate (setaDirecao, posicao, Quaternion.identity);
			goSetaDirecao.transform.parent = pivot.transform;
			goSetaDirecao.transform.localPosition = posicao;
		}

		if (numeroMissao == 0) {
			// A zero mission number is taken from the scene's build index minus 2, so build index
			// 5 becomes mission 3.
			numeroMissao = SceneManager.GetActiveScene().buildIndex-2;
		}

        if (chove && chuvaPrefab)
        {
            // Weather effects are parented to the car so they follow it.
            _chuva = Instantiate(chuvaPrefab, _carro.transform.position, Quaternion.identity);
            _chuva.transform.parent = _carro.transform;
        }

        if (neva && nevePrefab)
        {
            _neve = Instantiate(nevePrefab, _carro.transform.position, Quaternion.identity);
            _neve.transform.parent = _carro.transform;
        }

        if (imgTempo!=null && imgTempo.enabled) {
			larguraImagem= imgTempo.rectTransform.rect.width;
			alturaImagem = imgTempo.rectTransform.rect.height;
		}
	}

	void selecionaCarroAtual(){
		carroAtual = controlaDadosJogador.instance.getCarroAtual ();

		// The car prefab is chosen by the stored car index, so that index must lie within carros.
		_carro = Instantiate (carros [carroAtual], startPosition.transform.position, startPosition.transform.rotation);
		_carro.txt_velocidade = txtVelocidade;

		// Checked right after spawning: an undersized car shows a red message, opens the fail
		// panel and returns to the menu after 4 seconds.
		if(_carro.capacidadeCargaMaxima < pesoCarga){
			txtMensagem.text = "Your car is too small";
			txtMensagem.enabled = true;
			txtMensagem.color = Color.red;
			missionTerminated = true;
			// Every end path sets the time scale back to 1; Invoke runs on scaled time, so the
			// scheduled return to the menu could not fire while time is stopped.
			Time.timeScale = 1;
			missionFail.SetActive (true);
			Invoke ("voltarMenu", 4);
		}

		if (_carro != null) {
			// Cargo is placed at the car's espacoCarga child, if it has one, facing the car's
			// direction.
			Transform espacoDeCarga = _carro.transform.FindChild ("espacoCarga");
			if (espacoDeCarga != null && this.objetoCarregar != null) {
				Instantiate (this.objetoCarregar, espacoDeCarga.position, _carro.transform.rotation);
			}
		}
	}

	void configuraCamera(){
		_camera.target = _carro.transform;
	}
	void Update () {
		if (showSeta && goSetaDirecao != null && endPosition != null) {
			// The target is flattened to the pivot's height so the arrow turns only around the
			// vertical axis.
			Vector3 lookTarget = new Vector3 (endPosition.transform.position.x, pivot.transform.position.y, endPosition.transform.position.z);
			pivot.transform.LookAt (lookTarget);
		}

		if (mensagemInicial != string.Empty && txtMensagem != null && tempoMensagem>0) {
			tempoMensagem -= Time.deltaTime;
			if (tempoMensagem < 0) {
				mensagemInicial = string.Empty;
				txtMensagem.enabled = false;
			}
		}

		// With the 10% weight, a jump from 16 ms to 33 ms frames moves the average to about 17.7
		// ms on the first frame.
		deltaTime += (Time.deltaTime - deltaTime) * 0.1f;

		if (_tempo != null) {
			_tempo.Update ();
			if (imgTempo != null) {
				// Width follows the fraction of time left: 30 s left of 60 with a 200-wide image
				// gives a width of 100.
				imgTempo.rectTransform.sizeDelta = new Vector2 (larguraImagem * (_tempo.tempoAtual / _tempo.tempoTotalNivel), alturaImagem);
			}
		}

		if (_missionType == MissionType.TimeLimit && !missionTerminated && _tempo != null && !_tempo.temTempo ()) {
			missionTerminated = true;
			Time.timeScale = 1;
			missionFail.SetActive (true);
			Invoke ("voltarMenu", 2);
		} 

		// Distance and cargo checks are throttled; with the default 2 s they run at most once
		// every 2 seconds.
		if (Time.time > tempoUltimaVerificacao + tempoEntreVerificaCarga && !missionTerminated) {
			tempoUltimaVerificacao = Time.time;
			if (endPosition != null) {
				float distancia = Vector3.Distance (_carro.transform.position, endPosition.transform.position);

				if (txtDistancia != null) {
					// The format rounds to two decimals and appends the unit, so 12.3456 shows as
					// "12.35 m".
					txtDistancia.text = distancia.ToString ("0.00 m");
				}

				//condicao de vitoria
				if (distancia < distanciaMinima) {
					missionTerminated = true;
					Time.timeScale = 1;
					// A random success line replaces the panel's text, searching inactive children
					// too, but only when success messages are set.
					if (mensagensSucesso.Length > 0) {
						Text txtMessage = missionDone.GetComponentInChildren<Text> (true);
						txtMessage.text = mensagensSucesso [Random.Range (0, mensagensSucesso.Length)];
					}
					missionDone.SetActive (true);
					
					// The reward is added to the stored money before the upload, so the uploaded
					// score includes this mission's earnings.
					controlaDadosJogador.instance.setDinheiro (controlaDadosJogador.instance.getDinheiro()+missionEarnings);
					controlaDadosJogador.instance.uploadScore ();
					controlaDadosJogador.instance.setUltimaMissao (numeroMissao);
					
					Invoke ("voltarMenu", 2);
					// Returning here skips the cargo check, so a win cannot also count as a loss
					// in the same check.
					return;
				}
			}

			//condicao derrota
			if (devolveNrObjectos () == 0 && this.objetoCarregar != null) {
				missionTerminated = true;
				Time.timeScale = 1;
				missionFail.SetActive (true);
				Invoke ("voltarMenu", 2);
			}
		}
	}

	void voltarMenu(){
		SceneManager.LoadScene("menu");
	}


	public int devolveNrObjectos(){
		// FindGameObjectsWithTag returns only active objects, so cargo that has been deactivated
		// no longer counts.
		return GameObject.FindGameObjectsWithTag ("Objeto").Length;
	}

	void OnGUI()
	{ 
		// The debug readout is skipped while time is stopped; in that case, and in Final mode, the
		// low-FPS branch runs instead.
		if (_gameMode == GameMode.Debug && Time.timeScale != 0) {
			int w = Screen.width, h = Screen.height;
			GUIStyle style = new GUIStyle ();

			// The label band is 2% of the screen height; on a 1080-pixel screen, integer maths
			// gives 21 pixels.
			Rect rect = new Rect (0, 0, w, h * 2 / 100);
			style.alignment = TextAnchor.UpperLeft;
			style.fontSize = h * 2 / 100;
			style.normal.textColor = new Color (0.0f, 0.0f, 0.5f, 1.0f);
			
			float msec = deltaTime * 1000.0f;
			// A smoothed frame time of 0.02 s shows as 20.0 ms (50 fps).
			float fps = 1.0f / deltaTime;
			string text = string.Format ("{0:0.0} ms ({1:0.} fps)", msec, fps);
			GUI.Label (rect, text, style);
		} else {
			// Before the first Update the smoothed time is 0, so fps is infinite and no warning
			// shows.
			float fps = 1.0f / deltaTime;
			if (fps < fpsMinimo) {
				int w = Screen.width, h = Screen.height;
				GUIStyle style = new GUIStyle ();

				Rect rect = new Rect (0, 0, w, h * 2 / 100);
				style.alignment = TextAnchor.UpperLeft;
				style.fontSize = h * 2 / 100;
				style.normal.textColor = Color.red;
				string text = "You should consider changing the video settings";
				GUI.Label (rect, text, style);
			}
		}
	}
	

}
