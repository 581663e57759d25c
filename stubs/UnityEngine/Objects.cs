// Stand-in for the Unity engine: objects, game objects, components and the transform tree. Rotation
// is kept as Euler angles that add up the tree, and only the yaw turns positions and axes.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string objectName;

		public virtual string name {
			get { return objectName; }
			set { objectName = value; }
		}

		public static Object Instantiate (Object original)
		{
			if (original is GameObject) {
				return ((GameObject)original).Clone (null, true);
			}
			Component component = (Component)original;
			GameObject clone = component.gameObject.Clone (null, true);
			return clone.components [component.gameObject.components.IndexOf (component)];
		}

		public static void DontDestroyOnLoad (Object target)
		{
			GameObject go = target is Component ? ((Component)target).gameObject : (GameObject)target;
			go.transform.Root ().gameObject.keepOnLoad = true;
		}

		internal object ShallowCopy ()
		{
			return MemberwiseClone ();
		}
	}

	[AttributeUsage (AttributeTargets.Class)]
	public class RequireComponent : Attribute
	{
		/// <summary>
		/// The type is ignored in this stub, unlike Unity, which adds the required component when
		/// the class is added.
		/// </summary>
		public RequireComponent (Type type)
		{
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		internal bool keepOnLoad;
		bool active = true;
		public int layer;
		public string tag = "Untagged";

		public GameObject (string name)
		{
			this.name = name;
			AddComponent<Transform> ();
			Host.objects.Add (this);
		}

		public Transform transform { get { return (Transform)components [0]; } }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Only the flag changes here; Unity would also call OnEnable or OnDisable on the object's
		/// behaviours.
		/// </summary>
		public void SetActive (bool value)
		{
			active = value;
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			if (component is MonoBehaviour) {
				Host.behaviours.Add ((MonoBehaviour)(object)component);
			}
			return component;
		}

		public T GetComponent<T> () where T : class
		{
			foreach (Component component in components) {
				if (component is T) {
					return component as T;
				}
			}
			return null;
		}

		public T GetComponentInChildren<T> () where T : class
		{
			if (!activeInHierarchy) {
				return null;
			}
			T found = GetComponent<T> ();
			foreach (Transform child in transform) {
				if (found == null) {
					found = child.gameObject.GetComponentInChildren<T> ();
				}
			}
			return found;
		}

		/// <summary>
		/// Calls the named method on every MonoBehaviour of this object, with the value when the method
		/// takes one.
		/// </summary>
		public void SendMessage (string methodName, object value = null)
		{
			foreach (Component component in components.ToArray ()) {
				if (component is MonoBehaviour) {
					Host.Call ((MonoBehaviour)component, methodName, value);
				}
			}
		}

		/// <summary>
		/// By name, or by a path such as "World/Road/End" that ends in the found object, over active
		/// objects only.
		/// </summary>
		public static GameObject Find (string name)
		{
			string[] path = name.Split ('/');
			foreach (GameObject go in Host.objects) {
				if (go.activeInHierarchy && go.transform.EndsWith (path, path.Length - 1)) {
					return go;
				}
			}
			return null;
		}

		internal GameObject Clone (Transform parent, bool isRoot)
		{
			GameObject clone = new GameObject (isRoot ? name + "(Clone)" : name);
			clone.layer = layer;
			clone.tag = tag;
			clone.active = active;
			clone.transform.parent = parent;
			clone.transform.localPosition = isRoot ? transform.position : transform.localPosition;
			clone.transform.localEulerAngles = isRoot ? transform.eulerAngles : transform.localEulerAngles;
			for (int i = 1; i < components.Count; i++) {
				// Components are copied field by field, so a list or array field stays shared with
				// the original, unlike Unity, which copies serialized fields.
				Component component = (Component)components [i].ShallowCopy ();
				component.gameObject = clone;
				clone.components.Add (component);
				if (component is MonoBehaviour) {
					((MonoBehaviour)component).started = false;
					Host.behaviours.Add ((MonoBehaviour)component);
				}
			}
			foreach (Transform child in transform) {
				child.gameObject.Clone (clone.transform, false);
			}
			if (isRoot) {
				Host.Awake (clone);
			}
			return clone;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public Transform transform { get { return gameObject.transform; } }

		public Camera camera { get { return GetComponent<Camera> (); } }

		public T GetComponent<T> () where T : class
		{
			return gameObject.GetComponent<T> ();
		}

		public T GetComponentInChildren<T> () where T : class
		{
			return gameObject.GetComponentInChildren<T> ();
		}

		public void SendMessage (string methodName, object value = null)
		{
			gameObject.SendMessage (methodName, value);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Vector3 localEulerAngles;

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 worldPosition = position, worldAngles = eulerAngles;
				if (parentTransform != null) {
					parentTransform.children.Remove (this);
				}
				parentTransform = value;
				if (value != null) {
					value.children.Add (this);
				}
				position = worldPosition;
				eulerAngles = worldAngles;
			}
		}

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition.Yawed (parentTransform.eulerAngles.y); }
			set { localPosition = parentTransform == null ? value : (value - parentTransform.position).Yawed (-parentTransform.eulerAngles.y); }
		}

		/// <summary>
		/// Angles add up component by component down the tree, unlike Unity's rotations, and only
		/// the y angle turns child positions and the forward and right axes.
		/// </summary>
		public Vector3 eulerAngles {
			get { return parentTransform == null ? localEulerAngles : parentTransform.eulerAngles + localEulerAngles; }
			set { localEulerAngles = parentTransform == null ? value : value - parentTransform.eulerAngles; }
		}

		public Vector3 forward { get { return new Vector3 (0, 0, 1).Yawed (eulerAngles.y); } }

		public Vector3 right { get { return new Vector3 (1, 0, 0).Yawed (eulerAngles.y); } }

		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index)
		{
			return children [index];
		}

		/// <summary>
		/// Only direct children are matched by exact name here, unlike Unity's Find, which also
		/// takes a path such as "a/b".
		/// </summary>
		public Transform Find (string childName)
		{
			return children.Find (child => child.name == childName);
		}

		public IEnumerator GetEnumerator ()
		{
			return children.ToArray ().GetEnumerator ();
		}

		/// <summary>Moves in the object's own space.</summary>
		public void Translate (Vector3 translation)
		{
			position = position + translation.Yawed (eulerAngles.y);
		}

		public void Translate (float x, float y, float z)
		{
			Translate (new Vector3 (x, y, z));
		}

		public void Rotate (Vector3 angles)
		{
			localEulerAngles = localEulerAngles + angles;
		}

		internal Transform Root ()
		{
			return parentTransform == null ? this : parentTransform.Root ();
		}

		internal bool EndsWith (string[] path, int last)
		{
			if (name != path [last]) {
				return false;
			}
			if (last == 0) {
				return true;
			}
			return parentTransform != null && parentTransform.EndsWith (path, last - 1);
		}
	}
}
