// A plain stand-in for the Unity engine's player loop: scenes, frames, coroutines, Invoke and
// trigger contacts. An exception thrown by a script is printed and the frame goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		public const float step = 1 / 30f;
		// each scene name with the method that lays that scene out
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		public static bool quit;
		internal static readonly List<GameObject> all = new List<GameObject> ();
		internal static string pending;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public int afterFrame;
			public double until;
		}

		class Call
		{
			public MonoBehaviour owner;
			public string method;
			public double due;
		}

		static readonly List<Routine> routines = new List<Routine> ();
		static readonly List<Call> calls = new List<Call> ();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();
		static int frameCount;

		// the objects of the scene loaded
		public static IReadOnlyList<GameObject> objects { get { return all; } }

		// drops the old scene, lays out the new one and wakes its scripts
		public static void load (string name)
		{
			all.Clear ();
			routines.Clear ();
			calls.Clear ();
			touching.Clear ();
			pending = null;
			scenes [name] ();
			foreach (MonoBehaviour script in scripts ()) {
				send (script, "Awake");
			}
		}

		// one fixed step; true when a scene was loaded at its end
		public static bool frame ()
		{
			frameCount++;
			Time.deltaTime = step * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour script in scripts ()) {
				if (script.enabled && !script.started && script.gameObject.activeInHierarchy) {
					script.started = true;
					send (script, "Start");
				}
			}
			foreach (MonoBehaviour script in scripts ()) {
				if (script.enabled && script.started && script.gameObject.activeInHierarchy) {
					send (script, "Update");
				}
			}
			// coroutines go on at timeScale 0; WaitForSeconds waits scaled time
			foreach (Routine routine in routines.ToList ()) {
				if (frameCount > routine.afterFrame && Time.time >= routine.until) {
					resume (routine);
				}
			}
			foreach (Call call in calls.Where (c => c.due <= Time.time).OrderBy (c => c.due).ToList ()) {
				calls.Remove (call);
				send (call.owner, call.method);
			}
			touch ();
			if (pending == null) {
				return false;
			}
			load (pending);
			return true;
		}

		internal static void startCoroutine (MonoBehaviour owner, IEnumerator body)
		{
			resume (new Routine { owner = owner, body = body });
		}

		internal static void invoke (MonoBehaviour owner, string method, float seconds)
		{
			calls.Add (new Call { owner = owner, method = method, due = Time.time + seconds });
		}

		static List<MonoBehaviour> scripts ()
		{
			return all.SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();
		}

		// runs a coroutine to its next yield: null waits a frame, WaitForSeconds scaled time
		static void resume (Routine routine)
		{
			routines.Remove (routine);
			try {
				if (!routine.body.MoveNext ()) {
					return;
				}
			} catch (Exception e) {
				print (routine.owner, "coroutine", e);
				return;
			}
			routine.afterFrame = frameCount;
			routine.until = routine.body.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
			routines.Add (routine);
		}

		// colliders that began to touch this frame get OnTriggerEnter on each script of each side
		static void touch ()
		{
			List<Collider> colliders = all.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<Collider> ()).ToList ();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)> ();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider a = colliders [i], b = colliders [j];
					if (a.gameObject != b.gameObject && Vector3.Distance (a.transform.position, b.transform.position) < a.radius + b.radius) {
						now.Add ((a, b));
						if (!touching.Contains ((a, b))) {
							enter (a, b);
							enter (b, a);
						}
					}
				}
			}
			touching = now;
		}

		static void enter (Collider self, Collider other)
		{
			foreach (MonoBehaviour script in self.gameObject.components.OfType<MonoBehaviour> ().ToList ()) {
				send (script, "OnTriggerEnter", other);
			}
		}

		// calls a script's method by name, private ones too, if it has one
		static void send (MonoBehaviour script, string method, params object[] arguments)
		{
			MethodInfo info = script.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
				null, arguments.Select (a => a.GetType ()).ToArray (), null);
			try {
				info?.Invoke (script, arguments);
			} catch (TargetInvocationException e) {
				print (script, method, e.InnerException);
			}
		}

		static void print (MonoBehaviour script, string method, Exception e)
		{
			Console.WriteLine (script.GetType ().Name + "." + method + ": " + e);
		}
	}
}
