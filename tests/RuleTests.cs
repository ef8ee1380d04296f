/*
 * Checks the game's rules by booting through the Play helpers, loading levels, firing
 * GameEventManager events or calling components directly, and then reading back HUD text,
 * PlayerPrefs keys and counts of named scene objects. Most tests that need a running level call
 * Play.Game with rows off, so only the blocks a test spawns itself are present. Waits advance the
 * engine before the results are read, which is why the asserts come after Play.Wait.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The rules, branches and error paths that the game's parts rest on.</summary>
public class RuleTests
{
	/// <summary>
	/// The flag reads back true only when it was stored and no reset was asked for, and "iniState"
	/// ends up true in all three cases.
	/// </summary>
	[Theory]
	[InlineData(true, true, false)]
	[InlineData(true, false, true)]
	[InlineData(false, false, false)]
	public void FirstRunFlagIsReadBackUnlessReset(bool stored, bool reset, bool initialState)
	{
		GameManager manager = Play.Boot();
		if (stored)
			PlayerPrefsX.SetBool("iniState", true);
		manager.resetGameState = reset;
		manager.skipLoadScreens = true;
		// The flags are set before the first wait, so the manager sees them on its first run; with
		// load screens skipped, one more second lands on Menu.
		Play.Wait(0.1f);
		Assert.Equal(initialState, PlayerPrefsX.setInitialState);
		Assert.True(PlayerPrefsX.GetBool("iniState"));
		Play.Wait(1);
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void HighScoreTableKeepsTheTopFiveOfEachMode()
	{
		GameManager manager = Play.Boot();
		HighScore entry = new GameObject("Entry").AddComponent<HighScore>();
		entry.input = entry.gameObject.AddComponent<UIInput>();
		// Six runs compete for five slots, so E 5 drops out. The nameless " 20" is stored as
		// "Default". C 10 comes in after A 10 and ends up above it.
		foreach (string run in new[] { "A 10", "B 30", "C 10", " 20", "E 5", "F 40" })
		{
			entry.input.text = run.Split(' ')[0];
			manager.GameScore = int.Parse(run.Split(' ')[1]);
			entry.OnSubmit();
		}
		// Joins name and score from slots 0 to 4 in order, for example "F" and 40 make "F40".
		string table = string.Join(",", Enumerable.Range(0, 5).Select(i => PlayerPrefs.GetString("sName" + i) + PlayerPrefs.GetInt("sScore" + i)));
		Assert.Equal("F40,B30,Default20,C10,A10", table);
		// In METERS mode the distance goes into the separate d-keys table, and the score table
		// stays as it was.
		manager.gMode = GameManager.GameMode.METERS;
		manager.GameDistance = 900;
		entry.input.text = "G";
		entry.OnSubmit();
		Assert.Equal("G900", PlayerPrefs.GetString("dName0") + PlayerPrefs.GetInt("dScore0"));
		Assert.Equal("", PlayerPrefs.GetString("dName1"));
		Assert.Equal("F", PlayerPrefs.GetString("sName0"));
	}

	[Fact]
	public void HudKeepsItsFloorsAndCaps()
	{
		Play.Game(rows: false);
		GUIManager gui = Play.One<GUIManager>();
		// A direct call and the event path are both checked against the zero floor. The event path
		// is read only after a short wait.
		gui.OnScoreUpdate(-5);
		Assert.Equal("0", gui.txtScore.text);
		GameEventManager.TriggerGameScoreUpdate(-500);
		Play.Wait(0.1f);
		Assert.Equal("0", gui.txtScore.text);
		GameEventManager.TriggerGameCoinsUpdate(-5);
		Assert.Equal("0", gui.txtCoins.text);
		GameEventManager.TriggerGameCoinsUpdate(3);
		Assert.Equal("3", gui.txtCoins.text);
		// Level is held at a floor of 1, lives at 0 to 3, and 95 seconds shows as 01:35, that is 1
		// minute and 35 seconds.
		gui.OnLevelUpdate(-3);
		Assert.Equal("1", gui.txtLevel.text);
		GameEventManager.TriggerGameLivesUpdate(5);
		Assert.Equal("3", gui.txtLives.text);
		GameEventManager.TriggerGameLivesUpdate(-9);
		Assert.Equal("0", gui.txtLives.text);
		GameEventManager.TriggerGameTimesUpdate(95);
		Assert.Equal("01:35", gui.txtTimes.text);
		GameEventManager.TriggerGameTimesUpdate(1000);
		Assert.Equal("12:00", gui.txtTimes.text);
		GameEventManager.TriggerGameCargoUpdate(2);
		GameEventManager.TriggerGameCargoMaxUpdate(9);
		Assert.Equal("2/9", gui.txtCargo.text + "/" + gui.txtCargoMax.text);
	}

	[Fact]
	public void LifeIconsChangeOneAtATimeWithoutAnimation()
	{
		Play.Game(rows: false);
		GUIManager gui = Play.One<GUIManager>();
		gui.animateLives = false;
		// All lives are dropped and every icon is switched off by hand, so each later change shows
		// exactly which icon moved.
		GameEventManager.TriggerGameLivesUpdate(-3);
		foreach (GameObject icon in gui.lives)
			icon.active = false;
		string shown = "";
		for (int i = 0; i < 3; i++)
		{
			GameEventManager.TriggerGameLivesUpdate(1);
			shown += string.Concat(gui.lives.Select(l => l.active ? 1 : 0)) + " ";
		}
		GameEventManager.TriggerGameLivesUpdate(-1);
		shown += string.Concat(gui.lives.Select(l => l.active ? 1 : 0));
		Assert.Equal("100 110 111 110", shown);
	}

	[Fact]
	public void PickupsGiveALifeTheShieldAndABigBomb()
	{
		// The ship is held still and one life is taken away, so shooting the Life pickup brings
		// lives back to 3.
		Ship ship = Play.Game(rows: false);
		ship.SetMovementState(false);
		GameEventManager.TriggerGameLivesUpdate(-1);
		Play.Spawn("Life", 4, 20);
		Play.Shoot(4, 20);
		Play.Spawn("Lightning", -4, 20);
		Play.Shoot(-4, 20);
		Play.Spawn("Bomb", 0, 30);
		// The bomb at x 0 should disable the blocks two lanes to each side, and leave the one at x
		// 6 alone.
		GameObject left = Play.Spawn("Block0", -2, 30), right = Play.Spawn("Block1", 2, 30), far = Play.Spawn("Block2", 6, 30);
		Play.Shoot(0, 30);
		Play.Wait(0.2f);
		Assert.Equal(3, GameManager.Instance.PlayerLives);
		Assert.Equal(1, Play.Count("Audio-ExtraLife"));
		Assert.True(ship.shieldGO.active);
		Assert.Equal(0, Play.Count("Lightning(Clone)") + Play.Count("Bomb(Clone)"));
		Assert.False(left.collider.enabled || right.collider.enabled);
		Assert.True(far.collider.enabled);
		Assert.Equal(150, GameManager.Instance.GameScore);
	}

	[Fact]
	public void BlocksScoreNothingInMetersMode()
	{
		// The second argument is rows, so no generated blocks are mixed in.
		Ship ship = Play.Game(m => m.gMode = GameManager.GameMode.METERS, false);
		ship.SetMovementState(false);
		GameObject block = Play.Spawn("Block2", 4, 20);
		Play.Shoot(4, 20);
		Play.Wait(0.1f);
		// A hit still hides the block, but METERS mode adds no score and shows no Points popup.
		Assert.False(block.GetComponent<Renderer>().enabled);
		Assert.Equal(0, GameManager.Instance.GameScore);
		Assert.Equal(0, Play.Count("Points(Clone)"));
	}

	[Fact]
	public void FadedOutMusicIsMadeAnewAndAMissingClipPlaysNothing()
	{
		Play.Boot();
		Host.Load("Menu");
		Play.Wait(0.1f);
		// Keeps the first menu music object so the test can later check that a different one was
		// made.
		GameObject menuMusic = MenuManager.menuMusicObject;
		Host.Load("Game");
		Play.Wait(2.2f);
		Assert.True(menuMusic == null && MenuManager.menuMusicObject == null);
		Host.Load("Menu");
		Play.Wait(2.2f);
		Assert.True(MenuManager.menuMusicObject && MenuManager.menuMusicObject != menuMusic);
		Assert.True(GameControl.gameMusicObject == null);
		
		// A null clip with the name "Missing" should leave no object of that name, and the object
		// asked for with a null clip must not play.
		AudioHelper.CreatePlayAudioObject(null, 1f, false, "Missing");
		AudioHelper.CreatePlayAudioObject(null);
		Assert.Equal(0, Play.Count("Missing"));
		GameObject silent = AudioHelper.CreateGetPlayAudioObject(null, 1f, true, null, true);
		Assert.False(silent.GetComponent<AudioSource>().isPlaying);
	}

	/// <summary>
	/// Each group of three indices makes one shard, so 3 indices give 1 shard and 6 give 2.
	/// </summary>
	[Theory]
	[InlineData(new[] { 0, 1, 2 }, 1)]
	[InlineData(new[] { 0, 2, 1, 2, 3, 1 }, 2)]
	public void SplitMakesOneShardATriangle(int[] triangles, int shards)
	{
		Play.Boot();
		Host.Load("Credits");
		GameObject shape = new GameObject("Shape");
		Mesh mesh = new Mesh();
		mesh.vertices = new[] { Vector3.zero, Vector3.right, Vector3.up, Vector3.one };
		// Normals, uv and tangents are given one entry per vertex, all four of them.
		mesh.normals = new Vector3[4];
		mesh.uv = new Vector2[4];
		mesh.tangents = new Vector4[4];
		mesh.triangles = triangles;
		shape.AddComponent<MeshFilter>().mesh = mesh;
		shape.AddComponent<MeshRenderer>();
		// Shards are counted with no wait, because StartCoroutine runs the split up to its first
		// yield right away.
		shape.AddComponent<SplitMeshIntoTriangles>().StartCoroutine(shape.GetComponent<SplitMeshIntoTriangles>().SplitMesh());
		MeshFilter[] pieces = Object.FindObjectsOfType<MeshFilter>().Where(f => f.name.StartsWith("Triangle")).ToArray();
		Assert.Equal(shards, pieces.Length);
		// The last shard's third vertex must be the mesh vertex at the last triangle index.
		Assert.Equal(mesh.vertices[triangles[triangles.Length - 1]], pieces.Last().mesh.vertices[2]);
		Assert.All(pieces, p => Assert.True(p.GetComponent<Rigidbody>().velocity.sqrMagnitude > 0));
		Assert.False(shape.GetComponent<Renderer>().enabled);
		// Shards are still there after 1.9 seconds and gone after 7.1 seconds in all.
		Play.Wait(1.9f);
		Assert.Equal(shards, Object.FindObjectsOfType<MeshFilter>().Count(f => f.name.StartsWith("Triangle")));
		Play.Wait(5.2f);
		Assert.Equal(0, Object.FindObjectsOfType<MeshFilter>().Count(f => f.name.StartsWith("Triangle")));
	}
}
