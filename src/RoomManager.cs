/*
 * Drives the level-select screen. levelNo picks which level's room buttons are shown, and Next and
 * Back page through levels while keeping the paging buttons' enabled state in step. Refresh
 * reloads level data from LevelManager and redraws, and the static levelNo keeps the shown page
 * between visits.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RoomManager : MonoBehaviour {

	public static int levelNo = 1;
	static IList<Level> levelsInfo;
	public GameObject BuyRoomsUI;
	// Use this for initialization
	void Start () {
		Refresh();
	}
	
	void OnClick () 
	{
		if(gameObject.name == "ButtonCross")
		{
			// Closing returns to the room view when a room is loaded, otherwise to the home
			// screen.
			if(GameController.loadedRoom > 0)
			{
				Camera.main.GetComponent<SokobanUI>().UpdateUI(UIState.RoomLoaded);
			}
			else
			{
				Camera.main.GetComponent<SokobanUI>().UpdateUI(UIState.Home);
			}			
		}
		else
		{
			if(gameObject.name == "ButtonNext")
			{
				levelNo++;
				UpdateRoomNos(levelNo);
			}
			else if(gameObject.name == "ButtonBack")
			{
				levelNo--;
				UpdateRoomNos(levelNo);
			}
			UpdateNextButton(levelNo);
			UpdateBackButton(levelNo);
		}
	}

	void UpdateRoomNos(int levelNo)
	{
		GameObject levelGameObj = GameObject.Find("Level");
		// With 7 rooms per level, level 2 starts at room 8.
		int roomNo = levelNo * Level.maxRoomsPerLevel - (Level.maxRoomsPerLevel - 1);//This is the last room of the level. One less than the rooms of a level is subtracted from it to get the first room.
		int i = 0;
		foreach(Transform child in levelGameObj.transform)
		{
			if(child.gameObject.name == "Button")
			{
				// Each child named Button takes the next room number in order, and i indexes that
				// level's room list. Levels beyond the stored list are shown locked.
				if(levelNo > levelsInfo.Count)
				{
					child.gameObject.GetComponent<LockController>().Lock();
				}
				else
				{
					child.gameObject.GetComponent<LockController>().roomNo = roomNo;					
					child.gameObject.GetComponent<LockController>().UnLock();
					if(levelsInfo[levelNo-1].roomsList[i].isCleared)
					{
						child.gameObject.GetComponent<LockController>().Clear();
					}									
				}

				i++;	
				roomNo++;
			}
			else
			{
				// Any other child is expected to carry the level title label.
				child.gameObject.GetComponent<UILabel>().text = "Level "+levelNo;
			}
		}
	}

	void UpdateBackButton(int levelNo)
	{		
		if(levelNo == 1)
		{
			GameObject.Find("ButtonBack").GetComponent<UIButton>().isEnabled = false;
		}
		else
		{
			GameObject.Find("ButtonBack").GetComponent<UIButton>().isEnabled = true;
		}
	}
	
	void UpdateNextButton(int levelNo)
	{
		// Next is disabled once levelNo passes 9, so paging stops at level 10.
		if(levelNo > 9)
		{
			GameObject.Find("ButtonNext").GetComponent<UIButton>().isEnabled = false;
		}
		else
		{
			GameObject.Find("ButtonNext").GetComponent<UIButton>().isEnabled = true;
		}
	}
	
	public void Refresh () 
	{
		levelsInfo = LevelManager.ReadLevels();
		UpdateBackButton(levelNo);
		UpdateRoomNos(levelNo);		
	}
}
