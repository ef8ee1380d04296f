using UnityEngine;
using System.Collections;

/// <summary>
/// Shows the mode's counter, starts game music, runs a 3-2-1 countdown, then sets lives and lets
/// the ship move.
/// </summary>
public class GameControl : MonoBehaviour
{
	public GameObject[] countDown;
	public GameObject pointsTitle;
	public GameObject metersTitle;
	public GameObject points;
	public GameObject meters;

	/// <summary>
	/// Static so the game music object outlives a scene reload and is not created twice.
	/// </summary>
	public static GameObject gameMusicObject;
	private float tempVolume;
	
	public Ship ship;

	private IEnumerator Start()
	{
		// Digits start hidden; countDown[2] is shown first as "3" and countDown[0] last as "1".
		countDown[0].active = false;
		countDown[1].active = false;
		countDown[2].active = false;
		
		//[ if game mode is set to points
		if(GameManager.Instance.gMode == GameManager.GameMode.POINTS) {
			//[ display points title
			metersTitle.active = meters.active = false;
			pointsTitle.active = points.active = true;
		}
		
		//[ if game mode is set to distance
		if(GameManager.Instance.gMode == GameManager.GameMode.METERS) {
			//[ display meters title
			metersTitle.active = meters.active = true;
			pointsTitle.active = points.active = false;
		}
		
		//[ if there's a MenuManager audio in the scene
		if(MenuManager.menuMusicObject != null) {
			//[ fade out the menu music as the game begins
			StartCoroutine(AudioHelper.FadeAudioObject(MenuManager.menuMusicObject, -2.0f));			
		}
		
		//[ if the audio doesnt exist
		if(gameMusicObject == null) {
			//[ create and fade the game music
			gameMusicObject = AudioHelper.CreateGetPlayAudioObject(GameManager.Instance.gameMusic, 0.5f, true, GameManager.Instance.audioFadeVolumeMinClip, true);
			// The music is created near the minimum fade volume and faded up here.
			StartCoroutine(AudioHelper.FadeAudioObject(gameMusicObject, 2.0f));
		}
		
		// Gives the scene and the menu music fade two seconds before the countdown starts.
		yield return new WaitForSeconds(2);
		
		//[ set player transform
		ship = GameObject.FindGameObjectWithTag("Player").GetComponent<Ship>();
		
		// Each digit shrinks from 200 to 62 and fades out over the one second before the next.
		countDown[2].active = true;
		//[ display 3
		NGUIHelper.OnUITweenScale(countDown[2], 1.0f, new Vector2(200, 200), new Vector2(62, 62), -1);
		NGUIHelper.OnUITweenColor(countDown[2], 1.0f, Color.white, Color.clear);
		//[ sound effect
		AudioHelper.CreatePlayAudioObject(GameManager.Instance.countSound, 1f, false, "Count Down Sound");
		
		//[ wait
		yield return new WaitForSeconds(1);
		
		countDown[1].active = true;
		//[ display 2
		NGUIHelper.OnUITweenScale(countDown[1], 1.0f, new Vector2(200, 200), new Vector2(62, 62), -1);
		NGUIHelper.OnUITweenColor(countDown[1], 1.0f, Color.white, Color.clear);
		//[ sound effect
		AudioHelper.CreatePlayAudioObject(GameManager.Instance.countSound, 1f, false, "Count Down Sound");
		
		//[ wait
		yield return new WaitForSeconds(1);
		
		countDown[0].active = true;
		//[ display 1
		NGUIHelper.OnUITweenScale(countDown[0], 1.0f, new Vector2(200, 200), new Vector2(62, 62), -1);
		NGUIHelper.OnUITweenColor(countDown[0], 1.0f, Color.white, Color.clear);
		//[ sound effect
		AudioHelper.CreatePlayAudioObject(GameManager.Instance.countSound, 1f, false, "Count Down Sound");
		
		//[ wait
		yield return new WaitForSeconds(1);
		
		//[ deactivate the count down once we're done
		countDown[0].active = false;
		countDown[1].active = false;
		countDown[2].active = false;
		
		//[ initial 3 lives
		GameManager.Instance.PlayerLives = 3;
		//[ set lives count
		GameEventManager.TriggerGameLivesUpdate(GameManager.Instance.PlayerLives);
		
		//[ player begin to move
		ship.SetMovementState(true);
	}
	
	/// <summary>
	/// Mutes or restores the game music; tempVolume keeps the last nonzero volume so unmuting
	/// brings it back.
	/// </summary>
	private void ToggleAudioVolume()
	{
		if(gameMusicObject != null) {
			// Only a nonzero volume is saved, so muting twice does not lose the volume to restore.
			if(gameMusicObject.GetComponent<AudioSource>().volume > 0)
				tempVolume = gameMusicObject.GetComponent<AudioSource>().volume;
			gameMusicObject.GetComponent<AudioSource>().volume = gameMusicObject.GetComponent<AudioSource>().volume > 0 ? 0 : tempVolume;
		}
	}
}
