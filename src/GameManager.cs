/*
 * Runs a grid puzzle game as one scene-wide manager. It builds level-select buttons from the
 * serialized world and bonus lists, and loads level scenes additively, either as a preview behind
 * the menu or as a playable level. It keeps a board of placed arrows and scores a level once every
 * mouse counted in it has reached the goal. Each frame, Update turns keyboard, mouse, touch, swipe
 * and joystick input into PlaceObject calls, which edit the board and the per-direction arrow
 * budgets. The pause, settings, shop and generic popups all share the play, paused, current_window
 * and PopupOpen flags and the blur on the menu camera. Ratings are saved to PlayerPrefs as a
 * delimited string and read back into the level arrays, and the star totals drive a progress bar
 * measured against StarsNeededForChallenge.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityStandardAssets.ImageEffects;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;
using UnityEngine.Audio;
using System.Collections.Generic;

/// <summary>
/// Awake keeps only the first instance alive. The nested world class and other components reach
/// this state through the static instance field.
/// </summary>
public class GameManager : MonoBehaviour
{

	/// <summary>
	/// Parent transform that CreateBonusButtons fills with bonus level buttons.
	/// </summary>
	public Transform BonusPanel;
	public EventSystem eventSystem;


	/// <summary>
	/// Per-level data. world_id, level_id and myButton are filled at runtime by the button
	/// builders, so other code can index back into All_Level from a level.
	/// </summary>
	[System.Serializable]
	public class aLevel
	{
		public string Name;
		public string Scene;
		public bool Solved;
		public LevelButton myButton;
		public int world_id;
		public int level_id;
		public Transform teaser_obj;
		/// <summary>
		/// For a bonus level, a preview skips loading the scene, and a real load hides the menu
		/// camera.
		/// </summary>
		public bool isBonus;
		public bool DirLightOff;
		/// <summary>
		/// When set, this object replaces IngameUI as the level's interface in showUI, load_a_level
		/// and GoToMenu.
		/// </summary>
		public GameObject ownUI;
		public Sprite mySticker;
		/// <summary>
		/// -1 means never finished. RefreshStars counts anything below 1 as zero stars and not
		/// completed, and save_data writes the raw value.
		/// </summary>
		public int Rating = -1;
		/// <summary>
		/// Black works as "none": load_a_level then restores the ambient light captured in Start.
		/// </summary>
		public Color ownAmbient = Color.black;
	}


	/// <summary>
	/// save_data and load_data only walk All_Level, so ratings kept here are not part of the save
	/// string.
	/// </summary>
	public aLevel[] All_Bonus_Level;

	/// <summary>
	/// One world: its levels, the panel that holds their buttons, and the music and background that
	/// control_music fades in and out.
	/// </summary>
	[System.Serializable]
	public class aWorld
	{
		public string Name;
		public Transform Panel;
		public aLevel[] LevelList;
		public bool Active;
		public AudioSource WorldMusic;
		public MeshRenderer worldBG;
		public GameObject Illustration;
		public bool completed;
		public bool scale_effect;
		public int stars;
		/// <summary>
		/// Maximum reachable stars, 3 per level. stars holds the stars earned.
		/// </summary>
		public int starscount;

		/// <summary>
		/// Adds this world's results to the manager's got_stars and level_completed without
		/// resetting them, so the manager's RefreshStars must zero those first. Example: ratings
		/// -1, 2 and 3 give stars 5, starscount 9 and two completed levels, and completed stays as
		/// it was because only one level has 3 stars.
		/// </summary>
		public void RefreshStars()
		{
			int scores = 0;
			stars = 0;
			starscount = 0;
			for(int i = 0;i<LevelList.Length;i++)
			{
				GameManager.instance.got_stars += System.Math.Max(0,LevelList[i].Rating);
				if(LevelList[i].Rating > 0)
					GameManager.instance.level_completed++;
				if(LevelList[i].Rating >= 3)
					scores++;
				stars += System.Math.Max(0,LevelList[i].Rating);
				starscount += 3;
			}
			// Every level has three or more stars. An empty LevelList also passes, since 0 equals
			// 0. This method only ever sets completed to true.
			if(scores == LevelList.Length)
				completed = true;
		}
		/// <summary>
		/// Instantiates one button per level on a five-column grid inside Panel, wires it to
		/// preview_level, and records world_id and level_id on each level. Each call first runs
		/// CreateBonusButtons, which adds a full set of bonus buttons.
		/// </summary>
		public void CreateButtons(int world_id)
		{
			GameManager.instance.CreateBonusButtons();
			int gridx = 0;
			int gridy = 0;
			for(int i = 0;i < LevelList.Length;i++)
			{
				// Grid cell to local position: x = 15 + gridx*55 - 125 and y = -10 - gridy*55 +
				// 95. The eighth button (i=7, gridx 2, gridy 1) lands at (0, 30).
				Transform next_button = (Transform)Instantiate(GameManager.instance.LevelButton,new Vector3(15+(gridx*55) - 125,-10+(gridy*-55) + 95,0),Quaternion.identity);
				// Ratings above 3 are clamped before they are copied to the button.
				if(LevelList[i].Rating > 3)
					LevelList[i].Rating = 3;
				next_button.SetParent(Panel,false);
				LevelButton temp = next_button.GetComponent<LevelButton>();
				// A fresh local on each pass, so every click handler below captures its own level
				// and not the loop's last value.
				aLevel temp_level = LevelList[i];

				temp.LevelNumber = (i+1);
				temp.Rating = LevelList[i].Rating;
				temp.SceneName = LevelList[i].Scene;
				temp.LevelName = LevelList[i].Name;
				temp.Solved = LevelList[i].Solved;
				temp.myLevel = LevelList[i];
				temp_level.world_id = world_id;
				temp_level.level_id = i;
				LevelList[i].myButton = temp;

				next_button.GetComponent<Button>().onClick.AddListener(() => GameManager.instance.preview_level(temp_level));
				if(scale_effect)
				{
					next_button.transform.localScale = new Vector3(0,0,0);
					// Buttons pop from scale zero to 0.7 over 0.8 s, staggered by 0.03 s per
					// index. The tenth button (i=9) starts 0.27 s late.
					next_button.gameObject.ScaleTo(new Vector3(0.7F,0.7F,0.7F),0.8f,(0.03F * i),EaseType.easeInOutBack);
				}

				// After the fifth button in a row (i%5 == 4), the grid moves to a new row.
				if(i%5==4)
				{
					gridy++;
					gridx = 0;
				}
				else
				{
					gridx++;
				}

			}
			// Runs once per world, after that world's buttons exist.
			GameManager.instance.WeltenScroll.DeactivateButtons();
			GameManager.instance.WeltenScroll.ActivateButtons();
		}

	}

	public aWorld[] All_Level;


	public Transform LevelButton;
	public Text LevelNameText;
	public Text LevelNameIngameText;
	public Animator LevelNameIngameAnimator;
	public static GameManager instance;
	public GameObject PhotoStudio;
	public bool debug_level = false;
	public delegate void Unplay();
	public Unplay OnUnplay;
	public GameObject DirLight;

	public delegate void Play();
	public Play Onplay;
	public delegate void Level_loaded(bool reset);
	public Level_loaded OnLevel_loaded;
	public delegate void Menu_Loaded();
	public Menu_Loaded OnMenu_Loaded;
	public delegate void Unpause();
	public Unpause OnUnpause;
	public delegate void DoReset();
	public DoReset OnReset;
	public delegate void ControllerMode(bool active);
	public ControllerMode OnControllerMode;
	public delegate void SwitchMenu();
	public SwitchMenu OnSwitchMenu;

	public toggleBlend PawBlend;
	public AudioMixer MusicMaster;
	public AudioMixerSnapshot normal;
	public AudioMixerSnapshot thinking;
	public AudioSource LevelCompleteMsc;
	public AudioSource StickerGetMsc;

	public GameObject OfflineAD;
	/// <summary>
	/// Holds the enumerator started in circleToPoint, so a caller can pass this same object to
	/// StopCoroutine to cancel the delayed hand.
	/// </summary>
	public IEnumerator showHandStop;
	/*------------FIELD STUFF--------------------------------------------------------*/
	public MultidimensionalBoard[] board = new MultidimensionalBoard[10];
	//size of the cells
	public float grid = 1.0f;
	/// <summary>
	/// Added in ToGrid3D so a snapped point sits at the middle of its cell.
	/// </summary>
	public float offset = 0.5f;
	/// <summary>
	/// While true, count_arrows succeeds at once and the per-direction budgets are never touched.
	/// </summary>
	public bool endless_placing = true;
	//time for dampning
	public float smoothTime = 0.3F;
	//variable for calculation
	private Vector3 velocity = Vector3.zero;
	public AudioSource RemoveArrowSFX;
	public AudioSource PlacedArrowSFX;
	/// <summary>
	/// Side length of the board. It also bounds JoyCursorPos.
	/// </summary>
	public int gridsize = 9;
	/// <summary>
	/// Decides in PlaceObject whether a tap can place or only remove. Each swipe sets it to true.
	/// </summary>
	public bool _swipeMode = true;
	public bool done_loading = true;
	public bool inMenu = true;
	/// <summary>
	/// One cached yield instruction, reused by the load loop in load_a_level.
	/// </summary>
	WaitForFixedUpdate fixedUpdate = new WaitForFixedUpdate();
	public Transform Selected_Field;
	/// <summary>
	/// Counts down in Update. load_a_level sets it to 4 s, and both preview_level and load_a_level
	/// refuse while it is positive. The starting value of 1 ignores level clicks during the first
	/// second.
	/// </summary>
	private float level_cooldown = 1.0f;
	public GameObject current_window;
	/*-------------CIRCLETHINGY--------------------------------------------------------------*/
	public Transform circleBlend;
	public Transform circle;
	public Vector3 cameraPosCurrent;
	public Vector3 cameraPosGoal;
	public int current_music = 0;
	public AnimationMaker StickerGet;
	public Image StickerGetSprite;
	public GameObject BGCam;
	public GameObject BlockUI;
	public GameObject showHandObj;

	/// <summary>
	/// Time.timeSinceLevelLoad as of the end of the last ad. Both ad checks compare the gap against
	/// 300 s.
	/// </summary>
	private float _timeSinceLastAd;
	private int levelPlayed;
	public GameObject Level_Screen;
	public GameObject IngameUI;
	public GameObject current_cam;
	public bool dontremindrating;
	/// <summary>
	/// Update scores the level when these two counts are equal and not zero.
	/// </summary>
	public static int mice_in_level;
	public static int mice_in_goal;
	public GameObject PauseMenu;
	public GameObject TryAgainMenu;
	public GameObject WinMenu;
	public GameObject RateAppScreen;
	/// <summary>
	/// Counts real level loads and menu returns since the last ad. It is reset to 0 whenever an ad
	/// or the offline window is shown.
	/// </summary>
	private int _showADCount;
	public bool disableAds;
	public GameObject SettingsMenu;
	/// <summary>
	/// Set while the rate prompt hides the menu camera, so previews do not turn it back on.
	/// closeMenuWindow clears it.
	/// </summary>
	private bool hideMenuCam;
	public GameObject ShopMenu;
	private GameObject _selectButtonWhenMenu;
	public ScrollSnapRect WeltenScroll;
	/// <summary>
	/// Captured in Start and restored by GoToMenu after play has moved the camera.
	/// </summary>
	private Vector3 camera_start_pos;
	private Vector3 camera_start_ang;
	private Color normalambient;
	public Sprite KingMiceSprite;
	public Sprite KingCatSprite;
	public GameObject Tutorial;
	public GameObject Tutorial2;
	public string current_level_name;
	public aLevel current_level;
	public InputMode current_mode;
	/// <summary>
	/// Direction that a tap on the board places.
	/// </summary>
	public arrowType touchPlacing;
	public bool paused;
	public bool play;
	public Transform upArrow;
	public Transform downArrow;
	public Transform leftArrow;
	public Transform rightArrow;
	/// <summary>
	/// Layers hit by the board raycast in Update.
	/// </summary>
	public LayerMask mask;
	/// <summary>
	/// Blocks repeated tap placement until Input.touchCount drops back to 0.
	/// </summary>
	public bool touched;



	/// <summary>
	/// Same layout as aWorld.CreateButtons but without the -125/+95 shift and without copying
	/// ratings or world_id. Every call instantiates a new set of buttons.
	/// </summary>
	public void CreateBonusButtons()
	{
		int gridx = 0;
		int gridy = 0;
		for(int i = 0;i < All_Bonus_Level.Length;i++)
		{
			Debug.Log(i%6);
			Transform next_button = (Transform)Instantiate(instance.LevelButton,new Vector3(15+(gridx*55),-10+(gridy*-55),0),Quaternion.identity);
			next_button.SetParent(BonusPanel,false);
			LevelButton temp = next_button.GetComponent<LevelButton>();
			aLevel temp_level = All_Bonus_Level [i];
			
			temp.LevelNumber = (i+1);
			Debug.Log(All_Bonus_Level[i]);
			temp.SceneName = All_Bonus_Level[i].Scene;
			temp.LevelName = All_Bonus_Level[i].Name;
			temp.Solved = All_Bonus_Level[i].Solved;
			temp.myLevel = All_Bonus_Level[i];
			temp_level.level_id = i;
			All_Bonus_Level[i].myButton = temp;
			next_button.GetComponent<Button>().onClick.AddListener(() => GameManager.instance.preview_level(temp_level));
			if(i%5==4)
			{
				gridy++;
				gridx=0;
			}
			else
			{
				gridx++;
			}
			
		}
	}
	
	/// <summary>
	/// Reveals the hand hint 2 s after circleToPoint starts this.
	/// </summary>
	IEnumerator showHand()
	{
		Debug.Log("show");
		yield return new WaitForSeconds(2.0f);
		showHandObj.SetActive(true);
	}
	/// <summary>
	/// Starts the delayed hand hint, then moves the circle from local (0, -2.03, 0) toward `to`. It
	/// also sets cameraPosGoal 10% of the way from cameraPosCurrent toward `to`, and Update's
	/// SmoothDamp follows that goal outside the menu.
	/// </summary>
	public IEnumerator circleToPoint(Vector3 to)
	{
		showHandStop=showHand();
		StartCoroutine(showHandStop);
		if (circleBlend)
		{
			circleBlend.gameObject.SetActive(true);
			float t = 0.0f;
			circle.localPosition = new Vector3(0, -2.03f, 0);
			Vector3 start = circle.position;
			cameraPosGoal = Vector3.Lerp(cameraPosCurrent, to, 0.1f);
			WaitForFixedUpdate wait = new WaitForFixedUpdate();
			// t grows by three times deltaTime per fixed step. The loop stops once t reaches 0.8,
			// so the circle ends about four fifths of the way to `to`, not on it.
			while (t < 0.8)
			{
				t += Time.deltaTime * 3.0f;
				circle.position = Vector3.Lerp(start, to, t);
				yield return wait;
			}
		}
	}


	/// <summary>
	/// Ignored while the level is running. It clears the board, notifies OnReset, then calls
	/// DoLevelLoaded(true), which zeroes the counters without showing the level name.
	/// </summary>
	public void ResetField()
	{
		if(play)
			return;
		prepareboard(gridsize);
		if(OnReset != null)
			OnReset();
		DoLevelLoaded(true);
	}


	/// <summary>
	/// Stops a run. play is still read before it is cleared, so the stop sound only plays when a
	/// run was actually active. The "thinking" mix is applied only outside the menu.
	/// </summary>
	public void DoUnplay()
	{
		mice_in_goal = 0;
		if(circleBlend)
		{
			circleBlend.gameObject.SetActive(false);
		}
		if(OnUnplay != null)
			OnUnplay();
		if(play && UIcam != null)
		{
			// A temporary sound object that is destroyed once its clip length has passed.
			Transform Sound = (Instantiate(sfxPrefab,UIcam.transform.position,Quaternion.identity) as Transform).transform;
			Sound.GetComponent<AudioSource>().clip = UnPlaySound;
			Sound.GetComponent<AudioSource>().Play();
			Destroy(Sound.gameObject,UnPlaySound.length);
		}
		play = false;
		paused = false;
		if(thinking && !inMenu)
			thinking.TransitionTo(0.5f);

	}
	/// <summary>
	/// Starts a run: listeners first, then the flags, the "normal" audio snapshot and the play
	/// sound.
	/// </summary>
	public void Doplay()
	{
		if(Onplay != null)
			Onplay();
		play = true;
		paused = false;
		if(normal)
			normal.TransitionTo(0.5f);

		Transform Sound= (Instantiate(sfxPrefab,UIcam.transform.position,Quaternion.identity) 
		                  as Transform).transform;
		Sound.GetComponent<AudioSource>().clip = PlaySound;
		Sound.GetComponent<AudioSource>().Play();
		Destroy(Sound.gameObject,PlaySound.length);
	}
	/// <summary>
	/// Persisted with ObscuredPrefs. Start reads it back into dontremindrating.
	/// </summary>
	public void DontRemindSave()
	{
		dontremindrating = true;
		ObscuredPrefs.SetInt("dontremind",1);
	}
	/// <summary>
	/// Zeroes the direction budgets and counters before OnLevel_loaded fires, so values a listener
	/// sets are not wiped afterwards. The name banner shows only on a real load, never on a reset.
	/// </summary>
	public void DoLevelLoaded(bool reset)
	{
		Debug.Log("level load");
		instance.up_arrows = 0;
		instance.down_arrows = 0;
		instance.left_arrows = 0;
		instance.right_arrows = 0;
		placed_arrows = 0;
		mice_in_level = 0;
		if(OnLevel_loaded != null)
			OnLevel_loaded(reset);

		if(!reset)
		{
			StartCoroutine(show_name());

		}
	}
	/// <summary>
	/// Shows the level name for 3 s, then hides it unless the pause menu is open, since pause keeps
	/// the name visible.
	/// </summary>
	IEnumerator show_name()
	{
		if(LevelNameIngameAnimator==null)
			yield break;
		LevelNameIngameAnimator.SetBool("show",true);
		yield return new WaitForSeconds(3);
		if(!PauseMenu.active)
			LevelNameIngameAnimator.SetBool("show",false);
	}
	/// <summary>
	/// Ends any drag first in every popup method, so a held object is not left mid-drag behind the
	/// window.
	/// </summary>
	public void showPause(bool show)
	{
		if(DraggingObject)
		{
			DraggingObject.OnEndDrag();
			DraggingObject = null;
		}
		
		if(show)
		{
			PopupOpen=true;
			PauseMenu.SetActive(true);
			// DoUnplay clears paused, so paused=true has to come after it.
			DoUnplay();
			play = false;
			paused = true;
			current_window = PauseMenu;
			thinking.TransitionTo(0.5f);
			menuCamera.GetComponent<Blur>().enabled = true;
			
			showUI(false);
			LevelNameIngameAnimator.SetBool("show",true);
			
		}
		else
		{
			PopupOpen=false;
			PauseMenu.SetActive(false);
			menuCamera.GetComponent<Blur>().enabled = false;
			showUI(true);
			play = false;
			paused = false;
			current_window = null;
			if(OnUnpause != null)
				OnUnpause();
			LevelNameIngameAnimator.SetBool("show",false);
			
		}
	}

	/// <summary>
	/// When the pause menu or result screen is already open, this only toggles the settings panel
	/// and leaves the flags and blur to that window. In the menu, opening settings unloads the
	/// previewed level.
	/// </summary>
	public void showSettings(bool show)
	{
		if(DraggingObject)
		{
			DraggingObject.OnEndDrag();
			DraggingObject = null;
		}
		if(show)
		{
			PopupOpen=true;
			BlockUI.SetActive(true);
			SettingsMenu.SetActive(true);
			if(!PauseMenu.active && !ResultScreen.active)
			{
				DoUnplay();
				play = false;
				paused = true;
				current_window = SettingsMenu;
				if(!inMenu)
					menuCamera.GetComponent<Blur>().enabled = true;
				// unload_level itself checks inMenu and done_loading, so it does nothing while a
				// load is still running.
				if(inMenu)
					unload_level();
				showUI(false);
				
			}
		}
		else
		{
			PopupOpen=false;
			BlockUI.SetActive(false);
			SettingsMenu.SetActive(false);
			if(!PauseMenu.active && !ResultScreen.active)
			{
				
				if(!inMenu)
					menuCamera.GetComponent<Blur>().enabled = false;
				if(!inMenu)
					showUI(true);
				play = false;
				paused = false;
				current_window = null;
				if(OnUnpause != null)
					OnUnpause();
				
			}
		}
	}
	

	/// <summary>
	/// Generic popup. current_window records it so Escape in Update can close it through
	/// closeMenuWindow.
	/// </summary>
	public void showMenuWindow(GameObject menu)
	{
		PopupOpen=true;
		if(DraggingObject)
		{
			DraggingObject.OnEndDrag();
			DraggingObject = null;
		}
		BlockUI.SetActive(true);
		menu.SetActive(true);
		DoUnplay();
		current_window = menu;
		play = false;
		paused = true;
		if(!inMenu)
			menuCamera.GetComponent<Blur>().enabled = true;
		if(inMenu)
			unload_level();
		showUI(false);
		
		
	}
	/// <summary>
	/// Unlike the other close paths, this one always re-enables the menu camera and clears
	/// hideMenuCam, which undoes the hiding done by the rate prompt.
	/// </summary>
	public void closeMenuWindow(GameObject menu)
	{
		PopupOpen=false;
		if(DraggingObject)
		{
			DraggingObject.OnEndDrag();
			DraggingObject = null;
		}
		current_window = null;
		BlockUI.SetActive(false);
		menu.SetActive(false);
		if(!inMenu)
			menuCamera.GetComponent<Blur>().enabled = false;
		if(!inMenu)
			showUI(true);
		play = false;
		paused = false;
		menuCamera.gameObject.SetActive(true);
	
		hideMenuCam = false;
		if(OnUnpause != null)
			OnUnpause();
		LevelNameIngameAnimator.SetBool("show",false);
	}

	/// <summary>
	/// Same open and close pattern as showSettings, minus the check for the pause and result
	/// screens.
	/// </summary>
	public void showShop (bool show)
	{
		if(DraggingObject)
		{
			DraggingObject.OnEndDrag();
			DraggingObject = null;
		}
		if (show)
		{
			PopupOpen=true;
			current_window = ShopMenu;
			BlockUI.SetActive(true);
			ShopMenu.SetActive(true);
			DoUnplay();
			play = false;
			paused = true;
			if (!inMenu)
			{
				menuCamera.GetComponent<Blur>().enabled = true;
			}

			if (inMenu)
			{
				unload_level();
			}

			showUI(false);
		}
		else
		{
			PopupOpen=false;
			BlockUI.SetActive(false);
			ShopMenu.SetActive(false);
			if (!inMenu)
			{
				menuCamera.GetComponent<Blur>().enabled = false;
			}

			if (!inMenu)
			{
				showUI(true);
			}

			play = false;
			paused = false;
			if(OnUnpause != null)
				OnUnpause();
			current_window = null;

		}
	}

	/// <summary>
	/// Does nothing when no level is loaded. Otherwise it toggles the level's own UI if it has one,
	/// or the shared IngameUI.
	/// </summary>
	public void showUI(bool show)
	{
		if(current_level!=null)
		{
			if(!current_level.ownUI)
			{
				IngameUI.SetActive(show);
			}
			else
			{
				current_level.ownUI.SetActive(show);
			}
		}
	}
	
	/// <summary>
	/// Plain method wrapper so UI events can start the GoToMenu coroutine.
	/// </summary>
	public void StartGoToMenu(bool solved)
	{
		StartCoroutine(GoToMenu(solved));
	}

	/*------------------Menu------------------------*/
	IEnumerator GoToMenu(bool solved)
	{
		// Refused while a load is running. Otherwise it closes the paw, restores menu lighting,
		// closes the popups, may show an ad, turns the camera back into the small orthographic
		// preview, then reloads the current level as a preview.
		if(!done_loading)
			yield break;

		StarFadeAnimator.Play("Idle",0);

		WeltenScroll.refreshIllu();
		PawBlend.togglePaw(false);
		yield return new WaitForSeconds(0.5F);
		BGCam.SetActive(true);
		RenderSettings.ambientLight=normalambient;
		DirLight.SetActive(true);
		showPause(false);
		showSettings(false);
		TryAgainMenu.SetActive(false);
		WinMenu.SetActive(false);
		Debug.Log(current_level.ownUI);
		if(current_level.ownUI)
		{
			current_level.ownUI.SetActive(false);
		}
		WaitForFixedUpdate wait = new WaitForFixedUpdate();

		if(!disableAds)
		{
			Debug.Log(Time.timeSinceLevelLoad - _timeSinceLastAd);
			// More than 300 s must have passed since the last ad. Then an ad plays if the count is
			// above 2 and an ad is ready. If none is ready and the count is above 3, the offline
			// window opens. Otherwise the count only grows.
			if(Time.timeSinceLevelLoad - _timeSinceLastAd > 300)
			{
				if(_showADCount > 2 && Advertisement.IsReady())
				{
					Advertisement.Show();
					while(Advertisement.isShowing)
					{
						// Refreshed on every fixed step while the ad shows, so the 300 s gap is
						// measured from the ad's end.
						_timeSinceLastAd = Time.timeSinceLevelLoad;
						yield return new WaitForFixedUpdate();
					}
					_showADCount = 0;
				}
				else if(!Advertisement.IsReady() && _showADCount > 3)
				{
					showMenuWindow(OfflineAD);
					_showADCount = 0;
				}
				else
				{
					_showADCount++;
				}
			}
		}
		yield return wait;

		menuCamera.transform.position = camera_start_pos;
		menuCamera.transform.eulerAngles = camera_start_ang;
		menuCamera.orthographic = true;
		menuCamera.orthographicSize = 4.3F;
		menuCamera.nearClipPlane = -5.0F;
		// 180 stars unlock the King Cat sticker.
		if(got_stars >= 180)
			 StartCoroutine(GetKingCat());

		// After more than 9 real level loads (levelPlayed grows in load_a_level), the rate prompt
		// appears, hides the menu camera and sets hideMenuCam.
		if(levelPlayed > 9 && dontremindrating==false)
		{
			RateAppScreen.SetActive(true);
			BlockUI.SetActive(true);
			menuCamera.gameObject.SetActive(false);
			hideMenuCam = true;
			levelPlayed = 0;
		}
		// Viewport spanning x 0.59 to 0.90 and y 0.25 to 0.65 of the screen: the small preview
		// window on the level screen.
		menuCamera.rect = new Rect(0.59F, 0.25F, 0.31f, 0.40f);
		OnMenu_Loaded();
		// Animates the star bar from last_got_stars up to got_stars.
		StartCoroutine(CountStars(got_stars));
		// load_a_level refuses while level_cooldown is still positive.
		StartCoroutine(load_a_level(current_level_name,true));
		inMenu = true;

	}
	
	/// <summary>
	/// Refused during a load. It loads the next level of the same world. After a world's last
	/// level, it loads the first level of the next world and switches music and page. After the
	/// last level of the last world, nothing loads, yet inMenu is still set to false.
	/// </summary>
	public void NextLevel()
	{
		if(!done_loading)
			return;
		Debug.Log(All_Level[current_level.world_id].LevelList.Length);
		if(All_Level[current_level.world_id].LevelList.Length-1 > current_level.level_id)
		{
			//nächstes level gleicher Ordner
			current_level = All_Level[current_level.world_id].LevelList[current_level.level_id+1];
			// current_level is already the next level, so this reads its own Scene through its
			// ids.
			current_level_name = All_Level[current_level.world_id].LevelList[current_level.level_id].Scene;

			StartCoroutine(load_a_level(current_level_name,false));
			// Remembered so that returning to the menu selects this level's button.
			_selectButtonWhenMenu = current_level.myButton.gameObject;
		}
		else
		{
			Debug.Log("letztes level");
			if(All_Level.Length-1 > current_level.world_id)
			{
				//nächtste Welt
				current_level = All_Level[current_level.world_id+1].LevelList[0];
				current_level_name = All_Level[current_level.world_id].LevelList[current_level.level_id].Scene;
				StartCoroutine(load_a_level(current_level_name,false));
			Debug.Log (current_level);
				_selectButtonWhenMenu = current_level.myButton.gameObject;
				// control_music fades toward whichever world current_music names.
				current_music = current_level.world_id;
				WeltenScroll.SetPage(current_level.world_id,false);
			}
		}
		inMenu = false;
	}

	/*----------------Level Loading Stuff---------------------------------------------*/
	void Awake()
	{
		// A second manager destroys itself and leaves the first one in place.
		if (instance)
		{
			Destroy (gameObject);
			return;
		}
		instance = this;

	}
	/// <summary>
	/// Gives each of the first size rows a new empty array, which drops every PlacedObject
	/// reference. size must not exceed board.Length.
	/// </summary>
	private void prepareboard(int size )
	{
		Debug.Log ("prepare");
		for(int i = 0; i < size; i++)
			board[i].ObjectArray = new PlacedObject[size];

	}
	/// <summary>
	/// Zeroes the shared totals, then each world adds its part in aWorld.RefreshStars.
	/// </summary>
	private void RefreshStars()
	{
		got_stars = 0;
		level_completed = 0;
		for(int i = 0;i<All_Level.Length;i++)
			All_Level[i].RefreshStars();
	}

	/// <summary>
	/// Finds the threshold bracket around got_stars and sets the bar width (0 to 200). With
	/// thresholds {10, 30, 60} and 35 stars, the bracket is 30 to 60 and the width is 5/30*200 ≈
	/// 33. The array must end above any reachable total, because the loop reads index i+1.
	/// </summary>
	void calc_starbar()
	{
		int next_stars = StarsNeededForChallenge[0];
		int last_stars = 0;
		for(int i = 0;got_stars >= StarsNeededForChallenge[i];i++)
		{
			last_stars = StarsNeededForChallenge[i];
			next_stars = StarsNeededForChallenge[i+1];
		}
		Vector2 temp_size = StarBarFill.sizeDelta;
		// Sitting exactly on a threshold shows an empty bar for the next bracket.
		if(got_stars == last_stars)
			temp_size.x = 0;
		else
			temp_size.x = Mathf.InverseLerp(last_stars,next_stars,got_stars)*200;
		StarBarFill.sizeDelta = temp_size;

		Debug.Log(last_stars+"/"+next_stars+"/"+got_stars);
		Debug.Log(Mathf.InverseLerp(last_stars,next_stars,got_stars));
	}
	/// <summary>
	/// Restores the quality flags and toggles, loads the save, builds the menu buttons, computes
	/// stars and unlocks, and on a first run opens the tutorial on the first level. The menu setup
	/// runs only when menuCamera is assigned.
	/// </summary>
	void Start()
	{
		normalambient = RenderSettings.ambientLight;
		if(PlayerPrefs.GetInt("lowquality") == 1)
		{
			lowquality=true;
		}
		if(PlayerPrefs.GetInt("batterysave") == 1)
		{
			batterysave=true;
		}
		if(PlayerPrefs.GetInt("lowquality") == 1)
		{
			lowquality_toggle.isOn=true;
		}
		if(PlayerPrefs.GetInt("batterysave") == 1)
		{
			batterysave_toggle.isOn=true;
		}
		// Change_Quality is called directly only when neither saved flag is set.
		if(!batterysave && !lowquality)
		{
			Change_Quality();
		}

		if(circleBlend)
		{
			circleBlend.gameObject.SetActive(false);
		}

		load_data();
		dontremindrating = ObscuredPrefs.GetInt("dontremind") == 1;
		if(PawBlend)
			PawBlend.gameObject.SetActive(true);
		prepareboard(gridsize);
		if (debug_level)
			DoLevelLoaded(false);

		if(menuCamera)
		{ 
			camera_start_pos = menuCamera.transform.position;
			camera_start_ang = menuCamera.transform.eulerAngles;

			for(int i = 0;i<All_Level.Length;i++)
				All_Level[i].CreateButtons(i);
			
			RefreshStars();
			last_got_stars = got_stars;
			calc_starbar();
			// 60 completed levels enable the credits button and unlock the King Mice sticker.
			// Marking credits as seen here keeps Show_Results from loading the credits scene
			// again.
			if(level_completed>=60)
			{
				SeenCredits = true;
				CreditsButton.SetActive(true);
				StartCoroutine(GetKingMice());
			}
			if(got_stars >= 180)
				StartCoroutine(GetKingCat());

			// firstTime is 0 until Show_Results stores 1 after the first win.
			if(PlayerPrefs.GetInt("firstTime") == 0)
			{
				showMenuWindow(Tutorial);
				PawBlend.togglePaw(false);
				
				current_level = All_Level[0].LevelList[0];
				current_level_name = All_Level[0].LevelList[0].Scene;
				// Forces done_loading and a zero cooldown, so the load_a_level call below is not
				// refused during the first second.
				done_loading=true;
				level_cooldown = 0;
				// Plays "close" at normalized time 1, which jumps straight to the end of the
				// closing animation.
				PawBlend.ani.Play("close",0,1.0F);
				StartCoroutine(load_a_level(current_level_name,false));
				StartCoroutine(TutorialHack());
			}
		}

	}

	/// <summary>
	/// Re-forces the paused state on every fixed step while the tutorial is open, because the level
	/// load finishing sets paused back to false.
	/// </summary>
	IEnumerator TutorialHack()
	{
		while(Tutorial.active)
		{
			paused = true;
			play = false;
			yield return new WaitForFixedUpdate();
		}
		paused = false;
	}

	public void DeactivateTut2()
	{
		PlayerPrefs.SetInt("tut2done",1);
	}

	/// <summary>
	/// After 1 s, unlocks cheat sticker 4 and shows its animation.
	/// </summary>
	IEnumerator GetKingMice()
	{
		
		yield return new WaitForSeconds(1F);
		StickerMaster.instance.unlockCheatSticker(4);
		StickerMaster.instance.showStickerAnimation(KingMiceSprite);

	}
	/// <summary>
	/// Waits until the StickerGet animation is no longer playing, so this sticker does not start
	/// over another one.
	/// </summary>
	IEnumerator GetKingCat()
	{
		yield return new WaitForSeconds(1.1F);
		while(StickerGet.isPlaying)
		{
			yield return new WaitForSeconds(0.1F);
		}
		StickerMaster.instance.unlockCheatSticker(5);
		StickerMaster.instance.showStickerAnimation(KingCatSprite);
	}




	/// <summary>
	/// Ignored during the load cooldown. Otherwise it makes Level current and loads it as a
	/// preview.
	/// </summary>
	public void preview_level(aLevel Level)
	{
		Debug.Log (EventSystem.current.currentSelectedGameObject);
		if(level_cooldown > 0F)
			return;
		current_level = Level;
		current_level_name = Level.Scene;
		StartCoroutine(load_a_level(current_level_name,true));
	}
	
	/// <summary>
	/// current_level_name is empty after unload_level, so there is nothing to start then.
	/// </summary>
	public void start_level()
	{
		if(!done_loading)
			return;
		if(current_level_name.Length!=0)
			StartCoroutine(load_a_level(current_level_name,false));
	}

	/// <summary>
	/// Remaining arrows allowed per direction. DoLevelLoaded zeroes them, and Update adds up what
	/// is left for scoring.
	/// </summary>
	public int up_arrows =0;
	public int down_arrows =0;
	public int left_arrows =0;
	public int right_arrows=0;


	/// <summary>
	/// count -1 takes an arrow from the direction's budget and +1 returns one. A take that would go
	/// below zero is undone and returns false. Example: up_arrows 0 with count -1 gives -1, goes
	/// back to 0, and returns false.
	/// </summary>
	bool count_arrows(int count,arrowType dir)
	{
		if(endless_placing)
			return true;
		if(dir == arrowType.up)
		{
			up_arrows=up_arrows+count;
			if(up_arrows < 0)
			{
				up_arrows++;
				return false;
			}
		}
		if(dir == arrowType.down)
		{
			down_arrows=down_arrows+count;
			if(down_arrows < 0)
			{
				down_arrows++;
				return false;
			}
		}
		if(dir == arrowType.left)
		{
			left_arrows=left_arrows+count;
			if(left_arrows < 0)
			{
				left_arrows++;
				return false;
			}
		}
		if(dir == arrowType.right)
		{
			right_arrows=right_arrows+count;
			if(right_arrows < 0)
			{
				right_arrows++;
				return false;
			}
		}
		return true;
	}
	/// <summary>
	/// Swipes clear every toggle under IngameUI, so no direction stays selected for taps.
	/// </summary>
	void uncheck_arrowButtons()
	{
		if(!IngameUI)
			return;
		Toggle[] subToggle = IngameUI.GetComponentsInChildren<Toggle>();
		foreach(Toggle arrowToggle in subToggle)
		{
			arrowToggle.isOn = false;
		}
	}

	/// <summary>
	/// Edits one cell. Pos must lie within 0 to gridsize-1. While a swipe is the input mode, a tap
	/// only removes. Otherwise placing the same direction removes the arrow and placing a different
	/// one replaces it. Example: the cell holds "up" and "left" is tapped, so the old arrow is
	/// refunded and destroyed, "left" is taken from the budget and placed, and the place sound
	/// plays.
	/// </summary>
	public void PlaceObject(Vector2 Pos,arrowType Dir,Transform Obj,Objekte Type,bool swipe)
	{
		bool temp_pause=false;
		if(PauseMenu)
			temp_pause =PauseMenu.active;
		else temp_pause=false;

		if(inGoal || temp_pause)
		{
			return;
		}
			
		// -1 is the off-board sentinel that Update writes into currentPos and clickDownPos.
		if((int)Pos.x == -1 || (int)Pos.y == -1)
		{
			return;
		}
		if(swipe)
			uncheck_arrowButtons();
		bool delete = false;
		bool removed = false;
		bool placed = false;
		if(board[(int)Pos.x][(int)Pos.y]!=null)
		{
			if(board[(int)Pos.x][(int)Pos.y].ObjType == Type)
			{
				if(board[(int)Pos.x][(int)Pos.y].ObjType == Objekte.Arrow)
				{
					// The existing arrow's direction is refunded before anything else happens. Its
					// return value is not checked.
					count_arrows(1,board[(int)Pos.x][(int)Pos.y].Dir);
					if(board[(int)Pos.x][(int)Pos.y].Dir == Dir || (_swipeMode && !swipe))
					{
						delete = true;
					}
				}
			}
			if(board[(int)Pos.x][(int)Pos.y].ObjType == Objekte.CantPlace)
			{
				// Blocked cells stay. When the new type is Arrow, the refund above has already
				// been applied at this point.
				return;//no remove of Notplace!
			}
			// Any removal lowers placed_arrows, and a successful placement below raises it again.
			placed_arrows--;
			if(board[(int)Pos.x][(int)Pos.y].myObj != null)
				Destroy(board[(int)Pos.x][(int)Pos.y].myObj.gameObject);
			board[(int)Pos.x][(int)Pos.y] = null;
			removed = true;
		}

		// Parsed as (!delete && !_swipeMode) || (_swipeMode && swipe): in swipe mode only swipes
		// place, and outside it anything except a same-direction removal places.
		if(!delete && !_swipeMode || (_swipeMode && swipe))
		{
			if (Type == Objekte.Arrow)
			{
				if (count_arrows (-1, Dir))
				{
					board [(int)Pos.x] [(int)Pos.y] = new PlacedObject (Type, Dir, Obj, Pos);
					placed_arrows++;
					PlacedArrowSFX.Play();
					placed = true;
				}
			}
		}
		// The remove sound plays only when the cell was emptied and nothing replaced it.
		if(!placed && removed)
		{
			RemoveArrowSFX.Play();
		}
		
		// Blocked cells are stored unconditionally, with no budget check and no change to
		// placed_arrows.
		if(Type == Objekte.CantPlace)
		{
			board [(int)Pos.x] [(int)Pos.y] = new PlacedObject (Type, Dir, Obj, Pos);
		}

	}

	/// <summary>
	/// Turns on the menu camera blur and raises its iterations from 1 to 3, one step every 0.1 s.
	/// </summary>
	IEnumerator BlurIt()
	{
		WaitForSeconds wait = new WaitForSeconds(0.1f);
		Blur blur = menuCamera.GetComponent<Blur>();
		blur.enabled = true;
		blur.iterations= 0;
		while(blur.iterations < 3)
		{
			blur.iterations++;
			yield return wait;
		}
	}

	public GameObject ResultScreen;
	public GameObject[] ResultStars;
	public GameObject CreditsButton;
	/// <summary>
	/// Ascending star thresholds read by calc_starbar and CountStars.
	/// </summary>
	public int[] StarsNeededForChallenge;
	/// <summary>
	/// The total the star bar currently shows. CountStars counts it up to got_stars.
	/// </summary>
	int last_got_stars = 0;
	public int got_stars = 0;
	public int level_completed = 0;
	public Animator StarFadeAnimator;
	public RectTransform StarBarFill;
	public GameObject NewSticker;
	public GameObject NextLevelButton;
	/// <summary>
	/// Only Start sets this, when the save already holds 60 completed levels.
	/// </summary>
	bool SeenCredits=false;
	public GameObject StartButton;
	public Vector2 JoyCursorPos;
	/// <summary>
	/// Cleared when both axes are back at zero, so each stick push moves the cursor one cell.
	/// </summary>
	private bool joyMoved;
	public bool ControlerMode;
	/// <summary>
	/// The controller mode seen on the previous frame, used to fire OnControllerMode once per
	/// change.
	/// </summary>
	private bool tempControllerMode;
	private DragObject DraggingObject;
	/// <summary>
	/// Started by Update on completion. It hides the next button after the very last level, logs
	/// the result, saves a better rating, then slides in the result screen and reveals the stars
	/// one at a time. With 60 levels done and credits not yet seen, it loads the credits scene
	/// afterwards.
	/// </summary>
	IEnumerator Show_Results(int stars)
	{
		Debug.Log("results");
		NextLevelButton.SetActive(true);
		
		// Stops the first-run tutorial from opening again.
		PlayerPrefs.SetInt("firstTime",1);
		if(All_Level[current_level.world_id].LevelList.Length-1 == current_level.level_id)
		{
			Debug.Log("letztes level");
			if(All_Level.Length-1 == current_level.world_id)
			{
				Debug.Log ("letztes level2");
				NextLevelButton.SetActive(false);
			}
		}
		if(IngameUI)
			IngameUI.SetActive(false);
		
		// Payload for the "LevelSuccess" analytics event.
		Dictionary<string, object> scores = new Dictionary<string, object>()
		{
			{"scene", current_level_name},
			{"world", current_level.world_id},
			{"level", current_level.level_id},
			{"rating", stars}
		};
		
		if(menuCamera)
		{
			foreach(GameObject Star in ResultStars)
				Star.SetActive(false);
			Analytics.CustomEvent("LevelSuccess", scores);
			float extraWait=0F;
			// Only an improvement is saved. save_data rewrites the save string and RefreshStars
			// updates the totals.
			if(current_level.Rating < stars)
			{
				current_level.Rating=stars;
				save_data();
				RefreshStars();
				// A first three-star result shows the level's sticker. Its animation and music
				// both start 2.5 s later.
				if(stars==3)
				{
					StickerGetSprite.sprite = current_level.mySticker;
					StickerGet.Play(2.5F);
					StickerGetMsc.PlayDelayed(2.5F);
					NewSticker.SetActive(true);
					if(level_completed>=60 && !SeenCredits)
					{
						// Gives the sticker animation time to play before the credits load.
						extraWait = 2F;
					}
					if(ResultScreen)
					{
						ResultScreen.GetComponent<ButtonHelper>().DeactivateButtons();
					}
				}
			}
			LevelCompleteMsc.PlayDelayed(0.8F);
			paused = false;
			play = true;
			mice_in_level = 0;
			// Zeroing mice_in_level makes Update's completion check false, so this coroutine is
			// not started again on later frames.
			mice_in_goal = 0;

			yield return new WaitForSeconds(0.8F);
			if(menuCamera)
				StartCoroutine(BlurIt());
			if(ResultScreen)
			{
				ResultScreen.SetActive(true);
				// Starts the screen at local y -380, then moves it with an elastic ease to world y
				// 0 over 1 s.
				ResultScreen.transform.localPosition = new Vector3(ResultScreen.transform.localPosition.x,-380,ResultScreen.transform.localPosition.z);
				ResultScreen.MoveTo(new Vector3(ResultScreen.transform.position.x,0,ResultScreen.transform.position.z),1.0F,0,EaseType.easeOutElastic);
				yield return new WaitForSeconds(0.5F);
			}
			if(eventSystem)
				eventSystem.SetSelectedGameObject(ResultScreen.transform.Find("Next").gameObject);
			yield return new WaitForSeconds(0.3F);

			// stars must not exceed ResultStars.Length. Each star appears 0.2 s after the previous
			// one.
			for(int i = 0; i < stars;i++)
			{
				ResultStars[i].SetActive(true);
				yield return new WaitForSeconds(0.2F);
			}
			yield return new WaitForSeconds(0.2F);
			ResultScreen.GetComponent<ButtonHelper>().ActivateButtons();
			if(level_completed>=60 && !SeenCredits)
			{
				// A clear BlockUI swallows input invisibly until the scene change.
				BlockUI.GetComponent<Image>().color = Color.clear;
				BlockUI.SetActive(true);
				yield return new WaitForSeconds(1.0F+extraWait);
				PawBlend.togglePaw(false);
				yield return new WaitForSeconds(1.0F);
				SceneManager.LoadScene("credits", LoadSceneMode.Single);
			}
		}




	}

	/// <summary>
	/// Runs every frame. The current world's music rises by 1 per second up to volume 1, and its
	/// background alpha grows with it. Other worlds fade out at the same rate, and their
	/// backgrounds are deactivated once silent. At 60 fps a full fade takes about 60 frames.
	/// </summary>
	void control_music()
	{
		for(int i = 0; i < All_Level.Length; i++)
		{
			if(i == current_music)
			{
				if(All_Level[i].WorldMusic.volume < 1.0f)
				{
					All_Level[i].WorldMusic.volume+=Time.deltaTime;

					Color temp_col = All_Level[i].worldBG.material.GetColor("_Color");
					All_Level[i].worldBG.material.SetColor("_Color",new Color(temp_col.r,temp_col.g,temp_col.b,Mathf.Min(1,temp_col.a + Time.deltaTime)));
					All_Level[i].worldBG.gameObject.SetActive(true);
				}

			}
			else if(All_Level[i].WorldMusic.volume > 0.0f)
			{
				All_Level[i].worldBG.gameObject.SetActive(true);
				All_Level[i].WorldMusic.volume-=Time.deltaTime;

				Color temp_col = All_Level[i].worldBG.material.GetColor("_Color");
				All_Level[i].worldBG.material.SetColor("_Color",new Color(temp_col.r,temp_col.g,temp_col.b,Mathf.Max(0,temp_col.a - Time.deltaTime)));
			}
			else
			{
				All_Level[i].worldBG.gameObject.SetActive(false);
			}
		}
	}
	/// <summary>
	/// (-1, -1) means the pointer is off the board, and PlaceObject rejects it.
	/// </summary>
	public Vector2 currentPos =new Vector2(-1,-1);
	public Vector2 currentPosNoGrid =new Vector2(-1,-1);
	public Text DebugPos;
	public Text[] udlr_arrows;
	public bool inGoal = false;
	public Vector2 clickDownPos;
	public Vector2 mouseDownPos;
	public int placed_arrows;
	/// <summary>
	/// Set when the pause menu was open at press time, so the matching release does not place an
	/// arrow.
	/// </summary>
	private bool _dontButtonUp;
	/// <summary>
	/// Snaps a ground point (x, z) to a cell. y comes from the negative z axis: with grid 1, the
	/// point (3.4, -2.7) gives x 3 and |floor(-2.7) + 1| = 2, so cell (3, 2).
	/// </summary>
	public Vector2 ToGrid2D(Vector2 pos)
	{
		Vector2 cell;
		cell.x = Mathf.Floor (pos.x / grid) * grid;
		cell.y = Mathf.Abs (Mathf.Floor (pos.y / grid) * grid + 1f);
		return cell;
	}
	/// <summary>
	/// Snaps x and z to the cell center using offset and keeps y.
	/// </summary>
	public Vector3 ToGrid3D(Vector3 pos)
	{
		return new Vector3 (Mathf.Floor (pos.x / grid) * grid + offset, pos.y, Mathf.Floor (pos.z / grid) * grid + offset);
	}

	/// <summary>
	/// Order within a frame: cooldown and music, then menu or in-level input, controller mode
	/// tracking, the completion check, board raycast input, and finally swipe detection. Several
	/// drag-ending branches return early and skip the rest of the frame.
	/// </summary>
	void Update () 
	{
		level_cooldown -= Time.deltaTime;
		control_music();
		if(inMenu)
		{
			if(Input.GetKeyDown (KeyCode.Escape))
			{
				// With no popup open, Escape in the menu quits the application. Otherwise it
				// closes the open popup.
				if(current_window ==null)
					Application.Quit();
				else
					closeMenuWindow(current_window);
			}
			// When nothing is selected, a key or stick input selects StartButton so gamepad
			// navigation has a starting point. A mouse press does not.
			if(eventSystem && eventSystem.currentSelectedGameObject == null)
			{
				if(Input.anyKey || Input.GetAxis("Horizontal") != 0.0F || Input.GetAxis("Vertical") != 0.0F)
				{
					if(!Input.GetMouseButton(0))
						eventSystem.SetSelectedGameObject(StartButton);
				}
			}
		}
		else
		{

			if(menuCamera)
			{
			menuCamera.transform.position=Vector3.SmoothDamp(menuCamera.transform.position, cameraPosGoal, ref velocity, smoothTime);
			}

			// Releasing the mouse ends a drag and skips the rest of the frame.
			if(Input.GetMouseButtonUp(0) && DraggingObject)
			{
				DraggingObject.OnEndDrag();
				DraggingObject = null;
				return;
			}
		if(Input.GetKeyDown(KeyCode.Escape) && !inGoal)
		{
			if(current_window ==null)
			{	
				if(PauseMenu.active)
				{
					showPause(false);
				}
				else
				{
					showPause(true);
					eventSystem.SetSelectedGameObject(PauseMenu.transform.Find("Back").gameObject);
				}
			}
			else
			{
				closeMenuWindow(current_window);
			}
			
		}
			// The joystick cursor only moves while editing: not running, not paused, not finished.
			if(PauseMenu && !inGoal && !PauseMenu.active && !play)
			{
				if(Input.GetAxis("Vertical") == 0  && Input.GetAxis("Horizontal") == 0)
				{
					joyMoved = false;
				}
				if (Input.GetAxis("Horizontal") > 0.0f && !joyMoved) 
				{
					ControlerMode=true;
					joyMoved = true;
					JoyCursorPos=new Vector2(Mathf.Min (JoyCursorPos.x+1,gridsize-1),JoyCursorPos.y);
				}
				if (Input.GetAxis("Horizontal") < 0.0f && !joyMoved) 
				{
					joyMoved = true;
					JoyCursorPos=new Vector2(Mathf.Max (JoyCursorPos.x-1,0),JoyCursorPos.y);
					ControlerMode=true;

				}
				if (Input.GetAxis("Vertical") > 0.0f && !joyMoved) 
				{
					joyMoved = true;
					// Pushing up lowers y, because board rows count toward negative world z (see
					// ToGrid2D).
					JoyCursorPos=new Vector2(JoyCursorPos.x,Mathf.Max (JoyCursorPos.y-1,0));
					ControlerMode=true;

				}
				if (Input.GetAxis("Vertical") < 0.0f && !joyMoved) 
				{
					joyMoved = true;
					JoyCursorPos=new Vector2(JoyCursorPos.x,Mathf.Min (JoyCursorPos.y+1,gridsize-1));
					ControlerMode=true;
				}
				if (Input.GetButtonDown("Arrow Down")) 
				{
					// Every placement passes the same prefab. PlacedObject rotates it to match the
					// direction.
					PlaceObject(JoyCursorPos,arrowType.down,rightArrow,Objekte.Arrow,false);
					ControlerMode=true;
				}
				if (Input.GetButtonDown("Arrow Up")) 
				{
					PlaceObject(JoyCursorPos,arrowType.up,rightArrow,Objekte.Arrow,false);
					ControlerMode=true;
				}
				if (Input.GetButtonDown("Arrow Left")) 
				{
					PlaceObject(JoyCursorPos,arrowType.left,rightArrow,Objekte.Arrow,false);
					ControlerMode=true;
				}
				if (Input.GetButtonDown("Arrow Right")) 
				{
					PlaceObject(JoyCursorPos,arrowType.right,rightArrow,Objekte.Arrow,false);
					ControlerMode=true;
				}
				if(Selected_Field && !inGoal && !PauseMenu.active)
				{
					// Same cell-center formula as PlacedObject: cell (3, 2) gives (3.5, 0.11,
					// -2.5).
					Selected_Field.position = new Vector3(JoyCursorPos.x+0.5f,0.11f,JoyCursorPos.y*-1-0.5f);
				}
			}
			if(ControlerMode && Selected_Field)
			{
				Selected_Field.gameObject.SetActive(true);
			}
			if (Input.GetButtonDown("Play/Stop") && !inGoal && !PauseMenu.active) 
			{
				if(instance.play)
				{
					instance.DoUnplay();
				}
				else
				{
					instance.Doplay();
				}
			}
		}
		// Any stick input switches to controller mode, and holding the mouse switches back. The
		// mouse check runs last, so it wins in the same frame.
		if(Input.GetAxis("Vertical") != 0 || Input.GetAxis("Horizontal") != 0)
		{
			ControlerMode=true;
		}
		if(Input.GetMouseButton(0))
		{
			ControlerMode=false;
		}
		if(tempControllerMode != ControlerMode)
		{
			tempControllerMode = ControlerMode;
			if(!tempControllerMode)
			{
				if(Selected_Field)
					Selected_Field.gameObject.SetActive(false);
				
				if(OnControllerMode != null)
					OnControllerMode(false);
			}
			else
			{
				if(OnControllerMode != null)
					OnControllerMode(true);
			}
		}
		// need_arrows is the budget left unused. Placing no more than that earns 3 stars, one more
		// earns 2, and more than that earns 1. Example: 2 left and 3 placed gives 2 stars.
		if(mice_in_level==mice_in_goal && mice_in_level!=0)
		{
			inGoal = true;
			int stars =0;
			int need_arrows = up_arrows+down_arrows+left_arrows+right_arrows;
			if(placed_arrows <= need_arrows)
				stars = 3;
			if(need_arrows+1 == placed_arrows)
				stars = 2;
			if(need_arrows+1 < placed_arrows)
				stars = 1;
			StartCoroutine(Show_Results(stars));
			Debug.Log("Level Done");
		}
		// Without a gameplay camera there is no board pointer input.
		if(!current_cam)
			return;
		Ray ray = current_cam.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		// The board only takes pointer input while not running and not paused.
		if (Physics.Raycast(ray , out hit, 1000 , mask) && !play && !paused)
		{
			Vector3 pos= hit.point;
			if(DebugPos)
				DebugPos.text = (Mathf.Floor(pos.x / grid) * grid)+"X"+Mathf.Abs(Mathf.Floor(pos.z / grid) * grid + 1)+"Y";
			currentPosNoGrid = new Vector2(pos.x,pos.z);
			currentPos = ToGrid2D(new Vector2(pos.x,pos.z));
			pos = ToGrid3D(pos);
			
			
			
			Debug.DrawLine(ray.origin , pos);
			if( Input.GetKeyDown(KeyCode.D))
			{
				PlaceObject(currentPos,arrowType.right,rightArrow,Objekte.Arrow,false);
			}
			if( Input.GetKeyDown(KeyCode.W))
			{
            	PlaceObject(currentPos,arrowType.up,rightArrow,Objekte.Arrow,false);
			}
			if( Input.GetKeyDown(KeyCode.A))
			{
				PlaceObject(currentPos,arrowType.left,rightArrow,Objekte.Arrow,false);
			}
			if( Input.GetKeyDown(KeyCode.S))
			{
				PlaceObject(currentPos,arrowType.down,rightArrow,Objekte.Arrow,false);
			}
			// A new touch during a drag ends the drag instead of placing.
			for(int i=0; i < Input.touchCount; ++i) 
			{
				if(Input.GetTouch(i).phase == TouchPhase.Began && DraggingObject)
				{
					DraggingObject.OnEndDrag();
					DraggingObject = null;
					return;
				}
			}
			if(Input.GetMouseButtonDown(0))
			{
					// Objects tagged "Dragable" start a drag instead of a placement.
					if(hit.transform.tag == "Dragable")
					{

						DraggingObject = hit.transform.GetComponent<DragObject>();
						DraggingObject.StartDrag();
						return;
					}

				// The press cell and screen point decide later whether the release is a tap or a
				// swipe.
				clickDownPos = currentPos;
				mouseDownPos = new Vector2(Input.mousePosition.x,Input.mousePosition.y);
				_dontButtonUp = PauseMenu.active;
			}
				// A tap is a release in the same cell as the press.
				if(Input.GetMouseButtonUp(0) && !touched && currentPos == clickDownPos && !_dontButtonUp)
				{
					touched = true;
					if(DraggingObject)
					{
						DraggingObject.OnEndDrag();
						DraggingObject = null;
						return;
					}
					if(touchPlacing == arrowType.right)
					{
						PlaceObject(currentPos,touchPlacing,rightArrow,Objekte.Arrow,false);
					}
					if(touchPlacing == arrowType.up)
					{
						PlaceObject(currentPos,touchPlacing,rightArrow,Objekte.Arrow,false);
					}
					if(touchPlacing == arrowType.left)
					{
						PlaceObject(currentPos,touchPlacing,rightArrow,Objekte.Arrow,false);
					}
					if(touchPlacing == arrowType.down)
					{
						PlaceObject(currentPos,touchPlacing,rightArrow,Objekte.Arrow,false);
					}
				}
			// Mouse input leaves touchCount at 0, so touched resets every frame for mouse taps.
			if(Input.touchCount == 0)
			{
				touched = false;
			}
					}
		else
		{
			currentPos = new Vector2(-1,-1);
			if(Input.GetMouseButtonDown(0))
			{
				// A press off the board records -1, so a swipe starting there is rejected by
				// PlaceObject.
				clickDownPos = new Vector2(-1,-1);
				mouseDownPos = new Vector2(Input.mousePosition.x,Input.mousePosition.y);
				if(DraggingObject)
				{
					DraggingObject.OnEndDrag();
					DraggingObject = null;
					return;
				}
			}
		}

		//Swipe
		if(Input.GetMouseButtonUp(0) && !touched && currentPos != clickDownPos && !play && !paused)
		{
			if(DraggingObject)
			{
				DraggingObject.OnEndDrag();
				DraggingObject = null;
				return;
			}
			// Direction from press to release, normalized. A component within ±0.5 on the other
			// axis means within 30° of that axis. Example: a drag of (10, 40) normalizes to (0.24,
			// 0.97), which is "up". A diagonal like (0.71, 0.71) matches no direction. The arrow
			// goes on the press cell.
			Vector2 a = new Vector2(Input.mousePosition.x,Input.mousePosition.y);
			Vector2 temp = new Vector2(a.x-mouseDownPos.x,a.y-mouseDownPos.y);
			temp.Normalize();
			if(temp.y > 0 && temp.x > -0.5f && temp.x < 0.5f)
			{
				_swipeMode = true;
				PlaceObject(clickDownPos,arrowType.up,rightArrow,Objekte.Arrow,true);

			}
			if(temp.y < 0 && temp.x > -0.5f && temp.x < 0.5f)
			{
				_swipeMode = true;
				PlaceObject(clickDownPos,arrowType.down,rightArrow,Objekte.Arrow,true);
			}
			
			if(temp.x < 0 && temp.y > -0.5f && temp.y < 0.5f)
			{
				_swipeMode = true;
				PlaceObject(clickDownPos,arrowType.left,rightArrow,Objekte.Arrow,true);
			}
			if(temp.x > 0 && temp.y > -0.5f && temp.y < 0.5f)
			{
				_swipeMode = true;
				PlaceObject(clickDownPos,arrowType.right,rightArrow,Objekte.Arrow,true);
			}
			clickDownPos = currentPos;
		}

		
	}
	/// <summary>
	/// Finds the bracket around last_got_stars, waits 1 s, then adds stars one at a time,
	/// stretching the bar over 0.6 s for each. Reaching a threshold waits 1 s, empties the bar and
	/// moves to the next bracket. With thresholds {10, 30}, going from 8 to 11 gives widths 180,
	/// then 200, then a reset, then 10.
	/// </summary>
	public IEnumerator CountStars(int stars)
	{
		int _toNextLevel = StarsNeededForChallenge[0];
		int _fromLastLevel = 0;
		int i = 0;
		while(last_got_stars >= StarsNeededForChallenge[i])
		{
			_fromLastLevel = StarsNeededForChallenge[i];
			_toNextLevel = StarsNeededForChallenge[i+1];
			i++;
		}
		yield return new WaitForSeconds(1F);

		while(last_got_stars < got_stars)
		{
			last_got_stars++;
			
			StarFadeAnimator.Play("FadeStar",0);
			
			Vector2 temp_size = StarBarFill.sizeDelta;
			Vector2 temp_size_to = StarBarFill.sizeDelta;
			temp_size_to.x = Mathf.InverseLerp(_fromLastLevel,_toNextLevel,last_got_stars)*200;
			float temp_time = Time.time;
			float temp_time_to = Time.time+0.6f;
			float z = 0.0f;
			while(z<1)
			{
				z=Mathf.InverseLerp(temp_time,temp_time_to,Time.time);
				StarBarFill.sizeDelta  = Vector2.Lerp(temp_size,temp_size_to,z);
				yield return new WaitForFixedUpdate();
			}
			if(last_got_stars >= _toNextLevel)
			{
				Debug.Log("yo");
				yield return new WaitForSeconds(1F);
				StarBarFill.sizeDelta = new Vector2(0,StarBarFill.sizeDelta.y);
				_fromLastLevel = StarsNeededForChallenge[i];
				_toNextLevel = StarsNeededForChallenge[i+1];
				i++;
			}
		}
		StarFadeAnimator.SetBool("play",false);
		
	}
	

	/// <summary>
	/// Non-null while a scene load is in flight, and load_a_level refuses to start another during
	/// that time.
	/// </summary>
	private AsyncOperation async = null;
	/// <summary>
	/// The additively loaded level scene that the next load or unload removes.
	/// </summary>
	private string _last_scene;
	public GameObject current_level_obj;
	/// <summary>
	/// Switches which ad placement is preferred. See the comment in load_a_level.
	/// </summary>
	private int ads_shown;
	public int[] level_stars;
	/// <summary>
	/// Screen size captured on the first Change_Quality call and used to restore resolution.
	/// </summary>
	private Vector2 StartRes;
	private bool lowquality;
	private bool batterysave;
	public Toggle lowquality_toggle;
	public Toggle batterysave_toggle;
	/// <summary>
	/// Acts only in the menu with no load running. It unloads the level scene and clears the
	/// current level state, which later loads check for.
	/// </summary>
	public void unload_level()
	{
		if(!inMenu || !done_loading)
			return;
		Debug.Log ("Unload Level");
		if(current_level_obj != null)
			SceneManager.UnloadScene(_last_scene);
		LevelNameText.text="";
		LevelNameIngameText.text="";
		current_level_obj = null;
		current_level = null;
		current_level_name = "";
	}

	public bool PopupOpen=false;
	public AudioClip UnPlaySound;
	public AudioClip PlaySound;
	public Camera menuCamera;
	public Camera UIcam;
	public Transform sfxPrefab;

	/// <summary>
	/// The only level loader here. preview=true keeps the menu up with the level behind it;
	/// preview=false enters play. It is refused while another load is in flight or during the 4 s
	/// cooldown it starts.
	/// </summary>
	IEnumerator load_a_level(string name,bool preview)
	{
		if(async != null || !done_loading || level_cooldown > 0F)
		{
			Debug.Log("abgebrochen");
			yield break;
		}
		done_loading=false;
		level_cooldown = 4.0F;
		Debug.Log(preview);
		Debug.Log(current_level);
		if(!preview)
		{
			// For a real load, the paw closes 0.5 s before anything changes.
			PawBlend.togglePaw(false);
			yield return new WaitForSeconds(0.5F);
		}
		Debug.Log (current_level);
		if(!disableAds)
		{
			Debug.Log(Time.timeSinceLevelLoad - _timeSinceLastAd);
			// Real loads show an ad after more than 2 counted loads plus 300 s, or after more than
			// 4 counted loads regardless of time. Example: the fifth real load without an ad shows
			// one.
			if(!preview && ((_showADCount > 2 && Time.timeSinceLevelLoad - _timeSinceLastAd > 300) || _showADCount > 4))
			{
				if(Advertisement.IsReady("video") || Advertisement.IsReady("rewardedVideo"))
				{
					// ads_shown alternates the placements: the plain video only when ads_shown is
					// 0, otherwise the rewarded one, after which ads_shown is 0 again.
					if(Advertisement.IsReady("video") && ads_shown == 0)
					{
						Advertisement.Show("video");
						
						while(Advertisement.isShowing)
						{
							_timeSinceLastAd = Time.timeSinceLevelLoad;
							yield return new WaitForFixedUpdate();
						}
					}
					else if(Advertisement.IsReady("rewardedVideo"))
					{
						Advertisement.Show("rewardedVideo");
						
						while(Advertisement.isShowing)
						{
							_timeSinceLastAd = Time.timeSinceLevelLoad;
							yield return new WaitForFixedUpdate();
						}
						ads_shown = -1;
					}
					else
					{
						showMenuWindow(OfflineAD);
					}
				}
				else
				{
					showMenuWindow(OfflineAD);
				}
				ads_shown++;
				_showADCount = 0;
			}
			else if(!preview)
			{
				_showADCount++;
			}
		}
		Debug.Log (current_level);
		yield return new WaitForFixedUpdate();
		Debug.Log (current_level);
		// unload_level can clear current_level during any of the yields, for example when a menu
		// window opens. This check and the two below then end the load.
		if(current_level == null)
		{
			done_loading=true;
			yield break;
		}
		// A bonus preview skips loading the scene. Activation is held back, and Unity reports
		// progress 0.9 once a scene is loaded but not yet activated.
		if(!preview || !current_level.isBonus)
		{
			Debug.Log ("Loading Level:"+name);
			async = SceneManager.LoadSceneAsync(name,LoadSceneMode.Additive);
			async.allowSceneActivation=false;
			while (async.progress < 0.9f)
			{
				yield return fixedUpdate;
			}
			Debug.Log ("Loading complete"); 
		}
		// The previous level scene is unloaded before the new one activates.
		if(current_level_obj != null)
			SceneManager.UnloadScene(_last_scene);
		_last_scene = name;
		if(current_level==null)
		{
			done_loading=true;
			async = null;
			yield break;
		}
		if(!preview || !current_level.isBonus)
		{
			async.allowSceneActivation=true;
			yield return async;
		}
		yield return new WaitForFixedUpdate();
		
		if(current_level==null)
		{
			done_loading=true;
			async = null;
			yield break;
		}
		if(circleBlend)
		{
			circleBlend.gameObject.SetActive(false);
		}
		PawBlend.togglePaw(true);
		menuCamera.GetComponent<Blur>().enabled = false;
		
		LevelNameText.text = current_level.Name;
		// For example, world_id 0 and level_id 4 give "1-5  " followed by the level name.
		LevelNameIngameText.text = (current_level.world_id+1)+"-"+(current_level.level_id+1)+"  "+current_level.Name;
		
		TryAgainMenu.SetActive(false);
		if(!preview)
		{
			Debug.Log("normales level geladen");
			// The menu camera renders at depth 2 during play and depth 4 in preview.
			menuCamera.depth=2;
			inMenu=false;
			inGoal=false;
			// The board and counters are cleared before play begins.
			prepareboard(gridsize);
			DoLevelLoaded(false);
			paused = false;
			play=false;
	
			_selectButtonWhenMenu = current_level.myButton.gameObject;
			Level_Screen.SetActive(false);
			ResultScreen.SetActive(false);
			if(!current_level.ownUI)
			{
				IngameUI.SetActive(true);
			}
			else
			{
				current_level.ownUI.SetActive(true);
			}
			thinking.TransitionTo(0.5f);
			if(current_level.ownAmbient != Color.black)
				RenderSettings.ambientLight=current_level.ownAmbient;
			else
				RenderSettings.ambientLight=normalambient;
			if(current_level.isBonus)
			{
				Debug.Log("bonus!!");
				menuCamera.gameObject.SetActive(false);
			}
			if(current_level.DirLightOff)
			{
				DirLight.SetActive(false);
				
			}
			else
			{
				DirLight.SetActive(true);
			}
			if(ControlerMode)
			{
				Selected_Field.gameObject.SetActive(true);
			}
			Set_LOD();
			// Counts real loads for the rate prompt in GoToMenu.
			levelPlayed++;
		}
		else
		{
			menuCamera.depth=4;
			if(!hideMenuCam)
				menuCamera.gameObject.SetActive(true);
			// The remembered button is selected only when the level screen first appears.
			if(!Level_Screen.active)
			{
				Level_Screen.SetActive(true);
				eventSystem.SetSelectedGameObject(_selectButtonWhenMenu);
			}
			Selected_Field.gameObject.SetActive(false);
			IngameUI.SetActive(false);
			ResultScreen.SetActive(false);
			normal.TransitionTo(0.5f);
			inGoal =false;
			if(current_level.isBonus)
			{
				Debug.Log("bonus!!");
			}
		}
		done_loading=true;
		async = null;
	}

	/// <summary>
	/// Parses the save string: worlds are separated by '/' and levels by '|'. "3|-1/2/" gives world
	/// 0 ratings 3 and -1 and world 1 rating 2. The empty piece after the trailing '/' and any
	/// entries beyond the arrays are skipped. int.Parse throws on a non-numeric entry.
	/// </summary>
	public void load_data()
	{
		Debug.Log(PlayerPrefs.GetString("savestate"));
		if(PlayerPrefs.GetString("savestate").Length == 0)
			return;
		string savestate = PlayerPrefs.GetString("savestate");
		string[] worlds = savestate.Split('/');
		for(int i = 0;i < worlds.Length;i++)
		{
			string[] ratings = worlds[i].Split('|');
			if(ratings.Length == 0)
				return;
			for(int j = 0;j < ratings.Length;j++)
			{
				if(i < All_Level.Length && j < All_Level[i].LevelList.Length && ratings[j].Length != 0)
					All_Level[i].LevelList[j].Rating = int.Parse(ratings[j]);
			}
		}
	}

	/// <summary>
	/// Writes every rating in world and level order, with a '/' after each world. Ratings (3, -1)
	/// and (2) give "3|-1/2/". It then re-reads the string into the arrays.
	/// </summary>
	public void save_data()
	{
		string savestate = "";
		for(int i = 0;i < All_Level.Length;i++)
		{
			for(int j = 0;j < All_Level[i].LevelList.Length;j++)
			{
				savestate += All_Level[i].LevelList[j].Rating;
				if(All_Level[i].LevelList.Length-1 != j)
					savestate += "|";
			}
			savestate += "/";
		}
		Debug.Log(savestate);
		PlayerPrefs.SetString("savestate",savestate);
		load_data();
	}

	/// <summary>
	/// Needs a loaded level object. Quality levels below 3 force LOD 1 and 3 or above force LOD 0.
	/// Level 0 also hides the level's "Deko" child and switches to the background camera with
	/// normal lighting. Otherwise the level's light and ambient settings are applied.
	/// </summary>
	public void Set_LOD()
	{
		if(!current_level_obj)
			return;
		Transform deko = current_level_obj.transform.Find("Deko");
		if(deko)
			deko.gameObject.SetActive(true);
		if(QualitySettings.GetQualityLevel() < 3)
		{
			LODGroup[] lods = current_level_obj.GetComponentsInChildren<LODGroup>();
			foreach(LODGroup lod in lods)
				lod.ForceLOD(1);
		}
		if(QualitySettings.GetQualityLevel() >= 3)
		{
			LODGroup[] lods = current_level_obj.GetComponentsInChildren<LODGroup>();
			foreach(LODGroup lod in lods)
				lod.ForceLOD(0);
		}
		if(QualitySettings.GetQualityLevel() == 0 && deko)
		{
			deko.gameObject.SetActive(false);
			BGCam.SetActive(true);
			DirLight.SetActive(true);
			RenderSettings.ambientLight=normalambient;
		}
		else
		{
			if(BGCam)
				BGCam.SetActive(false);
			if(current_level.DirLightOff)
			{
				DirLight.SetActive(false);
				if(current_level != null && current_level.ownAmbient != Color.black)
					RenderSettings.ambientLight=current_level.ownAmbient;
			}
		}
	}

	/// <summary>
	/// Default quality is 2. lowquality lowers it to 1, and batterysave to 0, which also locks the
	/// low-quality toggle. Both flags are saved to PlayerPrefs. Nothing happens without
	/// lowquality_toggle.
	/// </summary>
	public void Change_Quality()
	{
		if(lowquality_toggle == null)
			return;
		int quality = 2;
		// Captured only once, so a reduced resolution never becomes the new baseline.
		if(StartRes == Vector2.zero)
			StartRes = new Vector2(Screen.width,Screen.height);
		if(lowquality)
		{
			PlayerPrefs.SetInt("lowquality",1);
			quality = 1;
		}
		else
		{
			PlayerPrefs.SetInt("lowquality",0);
		}
		if(batterysave)
		{
			PlayerPrefs.SetInt("batterysave",1);
			quality = 0;
			lowquality_toggle.interactable = false;
		}
		else
		{
			Debug.Log("what?!");
			PlayerPrefs.SetInt("batterysave",0);
			lowquality_toggle.interactable = true;
		}
		QualitySettings.SetQualityLevel(quality,true);
		if(quality == 0)
		{
			Application.targetFrameRate = 30;
			Debug.Log((int)((float)Screen.height/(float)Screen.width*1280f));
			// Battery mode caps at 30 fps and, when the start height is above 720, switches to
			// width 1280 at the current aspect ratio. A 1920x1080 screen gives 1280x720.
			if(StartRes.y > 720)
				Screen.SetResolution(1280,(int)((float)Screen.height/(float)Screen.width*1280f),true);
		}
		else
		{
			Application.targetFrameRate = 40;
			Debug.Log("framerate "+Application.targetFrameRate);
			Screen.SetResolution((int)StartRes.x,(int)StartRes.y,true);
		}
		Debug.Log("Quality to: "+quality);
		Set_LOD();
	}

	#region Optionen - BUTTONS
	/// <summary>
	/// Toggle callback. It stores the flag and reapplies quality at once.
	/// </summary>
	public void lowQualityMode(bool value)
	{
		lowquality = value;
		Change_Quality();
	}

	public void BatterySaveMode(bool value)
	{
		batterysave = value;
		Debug.Log(value);
		Change_Quality();
	}

	/// <summary>
	/// Notifies OnSwitchMenu before activating the target.
	/// </summary>
	public void toggle_menu(GameObject target)
	{
		OnSwitchMenu();
		target.SetActive(true);
	}

	public void switch_menucam(bool on)
	{
		menuCamera.gameObject.SetActive(on);
	}

	public void SetActiveObj(GameObject obj)
	{
	}
	#endregion

	/// <summary>
	/// Wraps one board row in a serializable class, because Unity cannot serialize nested arrays.
	/// The indexer lets callers write board[x][y].
	/// </summary>
	[System.Serializable]
	public class MultidimensionalBoard {
		public PlacedObject[] ObjectArray = new PlacedObject[0];

		public PlacedObject this[int index]{
			get{return this.ObjectArray[index];}
			set{this.ObjectArray[index] = value;}
		}
		
		public int Length {
			get {return this.ObjectArray.Length;}
		}
		
		public long LongLength {
			get {return this.ObjectArray.LongLength;}
		}
	}

	/// <summary>
	/// Content of one cell: type, direction and the spawned visual, if any.
	/// </summary>
	public class PlacedObject
	{
		public Objekte ObjType;
		public arrowType Dir;
		public Transform myObj;
		
		/// <summary>
		/// Turns the prefab around Y by direction: right 0°, down 90°, left 180°, up 270°. It
		/// spawns the visual at the cell center, so Pos (3, 2) gives (3.5, -0.5, -2.5). A null Obj
		/// leaves myObj null, which PlaceObject checks before destroying.
		/// </summary>
		public PlacedObject(Objekte ObjectType, arrowType Direction,Transform Obj,Vector2 Pos)
		{
			Dir = Direction;
			ObjType = ObjectType;
			Quaternion temp_quat = Quaternion.identity;
			if(Direction == arrowType.right)
			{
				temp_quat.eulerAngles = new Vector3(0,0,0);
			}
			if(Direction == arrowType.up)
			{
				temp_quat.eulerAngles = new Vector3(0,270,0);
			}
			if(Direction == arrowType.down)
			{
				temp_quat.eulerAngles = new Vector3(0,90,0);
			}
			if(Direction == arrowType.left)
			{
				temp_quat.eulerAngles = new Vector3(0,180,0);
			}
			if(Obj!=null)
			{
				myObj = (Object.Instantiate(Obj, new Vector3 (Pos.x+0.5f,-0.5F,((Pos.y+1)*-1+0.5f)), temp_quat) as Transform).transform;
				// Parented to the level object, which must be set whenever Obj is given, so the
				// visual belongs to the level.
				myObj.parent = GameManager.instance.current_level_obj.transform;
			}

		}

	}
}
