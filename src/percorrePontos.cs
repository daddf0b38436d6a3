using UnityEngine;
using System.Collections.Generic;

public enum PlayMode
{
	Linear,
	Catmull
}

/// <summary>
/// Computer-driven car that follows waypoints in a loop, slowing near each one and stopping after a
/// collision.
/// </summary>
public class percorrePontos : MonoBehaviour {
	
	public Transform parentPatrolPoints;

	public Transform[] patrolPoints;
	private int currentPoint;
	public float moveSpeed;
	public Rigidbody rb;

	public float turnSpeed = 5f;
	public float minDistance = 2f;

	public bool colide;
	public bool colidiu;
	public float tempoColide;
	public float contaTempoParado;
	public float segundosParadosColide = 2f;

	public float percentagemPotenciaMinima = 0.1f;
	public float percentagemPotenciaMaxima = 0.8f;
	public float percentagemPotenciaAtual = 0.8f;
	public float tempoAtualizaDirecao = 0.5f;

	public float startDelay;
	private bool start;

	public float distanciaMinimaParaAndar = 100f;
	public float distanciaMinimaParaDesaparecer = 100f;

	controla_carro_autonomo _controla_carro;
	public float folgaVolante = 5f;
	private float tempoUltimaAtualizacao;

	public bool andaLongePlayer;
	public bool desapareceLongePlayer;

	public bool jaAndou;


	public float velocidadeCarro;
	public float distanciaProximoPonto;
	public float tempDistancia;
	public float percenteFaltaPercorrer;
	// Use this for initialization
	void Start () {
		if (parentPatrolPoints != null) {		//IR BUSCAR TRANSFORMS A PAI
			// Components are taken from every child of the root, so the parent's own transform and
			// any siblings are included too.
			patrolPoints = GetComponentsInChildWithoutRoot<Transform>(parentPatrolPoints.gameObject);	
		}

		escolhePrimeiroPonto(); //DECIDIR POR QUE PONTO COMEÇAR
		escolhePrimeiraRotacao();
		distanciaProximoPonto = calculaDistanciaPonto();



		//RIGIDBODY
		if (rb == null) {
			rb = gameObject.GetComponent<Rigidbody>();
		}

		//VEICULO
		_controla_carro = transform.GetComponent<controla_carro_autonomo>();
	}

	void escolhePrimeiroPonto () {
		if (patrolPoints == null) {
			return;
		}
		// The int Range excludes the max, so the last point is never the start; an empty list
		// gives index 0.
		currentPoint = Random.Range(0, patrolPoints.Length-1);
		if (patrolPoints.Length > 0) {
			//VERIFICAR SE DESAPARECEU O PONTO
			if (patrolPoints[currentPoint] == null) {
				return;
			}
			transform.position = patrolPoints[currentPoint].position;
			// The car is placed on the chosen point and heads for the following one.
			proximoPonto();
		}
	}

	public void proximoPonto () {
		currentPoint++;
		if (currentPoint > patrolPoints.Length-1) {
			currentPoint = 0;
		}
		distanciaProximoPonto = calculaDistanciaPonto();
	}

	void escolhePrimeiraRotacao () {
		if (patrolPoints.Length > 0) {
			Vector3 localTarget = new Vector3(patrolPoints[currentPoint].position.x, transform.position.y, patrolPoints[currentPoint].position.z);
			Vector3 relativeVector = localTarget - transform.position;
			relativeVector.y = 0;
			Quaternion newRot = Quaternion.LookRotation(relativeVector);
			transform.rotation = newRot;
		}
	}

	public float calculaDistanciaPonto ( ) {
		if (patrolPoints.Length == 0) {
			return 0f;
		}
		if (patrolPoints[currentPoint] == null) {
			return 0f;
		}
		return Vector3.Distance(transform.position, patrolPoints[currentPoint].position);
	}

	void FixedUpdate () {

		//VERIFICAR SE FORAM ADICIONADOS OS COMPONENTES CORRETAMENTE
		if (_controla_carro == null || _controla_carro.rodasColliders.Length == 0) {
			return;
		}

		// Far from the player the car stays still unless andaLongePlayer is set.
		if(!andaLongePlayer && Vector3.Distance(transform.position, LevelControl.instance._carro.transform.position) > distanciaMinimaParaAndar) {
			rb.velocity = Vector3.zero;
			moveSpeed = 0f;
			return;
		}
		if(startDelay > 0f) {
			startDelay -= Time.deltaTime;
			return;
		}
		if (colide){
			return;
		}
		if (colidiu && !colide) {
			// After a hit the car waits segundosParadosColide seconds from the moment of impact
			// before releasing the brakes.
			contaTempoParado = Time.time - tempoColide;
			if (contaTempoParado > segundosParadosColide) {
				colidiu = false;
				_controla_carro.percentTravoes = 0;
			}
		}
		if (colidiu) {
			return;
		}
		if (patrolPoints.Length == 0) {
			return;
		}
		// The start point is chosen again on the first moving step, which repositions the car a
		// second time and turns it to its new target.
		if (!start) {	//VER POR QUE PONTO COMEÇAR
			start = true;
			escolhePrimeiroPonto();
			escolhePrimeiraRotacao();

		}
		//IR PARA PONTO SEGUINTE
		if(Vector3.Distance(transform.position,patrolPoints[currentPoint].position) < minDistance){
			proximoPonto();
		}


		tempDistancia = calculaDistanciaPonto();
		// 1 just after leaving a point and close to 0 on arrival, so the car slows as it nears it;
		// e.g. 0.5 gives 0.45 of power with the default limits.
		percenteFaltaPercorrer = tempDistancia / distanciaProximoPonto;
		//DECIDIR VELOCIDADE
		percentagemPotenciaAtual = Mathf.Lerp(percentagemPotenciaMinima, percentagemPotenciaMaxima, percenteFaltaPercorrer) ;
		_controla_carro.potencia = _controla_carro.potenciaMotor*percentagemPotenciaAtual;
		//MOSTRA TRAVÕES DEPENDENDO DA PERCENTAGEM DE POTENCIA APLICADA
		if (_controla_carro._travoesVisual != null) {
			// The brake lights are on whenever power is below the maximum.
			if (percentagemPotenciaMaxima > percentagemPotenciaAtual) {
				_controla_carro._travoesVisual.SetActive(true);
			}else{
				_controla_carro._travoesVisual.SetActive(false);
			}
		}


		//ROTACAO
		//ATUALIZAR O SENTIDO EM QUE O CARRO VAI
		if(Time. time > (tempoUltimaAtualizacao + tempoAtualizaDirecao)){
			Vector3 localTarget = new Vector3(patrolPoints[currentPoint].position.x, transform.position.y, patrolPoints[currentPoint].position.z);
			Vector3 relativeVector = localTarget - transform.position;
			float angle = Vector3.Angle(transform.forward, relativeVector) * Mathf.Sign(AngleDir(transform.forward, relativeVector, transform.up));

			// Within folgaVolante the wheel stays centred; beyond it the wheel turns fully to 25
			// degrees.
			if (angle > folgaVolante) {
				_controla_carro.setAnguloVolante(25f);
			}else if (angle < -folgaVolante){
				_controla_carro.setAnguloVolante(-25f);
			}else {
				_controla_carro.setAnguloVolante(0f);
			}

			relativeVector.y = 0;
			Quaternion newRot = Quaternion.LookRotation(relativeVector);
			
			transform.rotation = Quaternion.Slerp(transform.rotation, newRot, turnSpeed*Time.deltaTime);


			tempoUltimaAtualizacao = Time.time;
		}




		//ALTERAR OS COLIDERS PARA FAZER O CARRO ANDAR DIRETO
		_controla_carro.rodasColliders[0].steerAngle = 0f;
		_controla_carro.rodasColliders[1].steerAngle = 0f;
		velocidadeCarro = rb.velocity.magnitude;
	}



	/****COLISÕES****/
	public void OnCollisionEnter (Collision collision) {
		// Anything but "Terreno" stops the car and brakes fully; further hits are ignored until it
		// recovers.
		if (collision.gameObject.tag != "Terreno" && !colidiu) {
			rb.velocity = Vector3.zero;
			moveSpeed = 0f;

			percentagemPotenciaAtual = 0f;
			_controla_carro.potencia = 0f;
			_controla_carro.percentTravoes = 1;
			tempoColide = Time.time;
			colide = true;
			colidiu = true;
		}
	}
	public void OnCollisionExit (Collision collision) {
		colide = false;
	}
	/******/

	
	//METODO QUE CALCULA O ANGULO ENTRE A DIRECAO DA RODA DO CARRO E O PONTO PARA ONDE EXISTRA PRECISA IR
	//RETORNA O ANGULO E A DIRECAO
	//-1 ESQUERDA, +1 DIREITA
	private float AngleDir(Vector3 fwd, Vector3 targetDir, Vector3 up) {
		Vector3 perp = Vector3.Cross(fwd, targetDir);
		return Vector3.Dot(perp, up);
	}


	//RECEBE O OBJETO E VAI BUSCAR OS COMPONENTES DE TODOS OS FILHOS DA RAIZ
	private T[] GetComponentsInChildWithoutRoot<T>(GameObject obj) where T : Component {
		List<T> list = new List<T>();
		
		//LOOP THROUGH EVERY CHILD OF THE ROOT
		foreach (Transform rootItem in obj.transform.root) {
			T[] item = rootItem.GetComponentsInChildren<T>();
			
			if (item != null) {
				foreach (T item2 in item) {
					list.Add(item2);
				}
			}
		}
		
		//RETURN ARRAY
		return list.ToArray();
	}

	/// <summary>
	/// Gives position in origin's local axes: x right, y up, z forward.
	/// </summary>
	public static Vector3 getRelativePosition(Transform origin, Vector3 position)
	{ 
		Vector3 distance = position - origin.position;
		Vector3 relativePosition = Vector3.zero;
		relativePosition.x = Vector3.Dot(distance, origin.right.normalized);
		relativePosition.y = Vector3.Dot(distance, origin.up.normalized);
		relativePosition.z = Vector3.Dot(distance, origin.forward.normalized);

		return relativePosition; 
	}
}
