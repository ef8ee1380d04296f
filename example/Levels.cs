// The content of the game's six levels, as its scenes hold it, and the objects made at start.
// Art is a blank placeholder: named clips, a quad, empty effects.
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds every level's objects from code instead of scene files. Each level is a method registered
/// with Host, and the helpers at the end make the labels, buttons, boxes and prefabs with the
/// components the game's scripts expect.
/// </summary>
public static class Levels
{
	/// <summary>
	/// Separates the GUI from the world: the GUI camera draws only this layer, the main camera
	/// draws every other one, and GUI objects are put on it.
	/// </summary>
	public const int GuiLayer = 8;

	/// <summary>Clears the engine, registers the levels, makes the GameManager and loads Intro.</summary>
	public static void Start()
	{
		// Reset clears the registered levels along with the scene, so it has to come first;
		// registering before it would lose every level.
		Host.Reset();
		Host.Level("Intro", Intro);
		Host.Level("Logo", Logo);
		Host.Level("Menu", Menu);
		Host.Level("Game", Game);
		Host.Level("LeaderBoard", LeaderBoard);
		Host.Level("Credits", () => Button(GameButton.ButtonType.MENU));
		// Boot's objects are built and woken before Intro loads. Load then destroys every live
		// object whose root is not marked kept through DontDestroyOnLoad, so what Boot makes
		// survives only if something marks it so.
		Host.Build(Boot);
		Host.Load("Intro");
	}

	static void Boot()
	{
		GameManager manager = Add<GameManager>("GameManager");
		// Every public AudioClip field of GameManager gets a clip named after the field, so a new
		// clip field is filled with no change here. Names ending in "Music" get 60 as the second
		// argument and all others get 0.5.
		foreach (FieldInfo f in typeof(GameManager).GetFields())
			if (f.FieldType == typeof(AudioClip))
				f.SetValue(manager, new AudioClip(f.Name, f.Name.EndsWith("Music") ? 60f : 0.5f));
		manager.audioFadeVolumeMinClip = new AnimationClip { name = "AudioFadeVolumeMin" };
		
		UILabel points = Add<UILabel>("Points");
		points.gameObject.layer = GuiLayer;
		points.gameObject.AddComponent<FloatingText>();
		Tweens(points.gameObject);
		// Prefab takes the label out of the scene, so its FloatingText and tweens run nothing
		// until the game copies it with Instantiate.
		manager.pointsPrefab = Host.Prefab(points.gameObject);
		
		GameObject bigBomb = Box("BigBomb", "BigBomb", new Vector3(7, 1, 1));
		DestroyAfterSeconds timer = bigBomb.AddComponent<DestroyAfterSeconds>();
		timer.aliveTime = 0.5f;
		timer.disableCollider = timer.disableRenderer = false;
		manager.bigBombPrefab = Host.Prefab(bigBomb);
	}

	static void Intro()
	{
		SceneLoader loader = Add<SceneLoader>("SceneLoader");
		loader.message = Label("Message", "Ready!");
		loader.loading = Label("Loading", "Loading...");
		loader.digits = Label("Digits", "0%");
		loader.progressBar = Add<UISlider>("ProgressBar");
		loader.coverScreen = Cover();
	}

	static void Logo()
	{
		LogoLoader logo = Add<LogoLoader>("LogoLoader");
		// Tweens returns the object it was given, so a screen can be made, tweened and assigned in
		// one expression.
		logo.ulsScreen = Tweens(new GameObject("UlsScreen"));
		logo.ulsButton = Button(GameButton.ButtonType.URL_PELVEBEX);
		logo.lanlaZaScreen = Tweens(new GameObject("LanlaZaScreen"));
		logo.lanlaZaButton = Button(GameButton.ButtonType.URL_LANLAZA);
		logo.jaldeviaScreen = Tweens(new GameObject("JaldeviaScreen"));
		logo.jaldeviaButton = Button(GameButton.ButtonType.URL_JALDEVIA);
		logo.coverScreen = Cover();
	}

	static void Menu()
	{
		MenuManager menu = Add<MenuManager>("Menu");
		menu.gModeNormalToggle = new GameObject("NormalToggle");
		menu.gModeFastToggle = new GameObject("FastToggle");
		menu.gModePointsToggle = new GameObject("PointsToggle");
		menu.gModeMetersToggle = new GameObject("MetersToggle");
		// The cover is kept in no field here, so it can be reached only through its name or its
		// "CoverScreen" tag.
		Cover();
		Button(GameButton.ButtonType.PLAY);
		Button(GameButton.ButtonType.SCORES);
		Button(GameButton.ButtonType.CREDITS);
		Button(GameButton.ButtonType.URL_APPLE);
	}

	static void Game()
	{
		Camera worldCamera = Add<Camera>("MainCamera", "MainCamera");
		// With GuiLayer 8, 1 << 8 is 256. The main camera's mask is every bit but that one and the
		// GUI camera's is that bit alone, so NGUITools.FindCameraForLayer(8) passes over the main
		// camera and returns the GUI camera.
		worldCamera.cullingMask = ~(1 << GuiLayer);
		Camera guiCamera = Add<Camera>("GUICamera", "GUICamera");
		guiCamera.cullingMask = 1 << GuiLayer;
		guiCamera.gameObject.layer = GuiLayer;
		// This object is only created, not stored; its tag and name are how it can be found.
		new GameObject("GUIParent") { tag = "GUIParent", layer = GuiLayer };
		
		GUIManager gui = Add<GUIManager>("GUIManager", "GUIManager");
		// The score and distance labels are also handed to GameControl below as points and meters,
		// so both scripts act on the same objects.
		gui.txtScore = Label("txtScore", "0");
		gui.txtDistance = Label("txtDistance", "0");
		gui.txtScore.gameObject.AddComponent<UIDigits>();
		gui.txtDistance.gameObject.AddComponent<UIDigits>();
		gui.txtCargo = Label("txtCargo", "0");
		gui.txtCargoMax = Label("txtCargoMax", "0");
		gui.txtLevel = Label("txtLevel", "0");
		gui.txtLives = Label("txtLives", "0");
		gui.txtTimes = Label("txtTimes", "00:00");
		gui.txtCoins = Label("txtCoins", "0");
		gui.txtGameMessage = Tweens(Label("txtGameMessage").gameObject);
		gui.lives = new[] { new GameObject("Life1"), new GameObject("Life2"), new GameObject("Life3") };
		GameObject popup = new GameObject("PopupMenu");
		TweenPosition slide = popup.AddComponent<TweenPosition>();
		// When the popup's slide tween reaches its end, it sends OnPopupComplete to the
		// GUIManager's object.
		slide.eventReceiver = gui.gameObject;
		slide.callWhenFinished = "OnPopupComplete";
		gui.popupButton = popup;
		gui.popupArrow = new GameObject("PopupArrow").transform;
		gui.popupArrow.parent = popup.transform;
		gui.pauseButton = Button(GameButton.ButtonType.PAUSE);
		// These four buttons become children of the popup, so they move with its slide tween.
		foreach (GameButton.ButtonType type in new[] { GameButton.ButtonType.POPUPMENU, GameButton.ButtonType.RESTART, GameButton.ButtonType.MENU, GameButton.ButtonType.SCORES })
			Button(type).transform.parent = popup.transform;
		// Button names each object after its type, so this finds the RESTART button the loop just
		// made; run before the loop, it would find nothing and give null.
		gui.resetButton = GameObject.Find("RESTART");
		Button(GameButton.ButtonType.AUDIOTOGGLE);
		Tweens(Label("PauseMessage").gameObject).tag = "PauseMessage";
		
		GameControl control = Add<GameControl>("GameControl");
		// Index 0 holds the label showing "1", and index 2 holds the one showing "3".
		control.countDown = new[] { Tweens(Label("CountDown1", "1").gameObject), Tweens(Label("CountDown2", "2").gameObject), Tweens(Label("CountDown3", "3").gameObject) };
		control.pointsTitle = Label("PointsTitle", "Points").gameObject;
		control.metersTitle = Label("MetersTitle", "Meters").gameObject;
		control.points = gui.txtScore.gameObject;
		control.meters = gui.txtDistance.gameObject;
		
		HighScore highScore = Add<HighScore>("NameEntry");
		// The UIInput shares the NameEntry object. The host's "type" command takes the first
		// UIInput in the scene, and in this level that is the only one.
		highScore.input = highScore.gameObject.AddComponent<UIInput>();
		Tweens(highScore.gameObject).transform.localPosition = new Vector3(-200, 450, -10);
		
		GameObject ship = Box("Ship", "Player", Vector3.one);
		// The spawn point copies this world position, (0, 0.55, 0), so the ship has to be placed
		// before the spawn point is set.
		ship.transform.position = new Vector3(0, 0.55f, 0);
		// The renderer is added before mRenderer reads it back with GetComponent, which would
		// otherwise give null.
		ship.AddComponent<MeshRenderer>();
		Ship player = ship.AddComponent<Ship>();
		player.spawnPosition = new GameObject("SpawnPosition").transform;
		player.spawnPosition.position = ship.transform.position;
		player.deathPrefab = Effect("ShipExplosion");
		player.deathSound = new AudioClip("ShipDestroy", 1f);
		player.mRenderer = ship.GetComponent<MeshRenderer>();
		player.leftFlames = Child("LeftFlames", ship, new Vector3(-0.3f, 0, -0.5f));
		player.rightFlames = Child("RightFlames", ship, new Vector3(0.3f, 0, -0.5f));
		Child("Shield", ship, Vector3.zero).tag = "PlayerShield";
		// Find returns the Shield child just made, since no other active object in this level has
		// that name. It gets a collider of its own, besides the ship's trigger box.
		GameObject.Find("Shield").AddComponent<BoxCollider>();
		Child("LevelMarker", ship, new Vector3(0, 0, -4)).tag = "LevelManager";
		// Setting the parent keeps the camera's world position, so the offset is set afterwards as
		// a local one: 3 up and 6 behind the ship, which it then follows.
		worldCamera.transform.parent = ship.transform;
		worldCamera.transform.localPosition = new Vector3(0, 3, -6);
		
		GridMove steering = ship.AddComponent<GridMove>();
		Animation roll = ship.AddComponent<Animation>();
		steering.moveLeftClip = new AnimationClip { name = "ShipRollLeft" };
		steering.moveRightClip = new AnimationClip { name = "ShipRollRight" };
		// Each clip is added under the name it carries, so the Animation can play it by that name.
		roll.AddClip(steering.moveLeftClip, "ShipRollLeft");
		roll.AddClip(steering.moveRightClip, "ShipRollRight");
		
		Weapon weapon = ship.AddComponent<Weapon>();
		weapon.fireSpawnMid = Child("FireSpawnMid", ship, new Vector3(0, 0, 1)).transform;
		GameObject bullet = Box("Bullet", "Bullet", new Vector3(0.2f, 0.2f, 1.5f));
		DestroyAfterSeconds timer = bullet.AddComponent<DestroyAfterSeconds>();
		timer.aliveTime = 2f;
		timer.disableCollider = timer.disableRenderer = false;
		// weapon.bullet is the Rigidbody on the prefab itself. Host.Prefab then removes the bullet
		// from the scene, so only copies made by Instantiate run.
		weapon.bullet = bullet.AddComponent<Rigidbody>();
		weapon.bullet.mass = 0.1f;
		Host.Prefab(bullet);
		weapon.muzzleFlash = Effect("MuzzleFlash");
		
		// Four block prefabs worth 50, 100, 500 and 1000 points, and three pickups made the same
		// way with a worth of 0.
		GameObject[] blocks = { Block("Block0", 50), Block("Block1", 100), Block("Block2", 500), Block("Block3", 1000) };
		GameObject[] pickups = { Block("Bomb", 0), Block("Lightning", 0), Block("Life", 0) };
		GameObject rows = new GameObject("Rows");
		// Four rows under one parent, at z = 8 × i, which gives 8, 16, 24 and 32. They share the
		// same two arrays, so a change to one array shows in every row.
		for (int i = 1; i <= 4; i++)
		{
			BlockManager row = Add<BlockManager>("Row" + i);
			row.transform.parent = rows.transform;
			row.transform.localPosition = new Vector3(0, 0, 8 * i);
			row.blockPrefabs = blocks;
			row.pickupPrefabs = pickups;
		}
	}

	static void LeaderBoard()
	{
		LeaderBoard board = Add<LeaderBoard>("LeaderBoard");
		board.txtSTitle = Label("PointsTitle", "Points").gameObject;
		board.txtDTitle = Label("MetersTitle", "Meters").gameObject;
		board.txtSNames = Labels("sName");
		board.txtSScores = Labels("sScore");
		board.txtDNames = Labels("dName");
		board.txtDScores = Labels("dScore");
		Button(GameButton.ButtonType.MENU);
		Button(GameButton.ButtonType.SCORESRESET);
		Button(GameButton.ButtonType.PLAY);
	}

	static T Add<T>(string name, string tag = "Untagged") where T : Component, new()
	{
		// The new object joins the current scene as it is created; an omitted tag stays
		// "Untagged".
		return new GameObject(name) { tag = tag }.AddComponent<T>();
	}

	static UILabel Label(string name, string text = "")
	{
		UILabel label = Add<UILabel>(name);
		label.text = text;
		return label;
	}

	static UILabel[] Labels(string name)
	{
		// Always five labels, named name0 to name4, each with empty text.
		UILabel[] labels = new UILabel[5];
		for (int i = 0; i < labels.Length; i++)
			labels[i] = Label(name + i);
		return labels;
	}

	static GameObject Tweens(GameObject go)
	{
		// One colour, one position and one scale tween, so a script can look up whichever it
		// needs.
		go.AddComponent<TweenColor>();
		go.AddComponent<TweenPosition>();
		go.AddComponent<TweenScale>();
		return go;
	}

	static GameObject Cover()
	{
		GameObject cover = new GameObject("CoverScreen") { tag = "CoverScreen" };
		cover.AddComponent<TweenColor>();
		return cover;
	}

	static GameObject Button(GameButton.ButtonType type)
	{
		// The object is named after the type's text, the same text the host's click command
		// compares with bType. The BoxCollider is what that command checks is enabled.
		GameButton button = Add<GameButton>(type.ToString());
		button.bType = type;
		button.gameObject.AddComponent<BoxCollider>();
		return button.gameObject;
	}

	static GameObject Child(string name, GameObject parent, Vector3 localPosition)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		child.transform.localPosition = localPosition;
		return child;
	}

	static GameObject Box(string name, string tag, Vector3 scale)
	{
		GameObject box = new GameObject(name) { tag = tag };
		box.transform.localScale = scale;
		// Every box's collider is a trigger.
		box.AddComponent<BoxCollider>().isTrigger = true;
		return box;
	}

	static GameObject Effect(string name)
	{
		GameObject effect = new GameObject(name);
		// Each effect is a prefab whose DestroyAfterSeconds has an aliveTime of 1.
		effect.AddComponent<DestroyAfterSeconds>().aliveTime = 1f;
		return Host.Prefab(effect);
	}

	/// <summary>A block or pickup: a quad of two triangles that splits when shot.</summary>
	static GameObject Block(string name, int pointWorth)
	{
		GameObject block = Box(name, "Block", Vector3.one);
		Mesh quad = new Mesh();
		// The four corners of a unit square in the XY plane at z 0, with every normal pointing
		// along -Z.
		quad.vertices = new[] { new Vector3(-0.5f, -0.5f, 0), new Vector3(0.5f, -0.5f, 0), new Vector3(-0.5f, 0.5f, 0), new Vector3(0.5f, 0.5f, 0) };
		quad.normals = new[] { -Vector3.forward, -Vector3.forward, -Vector3.forward, -Vector3.forward };
		quad.uv = new[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1), new Vector2(1, 1) };
		// A new Vector4[4] leaves all four tangents zero.
		quad.tangents = new Vector4[4];
		// Two triangles, (0,2,1) and (2,3,1), share the edge from corner 2 to corner 1 and
		// together cover the square.
		quad.triangles = new[] { 0, 2, 1, 2, 3, 1 };
		block.AddComponent<MeshFilter>().mesh = quad;
		block.AddComponent<MeshRenderer>();
		Block script = block.AddComponent<Block>();
		script.exploPrefab = Effect(name + "Explosion");
		script.pointWorth = pointWorth;
		block.AddComponent<SplitMeshIntoTriangles>();
		// It is returned as a prefab, so the rows' BlockManagers hold objects outside the scene
		// that the game copies.
		return Host.Prefab(block);
	}
}
