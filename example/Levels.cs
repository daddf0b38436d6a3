/*
 * Builds both level scenes from one method: Nivel takes the first mission number and creates the
 * HUD, cameras, the shared world, the pause menu and six inactive level objects numbered from
 * there. Prefabs and cars come from static caches, so both scenes and every reload share the same
 * template objects. The levels differ only by earnings until the indexed changes at the end, which
 * are the same for both scenes.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.Utility;

/// <summary>
/// The level scenes: cena1 holds missions 1 to 6 and cena7 missions 7 to 12, a level each, which
/// "cena" picks; the world around them is the same.
/// </summary>
public static partial class Scenes {

	static void Cena1() => Nivel(1);
	static void Cena7() => Nivel(7);

	/// <summary>A private field as the scene file would hold it.</summary>
	static void Set(object script, string field, object value) =>
		script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);

	static GameObject Prefab(string name) {
		GameObject g = Obj(name);
		g.prefab = true;
		return g;
	}

	static objetoCarregar carga;
	static GameObject seta, marcador, chuva, neve;

	/// <summary>The levels' own prefabs, made once.</summary>
	static void Prefabs() {
		// Checking carga alone stands for all five prefabs, since this one call sets them
		// together; the static fields keep them across loads of either level scene.
		if (carga != null) {
			return;
		}
		GameObject explosao = Prefab("explosao");
		explosao.AddComponent<destroiComTempo>();
		carga = Prefab("carga").AddComponent<objetoCarregar>();
		carga.tag = "Objeto";
		carga.gameObject.AddComponent<Rigidbody>().mass = 50;
		carga.gameObject.AddComponent<BoxCollider>();
		carga.destroi = true;
		// This matches the "Carro" tag that every car prefab in Carros gets.
		carga.tagControlar = "Carro";
		carga.destroyEffect = explosao;
		carga.txtmodelo = Prefab("txtmodelo").AddComponent<Text>();
		seta = Prefab("setaDirecao");
		marcador = Prefab("marcadorEntrega");
		chuva = Prefab("chuva");
		neve = Prefab("neve");
	}

	/// <summary>
	/// The three sizes set the box along x, y and z, centred on the local position; with no parent
	/// it is a root object.
	/// </summary>
	static GameObject Caixa(string name, string tag, float x, float y, float z, float largura, float altura, float comprimento, Transform parent = null) {
		GameObject g = Obj(name, parent, x, y, z);
		g.tag = tag;
		g.AddComponent<BoxCollider>().size = new Vector3(largura, altura, comprimento);
		return g;
	}

	/// <summary>
	/// xz is read as pairs, one point per pair at height 0.5, named name0, name1 and so on; the
	/// integer division drops an odd last number. For example, 10, 20, 10, 80 gives points at (10,
	/// 0.5, 20) and (10, 0.5, 80).
	/// </summary>
	static Transform[] Pontos(Transform parent, string name, params float[] xz) {
		var pontos = new Transform[xz.Length / 2];
		for (int i = 0; i < pontos.Length; i++) {
			pontos[i] = Obj(name + i, parent, xz[2 * i], 0.5f, xz[2 * i + 1]).transform;
		}
		return pontos;
	}

	static void Nivel(int primeira) {
		Prefabs();
		DadosJogador();
		Transform canvas = Canvas();
		// The result panels are built with their labels and then turned off, so a level can show
		// them later.
		GameObject missionFail = Obj("missionFail", canvas);
		Label("txtMissionFail", missionFail.transform, "Mission failed");
		missionFail.SetActive(false);
		GameObject missionDone = Obj("missionDone", canvas);
		Label("txtMissionDone", missionDone.transform);
		missionDone.SetActive(false);
		Text txtMensagem = Label("txtMensagem", canvas);
		txtMensagem.enabled = false;
		Image imgTempo = Obj("imgTempo", canvas).AddComponent<Image>();
		imgTempo.rectTransform.sizeDelta = new Vector2(200, 20);

		GameObject camera = Obj("camera", null, 0, 5, -10);
		// The MainCamera tag lets Camera.main find this camera; SmoothFollow's damping fields are
		// private, so Set writes them by reflection.
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		SmoothFollow segue = camera.AddComponent<SmoothFollow>();
		Set(segue, "rotationDamping", 3f);
		Set(segue, "heightDamping", 2f);
		Obj("cameraMinimap", null, 0, 5, 0).AddComponent<Camera>().gameObject.AddComponent<controla_camera_minimap>().altura = 30;
		Obj("MobileControlRig", canvas).AddComponent<MobileControlRig>();

		// The world: ground, off-road, a cliff, a ferry across the water beyond the road's end.
		Caixa("terreno", "Terreno", 0, -0.5f, 50, 40, 1, 140);
		// All three boxes are 140 long and centred at z 50, so each runs from z -20 to 120; they
		// sit side by side in x, with the ground from -20 to 20 and the other two, 10 wide, on
		// either side of it.
		Caixa("foraEstrada", "Abranda", 25, -0.5f, 50, 10, 1, 140);
		Caixa("precipicio", "Mata", -25, -0.5f, 50, 10, 1, 140);
		GameObject barco = Obj("barco", null, 0, 0, 130);
		barco.AddComponent<Rigidbody>();
		controlaBarco ferry = barco.AddComponent<controlaBarco>();
		ferry.posicaoInicial = Obj("portoInicial", null, 0, 0, 130).transform;
		ferry.posicaoFinal = Obj("portoFinal", null, 0, 0, 190).transform;
		ferry.tempo = 10;
		// The deck is a child of the ferry, so it rides along as the ferry moves between the ports
		// at z 130 and 190.
		Caixa("deck", "Barco", 0, -0.25f, 0, 6, 0.5f, 10, barco.transform);
		GameObject gelo = Caixa("gelo", "Untagged", 0, 0, 60, 10, 2, 10);
		// As a trigger it is skipped by WheelCollider.GetGroundHit, so wheels keep finding the
		// ground beneath it.
		gelo.GetComponent<BoxCollider>().isTrigger = true;
		gelo.AddComponent<controla_grip_superficie>();

		// Traffic: a computer car going round its waypoints.
		Transform patrulha = Obj("pontosPatrulha").transform;
		// Four points that form a 20 by 60 rectangle; the car starts on the first one, at (10,
		// 0.5, 20).
		Pontos(patrulha, "ponto", 10, 20, 10, 80, -10, 80, -10, 20);
		GameObject autonomo = Obj("carroAutonomo", null, 10, 0.5f, 20);
		autonomo.AddComponent<Rigidbody>().mass = 1000;
		autonomo.AddComponent<BoxCollider>().size = new Vector3(2, 1, 4);
		controla_carro_autonomo carroAutonomo = autonomo.AddComponent<controla_carro_autonomo>();
		carroAutonomo.rodas = Rodas(autonomo.transform, "rodaAutonomo");
		carroAutonomo._travoesVisual = Obj("travoes", autonomo.transform, 0, 0.5f, -2);
		autonomo.AddComponent<percorrePontos>().parentPatrolPoints = patrulha;

		// A rail with a cart, a traffic light, the water and its waves, and road works shown in two levels.
		Carril carril = Obj("carril").AddComponent<Carril>();
		carril.nodes = Pontos(carril.transform, "no", -15, 0, -15, 30, -5, 40, -5, 90);
		MoverCarril vagoneta = Obj("vagoneta").AddComponent<MoverCarril>();
		vagoneta.carril = carril;
		vagoneta.mode = PlayMode.Catmull;
		vagoneta.isLooping = true;
		vagoneta.pingPong = true;
		GameObject semaforo = Obj("semaforo", null, 5, 3, 50);
		semaforo.AddComponent<Renderer>();
		controlaSemaforo luzes = semaforo.AddComponent<controlaSemaforo>();
		luzes.texturas = new[] { new Texture { name = "verde" }, new Texture { name = "amarelo" }, new Texture { name = "vermelho" } };
		luzes.numeroVermelho = 2;
		// _triggerVermelho sits across the road at z 48, two units before the light, and starts
		// inactive.
		luzes._triggerVermelho = Caixa("triggerVermelho", "Untagged", 0, 0, 48, 10, 2, 1);
		luzes._triggerVermelho.GetComponent<BoxCollider>().isTrigger = true;
		luzes._triggerVermelho.SetActive(false);
		Obj("agua", null, 0, -1, 160).AddComponent<controla_agua>();
		GameObject ondas = Obj("ondas", null, 0, -1, 160);
		ondas.AddComponent<MeshFilter>().mesh.vertices = new[] { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(0, 0, 1), new Vector3(1, 0, 1) };
		ondas.AddComponent<animaAgua>();
		Obj("obras", null, 0, 0, 40).AddComponent<objeto_aparece_cena>().cenasAparece = new[] { 2, 5 };

		// The pause menu.
		menuJogo menu = Obj("menuJogo").AddComponent<menuJogo>();
		menu.menu = Obj("menu", canvas);
		menu.opcaoSom = Obj("opcaoSom", menu.menu.transform).AddComponent<Toggle>();
		menu.opcaoSom.onValueChanged.AddListener(menu.ligarDesligarSom);
		menu.txt_mission = Label("txt_mission", menu.menu.transform);
		Botao("abrirMenu", canvas, "Pause", menu.abrirMenu);
		Botao("fecharMenu", menu.menu.transform, "Resume", menu.fecharMenu);
		Botao("voltarMenu", menu.menu.transform, "Leave", menu.voltarMenu);

		// The levels, one leaf each, that LevelsManager picks by "cena".
		Transform[] comecar = Pontos(null, "pontoComecar", 0, 0);
		Transform[] terminar = Pontos(null, "pontoTerminar", 0, 100);
		Text txtDistancia = Label("txtDistancia", canvas), txtVelocidade = Label("txtVelocidade", canvas), txtTempo = Label("txtTempo", canvas);
		GameObject niveis = Obj("LevelsManager");
		for (int n = 0; n < 6; n++) {
			// Created inactive, so Engine.Wake skips their scripts until a level is turned on.
			GameObject nivel = Obj("nivel" + (primeira + n), niveis.transform);
			nivel.SetActive(false);
			LevelControl level = nivel.AddComponent<LevelControl>();
			level.numeroMissao = primeira + n;
			level._gameMode = LevelControl.GameMode.Final;
			// Earnings rise by 500 per place: 1000 for the scene's first level, 3500 for its
			// sixth.
			level.missionEarnings = 1000 + 500 * n;
			level._camera = segue;
			level.txtDistancia = txtDistancia;
			level.txtVelocidade = txtVelocidade;
			level.txtTempo = txtTempo;
			level.imgTempo = imgTempo;
			level.txtMensagem = txtMensagem;
			level.missionFail = missionFail;
			level.missionDone = missionDone;
			level.mensagensSucesso = new[] { "Well delivered!" };
			// Every level gets the controla_carro components of the same cached car prefabs that
			// the menu shows.
			level.carros = System.Array.ConvertAll(Carros(), c => c.GetComponent<controla_carro>());
			level.setaDirecao = seta;
			level.objetoCarregar = carga;
			level.marcadorEntrega = marcador;
			level.pontosComecar = comecar;
			level.pontosTerminar = terminar;
			level.chuvaPrefab = chuva;
			level.nevePrefab = neve;
		}
		// Added after the six children exist, so they are already under it when the scene wakes.
		niveis.AddComponent<LevelsManager>();
		// Passing true includes the inactive children; the indexed changes below apply alike in
		// cena1 and cena7.
		LevelControl[] l = niveis.GetComponentsInChildren<LevelControl>(true);
		l[1]._missionType = LevelControl.MissionType.TimeLimit;
		l[1].tempoMissao = 60;
		l[2].chove = true;
		l[2].LigarLuzCarro = true;
		l[3].neva = true;
		l[3]._skybox = new Material { name = "ceuNeve" };
		l[3].fpsMinimo = 60;
		l[4].pesoCarga = 500;
		l[5].mensagemInicial = "Watch out for the ferry!";
		l[5].tempoMensagem = 5;
		l[5]._gameMode = LevelControl.GameMode.Debug;
	}
}
