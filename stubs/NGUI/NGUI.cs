// Stand-in for the NGUI widget kit: the widgets' state only, nothing is drawn. A click, as NGUI's
// camera sends it, is the host's SendMessage("OnClick") on an object whose collider is enabled.
using System;
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public Color color = Color.white;

	public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UILabel : UIWidget {
	public string text = "";
}

public class UISprite : UIWidget {
	public float fillAmount = 1f;
}

public class UIScrollBar : MonoBehaviour {
	public UISprite background;
	public UISprite foreground;
	float value;

	public float scrollValue { get { return value; } set { this.value = Math.Clamp(value, 0f, 1f); } }
}

/// <summary>
/// A disabled button's collider is off, so it takes no click.
/// </summary>
public class UIButton : MonoBehaviour {
	public bool isEnabled
	{
		get { return GetComponent<Collider>().enabled; }
		set { GetComponent<Collider>().enabled = value; }
	}
}
