// Stand-in for the Unity engine, which runs only inside Unity: the host's side of it. The host gives
// the build's scene order and a callback that builds a scene's objects, sets the input of each frame
// and runs frames; this runs the scripts' messages, coroutines and invokes as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public static string[] scenes;
		public static Action<string> buildScene;
		public static string scene;
		public static bool quit;
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static string pending;
		// Game time: it stands still while Time.timeScale is 0.
		static double now;
		static readonly List<Timer> timers = new List<Timer>();

		class Timer {
			public MonoBehaviour owner;
			public IEnumerator routine;
			public MethodInfo method;
			public double due;
			public float rate;
		}

		/// <summary>
		/// Drops the old scene with its coroutines and invokes, builds the new one and wakes it.
		/// </summary>
		public static void Load(string name) {
			objects.Clear();
			timers.Clear();
			scene = name;
			Application.loadedLevel = Array.IndexOf(scenes, name);
			buildScene(name);
			Wake();
		}

		public static void Frame(float seconds) {
			now += seconds * Time.timeScale;
			GUI.drawn.Clear();
			Wake();
			foreach (MonoBehaviour b in Live(true)) if (b.started) Call(b, "Update");
			foreach (Timer t in timers.ToArray()) {
				if (now < t.due - 1e-6) continue;
				if (t.method == null) Step(t);
				else {
					Call(t.owner, t.method);
					t.due += t.rate;
				}
			}
			foreach (MonoBehaviour b in Live(true)) {
				if (!b.started) continue;
				GUIUtility.angle = 0;
				Call(b, "OnGUI");
			}
			Input.EndFrame();
			if (pending != null) {
				string name = pending;
				pending = null;
				Load(name);
			}
		}

		/// <summary>
		/// Calls a script's method by name, public or private, as Unity sends its messages; an exception
		/// is printed and the frame goes on.
		/// </summary>
		public static void Call(object target, string name, params object[] args) {
			MethodInfo m = Method(target, name);
			if (m != null) Call(target, m, args);
		}

		static MethodInfo Method(object target, string name) {
			return target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		}

		static void Call(object target, MethodInfo m, params object[] args) {
			try {
				m.Invoke(target, args);
			} catch (TargetInvocationException e) {
				Fail(e.InnerException);
			}
		}

		static void Fail(Exception e) {
			Debug.Log(e.GetType().Name + ": " + e.Message);
		}

		// Awake for each newly active behaviour, then Start for each enabled one not yet started.
		static void Wake() {
			foreach (MonoBehaviour b in Live(false)) {
				if (b.awoken) continue;
				b.awoken = true;
				Call(b, "Awake");
			}
			foreach (MonoBehaviour b in Live(true)) {
				if (b.started) continue;
				b.started = true;
				Call(b, "Start");
			}
		}

		static IEnumerable<MonoBehaviour> Live(bool enabledOnly) {
			foreach (GameObject o in objects.ToArray())
				foreach (Component c in o.components.ToArray())
					if (c is MonoBehaviour b && o.activeInHierarchy && (b.enabled || !enabledOnly)) yield return b;
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			Timer t = new Timer { owner = owner, routine = routine };
			timers.Add(t);
			Step(t);
		}

		internal static void InvokeRepeating(MonoBehaviour owner, string name, float time, float rate) {
			timers.Add(new Timer { owner = owner, method = Method(owner, name), due = now + time, rate = rate });
		}

		// Runs a coroutine to its next yield: WaitForSeconds waits on game time, anything else a frame.
		static void Step(Timer t) {
			bool more = false;
			try {
				more = t.routine.MoveNext();
			} catch (Exception e) {
				Fail(e);
			}
			if (!more) timers.Remove(t);
			else t.due = t.routine.Current is WaitForSeconds w ? now + w.seconds : now;
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine) {
			Engine.StartCoroutine(this, routine);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Engine.InvokeRepeating(this, methodName, time, repeatRate);
		}
	}
}
