/*
 * Binds the settings panel to SettingsController.settings. Start copies the stored values into the
 * toggles and volume scrollbars. ButtonOK copies them back, saves the file and has the player's
 * GameController apply them, and any button then closes the panel.
 */
using UnityEngine;

public class SettingsUI : MonoBehaviour {

	// Use this for initialization
	void Start () {
		LoadSettings();
	}
	
	void OnClick () 
	{
		if(gameObject.name == "ButtonOK")
		{
			SettingsController.settings.backgroundMusic = GameObject.Find("ToggleMusic").GetComponent<Toggle>().isOn;
			SettingsController.settings.effectsMusic = GameObject.Find("ToggleEffects").GetComponent<Toggle>().isOn;
			SettingsController.settings.vibrate = GameObject.Find("ToggleVibrate").GetComponent<Toggle>().isOn;
			SettingsController.settings.musicVolume = GameObject.Find("ScrollBarMusicVolume").GetComponent<UIScrollBar>().scrollValue;
			SettingsController.settings.effectsVolume = GameObject.Find("ScrollBarEffectsVolume").GetComponent<UIScrollBar>().scrollValue;
			SettingsController.WriteSettings();
			GameObject.FindGameObjectWithTag("Player").GetComponent<GameController>().ApplyGameSettings();
		}
		// Buttons other than ButtonOK reach here without saving, so their changes are not stored.
		CloseSettingsUI();		
	}

	void CloseSettingsUI()
	{
		// With a room loaded the panel returns to the room view, otherwise to the home screen.
		if(GameController.loadedRoom > 0)
		{
			Camera.main.GetComponent<SokobanUI>().UpdateUI(UIState.RoomLoaded);
		}
		else
		{
			Camera.main.GetComponent<SokobanUI>().UpdateUI(UIState.Home);
		}			
	}
	public void LoadSettings()
	{
		GameObject.Find("ToggleMusic").GetComponent<Toggle>().UpdateToggle(SettingsController.settings.backgroundMusic);
		GameObject.Find("ToggleEffects").GetComponent<Toggle>().UpdateToggle(SettingsController.settings.effectsMusic);
		GameObject.Find("ToggleVibrate").GetComponent<Toggle>().UpdateToggle(SettingsController.settings.vibrate);
		// Volumes are stored as doubles and narrowed to float for the scrollbar.
		GameObject.Find("ScrollBarMusicVolume").GetComponent<UIScrollBar>().scrollValue = (float)SettingsController.settings.musicVolume;
		GameObject.Find("ScrollBarEffectsVolume").GetComponent<UIScrollBar>().scrollValue = (float)SettingsController.settings.effectsVolume;
	}
}
