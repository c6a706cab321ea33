/*
 * Keeps the Background sprite's fill in step with the scrollbar value, starting from the public
 * value. Enable and Disable turn the child colliders on or off to allow or block interaction.
 */
using UnityEngine;

public class ScrollBar : MonoBehaviour {

	// Use this for initialization
	public float value;
	UISprite background;
	void Start () {
		UISprite[] sprites = this.GetComponentsInChildren<UISprite>();
		foreach(UISprite sprite in sprites)
		{
			if(sprite.gameObject.name == "Background")
			{
				background = sprite;
			}
		}
		gameObject.GetComponent<UIScrollBar>().scrollValue = value;
	}
	
	// Update is called once per frame
	void Update () {
		// A scroll value of 0.5 fills half the background.
		background.fillAmount = gameObject.GetComponent<UIScrollBar>().scrollValue;		
	}

	public void Enable()
	{
		BoxCollider[] cols = gameObject.GetComponentsInChildren<BoxCollider>();
		foreach(BoxCollider col in cols)
		{
			col.enabled = true;
		}
	}

	public void Disable()
	{
		BoxCollider[] cols = gameObject.GetComponentsInChildren<BoxCollider>();
		foreach(BoxCollider col in cols)
		{
			col.enabled = false;
		}
	}
}
