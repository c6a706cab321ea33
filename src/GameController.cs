using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// On the Player: the run count, the clock and steps of the loaded room, and the check for a
/// cleared room.
/// </summary>
public class GameController : MonoBehaviour {

	public static bool isPlaying;
	public static int loadedRoom;
	public static int minutes;
	public static int seconds;
	public static int PlayerSteps;
	private float secondFraction;

	void Start () {
		SettingsController.Initialize();
		// A count of -1 means the player went to rate the app, so it is kept.
		if(SettingsController.settings.appRunCount != -1)
		{
			SettingsController.settings.appRunCount++;
			SettingsController.WriteSettings();
		}
		ApplyGameSettings();
	}

	void Update () {
		if(isPlaying)
		{
			secondFraction += Time.deltaTime;
			int elapsed = minutes * 60 + seconds + (int)secondFraction;
			secondFraction -= (int)secondFraction;
			minutes = elapsed / 60;
			seconds = elapsed % 60;
			PlayerSteps = GetComponent<PlayerMotor>().Steps;
		}
	}

	/// <summary>
	/// Started by a push before the player moves, so it waits for the step to end. When every box
	/// stands on a target, the room is stored cleared with its best time and steps, and the
	/// room-cleared panel is made anew so that its Start shows this result.
	/// </summary>
	public IEnumerator UpdateLevel()
	{
		yield return null;
		while(GetComponent<PlayerMotor>().moving)
		{
			yield return null;
		}
		foreach(GameObject box in GameObject.FindGameObjectsWithTag("Box"))
		{
			if(!box.GetComponent<Box>().isOnTarget)
			{
				yield break;
			}
		}
		isPlaying = false;

		IList<Level> levels = LevelManager.ReadLevels();
		Level level = levels[(loadedRoom - 1) / Level.maxRoomsPerLevel];
		int roomIndex = (loadedRoom - 1) % Level.maxRoomsPerLevel;
		RoomInfo previousRecord = level.roomsList[roomIndex];
		RoomInfo newRecord = new RoomInfo();
		newRecord.timeTaken = minutes * 60 + seconds;
		newRecord.stepsTaken = PlayerSteps;
		RoomInfo best = new RoomInfo();
		best.isCleared = true;
		best.timeTaken = Mathf.Min(newRecord.timeTaken, previousRecord.timeTaken);
		best.stepsTaken = Mathf.Min(newRecord.stepsTaken, previousRecord.stepsTaken);
		level.roomsList[roomIndex] = best;
		int roomsCleared = 0;
		foreach(RoomInfo room in level.roomsList)
		{
			if(room.isCleared)
			{
				roomsCleared++;
			}
		}
		level.isCleared = roomsCleared >= Level.roomsToBeCleared;
		LevelManager.WriteLevels(levels);

		SokobanUI ui = Camera.main.GetComponent<SokobanUI>();
		Destroy(ui.roomClearedUI);
		ui.roomClearedUI = (GameObject)Instantiate(ui.RoomClearedUI);
		RoomClearedUI roomClearedUI = ui.roomClearedUI.GetComponent<RoomClearedUI>();
		roomClearedUI.newRecord = newRecord;
		roomClearedUI.previousRecord = previousRecord;
		roomClearedUI.roomsCleared = roomsCleared;
		ui.UpdateUI(UIState.RoomCleared);
	}

	/// <summary>
	/// The Main Camera's source plays the music, the Player's the effects.
	/// </summary>
	public void ApplyGameSettings()
	{
		AudioSource music = Camera.main.GetComponent<AudioSource>();
		music.mute = !SettingsController.settings.backgroundMusic;
		music.volume = (float)SettingsController.settings.musicVolume;
		AudioSource effects = GetComponent<AudioSource>();
		effects.mute = !SettingsController.settings.effectsMusic;
		effects.volume = (float)SettingsController.settings.effectsVolume;
	}
}
