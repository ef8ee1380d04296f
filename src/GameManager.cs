using UnityEngine;
using System.Collections;

using System.Collections.Generic;

/// <summary>
/// Persistent manager that survives scene loads. It loads scenes after a button sound and keeps
/// score, distance and lives in step with the event hub.
/// </summary>
public class GameManager : MonoBehaviour
{
	// GameMode settings
	public GameMode gMode = GameMode.POINTS;
	
	public enum GameMode
	{
		METERS,		
		POINTS
	}
	
	// GameSpeed settings
	public GameSpeed gSpeed = GameSpeed.NORMAL;
	
	public enum GameSpeed
	{
		NORMAL,
		FAST
	}
	
	// ContinueState settings
	public ContinueState cState = ContinueState.ToMenu;
	
	public enum ContinueState
	{
		ToMenu,
		ToGame
	}
	
	// Sounds
	public AudioClip gameMusic;
	public AudioClip introMusic;
	public AudioClip menuMusic;
	public AudioClip endMusic;
	// Values used in countdown to blast off
	public AudioClip countSound;
	// Values used to determine when Player shoots
	public AudioClip shipFireSound;
	// Values used to determine when Player earns and extra life
	public AudioClip extraLifeSound;
	// Values used to determine when Player captures a Shield
	public AudioClip shieldSound;
	public AudioClip shieldDownSound;
	// Values used to determine when Player captures a Bomb
	public AudioClip bombSound;
	// Values used to determine when Player reaches maximum times
	public AudioClip maxPointsSound;
	// Values used to determine when Player beats the leader
	public AudioClip highScoreSound;
	// Values used to determine when a block is destroyed
	public AudioClip blockDeathSound;
	public AudioClip buttonSound;
	public AudioClip toggleSound;
	
	// Animations
	public AnimationClip audioFadeVolumeMinClip;
	
	// Game Objects
	public GameObject pointsPrefab;
	public GameObject bigBombPrefab;
	
	// Messages
	public bool resetGameState;
	private int maxEntryCount = 5;
	public GameManager()
	{
	}
	
	// used to call class singleton method
	private static GameManager instance = null;
	
	public static GameManager Instance
	{
		get 
		{
			if (instance == null)
			{
				// Reading Instance before any GameManager has woken creates a bare object. Its
				// Awake then points instance at itself. Inspector-assigned sounds and flags are
				// empty on such an object.
				instance = new GameObject("GameManager").AddComponent<GameManager>();	
			}
			return instance;
		}
	}
	
	#region "Properties"
	
	public int SceneLevel { get; set; }
	public int GameScore { get; set; }
	public int PlayerLives { get; set; }
	public int PlayerCargo { get; set; }
	public int PlayerTime { get; set; }
	public int GameDistance { get; set; }
	public string PlayerName { get; set; }
	public bool skipLoadScreens;
	public bool invincibility;
	
	/// <summary>
	/// Set the max leader score entries that will be checked and saved
	/// </summary>
	public int MaxScoreEntries
	{
		get 
		{
			return maxEntryCount;
		}
		set
		{
			maxEntryCount = value;
		}
	}
	
	#endregion
	
	// main player properties
	#region "States"
	
	public bool GamePaused { get; set; }
	public bool InCutScene { get; set; }
	/// <summary>
	/// This is a counter rather than a flag, and every game load resets it to 0.
	/// </summary>
	public int InCollision { get; set; }

	#endregion
	
	// called when script gets active (much like awake)
	void OnEnable()
	{
		GameEventManager.GameIntro += OnLoadIntro;
		GameEventManager.GameStart += OnLoadGame;
		GameEventManager.GameMenu += OnLoadMenu;
		GameEventManager.GameLeaderBoard += OnLoadLeaderBoard;
		GameEventManager.GameCredits += OnLoadCredits;
		GameEventManager.GamePause += OnPause;
		GameEventManager.GameUnPause += OnUnPause;
		GameEventManager.GameRestart += OnGameRestart;
		GameEventManager.GameScoreUpdate += OnScoreUpdate;
		GameEventManager.GameLivesUpdate += OnLivesUpdate;
		GameEventManager.GameDistanceUpdate += OnDistanceUpdate;
	}
	
	// called when script is disabled
	void OnDisable()
	{
		GameEventManager.GameIntro -= OnLoadIntro;
		GameEventManager.GameStart -= OnLoadGame;
		GameEventManager.GameMenu -= OnLoadMenu;
		GameEventManager.GameLeaderBoard -= OnLoadLeaderBoard;
		GameEventManager.GameCredits -= OnLoadCredits;
		GameEventManager.GamePause -= OnPause;
		GameEventManager.GameUnPause -= OnUnPause;
		GameEventManager.GameRestart -= OnGameRestart;
		GameEventManager.GameScoreUpdate -= OnScoreUpdate;
		GameEventManager.GameLivesUpdate -= OnLivesUpdate;
		GameEventManager.GameDistanceUpdate -= OnDistanceUpdate;
	}
	
	// use this for initialization
	void Awake()
	{
		// set instance to this singleton class
		instance = this;
		
		// makes sure there is persistence between scenes
		DontDestroyOnLoad(instance);
		
	}
	
	void Start()
	{
		// skip loading screens if testing
		if (skipLoadScreens) 
		{
			GameEventManager.TriggerGameMenu();
		}
		
		// The saved flag is cleared before it is read back below, so a reset run takes the
		// first-run branch.
		if (resetGameState) {
			PlayerPrefsX.setInitialState = false;
			PlayerPrefsX.SetBool("iniState", false);
		}
		
		// set game state
		// check for first music state
		PlayerPrefsX.setInitialState = PlayerPrefsX.GetBool("iniState");
		
		// initialize game state on first run
		if (!PlayerPrefsX.setInitialState)
		{
			// The flag is saved as true, but setInitialState stays false for the rest of this
			// session.
			PlayerPrefsX.SetBool("iniState", true);
		}
	}
	
	public void OnGameRestart()
	{
		StartCoroutine(GameRestart());
	}
	
	// reset the values and restart the level
	private IEnumerator GameRestart()
	{
		AudioHelper.CreatePlayAudioObject(buttonSound, 1f, false, "GameButtonSound");
		// The one-second wait lets the button sound start before LoadLevel replaces the scene.
		yield return new WaitForSeconds(1f);
		
		// Values are reset after the wait, just before loading. LoadGame resets them before its
		// wait.
		GameScore = 0;
		GameDistance = 0;
		PlayerName = "Default";
		// Three matches the upper bound that OnLivesUpdate clamps to.
		PlayerLives = 3;
		InCollision = 0;
		
		Application.LoadLevel("Game");
		yield return null;
	}
	
	/// <summary>
	/// Raises the intro load event.
	/// </summary>
	public void OnLoadIntro()
	{		
		StartCoroutine(LoadIntro());
	}

	//Loads the intro menu
	private IEnumerator LoadIntro()
	{
		AudioHelper.CreatePlayAudioObject(buttonSound, 1f, false, "GameButtonSound");
		yield return new WaitForSeconds(1f);
		
		// load game intro
		Application.LoadLevel("Intro");
		yield return null;
	}
	
	/// <summary>
	/// Raises the load game event.
	/// </summary>
	public void OnLoadGame()
	{
		StartCoroutine(LoadGame());
	}

	//Loads the game
	private IEnumerator LoadGame()
	{
		AudioHelper.CreatePlayAudioObject(buttonSound, 1f, false, "GameButtonSound");
		
		// init the base values
		GameScore = 0;
		GameDistance = 0;
		PlayerName = "Default";
		PlayerLives = 3;
		InCollision = 0;
		
		yield return new WaitForSeconds(1f);
		
		// load game scene
		Application.LoadLevel("Game");
		yield return null;
	}

	/// <summary>
	/// Raises the load menu event.
	/// </summary>
	public void OnLoadMenu()
	{
		StartCoroutine(LoadMenu());
	}
	
	//Loads the main menu
	private IEnumerator LoadMenu()
	{
		AudioHelper.CreatePlayAudioObject(buttonSound, 1f, false, "GameButtonSound");
		yield return new WaitForSeconds(1f);
		
		// load game menu
		Application.LoadLevel("Menu");
		yield return null;
	}
	
	/// <summary>
	/// Raises the load leader board event.
	/// </summary>
	public void OnLoadLeaderBoard()
	{
		StartCoroutine(LoadLeaderBoard());
	}
	
	// Loads the leader board
	private IEnumerator LoadLeaderBoard()
	{
		AudioHelper.CreatePlayAudioObject(buttonSound, 1f, false, "GameButtonSound");
		// The flag is set before the wait, so it is already true when the scene loads.
		MenuManager.didShowCoverScreen = true; // show cover screens
		yield return new WaitForSeconds(1f);
		
		// load game leaderboard
		Application.LoadLevel("LeaderBoard");
		yield return null;
	}
	
	/// <summary>
	/// Raises the load credits event.
	/// </summary>
	public void OnLoadCredits()
	{
		StartCoroutine(LoadCredits());
	}
	
	//Loads the credits screen
	private IEnumerator LoadCredits()
	{
		AudioHelper.CreatePlayAudioObject(buttonSound, 1f, false, "GameButtonSound");
		MenuManager.didShowCoverScreen = true; // show cover screens
		yield return new WaitForSeconds(1f);
		
		// load game credits
		Application.LoadLevel("Credits");
		
		// wait and return to menu
		yield return new WaitForSeconds(12f);
		// The credits stay up for 12 seconds before Menu loads, unless the player has left them.
		// The coroutine survives the first load only because this object persists across scenes.
		if (Application.loadedLevelName == "Credits")
			Application.LoadLevel("Menu");
		yield return null;
	}
	
	/// <summary>
	/// Raises the score update event.
	/// </summary>
	public void OnScoreUpdate(int amount)
	{
		// add new amount to current count
		GameScore += amount;
	}
	
	/// <summary>
	/// Raises the distance update event.
	/// </summary>
	public void OnDistanceUpdate(int amount)
	{
		// set current distance
		GameDistance = amount;
	}
	
	/// <summary>
	/// Raises the lives update event.
	/// </summary>
	public void OnLivesUpdate(int amount)
	{
		// add to current lefts
		PlayerLives += amount;
		
		// Clamp the lives with allowable values
		PlayerLives = Mathf.Clamp(PlayerLives, 0, 3);

	}
	
	/// <summary>
	/// Raises the pause event.
	/// </summary>
	public void OnPause()
	{
		// set the states
		GamePaused = true;
	}
	
	/// <summary>
	/// Raises the un pause event.
	/// </summary>
	public void OnUnPause()
	{
		// set the states
		GamePaused = false;
	}
	
	public void ClickedMideLix()
	{
		Application.OpenURL("http://www.games-studio.example");
	}
	
	public void ClickedJaldevia()
	{
		Application.OpenURL("http://www.puzzle-publisher.example");
	}
	
	public void ClickedQuasaViaSoftware()
	{
		Application.OpenURL("http://www.software-maker.example");
	}
	public void ClickedITunesStoreLink()
	{
		Application.OpenURL("https://itunes.apple.com/us/app/blast-through/idAPP_STORE_ID?mt=8");
	}
			
}
