using UnityEngine;

/// <summary>
/// The buttons of the Home, Controls, PlayerControls and ExitGame panels, told apart by their
/// GameObject names.
/// </summary>
public class SokobanUIButton : MonoBehaviour {

	void OnClick()
	{
		SokobanUI ui = Camera.main.GetComponent<SokobanUI>();
		switch(gameObject.name)
		{
		case "ButtonPlay":
		case "ButtonRooms":
			ui.UpdateUI(UIState.RoomSelection);
			break;
		case "ButtonSettings":
			ui.UpdateUI(UIState.Settings);
			break;
		case "ButtonExit":
			// From the third run on, and until the player has rated, ask for a rating first.
			if(SettingsController.settings.appRunCount >= 3)
			{
				ui.UpdateUI(UIState.RateUs);
			}
			else
			{
				ui.UpdateUI(UIState.ExitGame);
			}
			break;
		case "ButtonYes":
			Application.Quit();
			break;
		case "ButtonNo":
			ui.UpdateUI(UIState.Home);
			break;
		case "ButtonUp":
			Move(PlayerDirection.Up);
			break;
		case "ButtonDown":
			Move(PlayerDirection.Down);
			break;
		case "ButtonLeft":
			Move(PlayerDirection.Left);
			break;
		case "ButtonRight":
			Move(PlayerDirection.Right);
			break;
		case "ButtonUndo":
			GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMotor>().Undo();
			break;
		}
	}

	void Move(PlayerDirection dir)
	{
		PlayerMotor motor = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMotor>();
		if(!motor.moving)
		{
			motor.Move(dir);
		}
	}
}
