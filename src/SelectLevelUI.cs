using UnityEngine;

/// <summary>
/// Holds no logic; it only marks the level select object.
/// </summary>
public class SelectLevelUI : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

}
