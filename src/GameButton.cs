/*
 * Maps a button's configured type to one game action on click: most types fire a GameEventManager
 * event, link types call GameManager methods, and the audio type switches the game music volume.
 * WEAPONSELECT has no case and does nothing.
 */
using UnityEngine;

public class GameButton : MonoBehaviour
{
	public enum ButtonType
	{
		PLAY,
		PAUSE,
		MENU,
		SCORES,
		SCORESRESET,
		NEXT,
		PREVIOUS,
		LEVELSELECT,
		WEAPONSELECT,
		HELP,
		CREDITS,
		AUDIOTOGGLE,
		RESTART,
		POPUPMENU,
		URL_PELVEBEX,
		URL_LANLAZA,
		URL_JALDEVIA,
		URL_APPLE
	};

	public ButtonType bType;

	public void OnClick( )
	{
		switch( bType )
		{
		case ButtonType.PLAY:
			GameEventManager.TriggerGameStart();
			break;
		case ButtonType.RESTART:
			GameEventManager.TriggerGameRestart();
			break;
		case ButtonType.PAUSE:
		    GameObject pauseMessage = GameObject.FindGameObjectWithTag( "PauseMessage" );
		    // The same button both pauses and resumes: when already paused, the message is tweened
		    // to y 500 and the game unpauses, otherwise it is tweened to y 0 and the game pauses.
		    if( GameManager.Instance.GamePaused )
		    {
				NGUIHelper.OnUILabelSetText( pauseMessage, "Game Paused!");
		        NGUIHelper.OnUITweenPosition( pauseMessage, 0.0f, new Vector2( 0.0f, 500.0f ), new Vector2( 0.0f, 500.0f ), -1 /*inf.*/ );
				GameEventManager.TriggerGameUnPause();
		    } 
		    else 
		    {
				NGUIHelper.OnUILabelSetText( pauseMessage, "Game Paused!");
		        NGUIHelper.OnUITweenPosition( pauseMessage, 0.0f, new Vector2( 0.0f, 0.0f ), new Vector2( 0.0f, 0.0f ), -1 /*inf.*/ );
				GameEventManager.TriggerGamePause();
		    }
		    break;
		case ButtonType.MENU:
			// Zeroing lives first stops Ship.Update movement and Weapon firing, which both need
			// lives other than zero.
			GameManager.Instance.PlayerLives = 0;
			GameEventManager.TriggerGameMenu();
			break;
		case ButtonType.URL_PELVEBEX:
			GameManager.Instance.ClickedQuasaViaSoftware();
			break;
		case ButtonType.URL_APPLE:
			GameManager.Instance.ClickedITunesStoreLink();
			break;
		case ButtonType.URL_LANLAZA:
			GameManager.Instance.ClickedMideLix();
			break;
		case ButtonType.URL_JALDEVIA:
			GameManager.Instance.ClickedJaldevia();
			break;
		case ButtonType.POPUPMENU:
			GameEventManager.TriggerGamePopupMenu();
			break;
		case ButtonType.SCORES:
	   		GameManager.Instance.PlayerLives = 0;
			GameEventManager.TriggerGameLeaderBoard();
			break;
		case ButtonType.SCORESRESET:
			GameEventManager.TriggerScoreReset();
			break;
		case ButtonType.NEXT:
   			GameEventManager.TriggerGameLevelNext();
   			break;
		case ButtonType.PREVIOUS:
			GameEventManager.TriggerGameLevelPrevious();
			break;
		case ButtonType.LEVELSELECT:
			GameEventManager.TriggerGameLevelSelect();
			break;
		case ButtonType.HELP:
			GameEventManager.TriggerGameHelp();
			break;
		case ButtonType.CREDITS:
			GameEventManager.TriggerGameCredits();
			break;
		// audio toggle now just sets game music volume
		case ButtonType.AUDIOTOGGLE:
			if( GameControl.gameMusicObject != null )
			{
	        	// Any volume above zero becomes 0 and zero becomes 1, so a partial volume such as
	        	// 0.5 is muted rather than raised.
	        	GameControl.gameMusicObject.GetComponent<AudioSource>().volume = ( GameControl.gameMusicObject.GetComponent<AudioSource>().volume > 0.0f) ? 0.0f : 1.0f;
			}
			break;
		}
	}
}
