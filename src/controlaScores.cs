/*
 * Talks to an online leaderboard over HTTP with Unity's WWW class. Start downloads the table,
 * parses its pipe-separated lines into highscoresList and fills txtPontuacoes. AddNewHighscore and
 * deleteHighscore start request coroutines that only log whether the request worked. Writes put
 * the private code in the request path, and reads put the public code there.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

public class controlaScores : MonoBehaviour {

	//Remember to use YOUR OWN Private and Public keys.
	//Each key gives access to post and read from your database table. (Make sure it is kept secret.)

	const string privateCode = "YOUR_PRIVATE_CODE";

	const string publicCode = "YOUR_PUBLIC_CODE";
	const string webURL = "http://dreamlo.com/lb/";

	/// <summary>
	/// Replaced by each successful download; null until the first one arrives.
	/// </summary>
	public Highscore[] highscoresList;

	/// <summary>
	/// Labels are filled in list order, and labels beyond the list's length show "-".
	/// </summary>
	public Text[] txtPontuacoes;

	const char delimiter = '|';
	const char lineSplitter = '\n';

	public void Start()
	{
		DownloadHighscores();
	}

	//guarda o highscore
	public void AddNewHighscore(string username, int score)
	{
		// A username of "-" is never uploaded; preencheTXT uses the same text for empty slots.
		if (username == "-") {
			return;
		}
		StartCoroutine(UploadNewHighscore(username,score));
	}

	//verifica se o nome existe na tabela, nunca testado
	public bool nomeExiste(string nome){

		// Checks only the last downloaded list, so names added since then are not found.
		foreach (Highscore elem in highscoresList) {
			if (elem.username == nome) {
				return true;
			}
		}
		return false;
	}

	IEnumerator UploadNewHighscore(string username, int score)
	{
		// The name is URL-escaped so spaces or slashes cannot break the path; the score goes in as
		// plain digits.
		WWW www = new WWW(webURL + privateCode + "/add/" + WWW.EscapeURL(username) + "/" + score);
		yield return www;

		if (string.IsNullOrEmpty(www.error))
			print("Upload Successful");
		else {
			print("Error uploading: " + www.error);
		}
	}

	//função de download dos highscores
	public void DownloadHighscores(){
		// Started by method name, so it can also be stopped by that same name.
		StartCoroutine("DownloadHighscoresFromDatabase");
	}
	IEnumerator DownloadHighscoresFromDatabase()
	{
		WWW www = new WWW(webURL + publicCode + "/pipe/");
		yield return www;

		if (string.IsNullOrEmpty(www.error)) {
			FormatHighscores(www.text);

			//se tivermos textos para converter
			if (txtPontuacoes != null && txtPontuacoes.Length>0) {
				preencheTXT ();
			}
		}
		else {
			print("Error Downloading: " + www.error);
		}
	}

	void FormatHighscores(string textStream)
	{
		// Each non-empty line is one entry whose first two fields are name and score;
		// "player|120|..." gives ("player", 120).
		string[] entries = textStream.Split(new char[] { lineSplitter },StringSplitOptions.RemoveEmptyEntries);
		highscoresList = new Highscore[entries.Length];

		for(int i = 0; i<entries.Length; i ++)
		{
			string[] entryInfo = entries[i].Split(delimiter);
			// A line with fewer than two fields stops parsing, and the slots after it keep the
			// default struct with a null name and a score of 0.
			if (entryInfo.Length  < 2) {
				break;
			}
			string username = entryInfo[0];
			// int.Parse throws if the score field is not a number.
			int score = int.Parse(entryInfo[1]);
			highscoresList[i] = new Highscore(username,score);
		}
	}

	//preenche as textbox com as pontuações
	public void preencheTXT(){
		
			for (int i = 0; i < txtPontuacoes.Length; i++) {
			if (i < highscoresList.Length) {
				// Each label shows the name, a euro sign and the score.
				txtPontuacoes [i].text = highscoresList [i].username + " € " + highscoresList [i].score;
			} else {
				txtPontuacoes [i].text = "-";
			}
				
			}

	}

	public struct Highscore{
		public string username;
		public int score;

		public Highscore(string _username, int _score){
			username = _username;
			score = _score;
		}
	}

	public void deleteHighscore(string nome){
		StartCoroutine (iDeleteHighscore(nome));
	}

	IEnumerator iDeleteHighscore(string username){
		// Deletion uses only the escaped username, so it removes that name's entry.
		WWW www = new WWW(webURL + privateCode + "/delete/" + WWW.EscapeURL(username));
		yield return www;

		if (string.IsNullOrEmpty(www.error))
			print("Delete Successful");
		else {
			print("Error deleting: " + www.error);
		}
	}

}
