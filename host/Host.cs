/*
 * Drives the game headlessly from text commands. Main calls Start, which clears the engine, builds
 * the menu scene and runs one frame, then hands each input line to Run until input ends or Run
 * returns false. Run splits a line into words and dispatches on the first. Most commands set Input
 * state or invoke a UI or behaviour method, then advance the engine by whole frames of FrameTime.
 * The static game field is set by Start and read by the pointer, level, bonus and show paths, so
 * Start must run before any command.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityStandardAssets.ImageEffects;
using Google2u;

/// <summary>
/// Plays the engine's part for the game: builds the menu scene, runs frames at 50 a second of game
/// time and turns the commands listed in README.md, one a line, into input.
/// </summary>
public static class Host
{
	/// <summary>
	/// Every command advances time in steps of this size, so 0.02 s gives 50 frames per second of
	/// game time.
	/// </summary>
	public const float FrameTime = 0.02F;
	public static GameManager game;

	public static void Main()
	{
		Start();
		string line;
		while((line = Console.ReadLine()) != null && Run(line))
		{
		}
	}

	public static GameManager Start()
	{
		// Destroys everything from a previous session and rewinds time, so a second Start begins
		// from an empty scene.
		Engine.Reset();
		game = MenuScene.Build();
		// Objects built by MenuScene wake and start only inside a frame, so this step is what runs
		// their Awake and Start.
		Engine.Step(FrameTime);
		return game;
	}

	/// <summary>
	/// Runs one command; false once the game should end.
	/// </summary>
	public static bool Run(string line)
	{
		// A blank line or a line whose first word starts with "#" is skipped without running a
		// frame.
		string[] words = line.Split(new char[]{' ','\t'},StringSplitOptions.RemoveEmptyEntries);
		if(words.Length == 0 || words[0].StartsWith("#"))
			return true;
		try
		{
			switch(words[0])
			{
			case "wait":
				// For "wait 0.1", t takes the values 0, 0.02, 0.04, 0.06 and 0.08, giving five
				// frames. The 1e-4 margin stops float drift in t from adding a sixth frame, and
				// "wait 0" runs none.
				for(float t = 0;t < float.Parse(words[1]) - 1e-4F;t += FrameTime)
					Engine.Step(FrameTime);
				break;
			case "key":
				// The word must be a KeyCode member name. The key is pressed for the next frame
				// only, since Engine.Step clears the frame's input at its end.
				Input.keysDown.Add((KeyCode)Enum.Parse(typeof(KeyCode),words[1]));
				Engine.Step(FrameTime);
				break;
			case "button":
				// A button name can contain spaces, so every word after the command is rejoined
				// into one name.
				Input.buttonsDown.Add(string.Join(" ",words,1,words.Length-1));
				Engine.Step(FrameTime);
				break;
			case "axis":
				// Both axes must be given. Two frames run with them set.
				Input.axes["Horizontal"] = float.Parse(words[1]);
				Input.axes["Vertical"] = float.Parse(words[2]);
				Engine.Step(FrameTime);
				Engine.Step(FrameTime);
				break;
			case "point":
				// With down null the button state is left as it is, so "point" only moves the
				// pointer.
				pointer(words,1,null);
				break;
			case "click":
				// The press and the release each take a frame at the same cell.
				pointer(words,1,true);
				pointer(words,1,false);
				break;
			case "swipe":
				pointer(words,1,true);
				// "swipe 3 4 up" presses at cell (3,4) and releases at (3,3). The release happens
				// in the very next frame, with no frame spent moving in between.
				int[] step = swipeStep(words[3]);
				pointer(new string[]{(int.Parse(words[1]) + step[0]).ToString(),(int.Parse(words[2]) + step[1]).ToString()},0,false);
				break;
			case "drag":
				// "drag x1 y1 x2 y2" presses at the first cell, moves there with the button held,
				// and releases at the second cell, using three frames in all.
				pointer(words,1,true);
				pointer(words,3,null);
				pointer(words,3,false);
				break;
			case "level":
				// World and level numbers start at 1, so "level 2 3" clicks
				// All_Level[1].LevelList[2].
				click(game.All_Level[int.Parse(words[1]) - 1].LevelList[int.Parse(words[2]) - 1].myButton);
				break;
			case "bonus":
				// Bonus numbers also start at 1.
				click(game.All_Bonus_Level[int.Parse(words[1]) - 1].myButton);
				break;
			case "call":
				call(words);
				break;
			case "goal":
				((LevelStandIn)find("LevelStandIn")).ReachGoal();
				// ReachGoal counts a mouse only while play is set and fewer mice are in the goal
				// than in the level.
				Engine.Step(FrameTime);
				break;
			case "sheet":
				sheet(words[1],words[2]);
				break;
			case "row":
				// The named component must implement IGoogle2uDB. With a column word only that
				// column is printed; without one, the whole row is printed.
				IGoogle2uRow row = ((IGoogle2uDB)find(words[1])).GetGenRow(words[2]);
				if(row == null)
					Console.WriteLine("no row " + words[2]);
				else
					Console.WriteLine(words.Length > 3 ? words[3] + "=" + row.GetStringData(words[3]) : row.ToString());
				break;
			case "show":
				show();
				break;
			case "quit":
				// Returning false ends the loop in Main.
				return false;
			default:
				// Thrown so that an unknown command is reported by the same catch as every other
				// error.
				throw new FormatException("unknown command");
			}
		}
		catch(Exception e)
		{
			// Missing words, failed parses and lookup errors all land here. The line is reported
			// and the session goes on.
			Console.WriteLine("can't read \"" + line.Trim() + "\": " + e.Message);
		}
		// Once Application.hasQuit is set, this returns false and Main stops reading input.
		return !Application.hasQuit;
	}

	/// <summary>
	/// Moves the pointer over board cell (words[at], words[at+1]) through the camera, presses or
	/// releases the mouse when down is set, and runs a frame.
	/// </summary>
	static void pointer(string[] words, int at, bool? down)
	{
		// Cell (x,y) maps to the centre of that cell on the y=0 plane, with rows going toward
		// negative z. For example, (2,3) gives (2.5, 0, -3.5).
		Vector3 cell = new Vector3(int.Parse(words[at]) + 0.5F,0,-int.Parse(words[at+1]) - 0.5F);
		// This projects through whichever camera is current_cam at that moment, not always the
		// menu camera.
		Input.mousePosition = game.current_cam.GetComponent<Camera>().WorldToScreenPoint(cell);
		if(down != null)
			Input.SetMouseButton(0,down.Value);
		Engine.Step(FrameTime);
	}

	/// <summary>
	/// Rows grow downward on the board, so "up" lowers the row number by one.
	/// </summary>
	static int[] swipeStep(string direction)
	{
		switch(direction)
		{
		case "up":
			return new int[]{0,-1};
		case "down":
			return new int[]{0,1};
		case "left":
			return new int[]{-1,0};
		case "right":
			return new int[]{1,0};
		}
		throw new FormatException("no direction " + direction);
	}

	static void click(LevelButton levelButton)
	{
		Button button = levelButton.GetComponent<Button>();
		// A button that cannot be used is reported but not pressed, and no frame runs.
		if(!button.interactable)
		{
			Console.WriteLine("button " + levelButton.LevelName + " is not interactable");
			return;
		}
		// Invokes the button's listeners directly, as a real click would, then runs one frame.
		button.onClick.Invoke();
		Engine.Step(FrameTime);
	}

	/// <summary>
	/// The scene's first component whose type has that name.
	/// </summary>
	static Component find(string typeName)
	{
		// Matching is by short type name and includes inactive children. Objects flagged isPrefab
		// are skipped, and the first match in Engine.All order wins.
		foreach(GameObject obj in Engine.All())
			foreach(Component component in obj.GetComponentsInChildren<Component>(true))
				if(component.GetType().Name == typeName && !obj.isPrefab)
					return component;
		throw new ArgumentException("no " + typeName + " in the scene");
	}

	static void call(string[] words)
	{
		Component target = find(words[1]);
		// Each public method with the given name is tried in turn. The first one whose parameters
		// use up exactly the remaining words is invoked. A word that fails to convert, or too few
		// words, throws out of call and does not go on to try other overloads.
		foreach(MethodInfo method in target.GetType().GetMethods())
		{
			if(method.Name != words[2])
				continue;
			ParameterInfo[] parameters = method.GetParameters();
			object[] values = new object[parameters.Length];
			int at = 3;
			for(int i = 0;i < parameters.Length;i++)
				values[i] = argument(parameters[i].ParameterType,words,ref at);
			if(at != words.Length)
				continue;
			object result = null;
			try
			{
				// DoNotWrapExceptions makes the logged error the method's own exception rather
				// than a TargetInvocationException. A failing method is only logged, and the frame
				// still runs.
				result = method.Invoke(target,BindingFlags.DoNotWrapExceptions,null,values,null);
			}
			catch(Exception e)
			{
				Debug.LogError(e);
			}
			// A method returning IEnumerator is run as a coroutine on the target, which advances
			// it to its first yield right away.
			if(result is IEnumerator)
				((MonoBehaviour)target).StartCoroutine((IEnumerator)result);
			Engine.Step(FrameTime);
			return;
		}
		throw new ArgumentException("no " + words[2] + " of " + words[1] + " takes those arguments");
	}

	static object argument(Type type, string[] words, ref int at)
	{
		// A Vector3 parameter takes three words, for x, y and z.
		if(type == typeof(Vector3))
		{
			at += 3;
			return new Vector3(float.Parse(words[at-3]),float.Parse(words[at-2]),float.Parse(words[at-1]));
		}
		string word = words[at++];
		if(type == typeof(GameObject))
		{
			// A GameObject parameter is the first object in Engine.All with exactly that name.
			foreach(GameObject obj in Engine.All())
				if(obj.name == word)
					return obj;
			throw new ArgumentException("no object " + word);
		}
		// Other parameter types are converted with the invariant culture, so "1.5" always uses a
		// point for the decimal.
		return Convert.ChangeType(word,type,System.Globalization.CultureInfo.InvariantCulture);
	}

	static void sheet(string table, string file)
	{
		Google2uComponentBase rows = (Google2uComponentBase)find(table);
		// The table is emptied before loading, so the file replaces its rows rather than adding to
		// them.
		rows.Clear();
		int count = 0;
		foreach(string line in File.ReadAllLines(file))
		{
			if(line.Trim().Length == 0)
				continue;
			// Cells are split on every comma, with no quoting, so a value that contains a comma
			// becomes two cells.
			rows.AddRowGeneric(new List<string>(line.Split(',')));
			count++;
		}
		Console.WriteLine(table + ": " + count + " rows");
	}

	/// <summary>
	/// Prints the game state as key=value lines.
	/// </summary>
	static void show()
	{
		Console.WriteLine("inMenu=" + game.inMenu + " play=" + game.play + " paused=" + game.paused + " inGoal=" + game.inGoal);
		Console.WriteLine("level=" + game.current_level_name + " level_obj=" + (game.current_level_obj ? game.current_level_obj.name : "none"));
		List<string> open = new List<string>();
		// activeInHierarchy is used, so a screen counts as open only if none of its parents is
		// hidden.
		foreach(GameObject screen in new GameObject[]{game.WeltenScroll.transform.parent.gameObject,game.Level_Screen,game.IngameUI,game.PauseMenu,game.ResultScreen,game.SettingsMenu,game.ShopMenu,game.Tutorial,game.OfflineAD,game.RateAppScreen,game.BlockUI,game.CreditsButton})
			if(screen.activeInHierarchy)
				open.Add(screen.name);
		Console.WriteLine("screens=" + string.Join(",",open) + " current_window=" + (game.current_window ? game.current_window.name : "none"));
		Console.WriteLine("stock=up " + game.up_arrows + " down " + game.down_arrows + " left " + game.left_arrows + " right " + game.right_arrows + " placed_arrows=" + game.placed_arrows);
		Console.WriteLine("mice_in_level=" + GameManager.mice_in_level + " mice_in_goal=" + GameManager.mice_in_goal);
		// The board is indexed [column][row]. A column shorter than the row index prints "." for
		// that row. A gridsize of 9 gives nine lines, board0 to board8, of nine characters each.
		for(int r = 0;r < game.gridsize;r++)
		{
			string cells = "";
			for(int c = 0;c < game.gridsize;c++)
				cells += cell(game.board[c].Length > r ? game.board[c][r] : null);
			Console.WriteLine("board" + r + "=" + cells);
		}
		for(int w = 0;w < game.All_Level.Length;w++)
		{
			string ratings = "", shown = "", usable = "";
			// Rating is the level's own value. The button's Rating is its copy, refreshed when the
			// menu loads. Interactability is printed as a string of 0s and 1s.
			foreach(GameManager.aLevel level in game.All_Level[w].LevelList)
			{
				ratings += " " + level.Rating;
				shown += " " + level.myButton.Rating;
				usable += level.myButton.GetComponent<Button>().interactable ? "1" : "0";
			}
			Console.WriteLine("world" + (w+1) + " ratings=" + ratings.Trim() + " buttons=" + shown.Trim() + " interactable=" + usable + " illustration=" + game.All_Level[w].Illustration.activeSelf);
		}
		Console.WriteLine("got_stars=" + game.got_stars + " level_completed=" + game.level_completed + " starbar=" + game.StarBarFill.sizeDelta.x.ToString("F1"));
		int stars = 0;
		foreach(GameObject star in game.ResultStars)
			if(star.activeSelf)
				stars++;
		Console.WriteLine("result_stars=" + stars + " NextLevelButton=" + game.NextLevelButton.activeSelf + " NewSticker=" + game.NewSticker.activeSelf);
		Console.WriteLine("sticker_popup=" + (game.StickerGet.popup.activeSelf ? game.StickerGetSprite.sprite.name : "hidden") + " paw=" + game.PawBlend.ani.state + " blur=" + game.menuCamera.GetComponent<Blur>().enabled + " menucam=" + game.menuCamera.gameObject.activeSelf);
		Console.WriteLine("quality=" + QualitySettings.GetQualityLevel() + " fps=" + Application.targetFrameRate + " screen=" + Screen.width + "x" + Screen.height + detail());
		string volumes = "";
		foreach(GameManager.aWorld world in game.All_Level)
			volumes += " " + world.WorldMusic.volume.ToString("F2") + (world.worldBG.gameObject.activeSelf ? "+bg" : "");
		Console.WriteLine("current_music=" + game.current_music + " music=" + volumes.Trim() + " page=" + game.WeltenScroll.currentPage);
		Console.WriteLine("circle=" + game.circle.position + " hand=" + game.showHandObj.activeSelf + " selected=" + (EventSystem.current.currentSelectedGameObject ? EventSystem.current.currentSelectedGameObject.name : "none"));
		// Each line of the prefs file is printed with its tab turned into "=".
		if(File.Exists(PlayerPrefs.FilePath))
			foreach(string pref in File.ReadAllLines(PlayerPrefs.FilePath))
				Console.WriteLine("pref " + pref.Replace('\t','='));
		Console.WriteLine("loaded_scene=" + SceneManager.lastLoaded);
	}

	static string detail()
	{
		// When no level is loaded there is nothing to add. Otherwise the level object must have a
		// LODGroup and children named "Block" and "Deko", as LevelStandIn builds it.
		if(!game.current_level_obj)
			return "";
		Transform block = game.current_level_obj.transform.Find("Block");
		return " lod=" + game.current_level_obj.GetComponent<LODGroup>().forcedLOD + " deko=" + game.current_level_obj.transform.Find("Deko").gameObject.activeSelf + " block=" + block.position;
	}

	/// <summary>
	/// How show prints a board cell: "." empty, "#" blocked, "^ v < >" an arrow.
	/// </summary>
	public static string cell(GameManager.PlacedObject placed)
	{
		// An empty cell is null and prints ".".
		if(placed == null)
			return ".";
		if(placed.ObjType == Objekte.CantPlace)
			return "#";
		// The character is chosen by the numeric value of Dir, 0 to 3. This order matches
		// arrowType's up, down, left, right.
		return "^v<>".Substring((int)placed.Dir,1);
	}
}
