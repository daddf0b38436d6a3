using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test as a new player. The leaderboard's replacement runs in this process on a free
/// loopback port, and every request of the game goes to it as to a proxy.
/// </summary>
static class Jogo
{
	static Action cena;

	static Jogo() {
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "jogo-testes-prefs.txt");
		var board = Leaderboard.Build(new[] { "--urls", "http://127.0.0.1:0", "--Logging:LogLevel:Default=Warning" });
		board.StartAsync().Wait();
		HttpClient.DefaultProxy = new WebProxy(board.Urls.First());
		Scenes.Register();
		Engine.RegisterScene("teste", () => cena());
	}

	/// <summary>A new player, with these saved values, in the named scene of the example.</summary>
	public static void Novo(string scene, bool android = false, string nome = null, float dinheiro = 0, int missao = 0, int cena = 1, int carro = 0) {
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("cena", cena);
		PlayerPrefs.SetInt("carroAtual", carro);
		if (nome != null) { PlayerPrefs.SetString("nome", nome); }
		PlayerPrefs.SetFloat("dinheiro", dinheiro);
		PlayerPrefs.SetInt("missao", missao);
		Time.timeScale = 1;
		AudioListener.pause = false;
		Input.axes.Clear();
		Input.keys.Clear();
		CrossPlatformInputManager.SetButtonUp("Jump");
		Advertisement.result = ShowResult.Finished;
		Host.Start(android);
		if (scene != "titulo") { Engine.Load(scene); }
		Engine.Frame();
	}

	/// <summary>Sends the commands as the start does, and gives the screen after the last.</summary>
	public static string Faz(params string[] commands) => commands.Select(Host.Execute).ToList().Last();

	/// <summary>A scene that the test builds.</summary>
	public static void Cena(Action build) {
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		cena = build;
		Engine.Load("teste");
	}

	/// <summary>A level of the example, as a player named Ana who picked it in the mission list.</summary>
	public static GameObject Nivel(int missao, int carro = 0, bool android = false) {
		Novo(missao <= 6 ? "cena1" : "cena7", android, "Ana", cena: (missao - 1) % 6 + 1, carro: carro);
		return Host.Find("carros" + carro + "(Clone)");
	}

	public static string Cena() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
}
