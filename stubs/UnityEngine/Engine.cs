// Stand-in for the Unity engine's player loop and its services (Application, Time, Resources,
// TextAsset, Handheld). Engine is the part a host drives: the scene's objects, the scene
// builders that Application.LoadLevel runs, prefabs, and one frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Engine {
		public static List<GameObject> scene = new List<GameObject>();
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static bool quit;
		internal static List<IEnumerator> coroutines = new List<IEnumerator>();
		internal static string levelToLoad;

		internal static IEnumerable<GameObject> Active()
		{
			return scene.Where(obj => obj.activeInHierarchy);
		}

		internal static void Remove(GameObject root, bool destroy)
		{
			foreach(GameObject obj in root.Tree().ToList())
			{
				scene.Remove(obj);
				obj.destroyed |= destroy;
			}
		}

		/// <summary>
		/// Takes a built object out of the scene, to be copied by Instantiate.
		/// </summary>
		public static GameObject Prefab(GameObject root)
		{
			Remove(root, false);
			return root;
		}

		/// <summary>
		/// Every scene object goes, then the scene's builder runs.
		/// </summary>
		public static void Load(string level)
		{
			foreach(GameObject obj in scene)
			{
				obj.destroyed = true;
			}
			scene.Clear();
			coroutines.Clear();
			levelToLoad = null;
			scenes[level]();
		}

		/// <summary>
		/// Pending Starts, last made first; Updates; coroutines; then a level that was asked for.
		/// </summary>
		public static void Frame()
		{
			List<Behaviour> behaviours = scene.SelectMany(obj => obj.components.OfType<Behaviour>()).ToList();
			foreach(Behaviour behaviour in Enumerable.Reverse(behaviours))
			{
				if(!behaviour.started && behaviour.Live())
				{
					behaviour.started = true;
					behaviour.Call("Start");
				}
			}
			foreach(Behaviour behaviour in behaviours)
			{
				if(behaviour.started && behaviour.Live())
				{
					behaviour.Call("Update");
				}
			}
			foreach(IEnumerator routine in coroutines.ToList())
			{
				if(!routine.MoveNext())
				{
					coroutines.Remove(routine);
				}
			}
			if(levelToLoad != null)
			{
				Load(levelToLoad);
			}
		}
	}

	public static class Application {
		/// <summary>
		/// The folder named by PERSISTENT_DATA_PATH, else one in the user's home; created.
		/// </summary>
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".persistentData");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL " + url);
		}

		public static void Quit()
		{
			Console.WriteLine("Quit");
			Engine.quit = true;
		}

		/// <summary>
		/// Carried out at the end of the frame.
		/// </summary>
		public static void LoadLevel(string name)
		{
			Engine.levelToLoad = name;
		}
	}

	public static class Time {
		public static float deltaTime;
	}

	public class TextAsset : Object {
		public string text;
	}

	public static class Resources {
		/// <summary>
		/// Reads Resources/path.txt beside the program.
		/// </summary>
		public static T Load<T>(string path) where T : Object
		{
			TextAsset asset = new TextAsset();
			asset.text = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt"));
			return asset as T;
		}
	}

	public static class Handheld {
		public static void Vibrate()
		{
			Console.WriteLine("Vibrate");
		}
	}
}
