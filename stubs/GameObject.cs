// A plain stand-in for the Unity engine: objects, components and the transform hierarchy.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }

		// a new active object named like the original at that position
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			// Unlike Unity, which clones every component and child and names the copy with
			// "(Clone)", this stub makes an empty object with the same name and copies only the
			// tag.
			GameObject copy = new GameObject (original.name);
			copy.tag = ((GameObject)original).tag;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}

		public T GetComponentInParent<T> ()
		{
			return gameObject.GetComponentInParent<T> ();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine (IEnumerator routine)
		{
			PlayerLoop.startCoroutine (this, routine);
		}

		// calls that method after that many seconds of scaled game time
		public void Invoke (string methodName, float time)
		{
			PlayerLoop.invoke (this, methodName, time);
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		public string tag { get; set; } = "Untagged";
		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;
		public GameObject gameObject { get { return this; } }

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform ();
			transform.gameObject = this;
			components.Add (transform);
			PlayerLoop.all.Add (this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			// This only sets the flag; Unity would also call OnEnable or OnDisable on the object's
			// scripts.
			activeSelf = value;
		}

		public T GetComponent<T> ()
		{
			foreach (Component component in components) {
				if (component is T found) {
					return found;
				}
			}
			return default (T);
		}

		// itself first, then up its parents
		public T GetComponentInParent<T> ()
		{
			for (Transform t = transform; t != null; t = t.parent) {
				T found = t.gameObject.GetComponent<T> ();
				if (found != null) {
					return found;
				}
			}
			return default (T);
		}

		public T AddComponent<T> () where T : Component, new()
		{
			// Unity calls Awake on a script added to an active object at once; here Awake comes
			// only from PlayerLoop.load.
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		// active objects only, as in the engine
		public static GameObject Find (string name)
		{
			return PlayerLoop.all.Find (o => o.name == name && o.activeInHierarchy);
		}

		public static GameObject FindWithTag (string tag)
		{
			return PlayerLoop.all.Find (o => o.tag == tag && o.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			return FindWithTag (tag);
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition { get; set; }
		Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale { get; set; } = new Vector3 (1, 1, 1);

		internal Transform ()
		{
		}

		// a new parent keeps the world position and rotation
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 keptPosition = position;
				Quaternion keptRotation = rotation;
				parentTransform?.children.Remove (this);
				parentTransform = value;
				parentTransform?.children.Add (this);
				position = keptPosition;
				rotation = keptRotation;
			}
		}

		// a child's position follows its parent's position and rotation
		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : parent.rotation.inverse * (value - parent.position); }
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : parent.rotation.inverse * value; }
		}

		public Transform GetChild (int index)
		{
			return children [index];
		}

		// a direct child, inactive ones too
		public Transform FindChild (string name)
		{
			return children.Find (child => child.gameObject.name == name);
		}

		// along the object's own axes
		public void Translate (float x, float y, float z)
		{
			Translate (new Vector3 (x, y, z));
		}

		public void Translate (Vector3 translation)
		{
			position = position + rotation * translation;
		}

		// in degrees, about the object's own axes
		public void Rotate (float x, float y, float z)
		{
			rotation = rotation * Quaternion.Euler (x, y, z);
		}
	}
}
