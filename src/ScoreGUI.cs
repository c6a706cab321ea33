/*
 * Rewrites the time, room and step labels every frame from GameController's static values. Refresh
 * resets the step count.
 */
using UnityEngine;

public class ScoreGUI : MonoBehaviour {

	UILabel[] labels;
	// Use this for initialization
	void Start () {
		labels = this.GetComponentsInChildren<UILabel>();
	}
	
	// Update is called once per frame
	void Update () {
		foreach(UILabel lbl in labels)
		{
			switch(lbl.gameObject.name)
			{
				case "TimeLabel":
					// {0:00} pads to two digits, so 3 minutes 7 seconds shows as 03 : 07.
					lbl.text = string.Format("{0:00}",GameController.minutes)+" : "+ string.Format("{0:00}",GameController.seconds);
				break;
				case "RoomLabel":
					lbl.text = "Room: " + GameController.loadedRoom.ToString();
				break;
				case "StepLabel":
					lbl.text = "Steps: " + GameController.PlayerSteps;
				break;
			}
		}
	}	

	public void Refresh()
	{
		GameController.PlayerSteps = 0;
	}
}
