/*
 * Clones each assigned UI prefab once at startup and then shows one screen group at a time. Start
 * copies the public prefab fields into the private instance fields and then calls UpdateUI with
 * Home. UpdateUI dereferences those instances, so it must not run before Start. Each call
 * deactivates every instance, records the requested state in UiState, and activates the group for
 * that state. For some screens it then tells a component on that group to refresh its contents.
 */
using UnityEngine;

public enum UIState
{
    Home,
    RoomSelection,
    RoomCleared,
    Settings,
    RoomLoaded,
    ExitGame,
    RateUs,
    Facebook
}

public class SokobanUI : MonoBehaviour
{
    public GameObject SettingsUI;
    public GameObject HomeUI;
    public GameObject RoomSelectionUI;
    public GameObject RoomClearedUI;
    public GameObject ControlsUI;
    public GameObject ScoreUI;
    public GameObject PlayerControlsUI;
    public GameObject ExitGameUI;
    public GameObject RateUsUI;
       
    /// <summary>
    /// Scene instances cloned from the prefab fields above; UpdateUI switches these on and off and
    /// never touches the prefabs.
    /// </summary>
    private GameObject roomSelectionUI;
    private GameObject homeUI;
    public GameObject roomClearedUI;
    private GameObject settingsUI;
    private GameObject controlsUI;
    private GameObject scoreUI;
    private GameObject playerControlsUI;
    private GameObject exitGameUI;
    private GameObject rateUsUI;

    /// <summary>
    /// Holds the last state passed to UpdateUI, including states that have no matching case below.
    /// </summary>
    public UIState UiState;

    /// <summary>
    /// Instantiate UI elements
    /// </summary>
    void Start()
    {
        settingsUI = (GameObject)Instantiate(SettingsUI);
        homeUI = (GameObject)Instantiate(HomeUI);
        roomClearedUI = (GameObject)Instantiate(RoomClearedUI);
        roomSelectionUI = (GameObject)Instantiate(RoomSelectionUI);
        controlsUI = (GameObject)Instantiate(ControlsUI);
        scoreUI = (GameObject)Instantiate(ScoreUI);
        playerControlsUI = (GameObject)Instantiate(PlayerControlsUI);
        exitGameUI = (GameObject)Instantiate(ExitGameUI);
        rateUsUI = (GameObject)Instantiate(RateUsUI);

        // Home is the first screen shown, and this call needs every instance above to exist
        // already.
        UpdateUI(UIState.Home);
    }
	
	void Update () {
	
	}

    public void UpdateUI(UIState uiState)
    {        
        // Hide all
        controlsUI.SetActive(false);
        playerControlsUI.SetActive(false);
        scoreUI.SetActive(false);
        settingsUI.SetActive(false);
        homeUI.SetActive(false);
        roomClearedUI.SetActive(false);
        roomSelectionUI.SetActive(false);
        exitGameUI.SetActive(false);
        rateUsUI.SetActive(false);

        UiState = uiState;

        // Facebook has no case here, so passing it leaves every group hidden.
        switch (uiState)
        {
            case UIState.Home:
                homeUI.SetActive(true);                
                break;
            case UIState.RoomCleared:
                roomClearedUI.SetActive(true);
                break;
            case UIState.RoomLoaded:                
                controlsUI.SetActive(true);
                playerControlsUI.SetActive(true);
                scoreUI.SetActive(true);
                // Refresh runs after SetActive(true) because GetComponentInChildren skips inactive
                // objects by default. Called earlier, it could find no ScoreGUI.
                scoreUI.GetComponentInChildren<ScoreGUI>().Refresh();               
                break;
            case UIState.RoomSelection:                
                roomSelectionUI.SetActive(true);
                // As with the score, the group is activated before its RoomManager refreshes.
                roomSelectionUI.GetComponent<RoomManager>().Refresh();
                break;
            case UIState.Settings:                
                settingsUI.SetActive(true);
                // The settings screen reloads its values each time it is shown, not only once at
                // startup.
                settingsUI.GetComponent<SettingsUI>().LoadSettings();
                break;
            case UIState.ExitGame:                
                exitGameUI.SetActive(true);               
                break;
            case UIState.RateUs:                
                rateUsUI.SetActive(true);
                break;            
         }
    }
}
