/*
 * Plays the game end to end through the host's text commands and checks the returned screens, the
 * printed console lines, the saved files and the game's statics. Start makes each call act like a
 * fresh launch on the same data: it restores every writable static to its first-seen value, points
 * the data path at this test's temp folder and captures the console. Run sends commands in order
 * and keeps the last screen, and Play builds on it to open a room of level 1 and press the pad.
 * Several tests call Start more than once to check what survives a restart.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The game keeps statics, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the game through the example's scene, clicks and frames, on fresh data.
/// </summary>
public class GameTests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so each test gets its own empty folder, while
	/// repeated Start calls within one test share it.
	/// </summary>
	readonly string data = Directory.CreateTempSubdirectory().FullName;
	readonly StringWriter console = new StringWriter();
	/// <summary>
	/// Taken once, when GameTests is first initialised; const and readonly fields are left out
	/// because reflection cannot assign them.
	/// </summary>
	static readonly (FieldInfo, object)[] statics = typeof(GameController).Assembly.GetTypes()
		.SelectMany(type => type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(field => !field.IsLiteral && !field.IsInitOnly).Select(field => (field, field.GetValue(null))).ToArray();

	/// <summary>
	/// A start of the program: the game's statics as a new process has them.
	/// </summary>
	string Start()
	{
		// Set before Host.Start so the game's files land in data, as the temp2.sht check shows.
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", data);
		// Lets tests search printed lines such as Quit, Vibrate and OpenURL.
		Console.SetOut(console);
		// Without this reset, counters and flags from the previous start would carry over, and the
		// second Start could not show values read back from disk.
		foreach((FieldInfo field, object value) in statics)
		{
			field.SetValue(null, value);
		}
		return Host.Start();
	}

	static string Run(params string[] commands)
	{
		// With no commands, Run returns null.
		string screen = null;
		foreach(string command in commands)
		{
			screen = Host.Run(command);
		}
		return screen;
	}

	/// <summary>
	/// Opens a room of level 1 and clicks the pad: U, D, L, R.
	/// </summary>
	static string Play(int room, string moves)
	{
		Run("click ButtonPlay", "click Button " + room);
		// Play(2, "RU") sends click ButtonPlay, click Button 2, wait, click ButtonRight and click
		// ButtonUp; a letter outside UDLR makes IndexOf give -1, and the lookup throws.
		return Run(moves.Select(move => "click Button" + new[] { "Up", "Down", "Left", "Right" }["UDLR".IndexOf(move)]).Prepend("wait").ToArray());
	}

	[Fact]
	public void StartShowsHomeAloneWritesDefaultsAndCountsRuns()
	{
		Assert.Equal("----\nHomeUI\n  [ButtonPlay]\n  [ButtonSettings]\n  [ButtonExit]\nmusic on 1.00, effects on 0.50\n", Start());
		Assert.True(File.Exists(Path.Combine(data, "temp2.sht")));
		// The second launch on the same data reads the saved count back and adds one, giving 2.
		Start();
		Assert.Equal(2, SettingsController.settings.appRunCount);
	}

	[Fact]
	public void RoomSelectionPagesTheLevels()
	{
		Start();
		string screen = Run("click ButtonPlay");
		Assert.Contains("[ButtonBack off]\n  [ButtonNext]", screen);
		Assert.Contains("Title: Level 1\n    [Button] Number: 1\n", screen);
		Assert.Contains("[Button] Number: 7\n", screen);
		Assert.Contains("HomeUI", Run("click ButtonCross"));
		Play(1, "");
		screen = Run("click ButtonRooms", "click ButtonNext");
		// With only room 1 cleared, all seven buttons of level 2 show off and locked.
		Assert.Contains("Title: Level 2\n" + string.Concat(Enumerable.Repeat("    [Button off] Lock: locked\n", 7)), screen);
		// Eight more pages go from level 2 to level 10, where Next turns off.
		screen = Run(Enumerable.Repeat("click ButtonNext", 8).ToArray());
		Assert.Contains("[ButtonNext off]", screen);
		Assert.Contains("Title: Level 10", screen);
		Assert.Contains("ScoreUI", Run("click ButtonCross"));
	}

	[Fact]
	public void RoomButtonBuildsTheRoomAndShowsThePad()
	{
		Start();
		string screen = Play(3, "");
		Assert.Contains("######\n#    #\n#@$$ #\n# .. #\n######\nfacing Up\n", screen);
		Assert.Contains("ControlsUI", screen);
		Assert.Contains("PlayerControlsUI\n  [ButtonUp]", screen);
		// The later wait 60 test reads 00 : 01, so each wait of 60 adds one second here.
		Assert.Contains("TimeLabel: 00 : 02", Run("wait 120"));
	}

	[Fact]
	public void PadTurnsStepsAndPushes()
	{
		Start();
		string screen = Play(2, "R");
		Assert.Contains("# @$.#\n#    #\n######\nfacing Right\n", screen);
		Assert.Equal(1, GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMotor>().Steps);
	}

	[Fact]
	public void UndoTakesBackThePlayerAndThePushedBox()
	{
		Start();
		Play(2, "RU");
		Assert.Contains("#@$ .#\n#    #\n######\nfacing Right\n", Run("click ButtonUndo"));
	}

	[Fact]
	public void ScoreShowsTimeRoomAndSteps()
	{
		Start();
		Play(2, "D");
		Assert.Contains("TimeLabel: 00 : 01\n  RoomLabel: Room: 2\n  StepLabel: Steps: 1\n", Run("wait 60"));
	}

	[Fact]
	public void ClearedRoomShowsItsRecords()
	{
		Start();
		string screen = Play(1, "R");
		Assert.Contains("[ButtonNextLevel off]", screen);
		// Before any clear the records read 600 and 1000; the new ones, 0 seconds and 1 step,
		// replace them.
		Assert.Contains("LabelTimePrev: 600\n  LabelStepsPrev: 1000\n  LabelTimeNew: 0\n  LabelStepsNew: 1\n", screen);
		Assert.Contains("LabelInfo: You need to clear 4 more rooms\n to unlock next level", screen);
		Assert.False(GameController.isPlaying);
		GameObject steps = GameObject.Find("LabelStepsNew");
		Assert.Equal(Color.green, steps.GetComponent<UILabel>().color);
		Assert.True(steps.GetComponent<LabelAnimator>().animate);
		Assert.True(LevelManager.ReadLevels()[0].roomsList[0].isCleared);
	}

	[Fact]
	public void ClearedPanelReplaysAndGoesOn()
	{
		Start();
		Play(1, "R");
		Assert.Contains("#@$.#", Run("click ButtonReset"));
		Assert.True(GameController.isPlaying);
		Run("click ButtonRight");
		Assert.Contains("RoomLabel: Room: 2\n  StepLabel: Steps: 0\n", Run("click ButtonNextRoom"));
	}

	[Fact]
	public void ProgressLastsAcrossStarts()
	{
		Start();
		Play(1, "R");
		Start();
		Assert.Contains("[Button] Number: 1 Cleared: cleared\n    [Button] Number: 2\n", Run("click ButtonPlay"));
		// The new Start reads the saved record, so the previous step count is now 1.
		Assert.Contains("LabelStepsPrev: 1\n", Play(1, "R"));
	}

	[Fact]
	public void SettingsAreSavedAppliedAndKept()
	{
		Start();
		string screen = Run("click ButtonSettings");
		Assert.Contains("ToggleMusic\n    LabelOn: ON\n", screen);
		Assert.Contains("[ScrollBarEffectsVolume 0.50]", screen);
		Assert.Contains("[ScrollBarMusicVolume 1.00 off]", Run("click ToggleMusic"));
		Assert.Contains("HomeUI", Run("drag ScrollBarEffectsVolume 0.2", "click ButtonOK"));
		// The restart prints the saved values: music off, and effects 0.20 from the drag.
		Assert.EndsWith("music off 1.00, effects on 0.20\n", Start());
		Assert.Contains("LabelOn: \n    LabelOff: OFF\n", Run("click ButtonSettings"));
	}

	[Fact]
	public void ExitAsksThenQuitsOrGoesHome()
	{
		Start();
		Assert.Contains("ExitGameUI\n  [ButtonYes]\n  [ButtonNo]", Run("click ButtonExit"));
		Assert.Contains("HomeUI", Run("click ButtonNo"));
		Run("click ButtonExit", "click ButtonYes");
		// Quitting only sets the flag and prints Quit, so the test keeps running.
		Assert.True(Engine.quit);
		Assert.Contains("Quit", console.ToString());
	}

	[Fact]
	public void WallsAndBoxesBlock()
	{
		Start();
		Run("click ButtonSettings", "click ToggleVibrate", "click ButtonOK");
		string screen = Play(2, "U");
		Assert.Contains("#@$ .#\n#    #\n######\nfacing Up\n", screen);
		Assert.Contains("Vibrate", console.ToString());
		// Down, then Right, then Up moves the player under the box, so the box blocks the step.
		Assert.Contains("# $ .#\n# @  #\n######\nfacing Up\n", Run("click ButtonDown", "click ButtonRight", "click ButtonUp"));
		Start();
		// A push right against the row of boxes only turns the player; Steps stays 0.
		Assert.Contains("#@$$ #\n# .. #\n######\nfacing Right\n", Play(3, "R"));
		Assert.Equal(0, GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMotor>().Steps);
	}

	[Fact]
	public void OnlyABetterTimeOrStepCountIsKept()
	{
		Start();
		Play(1, "R");
		string screen = Run("click ButtonReset", "wait 120", "click ButtonRight");
		// The second clear took 2 seconds against the record of 0, so the time stays at 0 and its
		// label stays white.
		Assert.Contains("LabelTimePrev: 0\n  LabelStepsPrev: 1\n  LabelTimeNew: 2\n  LabelStepsNew: 1\n", screen);
		Assert.Equal(Color.white, GameObject.Find("LabelTimeNew").GetComponent<UILabel>().color);
		Assert.Equal(0, LevelManager.ReadLevels()[0].roomsList[0].timeTaken);
	}

	[Fact]
	public void ClearingEnoughRoomsUnlocksTheNextLevel()
	{
		Start();
		IList<Level> levels = LevelManager.ReadLevels();
		// Marks rooms at index 1 to roomsToBeCleared - 1 and saves them, so clearing room 1 in
		// play reaches the number needed.
		for(int i = 1; i < Level.roomsToBeCleared; i++)
		{
			levels[0].roomsList[i].isCleared = true;
		}
		LevelManager.WriteLevels(levels);
		string screen = Play(1, "R");
		Assert.Contains("[ButtonNextLevel] LabelNextLevel: Next Level", screen);
		Assert.Contains("LabelInfo: You successfully unlocked\n next level.", screen);
		// Next Level opens room 8, the first room of level 2, and the saved list grows to two
		// levels.
		Assert.Contains("RoomLabel: Room: 8", Run("click ButtonNextLevel"));
		Assert.Equal(2, LevelManager.ReadLevels().Count);
		Assert.Contains("[Button] Number: 8\n", Run("click ButtonRooms", "click ButtonNext"));
	}

	[Fact]
	public void NextRoomAfterTheLastGoesBackToTheFirstUnclearedRoom()
	{
		Start();
		Play(1, "R");
		Start();
		string screen = Play(7, "DDLLDR");
		// Rooms 1 and 7 are now cleared, so 3 more are needed.
		Assert.Contains("LabelInfo: You need to clear 3 more rooms", screen);
		screen = Run("click ButtonNextRoom");
		// Room 7 is the last of level 1, so Next Room wraps around to room 2, the first room not
		// yet cleared.
		Assert.Equal(2, GameController.loadedRoom);
		Assert.Contains("######\n#@$ .#\n", screen);
	}

	[Fact]
	public void CancelKeepsTheSavedSettings()
	{
		Start();
		Run("click ButtonSettings", "click ToggleEffects", "click ButtonCancel");
		Assert.Contains("ToggleEffects\n    LabelOn: ON\n", Run("click ButtonSettings"));
		// Cancel drops the toggle, so the effects setting stays on.
		Assert.True(SettingsController.settings.effectsMusic);
	}

	[Fact]
	public void RateUsFromTheThirdStartUntilRated()
	{
		Start();
		Start();
		Assert.Contains("ExitGameUI", Run("click ButtonExit"));
		Start();
		// Rate Us appears from the third start; after Rate Now, the fourth start shows the plain
		// exit dialog again.
		Assert.Contains("RateUsUI", Run("click ButtonExit"));
		Run("click ButtonRateNow");
		Assert.Contains("OpenURL", console.ToString());
		Start();
		Assert.Contains("ExitGameUI", Run("click ButtonExit"));
	}
}
