using UnityEngine;

/// <summary>
/// While animate is on, the label's scale pulses about size.
/// </summary>
public class LabelAnimator : MonoBehaviour {

	public float size;
	public bool animate;
	private float angle;

	void Update () {
		if(animate)
		{
			angle += Time.deltaTime * 6f;
			float scale = size * (1f + Mathf.Sin(angle) * 0.1f);
			transform.localScale = new Vector3(scale, scale, 1f);
		}
	}
}
