using UnityEngine;

/// <summary>
/// A box moves a whole cell at once, so its state always speaks of the cell it is bound for.
/// </summary>
public class Box : MonoBehaviour {

	public bool isOnTarget;

	/// <summary>
	/// Any collider within one unit along dir, a wall or another box, blocks the push.
	/// </summary>
	public bool CanMove(Vector3 dir)
	{
		RaycastHit hit = new RaycastHit();
		return !Physics.Raycast(transform.position, dir, out hit, 1f);
	}

	public void Move(Vector3 dir)
	{
		transform.position = transform.position + dir;
	}

	public void UpdateState()
	{
		isOnTarget = false;
		foreach(GameObject target in GameObject.FindGameObjectsWithTag("Target"))
		{
			if(target.transform.position == transform.position)
			{
				isOnTarget = true;
			}
		}
	}
}
