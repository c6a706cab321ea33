using System.Collections.Generic;

/// <summary>
/// Seven rooms make a level; it is cleared once roomsToBeCleared of them are.
/// </summary>
public class Level
{
	public static int maxRoomsPerLevel = 7;
	public static int roomsToBeCleared = 5;

	public Level()
	{
		isCleared = false;
		roomsList = new List<RoomInfo>();
		for(int i = 0; i < maxRoomsPerLevel; i++)
		{
			roomsList.Add(new RoomInfo());
		}
	}

	public bool isCleared{ get; set; }
	public IList<RoomInfo> roomsList{ get; set; }
}
