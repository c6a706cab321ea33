using UnityEngine;
using System.IO;
using System.Collections.Generic;

/// <summary>
/// Stores the unlocked levels in a binary file beside the settings; WriteLevels and ReadLevels
/// must keep the same field order.
/// </summary>
public class LevelManager
{
	static string fileName
	{
		get { return Application.persistentDataPath + "/levels.sht"; }
	}

	/// <summary>
	/// With no file yet, the first level alone is unlocked.
	/// </summary>
	public static IList<Level> ReadLevels()
	{
		IList<Level> levels = new List<Level>();
		if(!File.Exists(fileName))
		{
			levels.Add(new Level());
			return levels;
		}
		FileStream fStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
		BinaryReader bStream = new BinaryReader(fStream);
		int count = bStream.ReadInt32();
		for(int i = 0; i < count; i++)
		{
			Level level = new Level();
			level.isCleared = bStream.ReadBoolean();
			foreach(RoomInfo room in level.roomsList)
			{
				room.isCleared = bStream.ReadBoolean();
				room.timeTaken = bStream.ReadInt32();
				room.stepsTaken = bStream.ReadInt32();
			}
			levels.Add(level);
		}
		fStream.Close();
		return levels;
	}

	public static void WriteLevels(IList<Level> levels)
	{
		FileStream fStream = File.Create(fileName);
		BinaryWriter bStream = new BinaryWriter(fStream);
		bStream.Write(levels.Count);
		foreach(Level level in levels)
		{
			bStream.Write(level.isCleared);
			foreach(RoomInfo room in level.roomsList)
			{
				bStream.Write(room.isCleared);
				bStream.Write(room.timeTaken);
				bStream.Write(room.stepsTaken);
			}
		}
		fStream.Close();
	}
}
