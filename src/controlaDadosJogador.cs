/*
 * Stores the player's data in PlayerPrefs behind get/set pairs: sound, chosen car, money, name,
 * unlocked cars and the highest mission reached. It keeps one static instance and sends score
 * uploads through the controlaScores component required on the same object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[RequireComponent (typeof (controlaScores))]
public class controlaDadosJogador : MonoBehaviour {

	[HideInInspector]
	public controlaScores pontuacoes;

	public static controlaDadosJogador instance = null;

	void Awake () {

		if (instance == null) {
			instance = this;
		} else if (instance != this) {
			// Destroy is deferred, so the line below still runs on a duplicate before it goes
			// away.
			Destroy (gameObject);
		}
		pontuacoes = GetComponent<controlaScores>();

	}

	public void setSom(bool estado){
		if (estado) {
			PlayerPrefs.SetInt ("som", 1);
		} else {
			PlayerPrefs.SetInt ("som", 0);
		}
		PlayerPrefs.Save ();
	}

	public bool getSom(){
		// Sound counts as on when it has never been saved.
		return PlayerPrefs.GetInt ("som", 1) == 1;
	}


	public void setCarroAtual(int ncarro){
		PlayerPrefs.SetInt ("carroAtual", ncarro);
		PlayerPrefs.Save ();
	}

	public int getCarroAtual(){
		return PlayerPrefs.GetInt ("carroAtual", 0);
	}

	public void setDinheiro(float dinheiro){
		PlayerPrefs.SetFloat ("dinheiro", dinheiro);
		PlayerPrefs.Save ();
	}

	public float getDinheiro(){
		return PlayerPrefs.GetFloat ("dinheiro", 0.0F);
	}

	public void setNome(string nome){
		PlayerPrefs.SetString ("nome", nome);
		PlayerPrefs.Save ();
	}

	public string getNome(){
		return PlayerPrefs.GetString ("nome", string.Empty);
	}

	public void uploadScore(){
		if (getNome () != string.Empty) {
			// The uploaded score is the stored money truncated to an int; nothing is sent while
			// the name is empty.
			pontuacoes.AddNewHighscore (getNome (), (int)getDinheiro ());
		}
	}

	public string getEstadoCarros(){
		// Unlock state is one character per car, with '1' meaning unlocked; the default unlocks
		// only the first of five cars.
		return PlayerPrefs.GetString ("estadoCarros", "10000");
	}


	public int getEstadoCarro(int n){
		// Reads car n's digit, so n must be within the string's length.
		return int.Parse( getEstadoCarros().Substring(n, 1));
	}

	public void desbloqueaCarro(int n){
		string temp=getEstadoCarros();
		string esquerda= temp.Substring (0, n);
		// Rebuilds the string with position n set to '1': "10000" with n = 2 gives "10" + "1" +
		// "00" = "10100".
		string direita = temp.Substring(n+1, temp.Length-n-1);
		temp=esquerda+"1"+direita;
		PlayerPrefs.SetString ("estadoCarros", temp);
	}

	public int getUltimaMissao(){
		return PlayerPrefs.GetInt ("missao", 0);
	}

	//guarda última missão
	public void setUltimaMissao(int missao){
		// Only a higher mission is stored, so replaying an earlier mission keeps the best one
		// reached.
		if(missao > getUltimaMissao())
		{
			PlayerPrefs.SetInt ("missao", missao);
			PlayerPrefs.Save ();
		}
	}

}
