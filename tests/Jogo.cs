using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts each test as a new player, in a scene that the test builds.</summary>
static class Jogo
{
	static Action cena;

	static Jogo() {
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "jogo-testes-prefs.txt");
		Engine.RegisterScene("teste", () => cena());
	}

	public static void Cena(Action build) {
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		cena = build;
		Engine.Load("teste");
	}
}
