// Stand-in for the Unity engine's built-in components (Collider, BoxCollider, Camera, Animation,
// Light, AudioSource) and Physics.Raycast against box colliders. Nothing is drawn or played.
using System;

namespace UnityEngine
{
	public class Collider : Component {
		public bool enabled = true;
	}

	/// <summary>
	/// An axis-aligned box of size, centred on its object.
	/// </summary>
	public class BoxCollider : Collider {
		public Vector3 size = new Vector3(1f, 1f, 1f);
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public static class Physics {
		/// <summary>
		/// The nearest enabled collider of an active object that the ray meets within maxDistance;
		/// a collider around the origin is not hit.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			float nearest = maxDistance;
			foreach(GameObject obj in Engine.Active())
			{
				BoxCollider box = obj.GetComponent<BoxCollider>();
				if(box == null || !box.enabled)
				{
					continue;
				}
				float enter = float.MinValue;
				float exit = float.MaxValue;
				for(int i = 0; i < 3; i++)
				{
					float low = (obj.transform.position[i] - box.size[i] / 2f - origin[i]) / direction[i];
					float high = (obj.transform.position[i] + box.size[i] / 2f - origin[i]) / direction[i];
					enter = Math.Max(enter, Math.Min(low, high));
					exit = Math.Min(exit, Math.Max(low, high));
				}
				if(enter > 0f && enter <= exit && enter <= nearest)
				{
					nearest = enter;
					hitInfo.collider = box;
				}
			}
			return hitInfo.collider != null;
		}
	}

	public class Camera : Behaviour {
		/// <summary>
		/// The Camera of the active object tagged MainCamera.
		/// </summary>
		public static Camera main
		{
			get { return GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>(); }
		}
	}

	/// <summary>
	/// Keeps the name of the clip it was asked to play: there is no art.
	/// </summary>
	public class Animation : Behaviour {
		public string clip;

		public void Play(string animation)
		{
			clip = animation;
		}

		public void CrossFade(string animation)
		{
			clip = animation;
		}
	}

	public class Light : Behaviour {
		public float intensity;
	}

	public class AudioSource : Behaviour {
		public float volume = 1f;
		public bool mute;
	}
}
