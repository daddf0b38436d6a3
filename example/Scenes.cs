/*
 * Builds each scene's contents in code and registers the builders by name with Engine, which calls
 * one on each load. Each builder starts from Obj, Label and Botao, adds its scripts, sets their
 * fields and wires UI events to script methods. Every scene except titulo has a Canvas root for
 * its UI, and every scene builds its own dadosJogador object; the three car prefabs are made once
 * and cached.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds in code what each scene holds: its objects, their scripts, the field values and the UI
/// wiring. Art is blank. Objects are named after the field that holds them; a button that no field
/// holds is named after the method that it calls.
/// </summary>
public static partial class Scenes {

	public static void Register() {
		// Order matters: Host loads scenes[0], so titulo comes first; a scene name that isn't
		// registered here is only logged as an error, and no load happens.
		Engine.RegisterScene("titulo", Titulo);
		Engine.RegisterScene("cenaNome", CenaNome);
		Engine.RegisterScene("menu", Menu);
		Engine.RegisterScene("selectJob", SelectJob);
		Engine.RegisterScene("bestscores", BestScores);
		Engine.RegisterScene("cena1", Cena1);
		Engine.RegisterScene("cena7", Cena7);
	}

	static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0) {
		// Every object gets a RectTransform, world objects too; SetParent with false keeps x, y
		// and z as the local position, and a null parent leaves the object at the root.
		var g = new GameObject(name, typeof(RectTransform));
		g.transform.SetParent(parent, false);
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	static Text Label(string name, Transform parent, string text = "") {
		Text t = Obj(name, parent).AddComponent<Text>();
		t.text = text;
		return t;
	}

	static Button Botao(string name, Transform parent, string label, UnityAction click) {
		Button b = Obj(name, parent).AddComponent<Button>();
		// The label is named Text, which Host.Screen replaces with the button's name.
		Label("Text", b.transform, label);
		b.onClick.AddListener(click);
		return b;
	}

	static Transform Canvas() => Obj("Canvas").AddComponent<Canvas>().transform;

	/// <summary>The player's data object that every scene holds.</summary>
	static controlaScores DadosJogador() {
		// Returns the scores component so BestScores can give it its labels; the other scenes
		// ignore it.
		GameObject g = Obj("dadosJogador");
		controlaScores scores = g.AddComponent<controlaScores>();
		g.AddComponent<controlaDadosJogador>();
		return scores;
	}

	static void Titulo() {
		DadosJogador();
		mudaCenaComTempo muda = Obj("mudaCenaComTempo").AddComponent<mudaCenaComTempo>();
		muda.tempoEsperar = 3;
		muda.proximaCena = "menu";
		GameObject camera = Obj("camera", null, 0, 2, -6);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<animaComTempo>().posicaoInicial = new Vector3(0, 10, -20);
		GameObject boneco = Obj("boneco");
		boneco.AddComponent<Animation>();
		boneco.AddComponent<animaboneco>().strAnimacao = "acenar";
	}

	static void CenaNome() {
		DadosJogador();
		Transform canvas = Canvas();
		menuNome menu = Obj("menuNome").AddComponent<menuNome>();
		menu.tbNome = Obj("tbNome", canvas).AddComponent<InputField>();
		menu.txtErro = Label("txtErro", canvas);
		menu.opcoesGraficas = Obj("opcoesGraficas", canvas).AddComponent<Dropdown>();
		menu.opcoesGraficas.onValueChanged.AddListener(menu.setQualidadeGrafica);
		Obj("ligarDesligarSom", canvas).AddComponent<Toggle>().onValueChanged.AddListener(menu.ligarDesligarSom);
		Botao("btOk", canvas, "Ok", menu.btOk);
		Botao("btCancelar", canvas, "Cancel", menu.btCancelar);
	}

	static GameObject[] carros;

	/// <summary>The car prefabs, made once: the menu shows them and the levels drive them.</summary>
	static GameObject[] Carros() {
		// Cached in a static field, so the menu and both level scenes get the same three objects.
		if (carros != null) {
			return carros;
		}
		carros = new GameObject[3];
		for (int c = 0; c < 3; c++) {
			GameObject g = Obj("carros" + c);
			g.prefab = true;
			g.tag = "Carro";
			g.AddComponent<Rigidbody>().mass = 1000;
			g.AddComponent<BoxCollider>().size = new Vector3(2, 1, 4);
			g.AddComponent<AudioSource>();
			controla_carro carro = g.AddComponent<controla_carro>();
			// Values grow with the index: car 0 costs 0, carries 350 and has a top speed of 100;
			// car 1 costs 500, carries 700 and reaches 120; car 2 costs 1000, carries 1050 and
			// reaches 140.
			carro.preco = c * 500;
			carro.capacidadeCargaMaxima = 350 + c * 350;
			carro.velocidadeMaxima = 100 + c * 20;
			carro.rodas = Rodas(g.transform, "roda");
			GameObject luz = Obj("luz", g.transform, 0, 0.5f, 2);
			// The Light on luz and the travoes object both start off.
			luz.AddComponent<Light>().enabled = false;
			carro._travoesVisual = Obj("travoes", g.transform, 0, 0.5f, -2);
			carro._travoesVisual.SetActive(false);
			Obj("espacoCarga", g.transform, 0, 1.5f, -1);
			carro.txt_rpm = Label("txt_rpm", g.transform);
			carros[c] = g;
		}
		return carros;
	}

	/// <summary>Four wheels with their colliders: 0 and 1 in front, 2 and 3 behind.</summary>
	static Transform[] Rodas(Transform carro, string name) {
		var rodas = new Transform[4];
		for (int r = 0; r < 4; r++) {
			// Even indices go to x -0.8 and odd ones to x 0.8; wheels 0 and 1 sit at z 1.5, wheels
			// 2 and 3 at z -1.5.
			GameObject roda = Obj(name + r, carro, r % 2 == 0 ? -0.8f : 0.8f, 0, r < 2 ? 1.5f : -1.5f);
			roda.AddComponent<WheelCollider>();
			rodas[r] = roda.transform;
		}
		return rodas;
	}

	static void Menu() {
		DadosJogador();
		Transform canvas = Canvas();
		menuPrincipal menu = Obj("menuPrincipal").AddComponent<menuPrincipal>();
		menu.carros = Carros();
		menu.posicaoCarro = Obj("posicaoCarro", null, 0, 0.5f, 0);
		menu.txtDinheiro = Label("txtDinheiro", canvas);
		menu.txtNome = Label("txtNome", canvas);
		menu.btContinuar = Botao("btContinuar", canvas, "Play", menu.continuarJogo);
		menu.btContinuar.gameObject.AddComponent<Image>();
		menu.btAds4Money = Botao("btAds4Money", canvas, "Watch an ad for 100€", menu.mostrarAd);
		Botao("mudarParaProximoCarro", canvas, ">", menu.mudarParaProximoCarro);
		Botao("mudarParaAnteriorCarro", canvas, "<", menu.mudarParaAnteriorCarro);
		Botao("cenaSettings", canvas, "Settings", menu.cenaSettings);
		Botao("cenaScores", canvas, "Scores", menu.cenaScores);
		Botao("terminar", canvas, "Quit", menu.terminar);
	}

	static void SelectJob() {
		DadosJogador();
		Transform canvas = Canvas();
		menujobselect menu = Obj("menujobselect").AddComponent<menujobselect>();
		menu.btMissoes = new Button[12];
		for (int c = 0; c < 12; c++) {
			// A fresh copy for each pass: C# shares the for variable across passes, so a lambda
			// using c would see 12 once the loop ends, and every button would call missao(13).
			int missao = c + 1;
			menu.btMissoes[c] = Botao("btMissoes" + c, canvas, "", () => menu.missao(missao));
		}
		menu.loadingPanel = Obj("loadingPanel", canvas);
		Label("txtLoading", menu.loadingPanel.transform, "Loading...");
		// Built with its label, then hidden.
		menu.loadingPanel.SetActive(false);
		Botao("voltarMenu", canvas, "Back", menu.voltarMenu);
	}

	static void BestScores() {
		// Only here is the Canvas made before dadosJogador, whose scores component then gets ten
		// labels.
		Transform canvas = Canvas();
		controlaScores scores = DadosJogador();
		scores.txtPontuacoes = new Text[10];
		for (int i = 0; i < 10; i++) {
			scores.txtPontuacoes[i] = Label("txtPontuacoes" + i, canvas);
		}
		controlaCenaScores cena = Obj("controlaCenaScores").AddComponent<controlaCenaScores>();
		Botao("voltar", canvas, "Back", cena.voltar);
	}
}
