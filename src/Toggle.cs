/*
 * Drives an on/off switch widget. On objects named ToggleMusic or ToggleEffects, it also restyles
 * the matching volume scroll bar and label and enables or disables that bar. InitControls finds
 * the child labels and sprites by GameObject name and the two scroll bars by scene-wide name.
 * Start runs it, and On and Off run it again on every call. A click flips isOn and goes through
 * UpdateToggle to On or Off. These set the label text and sprite alpha and write isOn again.
 */
using UnityEngine;

/// <summary>
/// Toggle GameObject.
/// </summary>
public class Toggle : MonoBehaviour {	
	/// <summary>
	/// Found by child name in InitControls. On and Off assume all four were found.
	/// </summary>
	private UISprite buttonOn;
	private UISprite buttonOff;
	private UILabel labelOn;
	private UILabel labelOff;
	public bool isOn;
    /// <summary>
    /// Found by scene-wide name, so every Toggle resolves the same two scroll bars whichever one it
    /// controls.
    /// </summary>
    private UIScrollBar scrollBarMusic;
    private UIScrollBar scrollBarEffects;
	
	void Start () {
        // Find controls
		InitControls();
        // Required for toggle to work
		isOn = !isOn;
        // Because isOn was flipped first, the widget opens opposite to its serialized value. For
        // example, a true value becomes false, so Off() runs.
        UpdateToggle(isOn);
	}

    private void InitControls()
    {
        // GameObject.Find returns only active objects, so both scroll bars must be active and
        // uniquely named when this runs.
        scrollBarMusic = GameObject.Find("ScrollBarMusicVolume").GetComponent<UIScrollBar>();
        scrollBarEffects = GameObject.Find("ScrollBarEffectsVolume").GetComponent<UIScrollBar>();

        // These searches include this object itself and, by default, only active children. If two
        // children share a name, the later match overwrites the earlier one.
        UILabel[] labels = gameObject.GetComponentsInChildren<UILabel>();
        UISprite[] sprites = gameObject.GetComponentsInChildren<UISprite>();

        foreach (UILabel label in labels)
        {
            switch (label.gameObject.name)
            {
                case "LabelOn":
                    labelOn = label;
                    break;
                case "LabelOff":
                    labelOff = label;
                    break;                

            }
        }

        foreach (UISprite sprite in sprites)
        {
            switch (sprite.gameObject.name)
            {
                case "SwitchButtonOn":
                    buttonOn = sprite;
                    break;
                case "SwitchButtonOff":
                    buttonOff = sprite;                    
                    break;
            }
        }
    }

      
    private void On() {
		// Lookups are redone on every call, so On does not depend on Start having run first.
		InitControls();

		// The inactive side's label is emptied and its sprite made fully transparent, so only one
		// state's text and knob show.
		labelOn.text = "ON";
		labelOff.text = string.Empty;
		buttonOn.alpha = 1;
		buttonOff.alpha = 0;        
        isOn = true;

        // Scroll bar styling depends on this object's name; a toggle with any other name changes
        // only its own labels and sprites.
        if (gameObject.name == "ToggleMusic")
        {
            scrollBarMusic.background.color = Color.white;
            scrollBarMusic.foreground.color = Color.white;            
            // ScrollBar is a separate component from the UIScrollBar used above, and it is found
            // again by name on each call.
            GameObject.Find("ScrollBarMusicVolume").GetComponent<ScrollBar>().Enable();
            // Color takes components from 0 to 1, hence the divisions: this is RGB 255,225,50 for
            // the enabled label.
            GameObject.Find("LabelMusicVolume").GetComponent<UILabel>().color = new Color(255f / 255f, 225f / 255f, 50f / 255f);
        }        
        else if (gameObject.name == "ToggleEffects")
        {
            scrollBarEffects.background.color = Color.white;
            scrollBarEffects.foreground.color = Color.white;
            GameObject.Find("ScrollBarEffectsVolume").GetComponent<ScrollBar>().Enable();
            GameObject.Find("LabelEffectsVolume").GetComponent<UILabel>().color = new Color(255f / 255f, 225f / 255f, 50f / 255f);  
        }
	}
	
	void Off() {
        InitControls();

        labelOn.text = string.Empty;
		labelOff.text = "OFF";		
		buttonOn.alpha = 0;
		buttonOff.alpha = 1;        
        isOn = false;

        if (gameObject.name == "ToggleMusic")
        {           
            // Off tints both bar parts RGB 110,255,255 and the label 115,85,17, where On uses
            // white and 255,225,50.
            scrollBarMusic.background.color = new Color(110f / 255f, 255f / 255f, 255f / 255f);
            scrollBarMusic.foreground.color = new Color(110f / 255f, 255f / 255f, 255f / 255f);            
            GameObject.Find("ScrollBarMusicVolume").GetComponent<ScrollBar>().Disable();
            GameObject.Find("LabelMusicVolume").GetComponent<UILabel>().color = new Color(115f / 255f, 85f / 255f, 17f / 255f);
        }        
        else if (gameObject.name == "ToggleEffects")
        {
            scrollBarEffects.background.color = new Color(110f / 255f, 255f / 255f, 255f / 255f);
            scrollBarEffects.foreground.color = new Color(110f / 255f, 255f / 255f, 255f / 255f);
            GameObject.Find("ScrollBarEffectsVolume").GetComponent<ScrollBar>().Disable();
            GameObject.Find("LabelEffectsVolume").GetComponent<UILabel>().color = new Color(115f / 255f, 85f / 255f, 17f / 255f);
        }				
	}
	
	void OnClick()
    {
        // On or Off then writes isOn again with this same value.
        isOn = !isOn;
        UpdateToggle(isOn);
	}   

    public void UpdateToggle(bool isOn)
    {
        // The parameter hides the isOn field: this branch reads the argument, while On and Off
        // write the field.
        if (isOn)
        {
            On();
        }
        else
        {
            Off();
        }                
    }     
}
