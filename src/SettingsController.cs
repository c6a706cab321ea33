/*
 * Stores game settings in a small binary file under the persistent data path. Initialize must run
 * first, since it sets the file name; it writes defaults on the first run and reads the file
 * otherwise.
 */
using UnityEngine;
using System.IO;

public class Settings
{
	public bool backgroundMusic{ get; set; }
	public bool effectsMusic{ get; set; }
	public bool vibrate{ get; set; }
	public double musicVolume{ get; set; }
	public double effectsVolume{ get; set; }
	public int appRunCount{ get; set;}
}
public class SettingsController
{	
	static string fileName;
	public static Settings settings;

	public static void Initialize()
	{
		fileName = Application.persistentDataPath + "/temp2.sht";
		settings = new Settings();
		if(!File.Exists(fileName))
		{
			settings.backgroundMusic = true;
			settings.effectsMusic = true;
			settings.vibrate = false;
			settings.effectsVolume = 0.5;
			settings.musicVolume = 1;
			settings.appRunCount = 0;
			WriteSettings();
		}
		else
		{
			ReadSettings();
		}
	}

	public static void WriteSettings() 
	{		
		FileStream fStream = null;		
		if(!File.Exists(fileName))
			fStream = File.Create(fileName);
		else
			fStream =  new FileStream(fileName, FileMode.Open, FileAccess.Write);		
		BinaryWriter bStream = new BinaryWriter(fStream);
		
		// Fields are written as three bools, two doubles and an int, 23 bytes in this order.
		// ReadSettings reads the same order, so both must change together.
		bStream.Write(settings.backgroundMusic);
		bStream.Write(settings.effectsMusic);
		bStream.Write(settings.vibrate);
		bStream.Write(settings.musicVolume);
		bStream.Write(settings.effectsVolume);
		bStream.Write(settings.appRunCount);

		fStream.Close();
	}

	public static void ReadSettings() 
	{		
		settings = new Settings();
		// If Initialize has not run, fileName is null and all settings stay false or zero.
		if(fileName != null)
		{
			FileStream fStream =  new FileStream(fileName, FileMode.Open, FileAccess.Read);
			BinaryReader bStream = new BinaryReader(fStream);
			// The stream is closed in finally, so the file is released even when a short file
			// makes a read throw.
			try
			{
				settings.backgroundMusic = bStream.ReadBoolean();
				settings.effectsMusic = bStream.ReadBoolean();
				settings.vibrate = bStream.ReadBoolean();
				settings.musicVolume = bStream.ReadDouble();
				settings.effectsVolume = bStream.ReadDouble();
				settings.appRunCount = bStream.ReadInt32();
			}
			finally
			{
				fStream.Close();
			}
		}		
	}

}
