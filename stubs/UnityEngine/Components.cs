// Stand-in for the Unity engine: the built-in components the game uses. Nothing is rendered or heard;
// each keeps the state that the scripts read back.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		/// <summary>The first active camera whose object is tagged MainCamera.</summary>
		public static Camera main {
			get {
				foreach (GameObject go in Host.objects) {
					if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera> () != null) {
						return go.GetComponent<Camera> ();
					}
				}
				return null;
			}
		}

		/// <summary>An orthographic projection: screen x along the camera's right axis, y up.</summary>
		public Vector3 WorldToScreenPoint (Vector3 point)
		{
			Vector3 offset = point - transform.position;
			float pixelsPerUnit = Screen.height / (2 * orthographicSize);
			return new Vector3 (Screen.width / 2f + Vector3.Dot (offset, transform.right) * pixelsPerUnit, Screen.height / 2f + offset.y * pixelsPerUnit, Vector3.Dot (offset, transform.forward));
		}
	}

	/// <summary>A box, given by its centre and size in the object's own space.</summary>
	public class Collider : Component
	{
		public Vector3 center;
		public Vector3 size = new Vector3 (1, 1, 1);

		public Bounds bounds {
			get {
				float yaw = transform.eulerAngles.y;
				Vector3 x = new Vector3 (size.x, 0, 0).Yawed (yaw), z = new Vector3 (0, 0, size.z).Yawed (yaw);
				Vector3 extent = new Vector3 (Math.Abs (x.x) + Math.Abs (z.x), size.y, Math.Abs (x.z) + Math.Abs (z.z));
				return new Bounds (transform.position + center.Yawed (yaw), extent);
			}
		}

		internal static List<Collider> Active ()
		{
			List<Collider> found = new List<Collider> ();
			foreach (GameObject go in Host.objects) {
				Collider collider = go.GetComponent<Collider> ();
				if (collider != null && go.activeInHierarchy) {
					found.Add (collider);
				}
			}
			return found;
		}
	}

	public static class Physics
	{
		/// <summary>The nearest collider on the masked layers that the ray meets within the distance.</summary>
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit ();
			bool found = false;
			foreach (Collider collider in Collider.Active ()) {
				if ((layerMask & (1 << collider.gameObject.layer)) == 0) {
					continue;
				}
				float t = Entry (ray, collider.bounds);
				if (t >= 0 && t <= distance && (!found || t < hitInfo.distance)) {
					found = true;
					hitInfo.collider = collider;
					hitInfo.distance = t;
				}
			}
			return found;
		}

		// Where the ray enters the box (0 from inside), or -1 when it misses.
		static float Entry (Ray ray, Bounds box)
		{
			float[] origin = { ray.origin.x, ray.origin.y, ray.origin.z }, direction = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] min = { box.min.x, box.min.y, box.min.z }, max = { box.max.x, box.max.y, box.max.z };
			float near = 0, far = float.MaxValue;
			for (int axis = 0; axis < 3; axis++) {
				if (Math.Abs (direction [axis]) < 1e-6f) {
					if (origin [axis] < min [axis] || origin [axis] > max [axis]) {
						return -1;
					}
					continue;
				}
				float t1 = (min [axis] - origin [axis]) / direction [axis], t2 = (max [axis] - origin [axis]) / direction [axis];
				near = Math.Max (near, Math.Min (t1, t2));
				far = Math.Min (far, Math.Max (t1, t2));
			}
			return near <= far ? near : -1;
		}
	}

	public class Texture : Object
	{
		public Texture (string name)
		{
			this.name = name;
		}
	}

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public Material material = new Material ();
	}

	/// <summary>Blank art: a sprite is only its bounds.</summary>
	public class Sprite : Object
	{
		public Bounds bounds;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	/// <summary>
	/// Stands in for the animator controller too: each trigger sends the animation events that the host
	/// maps to it, in order, to the animator's own object.
	/// </summary>
	public class Animator : Behaviour
	{
		public Dictionary<string, string[]> events = new Dictionary<string, string[]> ();

		public void SetTrigger (string name)
		{
			string[] names;
			if (events.TryGetValue (name, out names)) {
				foreach (string method in names) {
					SendMessage (method);
				}
			}
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;

		public void Play ()
		{
			isPlaying = true;
		}
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying, mute;

		public void Play ()
		{
			isPlaying = true;
		}

		public void Stop ()
		{
			isPlaying = false;
		}
	}

	/// <summary>Drawn on the screen while its object is active.</summary>
	public class GUIText : Behaviour
	{
		public string text = string.Empty;
		public int fontSize;
	}
}
