/*
 * Handles the room-cleared panel's buttons by changing GameController.loadedRoom and reloading,
 * then returns the UI to the room view.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RoomClearedUIButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	void OnClick()
	{
		switch(gameObject.name)
		{
		case "ButtonReset":
			Camera.main.GetComponent<LevelCreater>().LoadRoom();			
			break;
		case "ButtonNextRoom":
			IList<Level> info = LevelManager.ReadLevels();
			// Gives a 0-based level index: with 7 rooms per level, room 7 gives 0 and room 8 gives
			// 1.
			int levelIndex = Mathf.CeilToInt((float)GameController.loadedRoom/Level.maxRoomsPerLevel) - 1;
			// Leaving the last room of an uncleared level jumps to its first uncleared room
			// through a full scene load.
			if(GameController.loadedRoom % Level.maxRoomsPerLevel == 0 && !info[levelIndex].isCleared)
			{
				for (int i = 0; i < info[levelIndex].roomsList.Count; i++) 
				{
					if(!info[levelIndex].roomsList[i].isCleared)
					{
						GameController.loadedRoom = levelIndex * Level.maxRoomsPerLevel + i + 1;
						Application.LoadLevel("Room");
						break;
					}
				}
			}
			else
			{
				GameController.loadedRoom++;
				Camera.main.GetComponent<LevelCreater>().LoadRoom();				
			}
			break;
		case "ButtonNextLevel":						
			// Finds the first room of the next level: room 9 with 7 per level gives (8/7+1)*7+1 =
			// 15.
			GameController.loadedRoom = ((GameController.loadedRoom-1)/Level.maxRoomsPerLevel + 1) * Level.maxRoomsPerLevel +1;			
			Camera.main.GetComponent<LevelCreater>().LoadRoom();			
			break;
		}
		Camera.main.GetComponent<SokobanUI>().UpdateUI(UIState.RoomLoaded);
	}
}
