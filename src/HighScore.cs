/*
 * Saves a finished run into a persistent top list in PlayerPrefs and slides the name input box in
 * and out. The GameHighScores event slides the box into view after one second. OnSubmit takes the
 * typed name, inserts the run's score or distance into the list for the current mode, slides the
 * box away and raises the popup-menu event. Points use the sName/sScore keys and distance uses
 * dName/dScore, the same keys the leaderboard reads.
 */
using UnityEngine;
using System.Collections;

public class HighScore : MonoBehaviour
{
	public UIInput input;
	
	private void OnEnable()
	{
		//subscribe function handler to game event
    	GameEventManager.GameHighScores += OnLoadHighScores;
	}

	private void OnDisable()
	{
		//unsubscribe function handler to game event
    	GameEventManager.GameHighScores -= OnLoadHighScores;
	}
	
	public void OnSubmit()
	{
		//[ set current player name
		GameManager.Instance.PlayerName = input.text;
		//[ if name is empty
		if(GameManager.Instance.PlayerName == string.Empty)
			//[ rename to default
			GameManager.Instance.PlayerName = "Default";
		
		//[ if game mode is points
		if(GameManager.Instance.gMode == GameManager.GameMode.POINTS)
			//[ set player points
			SubmitHighScore();
			
		//[ if game mode is distance
		if(GameManager.Instance.gMode == GameManager.GameMode.METERS)
			//[ set player distance
			SubmitHighDistance();
		
		//[ animate input textbox
		NGUIHelper.OnUITweenPosition(input.gameObject, 0.5f, new Vector2(-200,100), new Vector2(-200,450), -10);
		//[ display menu button
		GameEventManager.TriggerGamePopupMenu();
	}
	
	public void OnLoadHighScores()
	{
		StartCoroutine(LoadScores());
	}
	
	private IEnumerator LoadScores()
	{
		yield return new WaitForSeconds(1);
		//[ animate input textbox
		NGUIHelper.OnUITweenPosition(input.gameObject, 0.5f, new Vector2(-200,450), new Vector2(-200,100), -10);
	}
	
	private void SubmitHighDistance()
	{
		// Missing PlayerPrefs int keys read back as 0, so an unfilled table accepts any run of 0
		// or more.
		string[] tempDistanceNameArray = new string[GameManager.Instance.MaxScoreEntries];
		int[] tempDistanceArray = new int[GameManager.Instance.MaxScoreEntries];
		int newDistance = GameManager.Instance.GameDistance;
		
		for(int di = 0; di < GameManager.Instance.MaxScoreEntries; di++)
		{
			tempDistanceNameArray[di] = PlayerPrefs.GetString("dName" + di);
			tempDistanceArray[di] = PlayerPrefs.GetInt("dScore" + di);
		}
		// One slot larger than the table, so the entry pushed off the bottom has somewhere to go.
		// Only the first MaxScoreEntries slots are saved, so that entry is dropped.
		string[] newDistanceNameArray = new string[GameManager.Instance.MaxScoreEntries + 1];
		int[] newDistanceArray = new int[GameManager.Instance.MaxScoreEntries + 1];

		bool actionDis = false;
		// With the stored list highest first, entries above the new value are copied across. The
		// first entry at or below it is replaced by the new run, and that entry and all after it
		// shift down one slot. For example, stored 500, 300, 100 with a new 300 gives 500, 300
		// (new), 300 (old), and 100 is dropped; a tie puts the new run ahead of the old one.
		for(int d = 0; d < GameManager.Instance.MaxScoreEntries; d++)
		{
			if(tempDistanceArray[d] > newDistance) {
				newDistanceNameArray[d] = tempDistanceNameArray[d];
				newDistanceArray[d] = tempDistanceArray[d];
			}
			else {
				if(tempDistanceArray[d] <= newDistance && actionDis == false) {
					newDistanceNameArray[d] = GameManager.Instance.PlayerName;
					newDistanceArray[d] = newDistance;
					actionDis = true;
				}
				//[ second part
				newDistanceNameArray[d+1] = tempDistanceNameArray[d];
				newDistanceArray[d+1] = tempDistanceArray[d];
			}
		}
		
		// Writes the merged table back over keys 0 to MaxScoreEntries - 1.
		for(int r = 0; r < GameManager.Instance.MaxScoreEntries; r++)
		{
			tempDistanceNameArray[r] = newDistanceNameArray[r];
			tempDistanceArray[r] = newDistanceArray[r];
			PlayerPrefs.SetString("dName" + r, tempDistanceNameArray[r]);
			PlayerPrefs.SetInt("dScore" + r, tempDistanceArray[r]);
		}
	}
	
	/// <summary>
	/// Same insertion as SubmitHighDistance, applied to GameScore and the points keys.
	/// </summary>
	private void SubmitHighScore()
	{
		string[] tempPointNameArray = new string[GameManager.Instance.MaxScoreEntries];
		int[] tempPointsArray = new int[GameManager.Instance.MaxScoreEntries];
		int newScore = GameManager.Instance.GameScore;
		
		for(int i = 0; i < GameManager.Instance.MaxScoreEntries; i++)
		{
			tempPointNameArray[i] = PlayerPrefs.GetString("sName" + i);
			tempPointsArray[i] = PlayerPrefs.GetInt("sScore" + i);
		}
		string[] newPointNameArray = new string[GameManager.Instance.MaxScoreEntries + 1];
		int[] newPointsArray = new int[GameManager.Instance.MaxScoreEntries + 1];

		bool action = false;
		for(int j = 0; j < GameManager.Instance.MaxScoreEntries; j++)
		{
			if(tempPointsArray[j] > newScore) {
				newPointNameArray[j] = tempPointNameArray[j];
				newPointsArray[j] = tempPointsArray[j];
			}
			else {
				if(tempPointsArray[j] <= newScore && action == false) {
					newPointNameArray[j] = GameManager.Instance.PlayerName;
					newPointsArray[j] = newScore;
					action = true;
				}
				//[ second part
				newPointNameArray[j+1] = tempPointNameArray[j];
				newPointsArray[j+1] = tempPointsArray[j];
			}
		}
		
		for(int r = 0; r < GameManager.Instance.MaxScoreEntries; r++)
		{
			tempPointNameArray[r] = newPointNameArray[r];
			tempPointsArray[r] = newPointsArray[r];
			PlayerPrefs.SetString("sName" + r, tempPointNameArray[r]);
			PlayerPrefs.SetInt("sScore" + r, tempPointsArray[r]);
		}
	}
}
