using UnityEngine;

#region "Event Classes"

/// <summary>
/// Handles the game events.
/// </summary>
public static class GameEventManager 
{
	// handles state events
	public delegate void GameEvent();
	
	// handles sound events
	public delegate void SoundEvent(AudioClip clip, Vector3 pos);
	
	// handles music events
	public delegate void MusicEvent(AudioSource source, AudioClip clip, float duration, bool loop);

	// handles score events
	public delegate void ScoreEvent(int amount);
	
	/// <summary>
	/// Trigger the GameLoad event.
	/// </summary>
	public static void TriggerGameLoad()
	{
		// An event with no subscribers is null, and invoking it would throw. Every trigger below
		// checks for this first.
		if (GameLoad != null)
		{
			GameLoad();
		}
	}
	
	/// <summary>
	/// Trigger the GameIntro event.
	/// </summary>
	public static void TriggerGameIntro()
	{
		if (GameIntro != null)
		{
			GameIntro();
		}
	}	
	
	/// <summary>
	/// Trigger the GameStart event.
	/// </summary>
	public static void TriggerGameStart()
	{
		if (GameStart != null)
		{
			GameStart();
		}
	}
	
	/// <summary>
	/// Trigger the GameOptions event.
	/// </summary>
	public static void TriggerGameOptions()
	{
		if (GameOptions != null)
		{
			GameOptions();
		}
	}
	
	/// <summary>
	/// Trigger the GameCredits event.
	/// </summary>
	public static void TriggerGameCredits()
	{
		if (GameCredits != null)
		{
			GameCredits();
		}
	}
	
	/// <summary>
	/// Trigger the GamePause event.
	/// </summary>
	public static void TriggerGamePause()
	{
		if (GamePause != null)
		{
			GamePause();
		}
	}
	
	/// <summary>
	/// Trigger the GameUnPause event.
	/// </summary>
	public static void TriggerGameUnPause()
	{
		if (GameUnPause != null)
		{
			GameUnPause();
		}
	}
	
	/// <summary>
	/// Trigger the GameOver event.
	/// </summary>
	public static void TriggerGameOver()
	{
		if (GameOver != null)
		{
			GameOver();
		}
	}
	
	/// <summary>
	/// Trigger the GameWon event.
	/// </summary>
	public static void TriggerGameWon()
	{
		if (GameWon != null)
		{
			GameWon();
		}
	}
	
	/// <summary>
	/// Trigger the GameRestart event.
	/// </summary>
	public static void TriggerGameRestart()
	{
		if (GameRestart != null)
		{
			// GUIManager resets its counters immediately. GameManager waits one second, then
			// resets its values and loads "Game".
			GameRestart();
		}
	}	
	
	/// <summary>
	/// Trigger the GameReset event.
	/// </summary>
	public static void TriggerGameReset()
	{
		if (GameReset != null)
		{
			GameReset();
		}
	}
	
	/// <summary>
	/// Trigger the GameLeaderBoard event.
	/// </summary>
	public static void TriggerGameLeaderBoard()
	{
		if (GameLeaderBoard != null)
		{
			GameLeaderBoard();
		}
	}
	
	/// <summary>
	/// Trigger the GameHighScores event.
	/// </summary>
	public static void TriggerGameHighScores()
	{
		if (GameHighScores != null)
		{
			GameHighScores();
		}
	}
	
	/// <summary>
	/// Trigger the GameMenu event.
	/// </summary>
	public static void TriggerGameMenu()
	{
		if (GameMenu != null)
		{
			GameMenu();
		}
	}
	
	/// <summary>
	/// Trigger the GamePopupMenu event.
	/// </summary>
	public static void TriggerGamePopupMenu()
	{
		// Each call toggles GUIManager's popup between open and closed. That menu's colliders are
		// off until its tween ends.
		if (GamePopupMenu != null)
		{
			GamePopupMenu();
		}
	}
	
	/// <summary>
	/// Trigger the GameHelp event.
	/// </summary>
	public static void TriggerGameHelp()
	{
		if (GameHelp != null)
		{
			GameHelp();
		}
	}
	
	/// <summary>
	/// Trigger the GameLevelSelect event.
	/// </summary>
	public static void TriggerGameLevelSelect()
	{
		if (GameLevelSelect != null)
		{
			GameLevelSelect();
		}
	}
	
	/// <summary>
	/// Trigger the GameLevelNext event.
	/// </summary>
	public static void TriggerGameLevelNext()
	{
		if (GameLevelNext != null)
		{
			GameLevelNext();
		}
	}
	
	/// <summary>
	/// Trigger the GameLevelPrevious event.
	/// </summary>
	public static void TriggerGameLevelPrevious()
	{
		if (GameLevelPrevious != null)
		{
			GameLevelPrevious();
		}
	}

	/// <summary>
	/// Trigger the GamePickupAction event.
	/// </summary>
	public static void TriggerGamePickupAction()
	{
		if (GamePickupAction != null)
		{
			GamePickupAction();
		}
	}
	
	/// <summary>
	/// Trigger the GameScoreUpdate event.
	/// </summary>
	public static void TriggerGameScoreUpdate(int amount)
	{
		if (GameScoreUpdate != null)
		{
			// Both GUIManager and GameManager add the amount to their own totals. GUIManager
			// floors its total at zero while GameManager does not, so the two can differ after
			// negative amounts.
			GameScoreUpdate(amount);
		}
	}
	
	/// <summary>
	/// Trigger the GameDistanceUpdate event.
	/// </summary>
	public static void TriggerGameDistanceUpdate(int amount)
	{
		if (GameDistanceUpdate != null)
		{
			GameDistanceUpdate(amount);
		}
	}
	
	/// <summary>
	/// Trigger the GameLevelUpdate event.
	/// </summary>
	public static void TriggerGameLevelUpdate(int amount)
	{
		if (GameLevelUpdate != null)
		{
			GameLevelUpdate(amount);
		}
	}
	
	/// <summary>
	/// Trigger the GameTriesUpdate event.
	/// </summary>
	public static void TriggerGameTriesUpdate(int amount)
	{
		if (GameTriesUpdate != null)
		{
			GameTriesUpdate(amount);
		}
	}
	
	/// <summary>
	/// Trigger the GameLivesUpdate event.
	/// </summary>
	public static void TriggerGameLivesUpdate(int amount)
	{
		if (GameLivesUpdate != null)
		{
			// Both subscribers clamp lives to 0..3. GUIManager also uses the previous count to
			// choose which icon to change.
			GameLivesUpdate(amount);
		}
	}
	
	/// <summary>
	/// Trigger the GameIconsUpdate event.
	/// </summary>
	public static void TriggerGameIconsUpdate(int amount)
	{
		if (GameIconsUpdate != null)
		{
			GameIconsUpdate(amount);
		}
	}
	
	/// <summary>
	/// Trigger the GameTimesUpdate event.
	/// </summary>
	public static void TriggerGameTimesUpdate(int amount)
	{
		if (GameTimesUpdate != null)
		{
			// The amount is seconds added to the overlay timer, which is capped at 720.
			GameTimesUpdate(amount);
		}
	}
	
	/// <summary>
	/// Trigger the GameCoinsUpdate event.
	/// </summary>
	public static void TriggerGameCoinsUpdate(int amount)
	{
		if (GameCoinsUpdate != null)
		{
			GameCoinsUpdate(amount);
		}
	}
	
	/// <summary>
	/// Trigger the GameZonesUpdate event.
	/// </summary>
	public static void TriggerGameZonesUpdate(int amount)
	{
		if (GameZonesUpdate != null)
		{
			GameZonesUpdate(amount);
		}
	}
	
	/// <summary>
	/// Trigger the GameWavesUpdate event.
	/// </summary>
	public static void TriggerGameWavesUpdate(int amount)
	{
		if (GameWavesUpdate != null)
		{
			GameWavesUpdate(amount);
		}
	}
	
	/// <summary>
	/// Trigger the GameCargoUpdate event.
	/// </summary>
	public static void TriggerGameCargoUpdate(int amount)
	{
		if (GameCargoUpdate != null)
		{
			GameCargoUpdate(amount);
		}
	}
	
	/// <summary>
	/// Trigger the GameCargoMaxUpdate event.
	/// </summary>
	public static void TriggerGameCargoMaxUpdate(int amount)
	{
		if (GameCargoMaxUpdate != null)
		{
			GameCargoMaxUpdate(amount);
		}
	}
	
	/// <summary>
	/// Trigger the ScoreReset event.
	/// </summary>
	public static void TriggerScoreReset()
	{
		if (ScoreReset != null)
		{
			ScoreReset();
		}
	}
	
	/// <summary>
	/// Trigger the ScoreSave event.
	/// </summary>
	public static void TriggerScoreSave()
	{
		if (ScoreSave != null)
		{
			ScoreSave();
		}
	}	
	
	/// <summary>
	/// Trigger the EntitySpawn event.
	/// </summary>
	public static void TriggerEntitySpawn()
	{
		if (EntitySpawn != null)
		{
			EntitySpawn();
		}
	}
	
	/// <summary>
	/// Trigger the EntityDamage event.
	/// </summary>
	public static void TriggerEntityDamage()
	{
		if (EntityDamage != null)
		{
			EntityDamage();
		}
	}
	
	/// <summary>
	/// Trigger the EntityDeath event.
	/// </summary>
	public static void TriggerEntityDeath()
	{
		if (EntityDeath != null)
		{
			EntityDeath();
		}
	}
	
	/// <summary>
	/// Trigger the EntityTaunt event.
	/// </summary>
	public static void TriggerEntityTaunt()
	{
		if (EntityTaunt != null)
		{
			EntityTaunt();
		}
	}
	
	/// <summary>
	/// Trigger the EntityIdle event.
	/// </summary>
	public static void TriggerEntityIdle()
	{
		if (EntityIdle != null)
		{
			EntityIdle();
		}
	}
	
	/// <summary>
	/// Trigger the EntityAttack event.
	/// </summary>
	public static void TriggerEntityAttack()
	{
		if (EntityAttack != null)
		{
			EntityAttack();
		}
	}
	
#endregion
	
#region "Events"
	
	/// <summary>
	/// These events are static, so subscribers outlive scene loads until they unsubscribe. A
	/// destroyed component left subscribed is still invoked.
	/// </summary>
	public static event GameEvent GameLoad;
	public static event GameEvent GameIntro;
	public static event GameEvent GameStart;
	public static event GameEvent GameMenu;
	public static event GameEvent GamePopupMenu;
	public static event GameEvent GameHelp;
	public static event GameEvent GameOptions; 
	public static event GameEvent GameCredits;
	public static event GameEvent GamePause;
	public static event GameEvent GameUnPause;
	public static event GameEvent GameOver;
	public static event GameEvent GameWon;
	public static event GameEvent GameRestart;
	public static event GameEvent GameReset;
	public static event GameEvent GameLeaderBoard;
	public static event GameEvent GameHighScores;
	public static event GameEvent GameLevelSelect;
	public static event GameEvent GameLevelNext;
	public static event GameEvent GameLevelPrevious;
	public static event GameEvent GamePickupAction;
	public static event GameEvent ScoreReset;
	public static event GameEvent ScoreSave;
	
	public static event GameEvent EntitySpawn;
	public static event GameEvent EntityIdle;
	public static event GameEvent EntityDamage;
	public static event GameEvent EntityDeath;
	public static event GameEvent EntityTaunt;
	public static event GameEvent EntityAttack;
	
	// event variables
	public static event ScoreEvent GameScoreUpdate;
	/// <summary>
	/// Distance carries an absolute value that replaces the old one. The other ScoreEvent values
	/// here are added as deltas by their handlers.
	/// </summary>
	public static event ScoreEvent GameDistanceUpdate;
	public static event ScoreEvent GameLevelUpdate;
	public static event ScoreEvent GameZonesUpdate;
	public static event ScoreEvent GameWavesUpdate;
	public static event ScoreEvent GameLivesUpdate;
	public static event ScoreEvent GameTriesUpdate;
	public static event ScoreEvent GameIconsUpdate;
	public static event ScoreEvent GameTimesUpdate;
	public static event ScoreEvent GameCoinsUpdate;
	public static event ScoreEvent GameCargoUpdate;
	public static event ScoreEvent GameCargoMaxUpdate;
	
#endregion
}
