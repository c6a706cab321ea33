using UnityEngine;

public class RateUs : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick()
	{
		// The button is identified by its GameObject name, so renaming it in the scene breaks
		// this.
		if(gameObject.name == "ButtonRateNow")
		{
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.FennoVel.BoxPuzzle&hl=en");
			// A count of -1 is stored once the player has gone to rate the app.
			SettingsController.settings.appRunCount = -1;
			SettingsController.WriteSettings();
		}
		else if(gameObject.name == "ButtonRemindLater")
		{
			Application.Quit();
		}	
	}
}
