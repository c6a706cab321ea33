using UnityEngine;

/// <summary>
/// One step of the player: where it stood, the yaw it took, and the box it pushed with the push's
/// direction.
/// </summary>
public class UndoInfo
{
	public UndoInfo(Vector3 position, int direction, Box engagedBox, Vector3 playerDirection)
	{
		this.position = position;
		this.direction = direction;
		this.engagedBox = engagedBox;
		this.playerDirection = playerDirection;
	}

	public Vector3 position;
	public int direction;
	public Box engagedBox;
	public Vector3 playerDirection;
}
