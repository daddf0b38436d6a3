/*
 * Runs single scripts directly: player data defaults, the countdown timer, and a rail mover on a
 * three-node path under linear, Catmull, ping-pong and non-looping modes. Time.deltaTime is set by
 * hand and Engine.Run advances time in seconds.
 */
using UnityEngine;
using Xunit;

public class ScriptTests
{
	[Fact]
	public void PlayerDataStartsWithSoundAndCarZeroAndKeepsTheHighestMission() {
		controlaDadosJogador dados = null;
		Jogo.Cena(() => {
			var go = new GameObject("dados");
			go.AddComponent<controlaScores>();
			dados = go.AddComponent<controlaDadosJogador>();
		});

		Assert.Same(dados, controlaDadosJogador.instance);
		Assert.True(dados.getSom());
		// The car state string holds one character per car, with only car 0 owned at start;
		// unlocking car 2 flips the third character.
		Assert.Equal("10000", dados.getEstadoCarros());
		dados.desbloqueaCarro(2);
		Assert.Equal("10100", dados.getEstadoCarros());
		Assert.Equal(1, dados.getEstadoCarro(2));
		Assert.Equal(0, dados.getEstadoCarro(1));
		dados.setUltimaMissao(5);
		dados.setUltimaMissao(3);
		// The last mission only rises: setting 3 after 5 keeps 5.
		Assert.Equal(5, dados.getUltimaMissao());
	}

	[Fact]
	public void TimerRunsOnlyAfterIniciarAndRunsOut() {
		var contagem = new tempo(10);
		Time.deltaTime = 4;
		// Before Iniciar an update leaves 10; after it one 4-second update leaves 6, that is 6/10
		// = 0.6 remaining, and two more reach -2 with no time left.
		contagem.Update();
		Assert.Equal(10, contagem.tempoAtual);
		contagem.Iniciar();
		contagem.Update();
		Assert.True(contagem.temTempo());
		Assert.Equal(0.6f, contagem.percentagemFalta(), 3);
		contagem.Update();
		contagem.Update();
		Assert.False(contagem.temTempo());
	}

	/// <summary>
	/// The nodes are (0,0,0), (10,0,0) and (10,0,10), each leg 10 long; the middle node faces 90°
	/// of yaw, and at speed 5 a leg takes 2 seconds.
	/// </summary>
	static MoverCarril Rail(PlayMode mode, bool isLooping, bool pingPong) {
		MoverCarril mover = null;
		Jogo.Cena(() => {
			var carril = new GameObject("carril").AddComponent<Carril>();
			carril.nodes = new Transform[3];
			Vector3[] pontos = { new Vector3(0, 0, 0), new Vector3(10, 0, 0), new Vector3(10, 0, 10) };
			for (int i = 0; i < 3; i++) {
				carril.nodes[i] = new GameObject("no" + i).transform;
				carril.nodes[i].position = pontos[i];
			}
			carril.nodes[1].rotation = Quaternion.Euler(0, 90, 0);
			mover = new GameObject("mover").AddComponent<MoverCarril>();
			mover.carril = carril;
			mover.speed = 5;
			mover.mode = mode;
			mover.isLooping = isLooping;
			mover.pingPong = pingPong;
		});
		return mover;
	}

	[Fact]
	public void LinearRunReachesTheNextNodeTurningToItsRotation() {
		MoverCarril mover = Rail(PlayMode.Linear, false, false);
		Engine.Run(1);
		Assert.Equal(new Vector3(5, 0, 0), mover.transform.position);
		// Halfway along the first leg the yaw is halfway between node 0's 0° and node 1's 90°.
		Assert.Equal(45, mover.transform.eulerAngles.y, 1);
		Engine.Run(1.02f);
		Assert.Equal(new Vector3(10, 0, 0), mover.transform.position);
	}

	[Fact]
	public void CatmullRunPassesThroughTheNodesOnACurve() {
		MoverCarril mover = Rail(PlayMode.Catmull, false, false);
		Engine.Run(1);
		// The Catmull curve swings below z 0 before the middle node, passes through it, then
		// overshoots past x 10.
		Assert.True(mover.transform.position.z < -0.1f);
		Engine.Run(1.02f);
		Assert.Equal(new Vector3(10, 0, 0), mover.transform.position);
		Engine.Run(1);
		Assert.True(mover.transform.position.x > 10.1f);
	}

	[Fact]
	public void PingPongTurnsBackAtTheEndAndNoLoopStops() {
		MoverCarril mover = Rail(PlayMode.Linear, true, true);
		Engine.Run(5);
		Assert.True(mover.isReversed);
		// The 20-unit path takes 4 seconds, so after 5 seconds the mover has turned back and gone
		// about 5 units, near z 5.
		Assert.InRange(mover.transform.position.z, 4.5f, 6);
		mover = Rail(PlayMode.Linear, false, false);
		Engine.Run(5);
		Vector3 fim = mover.transform.position;
		Engine.Run(1);
		Assert.Equal(fim, mover.transform.position);
		// Without looping it stops near the last node and stays there.
		Assert.True(Vector3.Distance(fim, new Vector3(10, 0, 10)) < 0.2f);
	}
}
