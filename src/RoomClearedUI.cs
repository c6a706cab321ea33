/*
 * Fills the room-cleared panel. The next-level button is enabled only once enough rooms are
 * cleared, and the panel shows the previous and new time and step counts, highlighting any new
 * value that beats the old one. On the last listed level it also shows an unlock message. RoomInfo
 * holds one result as a cleared flag, time and steps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RoomInfo
{
	/// <summary>
	/// A fresh RoomInfo is uncleared with time 600 and steps 1000, so when it serves as the
	/// previous record, any result below those counts as better.
	/// </summary>
	public RoomInfo()
	{
		isCleared = false;
		timeTaken = 600;
		stepsTaken = 1000;
	}

	public bool isCleared{ get; set; }
	public int timeTaken{ get; set; }
	public int stepsTaken{ get; set; }

}

public class RoomClearedUI : MonoBehaviour {

	public RoomInfo newRecord;
	public RoomInfo previousRecord;
	public int roomsCleared;
	// Use this for initialization
	void Start () {		
		
		UIButton[] buttons = gameObject.GetComponentsInChildren<UIButton>();
		foreach(UIButton btn in buttons)
		{
			if(btn.gameObject.name == "ButtonNextLevel")
			{
				if(roomsCleared < Level.roomsToBeCleared)
				{
					btn.gameObject.GetComponentInChildren<UILabel>().color = Color.grey;					
					btn.isEnabled = false;
				}
				else
				{
					// Color takes 0 to 1 components, so the 0-255 channels are divided by 255: orange.
					btn.gameObject.GetComponentInChildren<UILabel>().color = new Color(255f / 255f, 136f / 255f, 0f / 255f);						
					btn.isEnabled = true;
				}
			}
		}

		UILabel[] labels = gameObject.GetComponentsInChildren<UILabel>();
		foreach(UILabel lbl in labels)
		{
			switch(lbl.gameObject.name)
			{
				case "LabelTimePrev":
					lbl.text = previousRecord.timeTaken.ToString();
					break;
				case "LabelStepsPrev":
					lbl.text = previousRecord.stepsTaken.ToString();
					break;
				case "LabelTimeNew":
					// Only a strictly lower value is highlighted; a tie keeps the default look.
					if(newRecord.timeTaken < previousRecord.timeTaken)
					{
						lbl.gameObject.GetComponent<LabelAnimator>().size = 15f;
						lbl.gameObject.GetComponent<LabelAnimator>().animate = true;
						lbl.color = Color.green;
					}
					lbl.text = newRecord.timeTaken.ToString();
					break;
				case "LabelStepsNew":
					if(newRecord.stepsTaken < previousRecord.stepsTaken)
					{
						lbl.gameObject.GetComponent<LabelAnimator>().size = 15f;
						lbl.gameObject.GetComponent<LabelAnimator>().animate = true;
						lbl.color = Color.green;
					}
					lbl.text = newRecord.stepsTaken.ToString();
					break;
				case "LabelInfo":
				IList<Level> levelsInfo = LevelManager.ReadLevels();
					// Gives the 1-based level of the loaded room: with 7 rooms per level, room 7
					// gives 1 and room 8 gives 2.
					int levelIndex = ((GameController.loadedRoom-1) / Level.maxRoomsPerLevel)+1 ;
					// The message appears only on the last level in the list. Exactly enough
					// cleared rooms reports the unlock, fewer reports how many remain, and more
					// leaves the label as it is.
					if(levelIndex == levelsInfo.Count)
					{
						if(roomsCleared == Level.roomsToBeCleared)
						{
							lbl.color = Color.green;
							lbl.text = "You successfully unlocked\n next level.";
							lbl.gameObject.GetComponent<LabelAnimator>().animate = true;
						}
						else if(roomsCleared < Level.roomsToBeCleared)
						{
							int cnt = Level.roomsToBeCleared - roomsCleared;
							string room = cnt == 1 ? "room" : "rooms";
							lbl.text = "You need to clear "+ cnt +" more "+ room + "\n to unlock next level";
							lbl.gameObject.GetComponent<LabelAnimator>().animate = false;
						}
					}
					break;
			}
		}
	
	}
}
