/*
 * Builds the menu scene as plain GameObjects and assigns each GameManager field directly. It also
 * registers every level scene with SceneManager, so that loading a scene name runs
 * LevelStandIn.Build. Nothing wakes here; the objects get Awake and Start on the next Engine.Step,
 * which Host.Start runs at once. A Canvas holds the screens, most of them built inactive. The
 * worlds hold five pages of twelve levels, plus three bonus levels.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityStandardAssets.ImageEffects;
using Google2u;

/// <summary>
/// Builds the menu scene as the Unity scene holds it (the scene file itself is not rebuilt), and
/// registers the level scenes.
/// </summary>
public static class MenuScene
{
	/// <summary>
	/// Board and block objects go on this layer, and GameManager's mask is built from it as 1
	/// &lt;&lt; 8 = 256.
	/// </summary>
	public const int BoardLayer = 8;

	/// <summary>
	/// SetParent keeps the local position at zero under the parent. An object built inactive is not
	/// woken or updated until it becomes active, because Engine only gathers behaviours from active
	/// subtrees.
	/// </summary>
	static GameObject make(string name, Transform parent = null, bool active = true)
	{
		GameObject obj = new GameObject(name);
		if(parent)
			obj.transform.SetParent(parent,false);
		obj.SetActive(active);
		return obj;
	}

	static T add<T>(string name, Transform parent = null, bool active = true) where T : Component, new()
	{
		return make(name,parent,active).AddComponent<T>();
	}

	/// <summary>
	/// The sticker sprite is named after the scene, for example "Sticker Level5".
	/// </summary>
	static GameManager.aLevel level(string name, string scene)
	{
		GameManager.aLevel entry = new GameManager.aLevel();
		entry.Name = name;
		entry.Scene = scene;
		entry.mySticker = new Sprite();
		entry.mySticker.name = "Sticker " + scene;
		return entry;
	}

	public static GameManager Build()
	{
		// GameManager is created first. Engine wakes root objects in creation order, so its Awake
		// runs before those of the behaviours built after it.
		GameManager game = add<GameManager>("GameManager");
		game.eventSystem = add<EventSystem>("EventSystem");
		add<StickerMaster>("StickerMaster");
		add<CheatSticker>("CheatSticker");
		add<ExtraSticker>("ExtraSticker");
		add<Sticker1>("Sticker1");
		add<Tabellenblatt1>("Tabellenblatt1");

		game.menuCamera = add<Camera>("MenuCamera");
		// Looking straight down from (4.5, 10, -4.5) centres the camera over the 9 by 9 board,
		// which spans x 0 to 9 and z 0 to -9. Host.pointer projects through this camera while it
		// is current_cam.
		game.menuCamera.transform.position = new Vector3(4.5F,10,-4.5F);
		game.menuCamera.transform.eulerAngles = new Vector3(90,0,0);
		game.menuCamera.orthographicSize = 4.3F;
		game.menuCamera.gameObject.AddComponent<Blur>().enabled = false;
		game.current_cam = game.menuCamera.gameObject;
		game.cameraPosCurrent = game.menuCamera.transform.position;
		game.cameraPosGoal = game.menuCamera.transform.position;
		game.UIcam = add<Camera>("UICamera");
		game.BGCam = make("BGCamera");
		game.DirLight = make("DirLight");
		game.mask = 1 << BoardLayer;
		game.endless_placing = false;
		game._swipeMode = false;
		// Unity's serializer gives a serialized string "" and fills a serialized array of a
		// serializable class.
		game.current_level_name = "";
		for(int i = 0;i < game.board.Length;i++)
			game.board[i] = new GameManager.MultidimensionalBoard();

		// Both snapshots point at the same mixer, so TransitionTo records the chosen one in
		// MusicMaster.snapshot.
		game.MusicMaster = new AudioMixer();
		game.normal = new AudioMixerSnapshot();
		game.normal.name = "normal";
		game.normal.audioMixer = game.MusicMaster;
		game.thinking = new AudioMixerSnapshot();
		game.thinking.name = "thinking";
		game.thinking.audioMixer = game.MusicMaster;
		game.LevelCompleteMsc = add<AudioSource>("LevelCompleteMsc");
		game.StickerGetMsc = add<AudioSource>("StickerGetMsc");
		game.RemoveArrowSFX = add<AudioSource>("RemoveArrowSFX");
		game.PlacedArrowSFX = add<AudioSource>("PlacedArrowSFX");
		game.PlaySound = new AudioClip();
		game.PlaySound.length = 1F;
		game.UnPlaySound = new AudioClip();
		game.UnPlaySound.length = 1F;

		GameObject sound = make("Sound");
		sound.AddComponent<AudioSource>();
		// A prefab flag keeps these objects out of frames and out of Host.find. Clones made by
		// Instantiate do not copy the flag, so the clones do run.
		sound.isPrefab = true;
		game.sfxPrefab = sound.transform;
		GameObject arrow = make("Arrow");
		arrow.isPrefab = true;
		// One arrow object serves as the prefab for all four directions.
		game.upArrow = game.downArrow = game.leftArrow = game.rightArrow = arrow.transform;
		GameObject button = make("LevelButton");
		button.AddComponent<Button>();
		button.AddComponent<LevelButton>();
		button.isPrefab = true;
		game.LevelButton = button.transform;

		// Only LevelSelect starts active; every other screen on the Canvas starts hidden.
		Transform canvas = make("Canvas").transform;
		GameObject levelSelect = make("LevelSelect",canvas);
		levelSelect.AddComponent<ButtonHelper>();
		game.WeltenScroll = add<ScrollSnapRect>("WeltenScroll",levelSelect.transform);
		game.BonusPanel = make("BonusPanel",levelSelect.transform).transform;
		game.StartButton = make("StartButton",levelSelect.transform);
		game.StarBarFill = add<RectTransform>("StarBarFill",levelSelect.transform);
		game.StarBarFill.sizeDelta = new Vector2(0,20);
		game.StarFadeAnimator = add<Animator>("StarFade",levelSelect.transform);
		game.StarsNeededForChallenge = new int[]{15,40,80,120,180,240};
		game.CreditsButton = make("CreditsButton",levelSelect.transform,false);

		game.Level_Screen = make("Level_Screen",canvas,false);
		game.Level_Screen.AddComponent<ButtonHelper>();
		game.LevelNameText = add<Text>("LevelName",game.Level_Screen.transform);
		game.IngameUI = make("IngameUI",canvas,false);
		foreach(string direction in new string[]{"Up","Down","Left","Right"})
			add<Toggle>("Arrow" + direction,game.IngameUI.transform);
		game.LevelNameIngameText = add<Text>("LevelNameIngame",canvas);
		game.LevelNameIngameAnimator = game.LevelNameIngameText.gameObject.AddComponent<Animator>();

		game.PauseMenu = make("PauseMenu",canvas,false);
		make("Back",game.PauseMenu.transform);
		game.ResultScreen = make("ResultScreen",canvas,false);
		game.ResultScreen.AddComponent<ButtonHelper>();
		make("Next",game.ResultScreen.transform).AddComponent<Button>();
		make("Menu",game.ResultScreen.transform).AddComponent<Button>();
		game.ResultStars = new GameObject[3];
		for(int i = 0;i < 3;i++)
			game.ResultStars[i] = make("ResultStar" + (i+1),game.ResultScreen.transform,false);
		// NextLevelButton is found by its name, so the "Next" child must keep that name.
		game.NextLevelButton = game.ResultScreen.transform.Find("Next").gameObject;
		game.NewSticker = make("NewSticker",game.ResultScreen.transform,false);
		game.SettingsMenu = make("SettingsMenu",canvas,false);
		game.SettingsMenu.AddComponent<ButtonHelper>();
		game.lowquality_toggle = add<Toggle>("LowQuality",game.SettingsMenu.transform);
		// Changing either toggle calls GameManager's matching handler with the new value.
		game.lowquality_toggle.onValueChanged.AddListener(game.lowQualityMode);
		game.batterysave_toggle = add<Toggle>("BatterySave",game.SettingsMenu.transform);
		game.batterysave_toggle.onValueChanged.AddListener(game.BatterySaveMode);
		game.ShopMenu = make("ShopMenu",canvas,false);
		game.ShopMenu.AddComponent<ButtonHelper>();
		game.Tutorial = make("Tutorial",canvas,false);
		game.Tutorial2 = make("Tutorial2",canvas,false);
		game.OfflineAD = make("OfflineAD",canvas,false);
		game.RateAppScreen = make("RateAppScreen",canvas,false);
		game.TryAgainMenu = make("TryAgainMenu",canvas,false);
		game.WinMenu = make("WinMenu",canvas,false);
		game.BlockUI = make("BlockUI",canvas,false);
		game.BlockUI.AddComponent<Image>();

		game.PawBlend = add<toggleBlend>("PawBlend",canvas);
		// ani is set before the next frame, so toggleBlend.Start finds it and plays "close".
		game.PawBlend.ani = game.PawBlend.gameObject.AddComponent<Animator>();
		game.StickerGet = add<AnimationMaker>("StickerGet",canvas);
		game.StickerGet.popup = make("Popup",game.StickerGet.transform,false);
		game.StickerGetSprite = add<Image>("StickerSprite",game.StickerGet.popup.transform);
		game.KingMiceSprite = new Sprite();
		game.KingMiceSprite.name = "King Mice";
		game.KingCatSprite = new Sprite();
		game.KingCatSprite.name = "King Cat";

		game.Selected_Field = make("SelectedField",null,false).transform;
		game.circleBlend = make("CircleBlend",null,false).transform;
		game.circle = make("Circle",game.circleBlend).transform;
		game.showHandObj = make("Hand",canvas,false);

		// Scene names count levels across all worlds. World w and level l, both from 0, give
		// "Level" + (w*12 + l + 1). For example, w=1 and l=2 give Level15, shown as "Level 2-3".
		game.All_Level = new GameManager.aWorld[5];
		for(int w = 0;w < 5;w++)
		{
			GameManager.aWorld world = new GameManager.aWorld();
			world.Name = "World " + (w+1);
			// Panels are children of WeltenScroll in world order, so page i is world i.
			world.Panel = make("Panel" + (w+1),game.WeltenScroll.transform).transform;
			world.WorldMusic = add<AudioSource>("Music" + (w+1));
			// Each world's music starts silent.
			world.WorldMusic.volume = 0F;
			world.worldBG = add<MeshRenderer>("Background" + (w+1),null,false);
			world.worldBG.material = new Material();
			world.Illustration = make("Illustration" + (w+1),canvas,false);
			world.scale_effect = true;
			world.LevelList = new GameManager.aLevel[12];
			for(int l = 0;l < 12;l++)
			{
				string scene = "Level" + (w*12+l+1);
				world.LevelList[l] = level("Level " + (w+1) + "-" + (l+1),scene);
				// scene is declared inside the loop, so each registration keeps its own name
				// instead of the last one.
				SceneManager.Register(scene,() => LevelStandIn.Build(scene));
			}
			game.All_Level[w] = world;
		}
		game.All_Bonus_Level = new GameManager.aLevel[3];
		for(int b = 0;b < 3;b++)
		{
			string scene = "Bonus" + (b+1);
			game.All_Bonus_Level[b] = level("Bonus " + (b+1),scene);
			// Bonus levels use the scene names Bonus1 to Bonus3 and are flagged isBonus.
			game.All_Bonus_Level[b].isBonus = true;
			SceneManager.Register(scene,() => LevelStandIn.Build(scene));
		}
		return game;
	}
}
