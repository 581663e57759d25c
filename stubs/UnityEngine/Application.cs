// Stand-in for the Unity engine: Application, PlayerPrefs, SystemInfo, Social and the Java bridge.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		WindowsEditor,
		Android
	}

	public enum DeviceType
	{
		Unknown,
		Handheld,
		Desktop
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;
		public static bool isEditor = true;
		public static int loadedLevel;

		/// <summary>Loads the level at the end of the frame, keeping objects marked DontDestroyOnLoad.</summary>
		public static void LoadLevel (int index)
		{
			Host.LoadLevel (index);
		}

		public static void OpenURL (string url)
		{
			// Unity hands the URL to the system; this stub only prints it.
			Host.Show ("open " + url);
		}

		public static void Quit ()
		{
			// Unity closes the player; this stub only sets the flag that the loop in Program.Main
			// checks.
			Host.quit = true;
		}
	}

	public static class SystemInfo
	{
		public static DeviceType deviceType = DeviceType.Desktop;
	}

	/// <summary>Saved in a text file, one "key=value" a line, so values survive a restart.</summary>
	public static class PlayerPrefs
	{
		public static string path = "PlayerPrefs.txt";
		static string loadedPath;
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values {
			get {
				if (loadedPath != path) {
					loadedPath = path;
					values = new Dictionary<string, int> ();
					if (File.Exists (path)) {
						foreach (string line in File.ReadAllLines (path)) {
							string[] pair = line.Split ('=');
							values [pair [0]] = int.Parse (pair [1]);
						}
					}
				}
				return values;
			}
		}

		public static int GetInt (string key, int defaultValue)
		{
			int value;
			return Values.TryGetValue (key, out value) ? value : defaultValue;
		}

		public static int GetInt (string key)
		{
			return GetInt (key, 0);
		}

		public static void SetInt (string key, int value)
		{
			Values [key] = value;
		}

		public static void Save ()
		{
			List<string> lines = new List<string> ();
			foreach (KeyValuePair<string, int> pair in Values) {
				lines.Add (pair.Key + "=" + pair.Value);
			}
			File.WriteAllLines (path, lines);
		}
	}

	public static class Social
	{
		public static ISocialPlatform Active;

		public static ILocalUser localUser { get { return Active.localUser; } }

		public static void ShowAchievementsUI ()
		{
			Active.ShowAchievementsUI ();
		}
	}

	/// <summary>
	/// A bridge to the device: the Java class is the C# class of the same full name among the device
	/// stand-ins, and its methods are called by name.
	/// </summary>
	public class AndroidJavaObject
	{
		protected Type type;
		internal object instance;

		public AndroidJavaObject (string className, params object[] args)
		{
			type = JavaClass (className);
			instance = Activator.CreateInstance (type, Unwrap (args));
		}

		protected AndroidJavaObject (Type type, object instance)
		{
			this.type = type;
			this.instance = instance;
		}

		protected static Type JavaClass (string className)
		{
			// Unlike Unity, which looks up a Java class, this stub resolves a C# type of that full
			// name in its own assembly and throws when there is none.
			return typeof(AndroidJavaObject).Assembly.GetType (className, true);
		}

		static object[] Unwrap (object[] args)
		{
			object[] plain = new object[args.Length];
			for (int i = 0; i < args.Length; i++) {
				plain [i] = args [i] is AndroidJavaObject ? ((AndroidJavaObject)args [i]).instance : args [i];
			}
			return plain;
		}

		static T Wrap<T> (object value)
		{
			if (typeof(T) == typeof(AndroidJavaObject)) {
				return (T)(object)(value == null ? null : new AndroidJavaObject (value.GetType (), value));
			}
			return (T)value;
		}

		public T Call<T> (string methodName, params object[] args)
		{
			return Wrap<T> (type.GetMethod (methodName).Invoke (instance, Unwrap (args)));
		}

		public void Call (string methodName, params object[] args)
		{
			Call<object> (methodName, args);
		}

		public T GetStatic<T> (string fieldName)
		{
			return Wrap<T> (type.GetField (fieldName).GetValue (null));
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass (string className) : base (JavaClass (className), null)
		{
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate (Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }

		void ShowAchievementsUI ();
	}
}
