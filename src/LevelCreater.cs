using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// On the Main Camera: builds room loadedRoom, the N-th block of Rooms.txt, from the prefabs.
/// Row r, column c stands at x = -c, z = -r, so yaw 0 goes up the text and yaw 90 left along it.
/// </summary>
public class LevelCreater : MonoBehaviour {

	public GameObject Wall;
	public GameObject Box;
	public GameObject Target;
	private IList<GameObject> roomObjects = new List<GameObject>();

	void Start () {
		// A room number above zero here means the scene was reloaded to play that room.
		if(GameController.loadedRoom > 0)
		{
			LoadRoom();
		}
	}

	public void LoadRoom()
	{
		// The room-cleared panel has read the levels by now, so its unlock message saw the old
		// count; the next level is added from here on.
		IList<Level> levels = LevelManager.ReadLevels();
		if(levels[levels.Count - 1].isCleared && levels.Count < 10)
		{
			levels.Add(new Level());
			LevelManager.WriteLevels(levels);
		}

		foreach(GameObject obj in roomObjects)
		{
			Destroy(obj);
		}
		roomObjects.Clear();
		string[] rooms = Resources.Load<TextAsset>("Rooms").text.Replace("\r", "").Split(new string[] { "\n\n" }, System.StringSplitOptions.RemoveEmptyEntries);
		string[] rows = rooms[GameController.loadedRoom - 1].Split('\n');
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		for(int r = 0; r < rows.Length; r++)
		{
			for(int c = 0; c < rows[r].Length; c++)
			{
				Vector3 position = new Vector3(-c, 0f, -r);
				char cell = rows[r][c];
				if(cell == '#')
				{
					Place(Wall, position);
				}
				if(cell == '$' || cell == '*')
				{
					Place(Box, position);
				}
				if(cell == '.' || cell == '*' || cell == '+')
				{
					Place(Target, position);
				}
				if(cell == '@' || cell == '+')
				{
					player.transform.position = position;
				}
			}
		}

		player.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
		PlayerMotor motor = player.GetComponent<PlayerMotor>();
		motor.moving = false;
		motor.Steps = 0;
		motor.Reset();
		GameController.minutes = 0;
		GameController.seconds = 0;
		GameController.isPlaying = true;
	}

	void Place(GameObject prefab, Vector3 position)
	{
		GameObject obj = (GameObject)Instantiate(prefab);
		obj.transform.position = position;
		roomObjects.Add(obj);
	}
}
