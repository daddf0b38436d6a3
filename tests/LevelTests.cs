/*
 * Drives whole levels through Jogo.Nivel, which returns the player car, and through Jogo.Faz,
 * which runs text commands in order and returns screen text that the assertions search. Host.Find
 * throws ArgumentException when an object is absent, so some assertions use Assert.Throws to prove
 * an object is gone. The tests cover delivery, mission failure, driving input, grip zones, fragile
 * cargo, the pause menu, traffic cars, world scripts and the frame-rate display.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityStandardAssets.Utility;
using Xunit;

public class LevelTests
{
	/// <summary>
	/// Wheels come back in hierarchy order; the assertions below treat indices 0 and 1 as the
	/// steered pair and 2 and 3 as the driven pair.
	/// </summary>
	static WheelCollider[] Rodas(GameObject carro) => carro.GetComponentsInChildren<WheelCollider>();

	[Fact]
	public void DeliveryStartsInPlaceAndPaysAtTheEnd() {
		GameObject carro = Jogo.Nivel(1);
		Assert.Equal(new Vector3(0, 0.5f, 0), carro.transform.position);
		Assert.Equal(carro.transform.FindChild("espacoCarga").position, Host.Find("carga(Clone)").transform.position);
		Assert.Equal(new Vector3(0, 0.5f, 100), Host.Find("marcadorEntrega(Clone)").transform.position);
		Assert.Same(carro.transform, Host.Find("camera").GetComponent<SmoothFollow>().target);
		Jogo.Faz("move carros0(Clone) 10 0.5 50");
		// The car is at (10, 0.5, 50) and the marker at (0, 0.5, 100), so the direction is (-10,
		// 0, 50); atan2(-10, 50) is -11.3°, which reads as 348.7° of yaw.
		Assert.Equal(348.7f, Host.Find("pivot_da_seta").transform.eulerAngles.y, 1);
		// sqrt(10² + 50²) = sqrt(2600) ≈ 50.99, the flat distance to the marker.
		Assert.Contains("txtDistancia: 50.99 m", Jogo.Faz("wait 2"));
		// Stopping 5 units short of the marker still counts as delivered.
		string ecra = Jogo.Faz("move carros0(Clone) 0 0.5 95", "wait 2");
		Assert.Contains("txtMissionDone: Well delivered!", ecra);
		Assert.Equal(1000, controlaDadosJogador.instance.getDinheiro());
		Assert.Equal(1, controlaDadosJogador.instance.getUltimaMissao());
		// Two more seconds after the result are enough for the level to hand back to the menu
		// scene.
		Jogo.Faz("wait 2");
		Assert.Equal("menu", Jogo.Cena());
	}

	[Fact]
	public void TimeOutLostCargoSmallCarAndDeadlyGroundFailTheMission() {
		Jogo.Nivel(2);
		// Level 2 runs out of time within 60 seconds of standing still.
		Assert.Contains("txtMissionFail: Mission failed", Jogo.Faz("wait 60"));
		Jogo.Faz("wait 2");
		Assert.Equal("menu", Jogo.Cena());

		Jogo.Nivel(1);
		// Two cargo hits on the ground are enough to fail the level.
		Assert.Contains("txtMissionFail", Jogo.Faz("hit carga(Clone) terreno 1", "hit carga(Clone) terreno 1", "wait 2"));

		Jogo.Nivel(5);
		Assert.Contains("txtMensagem: Your car is too small", Jogo.Faz("wait 0.1"));
		Assert.Contains("txtMissionFail", Jogo.Faz("wait 0.1"));
		Jogo.Faz("wait 4");
		Assert.Equal("menu", Jogo.Cena());
		// Level 5 started with 1 as the second argument does not show the size warning.
		Jogo.Nivel(5, 1);
		Assert.DoesNotContain("too small", Jogo.Faz("wait 0.1"));

		Jogo.Nivel(1);
		// Reaching x -25 fails the mission at once, with no wait needed.
		Assert.Contains("txtMissionFail", Jogo.Faz("move carros0(Clone) -25 0.5 50"));
	}

	[Fact]
	public void CarTakesTheAxesAndTheGround() {
		GameObject carro = Jogo.Nivel(1);
		WheelCollider[] rodas = Rodas(carro);
		Jogo.Faz("axis Vertical 1", "axis Horizontal -1");
		// Full throttle puts 150 torque on the rear pair only, and full left puts -25 steering on
		// the front pair only.
		Assert.Equal(new float[] { 0, 0, 150, 150 }, rodas.Select(r => r.motorTorque));
		Assert.Equal(new float[] { -25, -25, 0, 0 }, rodas.Select(r => r.steerAngle));
		// Without android the mobile control rig is never created.
		Assert.Throws<System.ArgumentException>(() => Host.Find("MobileControlRig"));
		Jogo.Faz("key space on");
		// Braking sets 200 on every wheel and removes motor torque while the key is held.
		Assert.All(rodas, r => Assert.Equal(200, r.brakeTorque));
		Assert.All(rodas, r => Assert.Equal(0, r.motorTorque));
		Assert.True(carro.transform.FindChild("travoes").gameObject.activeSelf);
		string ecra = Jogo.Faz("key space off", "push carros0(Clone) 0 0 10");
		Assert.Contains("txtVelocidade: 40 Km/h", ecra);
		Assert.Contains("txt_rpm: 1910 rpm", ecra);
		Jogo.Faz("push carros0(Clone) 0 0 30");
		// At 30 units of forward speed the drive torque drops to zero even though the Vertical
		// axis is still 1.
		Assert.Equal(0, rodas[2].motorTorque);
		Jogo.Faz("push carros0(Clone) 0 0 0", "move carros0(Clone) 25 0.5 50");
		// The ground at x 25 scales the drive from 150 down to 45, a factor of 0.3.
		Assert.Equal(45, rodas[2].motorTorque);
		// A slow frame takes two physics steps before the next Update.
		MethodInfo passo = typeof(controla_carro).GetMethod("FixedUpdate", BindingFlags.Instance | BindingFlags.NonPublic);
		passo.Invoke(carro.GetComponent<controla_carro>(), null);
		passo.Invoke(carro.GetComponent<controla_carro>(), null);
		// The ground factor is applied once, not once per physics step, so two extra steps leave
		// 45 rather than compounding it.
		Assert.Equal(45, rodas[2].motorTorque);
		Jogo.Faz("move carros0(Clone) 0 0.5 130");
		// At z 130 the car and its cargo are both parented to the boat, but each keeps its own
		// world position.
		Assert.Equal("barco", carro.transform.parent.name);
		Assert.Equal("barco", Host.Find("carga(Clone)").transform.parent.name);
		Assert.False(Host.Find("carga(Clone)").transform.position == carro.transform.position);

		// With android the car still reads the same Vertical axis and gives 150 torque.
		carro = Jogo.Nivel(1, android: true);
		Jogo.Faz("axis Vertical 1");
		Assert.Equal(150, Rodas(carro)[2].motorTorque);
	}

	[Fact]
	public void GripZoneChangesTheSidewaysGripUntilTheCarLeaves() {
		GameObject carro = Jogo.Nivel(1);
		Jogo.Faz("enter carros0(Clone) gelo");
		// Inside the ice zone every wheel's sideways extremum slip is 0.4, and leaving restores
		// 0.2.
		Assert.All(Rodas(carro), r => Assert.Equal(0.4f, r.sidewaysFriction.extremumSlip));
		Jogo.Faz("leave carros0(Clone) gelo");
		Assert.All(Rodas(carro), r => Assert.Equal(0.2f, r.sidewaysFriction.extremumSlip));
	}

	[Fact]
	public void FragileCargoLosesItsResistanceAndBreaks() {
		Jogo.Nivel(1);
		// The first 30-unit hit still reads 100, while a following 25-unit hit lowers the readout
		// to 75.0.
		Assert.Contains("txtmodelo(Clone): 100", Jogo.Faz("hit carga(Clone) carros0(Clone) 30"));
		Assert.Contains("txtmodelo(Clone): 75.0", Jogo.Faz("hit carga(Clone) carros0(Clone) 25"));
		// An 80-unit hit removes the cargo and its label and spawns an explosion, which is
		// destroyed after 2 seconds.
		string ecra = Jogo.Faz("hit carga(Clone) carros0(Clone) 80");
		Assert.DoesNotContain("txtmodelo(Clone)", ecra);
		Assert.Throws<System.ArgumentException>(() => Host.Find("carga(Clone)"));
		Assert.True(Host.Find("explosao(Clone)"));
		Jogo.Faz("wait 2");
		Assert.Throws<System.ArgumentException>(() => Host.Find("explosao(Clone)"));

		Jogo.Nivel(1);
		// keepAlive stops the cargo from being removed, so later hits keep landing on it.
		Host.Find("carga(Clone)").GetComponent<objetoCarregar>().keepAlive = true;
		Jogo.Faz("hit carga(Clone) carros0(Clone) 30", "hit carga(Clone) carros0(Clone) 120", "hit carga(Clone) carros0(Clone) 20");
		// After the 30, 120 and 20 hits there is exactly one timed-destroy object, so breaking
		// happens once.
		Assert.Single(Object.FindObjectsOfType<destroiComTempo>());
	}

	[Fact]
	public void PauseMenuStopsTimeAndSoundAndShowsTheMission() {
		Jogo.Nivel(9);
		Assert.Contains("txt_mission: Mission: 9", Jogo.Faz("click abrirMenu"));
		// Opening the menu freezes time and pauses audio.
		Assert.Equal(0, Time.timeScale);
		Assert.True(AudioListener.pause);
		Jogo.Faz("toggle opcaoSom off", "click fecharMenu");
		Assert.Equal(1, Time.timeScale);
		// Closing restores time, but audio stays paused because the sound option was switched off.
		Assert.True(AudioListener.pause);
		Assert.Equal(0, PlayerPrefs.GetInt("som"));
		Jogo.Faz("click abrirMenu", "toggle opcaoSom on", "click voltarMenu");
		Assert.Equal("menu", Jogo.Cena());
		Assert.Equal(1, Time.timeScale);
		// Leaving for the menu with sound back on unpauses both time and audio.
		Assert.False(AudioListener.pause);
	}

	[Fact]
	public void TrafficCarFollowsItsWaypoints() {
		// The fixed seed makes the traffic car's start repeatable.
		Random.InitState(1);
		Jogo.Nivel(1);
		Jogo.Faz("wait 1");
		GameObject autonomo = Host.Find("carroAutonomo");
		var pontos = autonomo.GetComponent<percorrePontos>();
		var carro = autonomo.GetComponent<controla_carro_autonomo>();
		// The current point is the one within 0.1 of the car; the modulo 4 assumes four patrol
		// points.
		int atual = System.Array.FindIndex(pontos.patrolPoints, p => Vector3.Distance(p.position, autonomo.transform.position) < 0.1f);
		Vector3 proximo = pontos.patrolPoints[(atual + 1) % 4].position;
		Assert.Equal(0, Vector3.Angle(autonomo.transform.forward, proximo - autonomo.transform.position), 1);
		Assert.Equal(Vector3.Distance(proximo, autonomo.transform.position), pontos.distanciaProximoPonto, 1);
		Assert.Equal(120, carro.potencia, 1);
		Vector3 meio = (proximo + autonomo.transform.position) / 2;
		Jogo.Faz($"move carroAutonomo {meio.x} {meio.y} {meio.z}");
		// Halfway to the point the power drops from 120 to 67.5.
		Assert.Equal(67.5f, carro.potencia, 1);
		// Rotating the direction by -90° about y makes the car face left of its target, so the
		// target sits on its right and the wheel turns +25.
		autonomo.transform.rotation = Quaternion.LookRotation(Quaternion.Euler(0, -90, 0) * (proximo - meio));
		Jogo.Faz("wait 0.5");
		Assert.Equal(25, carro.volante);
		// Arriving within 1 unit of the point advances the target to the one after it.
		Jogo.Faz($"move carroAutonomo {proximo.x} {proximo.y} {proximo.z - 1}");
		Assert.Equal(Vector3.Distance(autonomo.transform.position, pontos.patrolPoints[(atual + 2) % 4].position), pontos.distanciaProximoPonto, 1);

		// Contact with the player car brakes fully and cuts power, and separating releases the
		// brakes after 2 seconds.
		Jogo.Faz("hit carroAutonomo carros0(Clone) 5");
		Assert.Equal(1, carro.percentTravoes);
		Assert.Equal(0, carro.potencia);
		Jogo.Faz("part carroAutonomo carros0(Clone)", "wait 2");
		Assert.Equal(0, carro.percentTravoes);
		Jogo.Faz("move carros0(Clone) 0 0.5 -200", "push carroAutonomo 0 0 5");
		// With the player far away, a push still leaves the traffic car at rest.
		Assert.Equal(Vector3.zero, autonomo.GetComponent<Rigidbody>().velocity);
		Jogo.Faz("move carroAutonomo -25 0.5 50");
		// The same spot that fails the player's mission destroys the traffic car, and Unity's bool
		// conversion reads a destroyed object as false.
		Assert.False(autonomo);
	}

	[Fact]
	public void WorldScriptsMoveAndChange() {
		GameObject carro = Jogo.Nivel(2);
		Assert.True(Host.Find("obras"));
		GameObject vagoneta = Host.Find("vagoneta"), barco = Host.Find("barco"), agua = Host.Find("agua");
		GameObject semaforo = Host.Find("semaforo"), minimap = Host.Find("cameraMinimap");
		Vector3[] ondas = Host.Find("ondas").GetComponent<MeshFilter>().mesh.vertices;
		Jogo.Faz("wait 1");
		Texture cor = semaforo.GetComponent<Renderer>().material.GetTexture("_MainTex");
		// The minimap camera sits at (0, 30.5, 0) after the first second.
		Assert.Equal(new Vector3(0, 30.5f, 0), minimap.transform.position);
		Vector3 inicio = vagoneta.transform.position;
		float barcoZ = barco.transform.position.z, aguaY = agua.transform.position.y;
		Jogo.Faz("wait 3.1");
		Assert.True(Vector3.Distance(vagoneta.transform.position, inicio) > 5);
		Assert.True(barco.transform.position.z > barcoZ + 10);
		Assert.NotEqual(aguaY, agua.transform.position.y);
		Assert.NotEqual(ondas, Host.Find("ondas").GetComponent<MeshFilter>().mesh.vertices);
		Texture nova = semaforo.GetComponent<Renderer>().material.GetTexture("_MainTex");
		Assert.NotSame(cor, nova);
		// The red trigger exists exactly when the light's texture is named vermelho.
		Assert.Equal(nova.name == "vermelho", Host.Find("triggerVermelho") != null);

		Jogo.Nivel(1);
		// The works object belongs to level 2 only.
		Assert.Throws<System.ArgumentException>(() => Host.Find("obras"));
	}

	[Fact]
	public void FrameRateShowsInDebugAndWarnsInFinalBelowTheMinimum() {
		Jogo.Nivel(6);
		// Level 6 prints an fps readout, level 4 prints the video-settings warning and level 1
		// prints neither.
		Assert.Contains("fps)", Jogo.Faz("wait 1"));
		Jogo.Nivel(4);
		Assert.Contains("gui: You should consider changing the video settings", Jogo.Faz("wait 1"));
		Jogo.Nivel(1);
		Assert.DoesNotContain("gui:", Jogo.Faz("wait 1"));
	}
}
