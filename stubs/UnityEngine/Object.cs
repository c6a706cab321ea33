// Stand-in for the Unity engine's scene objects (Object, GameObject, Component, Transform,
// Behaviour, MonoBehaviour): only the members that the game and its host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object {
		public string name;
		internal bool destroyed;

		/// <summary>
		/// A destroyed object, or a component of one, tests false.
		/// </summary>
		public static implicit operator bool(Object obj)
		{
			return obj != null && !obj.destroyed && !(obj is Component component && component.gameObject.destroyed);
		}

		/// <summary>
		/// Copies a GameObject with its children and components; references to objects inside the
		/// copied tree are pointed at their copies.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			// Unlike Unity, which copies any Object and adds (Clone) to the copy's name, this stub
			// takes only a GameObject and keeps its name.
			GameObject copy = ((GameObject)original).Copy(null, copies);
			foreach(Object obj in copies.Values.Where(obj => obj is Component && !(obj is Transform)))
			{
				for(Type type = obj.GetType(); type != typeof(Object); type = type.BaseType)
				{
					foreach(FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if(field.GetValue(obj) is Object value && copies.TryGetValue(value, out Object mapped))
						{
							field.SetValue(obj, mapped);
						}
					}
				}
			}
			return copy;
		}

		public static void Destroy(Object obj)
		{
			// Unlike Unity, which takes any Object and destroys it at the end of the frame, this
			// stub takes only a GameObject and detaches it from its parent at once.
			GameObject gameObject = (GameObject)obj;
			Engine.Remove(gameObject, true);
			gameObject.transform.parent = null;
		}

		internal Object Clone()
		{
			return (Object)MemberwiseClone();
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			active = value;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T GetComponentInChildren<T>()
		{
			return GetComponentsInChildren<T>().FirstOrDefault();
		}

		/// <summary>
		/// Itself first, then its descendants in order; active objects only.
		/// </summary>
		public T[] GetComponentsInChildren<T>()
		{
			return Tree().Where(obj => obj.activeInHierarchy).SelectMany(obj => obj.components.OfType<T>()).ToArray();
		}

		public void SendMessage(string methodName)
		{
			foreach(MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
			{
				behaviour.Call(methodName);
			}
		}

		public static GameObject Find(string name)
		{
			return Engine.Active().FirstOrDefault(obj => obj.name == name);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// A tag that is not defined gives an empty array in this stub, unlike Unity, which
			// throws.
			return Engine.Active().Where(obj => obj.tag == tag).ToArray();
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return FindGameObjectsWithTag(tag).FirstOrDefault();
		}

		internal IEnumerable<GameObject> Tree()
		{
			return new[] { this }.Concat(transform.children.SelectMany(child => child.gameObject.Tree()));
		}

		internal GameObject Copy(Transform parent, Dictionary<Object, Object> copies)
		{
			GameObject copy = new GameObject(name);
			copy.tag = tag;
			copy.active = active;
			copy.transform.position = transform.position;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			copy.transform.parent = parent;
			copies[this] = copy;
			copies[transform] = copy.transform;
			foreach(Component component in components.Where(component => component != transform))
			{
				Component clone = (Component)component.Clone();
				copy.components.Add(clone);
				copies[component] = clone;
			}
			foreach(Transform child in transform.children)
			{
				child.gameObject.Copy(copy.transform, copies);
			}
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return gameObject.GetComponentsInChildren<T>();
		}
	}

	/// <summary>
	/// Position is the local position: parents add no offset.
	/// </summary>
	public class Transform : Component, IEnumerable {
		public Vector3 localPosition;
		public Quaternion localRotation;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 position { get { return localPosition; } set { localPosition = value; } }

		public Vector3 eulerAngles { get { return localRotation.eulerAngles; } }

		public Vector3 forward
		{
			get
			{
				// Only the yaw is used, with no parents, unlike Unity, whose forward applies the
				// full world rotation.
				double yaw = localRotation.eulerAngles.y * Math.PI / 180;
				return new Vector3((float)Math.Sin(yaw), 0f, (float)Math.Cos(yaw));
			}
		}

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				parentTransform?.children.Add(this);
			}
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToList().GetEnumerator();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
		internal bool started;

		internal bool Live()
		{
			return this && enabled && gameObject.activeInHierarchy;
		}

		internal void Call(string methodName)
		{
			GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
		}
	}

	public class MonoBehaviour : Behaviour {
		/// <summary>
		/// Runs the routine at once up to its first yield, then one step a frame.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			if(routine.MoveNext())
			{
				Engine.coroutines.Add(routine);
			}
		}
	}
}
