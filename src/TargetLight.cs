using UnityEngine;

/// <summary>
/// Toggle light intensity using sine wave.
/// </summary>
public class TargetLight : MonoBehaviour
{
	public float Speed;
	public float MaxIntensity;
	private float angle;

	void Start () {
		angle = 0;
	}
	
	void Update () {
		// Intensity swings between MaxIntensity - Speed and MaxIntensity + Speed. For example, 0.5
		// and 1 give 0.5 to 1.5.
		GetComponent<Light>().intensity = Mathf.Sin(angle) * Speed + MaxIntensity;
		angle += Time.deltaTime;

		if (angle > 2 * Mathf.PI)
		{
			angle -= 2 * Mathf.PI;
		}
	}
}
