// The engine's part, played by a console program: builds the scene "Room", runs frames of 1/60 s,
// delivers the clicks and drags read from standard input, and prints the screen after each.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Host
{
	public static void Main()
	{
		Console.Write(Start());
		string command;
		// Stops at end of input, when ReadLine gives null, or once a click reaches
		// Application.Quit, which sets Engine.quit.
		while(!Engine.quit && (command = Console.ReadLine()) != null)
		{
			Console.Write(Run(command));
		}
	}

	public static string Start()
	{
		// Fixed, so sixty frames make one second on GameController's clock; it must be set before
		// the first frame runs an Update.
		Time.deltaTime = 1f / 60f;
		Engine.quit = false;
		// Registered by name so that Engine.Load here, and Application.LoadLevel("Room") from the
		// game, can rebuild the scene.
		Engine.scenes["Room"] = BuildRoom;
		Engine.Load("Room");
		// The first screen is printed only after the scene's Starts have run.
		return Run("wait");
	}

	/// <summary>
	/// click NAME [N], drag NAME VALUE or wait [FRAMES]; then frames run until the player stands
	/// still, and the screen is returned.
	/// </summary>
	public static string Run(string command)
	{
		// Runs of spaces count as one; an empty line gives no words, so it just runs a frame with
		// no message.
		string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string said = "";
		// Bare wait, click and drag commands and unknown ones all run this single frame, plus the
		// extra one below.
		int frames = 1;
		if(words.Length > 1 && words[0] == "wait")
		{
			frames = int.Parse(words[1]);
		}
		else if(words.Length > 1 && (words[0] == "click" || words[0] == "drag"))
		{
			// N picks the N-th active object of that name in scene order, since all seven room
			// buttons are named Button: "click Button 3" skips two. Drag always takes the first;
			// an N of 0 or less skips nothing.
			int n = words[0] == "click" && words.Length > 2 ? int.Parse(words[2]) : 1;
			GameObject target = Engine.scene.Where(obj => obj.activeInHierarchy && obj.name == words[1]).Skip(n - 1).FirstOrDefault();
			BoxCollider collider = target?.GetComponent<BoxCollider>();
			// No match, no BoxCollider, or a disabled one (a button whose isEnabled is false)
			// gives the message and sends nothing, but the frames still run.
			if(collider == null || !collider.enabled)
			{
				said = "no " + words[1] + " takes a " + words[0] + "\n";
			}
			else if(words[0] == "click")
			{
				target.SendMessage("OnClick");
			}
			else
			{
				// Invariant culture reads "0.5" with a dot whatever the locale; the stub's
				// scrollValue clamps the result to 0..1.
				target.GetComponent<UIScrollBar>().scrollValue = float.Parse(words[2], CultureInfo.InvariantCulture);
			}
		}
		else if(words.Length > 0 && words[0] != "wait")
		{
			// A lone click or drag, or any other word, gets the help line; wait alone does not.
			said = "commands: click NAME [N], drag NAME VALUE, wait [FRAMES]\n";
		}
		// Runs at least frames frames, then keeps going while the player moves, so a step ends
		// before the screen is drawn; the player is looked up each time because a scene reload
		// replaces it.
		for(int i = 0; i < frames || Player().GetComponent<PlayerMotor>().moving; i++)
		{
			Engine.Frame();
		}
		// One frame more, for the Starts of what the last frame made.
		Engine.Frame();
		return said + Screen();
	}

	static GameObject Player()
	{
		return GameObject.FindGameObjectWithTag("Player");
	}

	/// <summary>
	/// Each active panel as a tree of its buttons, labels and scroll bars; the room as the data
	/// has it; music and effects.
	/// </summary>
	static string Screen()
	{
		StringBuilder screen = new StringBuilder("----\n");
		foreach(GameObject root in Engine.scene.Where(obj => obj.transform.parent == null).ToList())
		{
			Show(screen, root, "");
		}
		// The key is (row, column) = (-z, -x), undoing LevelCreater's x = -c, z = -r; rounding
		// puts a mid-step position on a cell. A box at x -3, z -2 is row 2, column 3.
		ILookup<(int, int), string> cells = Engine.scene.Where(obj => obj.tag == "Player" || obj.name == "Wall" || obj.name == "Box" || obj.name == "Target")
			.ToLookup(obj => ((int)Math.Round(-obj.transform.position.z), (int)Math.Round(-obj.transform.position.x)), obj => obj.name);
		// Walls mark a loaded room, so menus alone print no grid or facing line.
		if(cells.Any(cell => cell.Contains("Wall")))
		{
			// The grid reaches the largest row and column of any wall, box, target or player.
			for(int r = 0; r <= cells.Max(cell => cell.Key.Item1); r++)
			{
				for(int c = 0; c <= cells.Max(cell => cell.Key.Item2); c++)
				{
					// Names in a cell are sorted and joined, so a box on a target gives
					// "BoxTarget" and '*', the player on one "PlayerTarget" and '+', an empty cell
					// "" and a space; any other mix also prints a space.
					screen.Append(string.Concat(cells[(r, c)].OrderBy(name => name)) switch
					{
						"Wall" => '#', "Box" => '$', "BoxTarget" => '*', "Target" => '.', "Player" => '@', "PlayerTarget" => '+', _ => ' '
					});
				}
				screen.Append('\n');
			}
			// Yaw over 90, rounded, modulo 4: 0 is Up, 90 Left, 180 Down, 270 Right, matching
			// LevelCreater's axes; a yaw of 359 rounds to 4 and wraps to Up.
			screen.Append("facing " + new[] { "Up", "Left", "Down", "Right" }[(int)Math.Round(Player().transform.eulerAngles.y / 90f) % 4] + "\n");
		}
		// Music comes from the camera's source and effects from the player's, the two that
		// GameController.ApplyGameSettings sets.
		screen.Append("music " + Sound(Camera.main.GetComponent<AudioSource>()) + ", effects " + Sound(Player().GetComponent<AudioSource>()) + "\n");
		return screen.ToString();
	}

	static string Sound(AudioSource source)
	{
		// A muted source at half volume reads "off 0.50".
		return (source.mute ? "off " : "on ") + source.volume.ToString("0.00", CultureInfo.InvariantCulture);
	}

	static void Show(StringBuilder screen, GameObject obj, string indent)
	{
		// Inactive objects and whole subtrees with no label, button or scroll bar are skipped,
		// which keeps the camera, the player and the room pieces out of the tree.
		if(!obj.activeInHierarchy || !obj.GetComponentsInChildren<MonoBehaviour>().Any(ui => ui is UILabel || ui is UIButton || ui is UIScrollBar))
		{
			return;
		}
		// Only a collider that exists and is disabled adds " off"; an object without one shows
		// nothing.
		string off = obj.GetComponent<BoxCollider>()?.enabled == false ? " off" : "";
		if(obj.GetComponent<UIButton>())
		{
			// A button's own labels stand on its line.
			screen.Append(indent + "[" + obj.name + off + "]" + string.Concat(obj.GetComponentsInChildren<UILabel>().Select(label => " " + label.gameObject.name + ": " + label.text)) + "\n");
			// A button's children are not walked, since their labels are already on its line.
			return;
		}
		else if(obj.GetComponent<UIScrollBar>())
		{
			// Its Background and Foreground sprites hold no label, so Show skips them.
			screen.Append(indent + "[" + obj.name + " " + obj.GetComponent<UIScrollBar>().scrollValue.ToString("0.00", CultureInfo.InvariantCulture) + off + "]\n");
		}
		else
		{
			screen.Append(indent + obj.name + (obj.GetComponent<UILabel>() ? ": " + obj.GetComponent<UILabel>().text : "") + "\n");
		}
		foreach(Transform child in obj.transform)
		{
			// Each level down indents two more spaces.
			Show(screen, child.gameObject, indent + "  ");
		}
	}

	/// <summary>
	/// The scene "Room": the camera with the panels' prefabs, and the player. The UI stands at
	/// y 100, away from the room's raycasts.
	/// </summary>
	static void BuildRoom()
	{
		// Tagged MainCamera so that Camera.main finds it.
		GameObject camera = Make("Main Camera", null, typeof(Camera), typeof(AudioSource), typeof(SokobanUI), typeof(LevelCreater));
		camera.tag = "MainCamera";
		GameObject player = Make("Player", null, typeof(PlayerMotor), typeof(GameController), typeof(Animation), typeof(AudioSource));
		player.tag = "Player";
		player.GetComponent<PlayerMotor>().speed = 0.1f;

		LevelCreater creater = camera.GetComponent<LevelCreater>();
		// Prefab takes each built object out of the scene, so these stand only as templates that
		// LevelCreater copies with Instantiate.
		creater.Wall = Engine.Prefab(Make("Wall", null, typeof(BoxCollider)));
		creater.Box = Engine.Prefab(Make("Box", null, typeof(Box), typeof(BoxCollider)));
		creater.Box.tag = "Box";
		creater.Target = Engine.Prefab(Make("Target", null, typeof(Light), typeof(TargetLight)));
		creater.Target.tag = "Target";
		creater.Target.GetComponent<TargetLight>().Speed = 0.5f;
		creater.Target.GetComponent<TargetLight>().MaxIntensity = 1f;

		SokobanUI ui = camera.GetComponent<SokobanUI>();
		// Each named child gets a UIButton, a BoxCollider and the given script, whose OnClick
		// handles the click.
		ui.HomeUI = Engine.Prefab(Buttons(Make("HomeUI", null), typeof(SokobanUIButton), "ButtonPlay", "ButtonSettings", "ButtonExit"));
		ui.ControlsUI = Engine.Prefab(Buttons(Make("ControlsUI", null), typeof(SokobanUIButton), "ButtonSettings", "ButtonRooms"));
		ui.PlayerControlsUI = Engine.Prefab(Buttons(Make("PlayerControlsUI", null), typeof(SokobanUIButton), "ButtonUp", "ButtonDown", "ButtonLeft", "ButtonRight", "ButtonUndo"));
		ui.ExitGameUI = Engine.Prefab(Buttons(Make("ExitGameUI", null), typeof(SokobanUIButton), "ButtonYes", "ButtonNo"));
		ui.RateUsUI = Engine.Prefab(Buttons(Make("RateUsUI", null), typeof(RateUs), "ButtonRateNow", "ButtonRemindLater"));
		GameObject score = Make("ScoreUI", null, typeof(ScoreGUI));
		foreach(string name in new[] { "TimeLabel", "RoomLabel", "StepLabel" })
		{
			Label(name, score, "");
		}
		ui.ScoreUI = Engine.Prefab(score);

		GameObject rooms = Buttons(Make("RoomSelectionUI", null, typeof(RoomManager)), typeof(RoomManager), "ButtonBack", "ButtonNext", "ButtonCross");
		GameObject level = Make("Level", rooms);
		Label("Title", level, "");
		// Seven buttons, one per room of a level as Level.maxRoomsPerLevel has it; all share the
		// name Button, hence click's N.
		for(int i = 0; i < 7; i++)
		{
			GameObject button = Make("Button", level, typeof(UIButton), typeof(BoxCollider), typeof(LockController));
			Label("Number", button, "");
			Label("Lock", button, "locked");
			Label("Cleared", button, "cleared");
		}
		ui.RoomSelectionUI = Engine.Prefab(rooms);

		GameObject cleared = Buttons(Make("RoomClearedUI", null, typeof(RoomClearedUI)), typeof(RoomClearedUIButton), "ButtonReset", "ButtonNextRoom", "ButtonNextLevel");
		// Must come before Engine.Prefab(cleared) below takes the panel out of the scene, while
		// ButtonNextLevel can still be found.
		Label("LabelNextLevel", GameObject.Find("ButtonNextLevel"), "Next Level");
		Label("LabelTimePrev", cleared, "");
		Label("LabelStepsPrev", cleared, "");
		foreach(string name in new[] { "LabelTimeNew", "LabelStepsNew", "LabelInfo" })
		{
			// LabelAnimator pulses the label's scale about this size.
			Label(name, cleared, "", typeof(LabelAnimator)).GetComponent<LabelAnimator>().size = 12f;
		}
		ui.RoomClearedUI = Engine.Prefab(cleared);

		GameObject settings = Make("SettingsUI", null, typeof(SettingsUI));
		foreach(string name in new[] { "ToggleMusic", "ToggleEffects", "ToggleVibrate" })
		{
			GameObject toggle = Make(name, settings, typeof(Toggle), typeof(BoxCollider));
			Label("LabelOn", toggle, "");
			Label("LabelOff", toggle, "");
			Make("SwitchButtonOn", toggle, typeof(UISprite));
			Make("SwitchButtonOff", toggle, typeof(UISprite));
		}
		foreach(string name in new[] { "ScrollBarMusicVolume", "ScrollBarEffectsVolume" })
		{
			UIScrollBar bar = Make(name, settings, typeof(UIScrollBar), typeof(ScrollBar), typeof(BoxCollider)).GetComponent<UIScrollBar>();
			bar.background = Make("Background", bar.gameObject, typeof(UISprite)).GetComponent<UISprite>();
			bar.foreground = Make("Foreground", bar.gameObject, typeof(UISprite)).GetComponent<UISprite>();
		}
		Label("LabelMusicVolume", settings, "Music");
		Label("LabelEffectsVolume", settings, "Effects");
		ui.SettingsUI = Engine.Prefab(Buttons(settings, typeof(SettingsUI), "ButtonOK", "ButtonCancel"));
	}

	static GameObject Make(string name, GameObject parent, params Type[] components)
	{
		GameObject obj = new GameObject(name);
		// Every made object starts at y 100; LevelCreater moves the room pieces and the player it
		// places, so only the UI stays up there.
		obj.transform.position = new Vector3(0f, 100f, 0f);
		obj.transform.parent = parent?.transform;
		foreach(Type type in components)
		{
			obj.AddComponent(type);
		}
		return obj;
	}

	static GameObject Label(string name, GameObject parent, string text, params Type[] more)
	{
		GameObject label = Make(name, parent, more.Prepend(typeof(UILabel)).ToArray());
		label.GetComponent<UILabel>().text = text;
		return label;
	}

	static GameObject Buttons(GameObject parent, Type script, params string[] names)
	{
		foreach(string name in names)
		{
			Make(name, parent, typeof(UIButton), typeof(BoxCollider), script);
		}
		// Returns the parent so that a call can go straight into Engine.Prefab.
		return parent;
	}
}
