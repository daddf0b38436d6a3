/*
 * Drives the main menu. It shows the player's name and money, spawns a preview of the selected
 * car, and lets the player cycle through cars, buy locked ones or start playing. All player state
 * is read from and written to the controlaDadosJogador singleton. The continue button's label
 * works as a mode flag: atualizaBotao sets it and continuarJogo reads it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class menuPrincipal : MonoBehaviour {
	public GameObject[] carros;
	public GameObject posicaoCarro;
	public GameObject goCarroSelecionado;
	public Text txtDinheiro;
	public Text txtNome;
	public int iCarroSelecionado;
	public Button btContinuar;
	public Button btAds4Money;


	/// <summary>
	/// On platforms other than Android the ad button is destroyed. With an empty stored name the
	/// player is sent to the name scene and the rest of setup is skipped.
	/// </summary>
	void Start () {
		if ( Application.platform != RuntimePlatform.Android ) {
			Destroy( btAds4Money.gameObject );
		}

		if( controlaDadosJogador.instance.getNome() == string.Empty){
			SceneManager.LoadScene("cenaNome");
			return;
		}

		// Preview cars stay silent in the menu. The flag is set on every entry of carros, and
		// continuarJogo turns it back on before leaving.
		estadoSons(false);
		iCarroSelecionado = controlaDadosJogador.instance.getCarroAtual();
		mostraCarroAtual();

		mostraDadosJogador();
		
	}
	public void estadoSons (bool estado) {
		for (int c = 0; c < carros.Length; c++) {
			carros[c].GetComponent<controla_carro>().fazSom = estado;
		}
	}

	void mostraDadosJogador () {
		txtDinheiro.text = controlaDadosJogador.instance.getDinheiro() + "€";
		txtNome.text = controlaDadosJogador.instance.getNome();
	}

	public void continuarJogo () {
		// The label "Play" means the car is unlocked, and any other label is treated as a
		// purchase. For example, with 500 money and a price of 300, money becomes 200 and the car
		// is unlocked and made current. With less money than the price, nothing happens.
		if (btContinuar.GetComponentInChildren<Text>().text == "Play") {
			estadoSons(true);
			SceneManager.LoadScene("selectJob");
			if (iCarroSelecionado != controlaDadosJogador.instance.getCarroAtual()) {
				controlaDadosJogador.instance.setCarroAtual(iCarroSelecionado);
			}
		} else {
			float precoNoBotao = carros[iCarroSelecionado].GetComponent<controla_carro>().preco;
			float dinheiro = controlaDadosJogador.instance.getDinheiro();
			if (dinheiro >= precoNoBotao) {
				dinheiro -= precoNoBotao;
				controlaDadosJogador.instance.setDinheiro(dinheiro);
				controlaDadosJogador.instance.desbloqueaCarro(iCarroSelecionado);
				controlaDadosJogador.instance.setCarroAtual(iCarroSelecionado);
				atualizaBotao();
				mostraDadosJogador();
			}
		}

	}

	public void mostraCarroAtual(){
		goCarroSelecionado = Instantiate(carros[iCarroSelecionado],posicaoCarro.transform.position,Quaternion.Euler(0f, 90f, 0f));
	}

	public void mudarParaProximoCarro () {
		// The index wraps around: with three cars, index 2 becomes 3 and is reset to 0. The old
		// preview is destroyed before the new one is spawned.
		iCarroSelecionado ++;
		if (iCarroSelecionado > carros.Length-1) {
			iCarroSelecionado  = 0;
		}
		Destroy(goCarroSelecionado);
		mostraCarroAtual();
		atualizaBotao();
	}

	/// <summary>
	/// A state of 0 from the player data means the car is locked, so the button shows the price in
	/// red. Any other state shows Play in white.
	/// </summary>
	void atualizaBotao () {
		//CARRO BLOQUEADO
		if (controlaDadosJogador.instance.getEstadoCarro(iCarroSelecionado) == 0) {
			if (btContinuar != null) {
				btContinuar.GetComponentInChildren<Text>().text = "Buy [" + carros[iCarroSelecionado].GetComponent<controla_carro>().preco + "€]" ;
				btContinuar.GetComponent<Image>().color = Color.red;
			}
		}else {
			if (btContinuar != null) {
				btContinuar.GetComponentInChildren<Text>().text = "Play";
				btContinuar.GetComponent<Image>().color = Color.white;
			}
		}

	}

	public void mudarParaAnteriorCarro () {
		iCarroSelecionado --;
		if (iCarroSelecionado < 0 ) {
			iCarroSelecionado = carros.Length-1;
		}

		Destroy(goCarroSelecionado);
		mostraCarroAtual();
		atualizaBotao();
	}


	public void terminar () {
		Application.Quit();
	}

	public void cenaSettings () {
		SceneManager.LoadScene("cenaNome");
	}

	public void cenaScores () {
		SceneManager.LoadScene("bestscores");
	}

	public void mostrarAd () {
		if (Advertisement.IsReady("rewardedVideo"))
		{
			var options = new ShowOptions { resultCallback = HandleShowResult };
			Advertisement.Show("rewardedVideo", options);
		}
	}

	private void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			// Only a finished ad pays, adding 100 money and refreshing the displayed amount.
			controlaDadosJogador.instance.setDinheiro(controlaDadosJogador.instance.getDinheiro() + 100);
			mostraDadosJogador();
			break;
		case ShowResult.Skipped:
			Debug.Log("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError("The ad failed to be shown.");
			break;
		}
	}

}
