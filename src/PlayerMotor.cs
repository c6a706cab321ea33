/*
 * Moves the player one grid unit at a time, pushing a box one unit when it stands directly ahead,
 * and keeps a history so moves can be undone. Move turns the player, asks CanMove whether the way
 * is open, records an undo entry, lets DragBox shift any box and sets nextPosition. Update then
 * slides toward nextPosition until it arrives and clears moving. Undo pops the last entry and
 * walks back, pulling any recorded box the opposite way.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerMotor : MonoBehaviour {

	public float speed;
	private Vector3 nextPosition;
	public bool moving;
	private bool rotating;
	private Box engagedBox;
	private int eulerY;//This is the y component of the Euler angles for the player
	private IList<UndoInfo> undoInfo;
	private Quaternion prevDirection;

	public int Steps{ get; set; }

	void Start () {
		UpdateBoxes();
		moving = false;
		Steps = 0;
		eulerY = 0;
		undoInfo = new List<UndoInfo>();
	}
	
	void Update () {
		if(moving)
		{
			float distance = Vector3.Distance(transform.position,nextPosition);
			// Dividing speed by the remaining distance moves about speed units per frame. Once
			// distance falls below speed, t exceeds 1 and Lerp clamps it, landing exactly on the
			// target.
			float lerp = speed/distance;
			transform.position = Vector3.Lerp(transform.position,nextPosition,lerp);
		}
		if(transform.position == nextPosition)
		{
			moving = false;
			GetComponent<Animation>().CrossFade("idle");
		}
	}

	public void Reset()
	{
		undoInfo.Clear();
	}

	public bool Move(PlayerDirection dir)
	{
		if(GameController.isPlaying)
		{
			switch(dir)
			{
			case PlayerDirection.Up:
				eulerY = 0;
				break;
			case PlayerDirection.Down:
				eulerY = 180;
				break;
			case PlayerDirection.Left:
				eulerY = 90;
				break;
			case PlayerDirection.Right:
				eulerY = 270;
				break;
			}
			// Rotation comes first because CanMove and DragBox cast along transform.forward. A
			// blocked move still leaves the player turned.
			prevDirection = transform.localRotation;
			transform.localRotation = Quaternion.Euler(0f,eulerY,0f);
			if(CanMove())
			{
				// Added before DragBox, which writes the box and push direction into the last
				// entry.
				undoInfo.Add(new UndoInfo((transform.localPosition), eulerY, null, Vector3.zero));
				GetComponent<Animation>().CrossFade("walk");
				DragBox();				
				nextPosition = transform.position + transform.forward;
				moving = true;			
				Steps += 1;
				return true;
			}
			if(SettingsController.settings.vibrate)
			{
				Handheld.Vibrate();
			}
			return false;
		}
		return false;
	}

	private void DragBox()
	{
		RaycastHit hit = new RaycastHit();
		if(Physics.Raycast(transform.position,transform.forward,out hit,1f))
		{
			if(hit.collider.gameObject.tag == "Box")
			{
				GetComponent<Animation>().Play("dragBox");
				engagedBox = hit.collider.gameObject.GetComponent<Box>();
				Vector3 dir = GetDirectionVector();
				engagedBox.Move(dir);
				undoInfo[undoInfo.Count - 1].engagedBox = engagedBox;
				undoInfo[undoInfo.Count - 1].playerDirection = dir;
				StartCoroutine(GetComponent<GameController>().UpdateLevel());//Run this asynchronously
				UpdateBoxes();
			}
		}
	}

	private void UpdateBoxes()
	{
		GameObject[] boxes = GameObject.FindGameObjectsWithTag("Box");
		foreach(GameObject box in boxes)
		{
			box.GetComponent<Box>().UpdateState();
		}
	}

	private bool CanMove()
	{
		RaycastHit hit = new RaycastHit();
		// No hit within one unit means open floor. A box allows the move only if the box can move,
		// and anything else blocks.
		if(Physics.Raycast(transform.position,transform.forward,out hit,1f))
		{
			if(hit.collider.gameObject.tag == "Box")
			{
				Vector3 dir = GetDirectionVector();
				Box box = hit.collider.gameObject.GetComponent<Box>();
				if(box.CanMove(dir))
				{					
					return true;
				}
				else
				{					
					return false;
				}
			}
			else
			{
				return false;
			}
		}		
		return true;
	}

	private Vector3 GetDirectionVector()
	{
		// Snaps the facing angle to a world axis within 10 degrees, so eulerY 90 gives
		// Vector3.right. Other angles give Vector3.zero.
		float epsilon = 10f;
		float ang = transform.eulerAngles.y;
		if((ang > 360f-epsilon && ang < 360f) || (ang > 0 && ang < epsilon) || (ang == 360 || ang == 0))
		{
			return Vector3.forward;
		}
		else if((ang > 90-epsilon && ang < 90+epsilon))
		{
			return Vector3.right;
		}
		else if((ang > 180-epsilon && ang < 180+epsilon))
		{
			return Vector3.back;
		}
		else if((ang > 270-epsilon && ang < 270+epsilon))
		{
			return Vector3.left;
		}
		return Vector3.zero;
	}

	public void Undo()
	{
		if(!moving)
		{
			if(undoInfo.Count != 0)
			{
				UndoInfo stepInfo = undoInfo[undoInfo.Count - 1];
				nextPosition = stepInfo.position;
				eulerY = stepInfo.direction;
				// The player keeps the rotation of the original move, so it steps back without
				// turning, and the box moves by the negated push direction.
				transform.localRotation = Quaternion.Euler(0f,eulerY,0f);
				moving = true;
				GetComponent<Animation>().Play("walk");
				if(stepInfo.engagedBox)
				{
					stepInfo.engagedBox.Move(-stepInfo.playerDirection);
					GetComponent<Animation>().Play("dragBox");
				}
				undoInfo.RemoveAt(undoInfo.Count-1);
			}
		}
	}
}
