/*
 * Starts single scenes with Jogo.Novo, passing a saved name, money or mission, and checks scene
 * changes, on-screen text and saved settings. The tests cover the title, name entry, the garage
 * shop, settings and scores navigation, rewarded ads and mission selection.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	[Fact]
	public void TitleMovesOnToTheMenuWithTheCameraInPlace() {
		Jogo.Novo("titulo", nome: "Ana");
		// At 2.5 seconds the title is still showing with the camera in place and the wave
		// animation playing, and the name appears by 3.1 seconds.
		Jogo.Faz("wait 2.5");
		Assert.Equal("titulo", Jogo.Cena());
		Assert.Equal(new Vector3(0, 2, -6), Host.Find("camera").transform.position);
		Assert.True(Host.Find("boneco").GetComponent<Animation>().IsPlaying("acenar"));
		Assert.Contains("txtNome: Ana", Jogo.Faz("wait 0.6"));
	}

	[Fact]
	public void FirstRunSendsAPlayerWithNoNameToTheNameScene() {
		Jogo.Novo("titulo");
		// With no saved name the title moves to name entry instead of the menu.
		Jogo.Faz("wait 3.2");
		Assert.Equal("cenaNome", Jogo.Cena());
	}

	[Fact]
	public void NameSceneRefusesBadNamesAndSavesGoodOnesAndTheSettings() {
		Jogo.Novo("cenaNome");
		// A name of only spaces counts as empty.
		Assert.Contains("txtErro: Name can't be empty", Jogo.Faz("type tbNome   ", "click btOk"));
		Assert.Contains("txtErro: Your name can't have *", Jogo.Faz("type tbNome a*b", "click btOk"));
		// Sound off pauses audio at once, and picking option 1 sets quality level 1.
		Jogo.Faz("toggle ligarDesligarSom off", "pick opcoesGraficas 1");
		Assert.True(AudioListener.pause);
		Assert.Equal(1, QualitySettings.GetQualityLevel());
		// The padded name is accepted and shown trimmed, and the sound choice is saved with it.
		Assert.Contains("txtNome: Eva", Jogo.Faz("type tbNome  Eva ", "click btOk"));
		Assert.False(controlaDadosJogador.instance.getSom());

		Jogo.Novo("cenaNome");
		// Cancelling with no saved name shows "-".
		Assert.Contains("txtNome: -", Jogo.Faz("click btCancelar"));
	}

	[Fact]
	public void GarageWrapsAroundAndBuysOnlyWithEnoughMoney() {
		Jogo.Novo("menu", nome: "Ana", dinheiro: 600);
		// Going back from car 0 wraps to the last car, priced at 1000, which 600 cannot buy.
		string ecra = Jogo.Faz("click mudarParaAnteriorCarro");
		Assert.Contains("txtDinheiro: 600€", ecra);
		Assert.Contains("btContinuar: Buy [1000€]", ecra);
		Assert.DoesNotContain("btAds4Money", ecra);
		Assert.Contains("btContinuar: Buy [1000€]", Jogo.Faz("click btContinuar"));
		Assert.Contains("btContinuar: Play", Jogo.Faz("click mudarParaProximoCarro"));
		// The next car after 0 costs 500: 600 - 500 leaves 100, and the button switches to Play.
		ecra = Jogo.Faz("click mudarParaProximoCarro", "click btContinuar");
		Assert.Contains("txtDinheiro: 100€", ecra);
		Assert.Contains("btContinuar: Play", ecra);
		Assert.Equal(1, controlaDadosJogador.instance.getEstadoCarro(1));
		Assert.Equal(0, controlaDadosJogador.instance.getEstadoCarro(2));
		Jogo.Faz("click btContinuar");
		Assert.Equal("selectJob", Jogo.Cena());
		// Play saves the chosen car and opens mission selection.
		Assert.Equal(1, PlayerPrefs.GetInt("carroAtual"));
	}

	[Fact]
	public void GarageOpensSettingsScoresAndQuits() {
		Jogo.Novo("menu", nome: "Ana");
		Jogo.Faz("click cenaSettings");
		Assert.Equal("cenaNome", Jogo.Cena());
		Jogo.Faz("click btCancelar", "click cenaScores");
		Assert.Equal("bestscores", Jogo.Cena());
		Jogo.Faz("click voltar", "click terminar");
		Assert.Equal("menu", Jogo.Cena());
		// Quitting only sets a request flag, so the scene stays on the menu.
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void RewardedAdPaysOnlyWhenFinished() {
		Jogo.Novo("menu", android: true, nome: "Ana");
		// A finished ad pays 100; a skipped ad leaves the balance at 100.
		Assert.Contains("txtDinheiro: 100€", Jogo.Faz("click btAds4Money"));
		Advertisement.result = ShowResult.Skipped;
		Assert.Contains("txtDinheiro: 100€", Jogo.Faz("click btAds4Money"));
	}

	[Fact]
	public void MissionListOpensMissionsUpToTheLastReached() {
		Jogo.Novo("selectJob", nome: "Ana", missao: 8);
		string ecra = Jogo.Faz("wait 0.1");
		// Mission index 8 is labelled "9" and pays 1000; buttons after the last mission reached
		// are disabled.
		Assert.Contains("btMissoes8: 9 - Mission [1000]", ecra);
		Assert.True(Host.Find("btMissoes8").GetComponent<Button>().interactable);
		Assert.False(Host.Find("btMissoes9").GetComponent<Button>().interactable);
		Jogo.Faz("click btMissoes9");
		Assert.Equal("selectJob", Jogo.Cena());
		Jogo.Faz("click btMissoes8");
		Assert.Equal("cena7", Jogo.Cena());
		// Both mission 9 and mission 3 store 3 under "cena", loading cena7 and cena1 respectively.
		Assert.Equal(3, PlayerPrefs.GetInt("cena"));

		Jogo.Novo("selectJob", nome: "Ana", missao: 8);
		Jogo.Faz("click btMissoes2");
		Assert.Equal("cena1", Jogo.Cena());
		Assert.Equal(3, PlayerPrefs.GetInt("cena"));
		Jogo.Novo("selectJob", nome: "Ana");
		Jogo.Faz("click voltarMenu");
		Assert.Equal("menu", Jogo.Cena());
	}

	[Fact]
	public void ScoresBackButtonReturnsToTheMenu() {
		Jogo.Novo("bestscores", nome: "Ana");
		Jogo.Faz("click voltar");
		Assert.Equal("menu", Jogo.Cena());
	}
}
