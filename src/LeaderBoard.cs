/*
 * Shows the stored top list for the current game mode and clears it on request. Start hides the
 * other mode's title and rows, reads names and values from PlayerPrefs into temporary arrays, and
 * writes them into the labels. The ScoreReset event runs a coroutine that plays the button sound,
 * waits half a second, and overwrites both the labels and the stored keys with DEFAULT and 0.
 */
using UnityEngine;
using System.Collections;

public class LeaderBoard : MonoBehaviour
{
	public GameObject txtSTitle;
	public GameObject txtDTitle;
	public UILabel[] txtSNames;
	public UILabel[] txtDNames;
	public UILabel[] txtSScores;
	public UILabel[] txtDScores;
	
	private void OnEnable()
	{
		//subscribe function handler to game event
    	GameEventManager.ScoreReset += OnScoreReset;
	}

	private void OnDisable()
	{
		//unsubscribe function handler to game event
    	GameEventManager.ScoreReset -= OnScoreReset;
	}
	
	private void Start()
	{
		// The label arrays must hold at least MaxScoreEntries items, since every loop indexes them
		// up to that count.
		string[] tempNameArray = new string[GameManager.Instance.MaxScoreEntries];
		int[] tempScoreArray = new int[GameManager.Instance.MaxScoreEntries];
		int[] tempDistScoreArray = new int[GameManager.Instance.MaxScoreEntries];
		
		//[ if game mode is points
		if(GameManager.Instance.gMode == GameManager.GameMode.POINTS) {
			//[ hide distance board
			txtDTitle.active = false;
			
			//[ hide board's children
			for(int di = 0; di < GameManager.Instance.MaxScoreEntries; di++) {
				// Hiding the distance rows and reading the points keys share one loop over the
				// table.
				txtDNames[di].gameObject.active = false;
				txtDScores[di].gameObject.active = false;
				//[ get scores
				tempNameArray[di] = PlayerPrefs.GetString("sName" + di);
				tempScoreArray[di] = PlayerPrefs.GetInt("sScore" + di);
			}
				
			for(int i = 0; i < GameManager.Instance.MaxScoreEntries; i++)
			{
				//[ assign scores
				txtSNames[i].text = tempNameArray[i];
				// The scores are ints, so f0 prints the whole number.
				txtSScores[i].text = tempScoreArray[i].ToString("f0");
			}
		}
		
		//[ if game mode is distance
		if(GameManager.Instance.gMode == GameManager.GameMode.METERS) {
			//[ hide points board
			txtSTitle.active = false;
			
			//[ hide board's children
			for(int di = 0; di < GameManager.Instance.MaxScoreEntries; di++) {
				txtSNames[di].gameObject.active = false;
				txtSScores[di].gameObject.active = false;
				//[ get scores
				tempNameArray[di] = PlayerPrefs.GetString("dName" + di);
				tempDistScoreArray[di] = PlayerPrefs.GetInt("dScore" + di);
			}
				
			for(int i = 0; i < GameManager.Instance.MaxScoreEntries; i++)
			{
				//[ assign scores
				txtDNames[i].text = tempNameArray[i];
				txtDScores[i].text = tempDistScoreArray[i].ToString("f0");
			}
		}
	}
	
	public void OnScoreReset()
	{
		StartCoroutine(ScoreReset());
	}
	
	/// <summary>
	/// Resets only the board for the active mode; the other mode's keys keep their stored values.
	/// </summary>
	private IEnumerator ScoreReset()
	{
		AudioHelper.CreatePlayAudioObject(GameManager.Instance.buttonSound, 1f, false, "Game Button Sound");
		yield return new WaitForSeconds(0.5f);
		
		//[ reset game points
		if(GameManager.Instance.gMode == GameManager.GameMode.POINTS) {
			for(int i = 0; i < GameManager.Instance.MaxScoreEntries; i++)
			{
				txtSNames[i].text = "DEFAULT";
				txtSScores[i].text = "0";
				// The stored values are read back from the labels, so the saved name is DEFAULT
				// and the saved score parses to 0, matching what is shown.
				PlayerPrefs.SetString("sName" + i, txtSNames[i].text.ToUpper());
				PlayerPrefs.SetInt("sScore" + i, int.Parse(txtSScores[i].text));
			}
		}	
		//[ reset game distance
		if(GameManager.Instance.gMode == GameManager.GameMode.METERS) {
			for(int i = 0; i < GameManager.Instance.MaxScoreEntries; i++)
			{
				txtDNames[i].text = "DEFAULT";
				txtDScores[i].text = "0";
				PlayerPrefs.SetString("dName" + i, txtDNames[i].text.ToUpper());
				PlayerPrefs.SetInt("dScore" + i, int.Parse(txtDScores[i].text));
			}
		}	
	}
}
