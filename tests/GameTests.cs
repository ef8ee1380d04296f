/*
 * Drives the game's levels through Play and Host, which boot the game, load levels by name and
 * step simulated time, and then checks what the scripts, PlayerPrefs and the engine classes hold.
 * Most expected values depend on the total time a test has let pass, so the sum of its Wait and
 * Run steps matters more than any single step. Handlers added to the static GameEventManager
 * events are removed again before the asserts, because a static event would otherwise keep them
 * for every later test.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>One test for each part of the game, through the example's levels.</summary>
public class GameTests
{
	/// <summary>
	/// At 0.1 s the loading screen reads 100% and has stored iniState. At 5.0 s the cover screen is
	/// nearly opaque. By 5.2 s Logo has loaded, and the same GameManager and load music object
	/// survive, with exactly one source playing the intro music.
	/// </summary>
	[Fact]
	public void BootShowsTheLoadingScreenThenTheLogos()
	{
		GameManager manager = Play.Boot();
		SceneLoader loader = Play.One<SceneLoader>();
		Play.Wait(0.1f);
		Assert.Equal("100%", loader.digits.text);
		Assert.Equal(1f, loader.progressBar.sliderValue);
		Assert.True(loader.message.gameObject.active);
		Assert.True(PlayerPrefsX.GetBool("iniState"));
		// This is read before Logo loads; the later check needs the object both still alive and
		// still the one the static field holds.
		GameObject music = SceneLoader.loadMusicObject;
		Play.Wait(4.9f);
		Assert.True(loader.coverScreen.GetComponent<TweenColor>().color.a > 0.9f);
		Play.Wait(0.2f);
		Assert.Equal("Logo", Application.loadedLevelName);
		Assert.Same(manager, GameManager.Instance);
		Assert.True(music && music == SceneLoader.loadMusicObject);
		Assert.Single(Object.FindObjectsOfType<AudioSource>(), s => s.clip == manager.introMusic);
	}

	/// <summary>
	/// The three screens are checked at 1, 11 and 19 s after Logo loads, each with its own button
	/// showing and the previous screen hidden. The Menu level is expected by 26.5 s.
	/// </summary>
	[Fact]
	public void LogoScreensShowInTurnThenTheMenu()
	{
		Play.Boot();
		Host.Load("Logo");
		LogoLoader logo = Play.One<LogoLoader>();
		Play.Wait(1);
		Assert.True(logo.ulsScreen.active && logo.ulsButton.active);
		Assert.False(logo.lanlaZaScreen.active || logo.jaldeviaScreen.active || logo.jaldeviaButton.active);
		Play.Wait(10);
		Assert.True(logo.lanlaZaScreen.active && logo.lanlaZaButton.active);
		Assert.False(logo.ulsScreen.active || logo.jaldeviaScreen.active);
		Play.Wait(8);
		Assert.True(logo.jaldeviaScreen.active && logo.jaldeviaButton.active);
		Assert.False(logo.lanlaZaScreen.active);
		Play.Wait(7.5f);
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void MenuMatchesTheSettingsAndSwapsTheMusic()
	{
		GameManager manager = Play.Boot();
		manager.gMode = GameManager.GameMode.METERS;
		manager.gSpeed = GameManager.GameSpeed.FAST;
		// With the cover screen marked as shown, the menu is expected to create no object tagged
		// CoverScreen.
		MenuManager.didShowCoverScreen = true;
		// This is a leftover game music object, which the menu is expected to remove within 2.2 s.
		GameControl.gameMusicObject = AudioHelper.CreateGetPlayAudioObject(manager.gameMusic, 1f, true, null, false);
		Host.Load("Menu");
		Play.Wait(0.1f);
		MenuManager menu = Play.One<MenuManager>();
		Assert.True(menu.gModeMetersToggle.active && menu.gModeFastToggle.active);
		Assert.False(menu.gModePointsToggle.active || menu.gModeNormalToggle.active);
		Assert.Null(GameObject.FindGameObjectWithTag("CoverScreen"));
		GameObject music = MenuManager.menuMusicObject;
		// The menu music starts low at 0.1 s and reaches its full 0.5 by 2.2 s.
		Assert.InRange(music.GetComponent<AudioSource>().volume, 0.01f, 0.2f);
		Play.Wait(2.1f);
		Assert.Equal(0.5f, music.GetComponent<AudioSource>().volume);
		Assert.True(GameControl.gameMusicObject == null);
		// Loading the menu again must keep the running music object rather than start another.
		Host.Load("Menu");
		Play.Wait(0.1f);
		Assert.Same(music, MenuManager.menuMusicObject);
	}

	[Fact]
	public void MenuTogglesStoreTheChoice()
	{
		GameManager manager = Play.Boot();
		Host.Load("Menu");
		Play.Run("wait 0.1", "send Menu OnToggleFast", "send Menu OnToggleMeters");
		MenuManager menu = Play.One<MenuManager>();
		Assert.True(menu.gModeFastToggle.active && menu.gModeMetersToggle.active);
		Assert.False(menu.gModeNormalToggle.active || menu.gModePointsToggle.active);
		// Two toggle presses should leave two objects named for the toggle sound.
		Assert.Equal(2, Play.Count("Toggle Button Sound"));
		Assert.Equal(GameManager.GameSpeed.FAST, manager.gSpeed);
		Assert.Equal(GameManager.GameMode.METERS, manager.gMode);
		Play.Run("send Menu OnToggleNormal", "send Menu OnTogglePoints");
		Assert.True(menu.gModeNormalToggle.active && menu.gModePointsToggle.active);
		Assert.Equal(GameManager.GameSpeed.NORMAL, manager.gSpeed);
		Assert.Equal(GameManager.GameMode.POINTS, manager.gMode);
	}

	[Fact]
	public void LevelButtonsLoadTheirLevels()
	{
		GameManager manager = Play.Boot();
		Host.Load("Menu");
		manager.GameScore = manager.GameDistance = 5;
		manager.PlayerName = "Ace";
		// The level is still Menu 0.3 s after the click and is Game 0.8 s later, so the change
		// lands between 0.3 and 1.1 s after PLAY.
		Play.Run("wait 0.1", "click PLAY", "wait 0.3");
		Assert.Equal(1, Play.Count("GameButtonSound"));
		Assert.Equal("Menu", Application.loadedLevelName);
		Play.Wait(0.8f);
		Assert.Equal("Game", Application.loadedLevelName);
		// Starting a game resets score and distance from 5 to 0, the name from Ace to Default, and
		// lives to 3.
		Assert.Equal("0 0 Default 3", manager.GameScore + " " + manager.GameDistance + " " + manager.PlayerName + " " + manager.PlayerLives);
		manager.GameScore = 7;
		Play.Run("wait 0.1", "click RESTART", "wait 1.1");
		Assert.Equal(0, manager.GameScore);
		Assert.Equal("Game", Application.loadedLevelName);
		// MENU, and SCORES below, zero the lives at the click itself, before their levels load 1.1
		// s later.
		Play.Run("click MENU");
		Assert.Equal(0, manager.PlayerLives);
		Play.Run("wait 1.1");
		Assert.Equal("Menu", Application.loadedLevelName);
		manager.PlayerLives = 2;
		Play.Run("click SCORES");
		Assert.Equal(0, manager.PlayerLives);
		Play.Run("wait 1.1");
		Assert.Equal("LeaderBoard", Application.loadedLevelName);
		Host.Load("Menu");
		Play.Run("wait 0.1", "click CREDITS", "wait 1.1");
		Assert.Equal("Credits", Application.loadedLevelName);
	}

	[Fact]
	public void LinkButtonsOpenTheirOwnAddresses()
	{
		Play.Boot();
		Host.Load("Logo");
		// The three address buttons are clicked 0.1, 10.1 and 18.1 s after Logo loads, while each
		// one's screen is up.
		string printed = Play.Printed(() => Play.Run("wait 0.1", "click URL_PELVEBEX", "wait 10", "click URL_LANLAZA", "wait 8", "click URL_JALDEVIA"));
		Host.Load("Menu");
		printed += Play.Printed(() => Play.Run("wait 0.1", "click URL_APPLE"));
		// This keeps only the lines Application.OpenURL printed, which begin with the six
		// characters "open: ", and strips that prefix.
		string[] opened = printed.Split('\n').Where(l => l.StartsWith("open: ")).Select(l => l.Substring(6).Trim()).ToArray();
		Assert.Equal(new[] { "http://www.software-maker.example", "http://www.games-studio.example", "http://www.puzzle-publisher.example" }, opened.Take(3));
		// The fourth address, clicked on the menu, is checked only by its start.
		Assert.StartsWith("https://itunes.apple.com/", opened[3]);
	}

	[Fact]
	public void PauseAudioAndEventButtons()
	{
		Play.Game(rows: false);
		GameObject message = GameObject.FindGameObjectWithTag("PauseMessage");
		Play.Run("click PAUSE");
		Assert.True(GameManager.Instance.GamePaused);
		// Pausing brings the message on screen at y 0, and unpausing sends it back to 500.
		Assert.Equal("Game Paused!", message.GetComponent<UILabel>().text);
		Assert.Equal(0f, message.transform.localPosition.y);
		Play.Run("click PAUSE");
		Assert.False(GameManager.Instance.GamePaused);
		Assert.Equal(500f, message.transform.localPosition.y);
		AudioSource music = GameControl.gameMusicObject.GetComponent<AudioSource>();
		Play.Run("click AUDIOTOGGLE");
		// The audio button mutes the game music, and a second click brings it back to 1.
		Assert.Equal(0f, music.volume);
		Play.Run("click AUDIOTOGGLE");
		Assert.Equal(1f, music.volume);
		
		// One handler counts raises on all five events, and the five button types together must
		// raise exactly 5.
		int raised = 0;
		GameEventManager.GameEvent count = () => raised++;
		GameEventManager.GameLevelNext += count;
		GameEventManager.GameLevelPrevious += count;
		GameEventManager.GameLevelSelect += count;
		GameEventManager.GameHelp += count;
		GameEventManager.ScoreReset += count;
		foreach (GameButton.ButtonType type in new[] { GameButton.ButtonType.NEXT, GameButton.ButtonType.PREVIOUS, GameButton.ButtonType.LEVELSELECT, GameButton.ButtonType.HELP, GameButton.ButtonType.SCORESRESET })
		{
			GameButton button = new GameObject("Button").AddComponent<GameButton>();
			button.bType = type;
			button.OnClick();
		}
		// The handler is removed before the assert, so the static events carry no leftover handler
		// into later tests.
		GameEventManager.GameLevelNext -= count;
		GameEventManager.GameLevelPrevious -= count;
		GameEventManager.GameLevelSelect -= count;
		GameEventManager.GameHelp -= count;
		GameEventManager.ScoreReset -= count;
		Assert.Equal(5, raised);
	}

	[Fact]
	public void CountdownStartsTheShip()
	{
		GameManager manager = Play.Boot();
		// The menu music object is made first so the game level can be seen to remove it by 2.1 s.
		MenuManager.menuMusicObject = AudioHelper.CreateGetPlayAudioObject(manager.menuMusic, 0.5f, true, null, false);
		Host.Load("Game");
		GameControl control = Play.One<GameControl>();
		Play.Wait(0.1f);
		Assert.True(control.points.active && control.pointsTitle.active);
		Assert.False(control.meters.active || control.metersTitle.active);
		Assert.Equal(manager.gameMusic, GameControl.gameMusicObject.GetComponent<AudioSource>().clip);
		Play.Wait(2f);
		Assert.True(MenuManager.menuMusicObject == null);
		// At 2.1 s only the last countdown object shows and the ship still waits. By 5.1 s the
		// ship moves, lives read 3, and every countdown object is hidden.
		Assert.True(control.countDown[2].active);
		Assert.False(control.countDown[1].active || control.countDown[0].active);
		Assert.Equal(1, Play.Count("Count Down Sound"));
		Assert.False(control.ship.startMovement);
		Play.Wait(3f);
		Assert.Equal(3, manager.PlayerLives);
		Assert.Equal("3", Play.One<GUIManager>().txtLives.text);
		Assert.True(control.ship.startMovement);
		Assert.DoesNotContain(control.countDown, d => d.active);
	}

	[Theory]
	[InlineData(GameManager.GameSpeed.NORMAL, 3f)]
	[InlineData(GameManager.GameSpeed.FAST, 5f)]
	public void ShipFliesAndAnnouncesARecordOnce(GameManager.GameSpeed speed, float perSecond)
	{
		// A stored top score of 10 is set, so a score of 20 beats it.
		Ship ship = Play.Game(m => { m.gSpeed = speed; PlayerPrefs.SetInt("sScore0", 10); }, false);
		UILabel message = Play.One<GUIManager>().txtGameMessage.GetComponent<UILabel>();
		float z = ship.transform.position.z;
		Play.Wait(1);
		Assert.Equal(z + perSecond, ship.transform.position.z, 2);
		// The expected distance is the ship's z minus one frame's travel at this speed, truncated
		// before the multiply. A remainder of 12.97, for example, gives 1200.
		Assert.Equal(100 * (int)(ship.transform.position.z - perSecond * Program.FrameTime), GameManager.Instance.GameDistance);
		GameEventManager.TriggerGameScoreUpdate(20);
		Play.Wait(0.1f);
		Assert.Equal("New High Score!", message.text);
		message.text = "";
		// The score rises to 40, still above 10, yet the message must stay empty: the record is
		// announced once.
		GameEventManager.TriggerGameScoreUpdate(20);
		Play.Wait(0.1f);
		Assert.Equal("", message.text);
	}

	[Fact]
	public void SteeringStepsOneLaneUpToTheEdges()
	{
		Ship ship = Play.Game(rows: false);
		Animation roll = ship.GetComponent<Animation>();
		// A 0.1 s tap of the axis moves one lane, 2 units, to x -2, and the roll animation plays
		// the left clip.
		Play.Run("axis -1", "wait 0.1", "axis 0");
		Assert.Same(ship.GetComponent<GridMove>().moveLeftClip, roll.clip);
		Assert.True(roll.isPlaying);
		Play.Wait(1);
		Assert.Equal(-2f, ship.transform.position.x);
		// Held left for 5 s, the ship stops at -6; held right for 10 s, it stops at 6. These are
		// the outermost lanes.
		Play.Run("axis -1", "wait 5");
		Assert.Equal(-6f, ship.transform.position.x);
		Play.Run("axis 1", "wait 10");
		Assert.Equal(6f, ship.transform.position.x);
		Play.Run("axis 0", "wait 1");
		Application.platform = RuntimePlatform.IPhonePlayer;
		// On the phone platform both the -1 axis and OnMoveLeft are given, yet after 3 s the ship
		// is only one lane over, from 6 to 4.
		Play.Run("axis -1", "send Ship OnMoveLeft", "wait 3");
		Assert.Equal(4f, ship.transform.position.x);
	}

	[Fact]
	public void WeaponFiresFromALaneOnly()
	{
		Ship ship = Play.Game(rows: false);
		Play.Wait(0.4f);
		Rigidbody bullet = Play.One<Rigidbody>();
		// At 0.4 s there is one bullet moving at 40 along z, and the muzzle flash hangs from the
		// ship.
		Assert.Equal(40f, bullet.velocity.z, 3);
		Assert.Same(ship.transform, GameObject.Find("MuzzleFlash(Clone)").transform.parent);
		Assert.Equal(1, Play.Count("Audio-ShipFire"));
		Play.Wait(1.2f);
		// One bullet remains at 1.6 s, and a second is in flight by 2.0 s.
		Assert.Single(Object.FindObjectsOfType<Rigidbody>());
		Play.Wait(0.4f);
		Assert.Equal(2, Object.FindObjectsOfType<Rigidbody>().Length);
		// x 1 lies between the lanes at 0 and 2, so no shot should follow, and within 2.5 s the
		// bullets in flight and the flashes are gone.
		ship.transform.position = new Vector3(1, 0.55f, ship.transform.position.z);
		Play.Wait(2.5f);
		Assert.Empty(Object.FindObjectsOfType<Rigidbody>());
		Assert.Equal(0, Play.Count("MuzzleFlash(Clone)"));
	}

	[Fact]
	public void RowsTakeThreeLanesAndMoveAhead()
	{
		Play.Game();
		BlockManager row = GameObject.Find("Row1").GetComponent<BlockManager>();
		// The first row's blocks start at world z 8 and take three distinct x values among the
		// seven lanes, -6 to 6 in steps of 2.
		float[] lanes = Object.FindObjectsOfType<Block>().Where(b => b.transform.position.z == 8f).Select(b => b.transform.position.x).ToArray();
		Assert.Equal(3, lanes.Distinct().Count());
		Assert.All(lanes, x => Assert.Contains(x, new[] { -6f, -4f, -2f, 0f, 2f, 4f, 6f }));
		Play.Wait(4);
		// After 4 s the row has moved from 8 to 40 with its three blocks, none left at 8. A game
		// reset brings it back to 8.
		Assert.Equal(40f, row.transform.localPosition.z);
		Assert.Equal(3, Object.FindObjectsOfType<Block>().Count(b => b.transform.position.z == 40f));
		Assert.DoesNotContain(Object.FindObjectsOfType<Block>(), b => b.transform.position.z == 8f);
		GameEventManager.TriggerGameReset();
		Assert.Equal(8f, row.transform.localPosition.z);
	}

	[Fact]
	public void ShotBlockSplitsAndScoresItsWorth()
	{
		Ship ship = Play.Game(rows: false);
		ship.SetMovementState(false);
		// The ship is held still, and one shot at the block in lane 4 at z 20 is expected to score
		// 1000.
		GameObject block = Play.Spawn("Block3", 4, 20);
		Play.Shoot(4, 20);
		Play.Wait(0.1f);
		Assert.False(block.collider.enabled || block.GetComponent<Renderer>().enabled);
		// Either piece name may appear, but there must be two pieces in all.
		Assert.Equal(2, Play.Count("Triangle 0") + Play.Count("Triangle 1"));
		Assert.Equal(1000, GameManager.Instance.GameScore);
		UILabel points = Object.FindObjectsOfType<UILabel>().Single(l => l.name == "Points(Clone)");
		Assert.Equal("1000+", points.text);
		Assert.Equal(90f, points.transform.localScale.x);
		Camera world = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
		Vector3 over = GameObject.FindGameObjectWithTag("GUICamera").GetComponent<Camera>().ViewportToWorldPoint(world.WorldToViewportPoint(block.transform.position));
		// The label's position maps the block through the main camera to viewport coordinates and
		// back out through the GUI camera, with z set to 0.
		Assert.Equal(new Vector3(over.x, over.y, 0), points.transform.position);
		Assert.Equal(1, Play.Count("Audio-MaxPoints"));
	}

	[Fact]
	public void CrashCostsTheShieldOrALife()
	{
		Ship ship = Play.Game(rows: false);
		GameManager manager = GameManager.Instance;
		GUIManager gui = Play.One<GUIManager>();
		ship.shieldGO.SetActiveRecursively(true);
		GameObject first = Play.Spawn("Block0", 0, ship.transform.position.z);
		Play.Wait(0.1f);
		// The active shield absorbs the first crash: it turns off and the block hides, while lives
		// stay at 3.
		Assert.False(ship.shieldGO.active || first.GetComponent<Renderer>().enabled);
		Assert.Equal(3, manager.PlayerLives);
		
		Play.Spawn("Block1", 0, ship.transform.position.z);
		Play.Spawn("Block2", 0, ship.transform.position.z);
		Play.Wait(0.1f);
		// Two blocks hit at once cost only one life, 3 to 2, and the ship hides and stops.
		Assert.Equal(2, manager.PlayerLives);
		Assert.False(ship.mRenderer.enabled || ship.startMovement);
		Play.Wait(1);
		// One second later the third icon is hidden. By 2.2 s the ship is back at its spawn point,
		// shown but still, and it moves again by 4.2 s.
		Assert.Equal(new[] { true, true, false }, gui.lives.Select(l => l.active));
		Play.Wait(1.2f);
		Assert.Equal(ship.spawnPosition.position, ship.transform.position);
		Assert.True(ship.mRenderer.enabled);
		Assert.False(ship.startMovement);
		Play.Wait(2);
		Assert.True(ship.startMovement);
		
		// The event drops lives to 1, and the next crash ends the game at 0 within 3.7 s, with the
		// name entry slid to y 100.
		GameEventManager.TriggerGameLivesUpdate(-1);
		Play.Spawn("Block0", 0, ship.transform.position.z);
		Play.Wait(3.7f);
		Assert.Equal(0, manager.PlayerLives);
		Assert.Equal("Game Over!", gui.txtGameMessage.GetComponent<UILabel>().text);
		Assert.Equal(100f, Play.One<HighScore>().transform.localPosition.y);
	}

	[Fact]
	public void HudCountsTheScoreUpAndResetsOnRestart()
	{
		Play.Game(rows: false);
		GUIManager gui = Play.One<GUIManager>();
		GameEventManager.TriggerGameScoreUpdate(100);
		Play.Wait(0.1f);
		// The score counts up rather than jumping: it is between 1 and 99 at 0.1 s and the full
		// 100 by 2.1 s.
		Assert.InRange(int.Parse(gui.txtScore.text), 1, 99);
		Play.Wait(2);
		Assert.Equal("100", gui.txtScore.text);
		GameEventManager.TriggerGameDistanceUpdate(1200);
		// Distance is shown at once, with no count.
		Assert.Equal("1200", gui.txtDistance.text);
		gui.OnAnimateGameMessage("Go!");
		Play.Wait(1);
		Assert.Equal("Go!", gui.txtGameMessage.GetComponent<UILabel>().text);
		// The message rests at y 100 one second after it is shown and is back at 450 by 2.1 s.
		Assert.Equal(100f, gui.txtGameMessage.transform.localPosition.y, 3);
		Play.Wait(1.1f);
		Assert.Equal(450f, gui.txtGameMessage.transform.localPosition.y, 3);
		GameEventManager.TriggerGameTimesUpdate(95);
		GameEventManager.TriggerGameLivesUpdate(-2);
		gui.OnLevelUpdate(2);
		GameEventManager.TriggerGameRestart();
		// Restart clears the values set just before: the times of 95, the lives lowered by 2, and
		// level 2.
		Assert.Equal("0 3 0 00:00", gui.txtScore.text + " " + gui.txtLives.text + " " + gui.txtLevel.text + " " + gui.txtTimes.text);
		Assert.All(gui.lives, l => Assert.True(l.active));
		// A zero-point event ends its count at once, so the next one eases alone.
		GameEventManager.TriggerGameScoreUpdate(0);
		GameEventManager.TriggerGameScoreUpdate(100);
		Host.Step(Program.FrameTime);
		Assert.Equal("19", gui.txtScore.text);
	}

	[Fact]
	public void PopupSlidesAndStopsTheShip()
	{
		Ship ship = Play.Game(rows: false);
		GUIManager gui = Play.One<GUIManager>();
		Play.Run("click POPUPMENU");
		Assert.False(ship.startMovement);
		// The child colliders stay off while the panel moves and are back on once it rests at
		// -210, with the arrow turned to 270 degrees.
		Assert.All(gui.popupButton.GetComponentsInChildren<Collider>(), c => Assert.False(c.enabled));
		Play.Wait(1.1f);
		Assert.Equal(-210f, gui.popupButton.transform.localPosition.y);
		Assert.All(gui.popupButton.GetComponentsInChildren<Collider>(), c => Assert.True(c.enabled));
		Assert.Equal(270f, gui.popupArrow.localEulerAngles.z, 2);
		Play.Run("click POPUPMENU", "wait 1.1");
		// A second click slides the panel back to 110, turns the arrow to 90 and restarts the
		// ship.
		Assert.True(ship.startMovement);
		Assert.Equal(110f, gui.popupButton.transform.localPosition.y);
		Assert.Equal(90f, gui.popupArrow.localEulerAngles.z, 2);
	}

	[Fact]
	public void NameEntrySlidesInAndStoresTheName()
	{
		Play.Game(rows: false);
		GameManager.Instance.GameScore = 700;
		HighScore entry = Play.One<HighScore>();
		GameEventManager.TriggerGameHighScores();
		Play.Wait(1.6f);
		Assert.Equal(100f, entry.transform.localPosition.y);
		Play.Run("type Ace", "wait 1.1");
		// Slot 0 of the s keys, the table that POINTS mode shows, takes the typed name with the
		// 700 score.
		Assert.Equal("Ace 700", PlayerPrefs.GetString("sName0") + " " + PlayerPrefs.GetInt("sScore0"));
		Assert.Equal(450f, entry.transform.localPosition.y);
		// Once the name is stored, the entry slides out to 450 and the popup comes down to -210.
		Assert.Equal(-210f, Play.One<GUIManager>().popupButton.transform.localPosition.y);
	}

	/// <summary>
	/// POINTS reads the s keys and METERS the d keys. Each case checks that the board shows, and
	/// the reset clears, only its own mode's five slots.
	/// </summary>
	[Theory]
	[InlineData(GameManager.GameMode.POINTS, "s", "d")]
	[InlineData(GameManager.GameMode.METERS, "d", "s")]
	public void LeaderBoardShowsTheModesTableAndResetsIt(GameManager.GameMode mode, string shown, string hidden)
	{
		GameManager manager = Play.Boot();
		manager.gMode = mode;
		PlayerPrefs.SetString(shown + "Name0", "Ace");
		PlayerPrefs.SetInt(shown + "Score0", 700);
		PlayerPrefs.SetString(hidden + "Name0", "Far");
		Host.Load("LeaderBoard");
		Play.Wait(0.1f);
		LeaderBoard board = Play.One<LeaderBoard>();
		UILabel[] names = shown == "s" ? board.txtSNames : board.txtDNames;
		UILabel[] others = shown == "s" ? board.txtDNames : board.txtSNames;
		Assert.Equal("Ace 700", names[0].text + " " + (shown == "s" ? board.txtSScores : board.txtDScores)[0].text);
		// The other mode's title and name labels are hidden.
		Assert.False((shown == "s" ? board.txtDTitle : board.txtSTitle).active || others[0].gameObject.active);
		Play.Run("click SCORESRESET", "wait 0.6");
		for (int i = 0; i < 5; i++)
			Assert.Equal("DEFAULT 0", PlayerPrefs.GetString(shown + "Name" + i) + " " + PlayerPrefs.GetInt(shown + "Score" + i));
		// The other mode's table keeps its entry through the reset.
		Assert.Equal("Far", PlayerPrefs.GetString(hidden + "Name0"));
		Host.Load("LeaderBoard");
		Play.Wait(0.1f);
		board = Play.One<LeaderBoard>();
		Assert.Equal("DEFAULT", (shown == "s" ? board.txtSNames : board.txtDNames)[0].text);
	}

	[Fact]
	public void CreditsReturnToTheMenu()
	{
		Play.Boot();
		Host.Load("Menu");
		Play.Run("wait 0.1", "click CREDITS", "wait 1.1");
		Assert.Equal("Credits", Application.loadedLevelName);
		// The credits last past 11.8 s and hand back to the menu within 0.3 s after that.
		Play.Wait(11.8f);
		Assert.Equal("Credits", Application.loadedLevelName);
		Play.Wait(0.3f);
		Assert.Equal("Menu", Application.loadedLevelName);
		// Left early for a game, the credits no longer call the menu back.
		Play.Run("click CREDITS", "wait 1.1", "click MENU", "wait 1.5", "click PLAY", "wait 11");
		Assert.Equal("Game", Application.loadedLevelName);
	}

	[Fact]
	public void CoinFloatsUpAndGoes()
	{
		Play.Boot();
		Host.Load("Credits");
		GameObject coin = new GameObject("Coin");
		coin.transform.position = new Vector3(10, 1, 0);
		coin.AddComponent<BoxCollider>();
		coin.AddComponent<TweenPosition>();
		coin.AddComponent<TweenColor>();
		coin.AddComponent<Coin>();
		// The shield's unit box sits on the coin's position, so the overlap test pairs them on the
		// first step and sends OnTriggerEnter.
		GameObject shield = new GameObject("Shield") { tag = "PlayerShield" };
		shield.transform.position = coin.transform.position;
		shield.AddComponent<BoxCollider>();
		Play.Wait(0.1f);
		Assert.False(coin.collider.enabled);
		// On being hit, the coin turns off its collider and has no x or z turn.
		Assert.Equal(0f, coin.transform.localEulerAngles.x + coin.transform.localEulerAngles.z, 3);
		Play.Wait(1.5f);
		// The coin rises from y 1 to 3 and fades to clear by 1.6 s, and it is removed by 2.1 s.
		Assert.Equal(3f, coin.transform.localPosition.y);
		Assert.Equal(0f, coin.GetComponent<TweenColor>().color.a);
		Play.Wait(0.5f);
		Assert.True(coin == null);
	}

	[Fact]
	public void SoundsGoWithTheirLevelAndMusicStays()
	{
		GameManager manager = Play.Boot();
		Host.Load("Credits");
		AudioHelper.CreatePlayAudioObject(manager.buttonSound);
		AudioHelper.CreatePlayAudioObject(manager.countSound, 1f, true, "Loop");
		// This music object outlives the level reload below, which removes the looping Loop sound,
		// and both fades use it.
		GameObject music = AudioHelper.CreateGetPlayAudioObject(manager.menuMusic, 0.5f, true, manager.audioFadeVolumeMinClip, true);
		Assert.Same(manager.audioFadeVolumeMinClip, music.GetComponent<Animation>().clip);
		Assert.True(music.GetComponent<AudioSource>().isPlaying);
		Play.Wait(0.6f);
		// The one-shot button sound is gone by 0.6 s, while the looping one stays until the
		// reload.
		Assert.Equal(0, Play.Count("buttonSound"));
		Assert.Equal(1, Play.Count("Loop"));
		Host.Load("Credits");
		Assert.Equal(0, Play.Count("Loop"));
		// Any MonoBehaviour can run the fade coroutine; a UILabel serves as one here.
		MonoBehaviour runner = new GameObject("Runner").AddComponent<UILabel>();
		runner.StartCoroutine(AudioHelper.FadeAudioObject(music, 1f));
		Play.Wait(0.5f);
		// Fading in over 1 s, the volume is about half of its 0.5 target at 0.5 s and at the
		// target by 1.1 s.
		Assert.InRange(music.GetComponent<AudioSource>().volume, 0.2f, 0.3f);
		Play.Wait(0.6f);
		Assert.Equal(0.5f, music.GetComponent<AudioSource>().volume);
		// A negative time fades the music out and removes the object within 1.1 s.
		runner.StartCoroutine(AudioHelper.FadeAudioObject(music, -1f));
		Play.Wait(1.1f);
		Assert.True(music == null);
	}

	[Fact]
	public void GameManagerFollowsTheEvents()
	{
		GameManager manager = Play.Boot();
		GameEventManager.TriggerGameScoreUpdate(50);
		GameEventManager.TriggerGameScoreUpdate(-80);
		// Scores add with no floor: 50 - 80 gives -30.
		Assert.Equal(-30, manager.GameScore);
		GameEventManager.TriggerGameLivesUpdate(5);
		// Lives stay within 0 to 3: +5 from 3 stays at 3, and -7 gives 0.
		Assert.Equal(3, manager.PlayerLives);
		GameEventManager.TriggerGameLivesUpdate(-7);
		Assert.Equal(0, manager.PlayerLives);
		GameEventManager.TriggerGameDistanceUpdate(300);
		GameEventManager.TriggerGameDistanceUpdate(200);
		// Distance takes the latest value, 200, rather than summing to 500.
		Assert.Equal(200, manager.GameDistance);
		GameEventManager.TriggerGamePause();
		Assert.True(manager.GamePaused);
		GameEventManager.TriggerGameUnPause();
		Assert.False(manager.GamePaused);
		PlayerPrefsX.SetBool("sound", true);
		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
		PlayerPrefsX.SetBool("sound", false);
		Assert.Equal(0, PlayerPrefs.GetInt("sound"));
		// A stored false wins over a true default. The default applies only to a missing key, and
		// it is false when not given.
		Assert.False(PlayerPrefsX.GetBool("sound", true));
		Assert.True(PlayerPrefsX.GetBool("missing", true));
		Assert.False(PlayerPrefsX.GetBool("missing"));
	}

	[Fact]
	public void EffectsHideScrollAndFormat()
	{
		Play.Boot();
		Host.Load("Credits");
		GameObject spark = new GameObject("Spark"), part = new GameObject("Part");
		part.transform.parent = spark.transform;
		part.AddComponent<MeshRenderer>();
		part.AddComponent<BoxCollider>();
		spark.AddComponent<DestroyAfterSeconds>().aliveTime = 1f;
		new GameObject("Keeper").AddComponent<DoNotDestroy>();
		GUIText fps = new GameObject("FPS").AddComponent<GUIText>();
		fps.gameObject.AddComponent<FPSDisplay>();
		UILabel score = new GameObject("Score").AddComponent<UILabel>();
		score.text = "1234";
		score.gameObject.AddComponent<UIDigits>();
		GameObject belt = new GameObject("Belt"), beltPart = new GameObject("BeltPart");
		beltPart.transform.parent = belt.transform;
		beltPart.AddComponent<MeshRenderer>();
		belt.AddComponent<TextureScroll>();
		GameObject noise = new GameObject("Noise");
		noise.AddComponent<MeshRenderer>();
		noise.AddComponent<ScrollTextureOffset>();
		Host.Step(0.02f);
		// One step of 0.02 s gives 1 / 0.02 = 50 frames per second, shown with one decimal.
		Assert.Equal("FPS: 50.0", fps.text);
		Assert.Equal("1,234", score.text);
		// The score gains a thousands separator, and the effect's child renderer and collider are
		// off after the first step.
		Assert.False(part.GetComponent<Renderer>().enabled || part.collider.enabled);
		// The belt's texture offset moves 0.005 on both axes in that 0.02 s step, and the noise
		// offset stays within 0.2 of zero.
		Assert.Equal(new Vector2(0.005f, 0.005f), beltPart.GetComponent<Renderer>().material.mainTextureOffset);
		Assert.InRange(noise.GetComponent<Renderer>().material.mainTextureOffset.x, -0.2f, 0.2f);
		Play.Wait(1);
		Assert.True(spark == null);
		Host.Load("Credits");
		// DoNotDestroy keeps Keeper through the reload, with exactly one copy afterwards.
		Assert.Equal(1, Play.Count("Keeper"));
	}

	[Theory]
	[InlineData(GameManager.GameSpeed.NORMAL, 45f)]
	[InlineData(GameManager.GameSpeed.FAST, 90f)]
	public void RotatorTurnsAtTheGameSpeedWhileSeen(GameManager.GameSpeed speed, float degrees)
	{
		Play.Boot().gSpeed = speed;
		Host.Load("Credits");
		// The camera sees a box 7.5 wide and 5 high on each side of its centre, so the top at the
		// origin maps to viewport (0.5, 0.5, 10), which is in view.
		new GameObject("Camera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
		GameObject top = new GameObject("Top");
		top.AddComponent<MeshRenderer>();
		ObjectRotator rotator = top.AddComponent<ObjectRotator>();
		rotator.rotateSpeed = 10;
		Play.Wait(1);
		Assert.Equal(degrees, top.transform.localEulerAngles.y, 1);
		rotator.StopRotate();
		// The stopped second adds no turn, so after three seconds the angle is twice the
		// one-second value.
		Play.Wait(1);
		rotator.ResumeRotate();
		Play.Wait(1);
		Assert.Equal(degrees * 2, top.transform.localEulerAngles.y, 1);
		// At x 100 the viewport x is 100 / 15 + 0.5, about 7.2, outside 0 to 1. The renderer goes
		// unseen and the rotator turns off and stays still.
		top.transform.position = new Vector3(100, 0, 0);
		Play.Wait(0.1f);
		float unseen = top.transform.localEulerAngles.y;
		Play.Wait(1);
		Assert.False(rotator.enabled);
		Assert.Equal(unseen, top.transform.localEulerAngles.y);
		top.transform.position = Vector3.zero;
		Play.Wait(0.1f);
		Assert.True(rotator.enabled);
	}

	[Fact]
	public void PlacementRestsOnTheSurfaceBelow()
	{
		Play.Boot();
		Host.Load("Credits");
		GameObject ground = new GameObject("Ground");
		ground.transform.position = new Vector3(50, 0, 0);
		ground.transform.localScale = new Vector3(10, 1, 10);
		ground.AddComponent<BoxCollider>();
		GameObject walker = new GameObject("Walker");
		walker.transform.position = new Vector3(50, 5, 0);
		CharacterController controller = walker.AddComponent<CharacterController>();
		// The ground box spans y -0.5 to 0.5, so a controller of height 2 rests with its centre 1
		// above the top, at 1.5.
		Assert.Equal(new Vector3(50, 1.5f, 0), ColliderHelper.PlaceCharacterControllerOnSurface(walker.transform, controller));
		GameObject crate = new GameObject("Crate");
		crate.transform.position = new Vector3(50, 5, 0);
		crate.transform.localScale = new Vector3(1, 2, 1);
		BoxCollider box = crate.AddComponent<BoxCollider>();
		// The crate's box is 2 high: 0.5 for the top, plus 1 for half its height, plus the 0.1
		// gap, gives 2.6.
		Assert.Equal(new Vector3(50, 2.6f, 0), ColliderHelper.PlacePrimitiveColliderOnSurface(crate.transform, box, 0.1f));
		ground.transform.rotation = Quaternion.Euler(0, 0, 30);
		// With the last argument true, the crate takes the 30 degree turn of the surface it lands
		// on.
		ColliderHelper.PlacePrimitiveColliderOnSurface(crate.transform, box, 0f, true);
		Assert.Equal(30f, crate.transform.rotation.eulerAngles.z, 2);
		crate.transform.position = new Vector3(200, 5, 0);
		// At x 200 nothing lies below the crate, so the helper returns zero and prints a message.
		string printed = Play.Printed(() => Assert.Equal(Vector3.zero, ColliderHelper.PlacePrimitiveColliderOnSurface(crate.transform, box, 0f)));
		Assert.Contains("No hit point returned", printed);
		
		GameObject[] objects = { ground, walker, new GameObject("Far") };
		objects[2].transform.position = new Vector3(50, 0, 100);
		Transform[] transforms = TransformHelper.ReturnTransformsFromGameObjects(objects);
		Assert.Equal(objects.Select(o => o.transform), transforms);
		// From the crate at (200, 5, 0), the walker lies about 150 away, the ground about 150.08
		// and Far about 180.
		Assert.Same(walker.transform, TransformHelper.ReturnNearestTransform(transforms, crate.transform));
		Assert.True(TransformHelper.IsFacingTransform(objects[2].transform, ground.transform, 10));
		Assert.False(TransformHelper.IsFacingTransform(walker.transform, ground.transform, 10));
	}

	[Fact]
	public void TweenHelpersReplayFromTheStart()
	{
		Play.Boot();
		Host.Load("Credits");
		GameObject widget = new GameObject("Widget");
		widget.AddComponent<UILabel>();
		widget.AddComponent<TweenColor>();
		widget.AddComponent<TweenPosition>();
		widget.AddComponent<TweenScale>();
		NGUIHelper.OnUITweenPosition(widget, 1f, new Vector2(0, 0), new Vector2(10, 20));
		Play.Wait(0.5f);
		// Halfway through the 1 s tween the widget is halfway, at (5, 10), with z -1 when none is
		// given.
		Assert.Equal(new Vector3(5, 10, -1), widget.transform.localPosition);
		Play.Wait(0.6f);
		Assert.Equal(new Vector3(10, 20, -1), widget.transform.localPosition);
		NGUIHelper.OnUITweenPosition(widget, 1f, new Vector2(0, 0), new Vector2(10, 20), -5);
		// Starting the tween again puts the widget back at the start at once, now with z -5.
		Assert.Equal(new Vector3(0, 0, -5), widget.transform.localPosition);
		// A duration of 0 lands on the end value at once, for scale and colour alike.
		NGUIHelper.OnUITweenScale(widget, 0f, Vector2.one, new Vector2(3, 4), 2);
		Assert.Equal(new Vector3(3, 4, 2), widget.transform.localScale);
		NGUIHelper.OnUITweenColor(widget, 0f, Color.white, Color.clear);
		Assert.Equal(Color.clear, widget.GetComponent<TweenColor>().color);
		NGUIHelper.OnUILabelSetText(widget, "Hi");
		Assert.Equal("Hi", widget.GetComponent<UILabel>().text);
		
		GameObject bare = new GameObject("Bare");
		NGUIHelper.OnUITweenColor(bare, 1f, Color.white, Color.clear);
		NGUIHelper.OnUITweenPosition(bare, 1f, Vector2.zero, Vector2.one);
		NGUIHelper.OnUITweenScale(bare, 1f, Vector2.zero, Vector2.one);
		NGUIHelper.OnUILabelSetText(bare, "Hi");
		// Without tween or label components, the helpers throw nothing and leave the object's
		// position and scale as they were.
		Assert.Equal(Vector3.zero, bare.transform.localPosition);
		Assert.Equal(Vector3.one, bare.transform.localScale);
	}

	[Fact]
	public void EventHubCallsEverySubscriber()
	{
		int first = 0, second = 0;
		GameEventManager.ScoreEvent one = amount => first += amount;
		GameEventManager.ScoreEvent two = amount => second += amount;
		GameEventManager.GameCargoMaxUpdate += one;
		GameEventManager.GameCargoMaxUpdate += two;
		GameEventManager.TriggerGameCargoMaxUpdate(4);
		GameEventManager.GameCargoMaxUpdate -= one;
		GameEventManager.GameCargoMaxUpdate -= two;
		// These triggers run after the handlers are removed, so both counts stay at 4, and they
		// must not throw.
		GameEventManager.TriggerGameCargoMaxUpdate(4);
		GameEventManager.TriggerGameWon();
		Assert.Equal("4 4", first + " " + second);
	}

	[Fact]
	public void BlinkAndToggleHelpersEndAsAsked()
	{
		Ship ship = Play.Game(rows: false);
		GUIManager gui = Play.One<GUIManager>();
		Collider shield = ship.shieldGO.GetComponent<Collider>();
		ship.shieldGO.SetActiveRecursively(false);
		shield.enabled = false;
		ship.StartCoroutine(ship.AnimateShieldObject(0.1f, 5, true, true));
		gui.StartCoroutine(gui.AnimateObjectActive(gui.lives[0], 0.1f, 3, true, false));
		gui.StartCoroutine(gui.AnimateObjectActive(gui.lives[1], 0.1f, 3, false, false));
		string blinks = "";
		// Samples are taken between ticks, at 0.05 s, 0.15 s and onward, four letters each, until
		// six samples are read; a capital means active or enabled.
		for (Play.Wait(0.05f); blinks.Length < 24; Play.Wait(0.1f))
			blinks += (ship.shieldGO.active ? "S" : "s") + (shield.enabled ? "C" : "c") + (gui.lives[0].active ? "I" : "i") + (gui.lives[1].active ? "J" : "j");
		// The shield and its collider end on, though the collider only at the last sample; the
		// first icon ends shown and the second ends hidden.
		Assert.Equal("scijScIJscijScIjscIjSCIj", blinks);
		
		GameObject on = gui.lives[1], off = gui.lives[2];
		gui.ToggleIconActive(on, off);
		string toggled = on.active + " " + off.active;
		gui.ToggleIconActive(on, off);
		toggled += " " + on.active + " " + off.active;
		off.SetActiveRecursively(false);
		gui.ToggleIconActive(on, off);
		// Each call shows the hidden icon and hides the other, but with both hidden the call
		// leaves both hidden.
		Assert.Equal("True False False True False False", toggled + " " + on.active + " " + off.active);
	}
}
