using UnityEngine;

/// <summary>
/// On each room button. Its children Number, Lock and Cleared show the room's state; they are
/// looked up on each call, so the methods work before Start has run.
/// </summary>
public class LockController : MonoBehaviour {

	public int roomNo;

	public void Lock()
	{
		GetComponent<UIButton>().isEnabled = false;
		Child("Number").SetActive(false);
		Child("Lock").SetActive(true);
		Child("Cleared").SetActive(false);
	}

	public void UnLock()
	{
		GetComponent<UIButton>().isEnabled = true;
		Child("Number").SetActive(true);
		Child("Number").GetComponent<UILabel>().text = roomNo.ToString();
		Child("Lock").SetActive(false);
		Child("Cleared").SetActive(false);
	}

	public void Clear()
	{
		Child("Cleared").SetActive(true);
	}

	void OnClick()
	{
		GameController.loadedRoom = roomNo;
		Camera.main.GetComponent<LevelCreater>().LoadRoom();
		Camera.main.GetComponent<SokobanUI>().UpdateUI(UIState.RoomLoaded);
	}

	GameObject Child(string childName)
	{
		foreach(Transform child in transform)
		{
			if(child.gameObject.name == childName)
			{
				return child.gameObject;
			}
		}
		return null;
	}
}
