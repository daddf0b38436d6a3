/*
 * Checks the best-scores screen against the in-process leaderboard, whose entries are added or
 * deleted through controlaDadosJogador.instance.pontuacoes or by winning and renaming in play.
 * Each check reads the screen of a new player who opened the scores scene. The board is built once
 * for the whole run, so a new player does not clear it, and entries stay for later tests.
 */
using UnityEngine;
using Xunit;

public class LeaderboardTests
{
	/// <summary>
	/// Gives the screen after a tenth of a second of game time in the scores scene.
	/// </summary>
	static string Pontuacoes() {
		Jogo.Novo("bestscores", nome: "Ana");
		return Jogo.Faz("wait 0.1");
	}

	[Fact]
	public void ScoresScreenShowsTheBoardHighestFirst() {
		Jogo.Novo("menu", nome: "Ana");
		controlaDadosJogador.instance.pontuacoes.AddNewHighscore("Rui Sá", 900000);
		string ecra = Pontuacoes();
		Assert.Contains("txtPontuacoes0: Rui Sá € 900000", ecra);
		Assert.Contains("txtPontuacoes9: -", ecra);
	}

	[Fact]
	public void WonMissionUploadsTheMoneyUnderTheNameButNotDash() {
		Jogo.Novo("cena1", nome: "Bia", dinheiro: 500);
		// The test expects this drive to win the mission, so the 500 saved must show as 1500.
		Jogo.Faz("move carros0(Clone) 0 0.5 95", "wait 2");
		Assert.Contains("Bia € 1500", Pontuacoes());

		Jogo.Novo("cena1", nome: "-", dinheiro: 500);
		Jogo.Faz("move carros0(Clone) 0 0.5 95", "wait 2");
		Assert.DoesNotContain("- € ", Pontuacoes());
	}

	[Fact]
	public void RenamingMovesTheEntryAndRefusesATakenName() {
		Jogo.Novo("cenaNome", nome: "Caio", dinheiro: 300);
		controlaDadosJogador.instance.pontuacoes.AddNewHighscore("Caio", 300);
		controlaDadosJogador.instance.pontuacoes.AddNewHighscore("Gil", 10);
		Jogo.Novo("cenaNome", nome: "Caio", dinheiro: 300);
		Assert.Contains("txtErro: Name already exists", Jogo.Faz("type tbNome Gil", "click btOk"));
		Jogo.Faz("type tbNome Caio", "click btOk");
		Assert.Equal("menu", Jogo.Cena());
		Jogo.Faz("click cenaSettings", "type tbNome Duda", "click btOk");
		string ecra = Pontuacoes();
		Assert.Contains("Duda € 300", ecra);
		Assert.DoesNotContain("Caio", ecra);
	}

	[Fact]
	public void MalformedLineStopsTheParsing() {
		Jogo.Novo("menu", nome: "Ana");
		controlaDadosJogador.instance.pontuacoes.AddNewHighscore("sem\nbarra", 999999);
		string ecra = Pontuacoes();
		// The entry is deleted before the asserts, so a failing assert still leaves no malformed
		// entry for later tests.
		controlaDadosJogador.instance.pontuacoes.deleteHighscore("sem\nbarra");
		Jogo.Faz("wait 0.1");
		// The newline splits the entry, so the first line, the highest score, has no '|'; rows 0
		// and 1 then show an empty name and 0.
		Assert.Contains("txtPontuacoes0:  € 0", ecra);
		Assert.Contains("txtPontuacoes1:  € 0", ecra);
	}
}
