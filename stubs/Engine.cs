// A plain stand-in for the Unity engine: time, animation, physics, rendering placeholders,
// saved settings and the application.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		// the frame's step times timeScale
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1;
		// scaled game time since the start
		internal static double time;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	// blank art
	public class Sprite : Object
	{
	}

	public class Rigidbody : Component
	{
	}

	public struct Color
	{
		public float r, g, b, a;

		public static Color red { get { return new Color { r = 1, a = 1 }; } }
	}

	public class Material
	{
		public Color color;
	}

	public class Renderer : Component
	{
		public Material material { get; } = new Material ();
	}

	public class TextMesh : Component
	{
		public string text;
	}

	// two colliders on different objects touch when their centres are closer than the sum of their radii
	public class Collider : Component
	{
		public float radius = 0.5f;
	}

	public struct AnimatorStateInfo
	{
		readonly string state;

		internal AnimatorStateInfo (string state)
		{
			this.state = state;
		}

		public bool IsName (string name)
		{
			return name == state;
		}
	}

	// No clips here: a trigger's state lasts one second of game time; otherwise the state is the
	// last bool set true that is still true; else "idle".
	public class Animator : Component
	{
		readonly List<string> trueBools = new List<string> ();
		string trigger;
		double triggerEnd;

		public void SetBool (string name, bool value)
		{
			trueBools.Remove (name);
			if (value) {
				trueBools.Add (name);
			}
		}

		public void SetTrigger (string name)
		{
			trigger = name;
			triggerEnd = Time.time + 1;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layerIndex)
		{
			if (trigger != null && Time.time < triggerEnd) {
				return new AnimatorStateInfo (trigger);
			}
			return new AnimatorStateInfo (trueBools.Count > 0 ? trueBools [trueBools.Count - 1] : "idle");
		}
	}

	// in memory, or kept in a file once load names one
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> values = new Dictionary<string, int> ();
		static string file;

		// forgets every value, then reads them from that file (null: memory only) and keeps them there
		public static void load (string path)
		{
			values.Clear ();
			file = path;
			if (path != null && File.Exists (path)) {
				foreach (string line in File.ReadAllLines (path)) {
					string[] pair = line.Split ('=');
					values [pair [0]] = int.Parse (pair [1]);
				}
			}
		}

		// 0 for a key never set
		public static int GetInt (string key)
		{
			return values.TryGetValue (key, out int value) ? value : 0;
		}

		public static void SetInt (string key, int value)
		{
			values [key] = value;
			if (file != null) {
				File.WriteAllLines (file, values.Select (pair => pair.Key + "=" + pair.Value));
			}
		}
	}

	public static class Application
	{
		// the scene is swapped at the end of the frame
		public static void LoadLevel (string name)
		{
			SceneManagement.SceneManager.LoadScene (name);
		}

		public static void OpenURL (string url)
		{
			Console.WriteLine ("open " + url + " (no browser here)");
		}

		public static void Quit ()
		{
			PlayerLoop.quit = true;
		}
	}
}
