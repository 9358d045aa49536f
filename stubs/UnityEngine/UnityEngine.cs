// Stand-in for the Unity engine, which runs only inside Unity: the members of UnityEngine and
// UnityEngine.UI that the scripts call, in Unity's names, plus the few the host sets (see Engine.cs).
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class GameObject {
		public string name;
		public Transform transform;
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public GameObject gameObject {
			get { return this; }
		}

		public bool activeSelf {
			get { return active; }
		}

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// SetActive only stores the flag here: Unity calls OnEnable or OnDisable at once, and
		/// Awake for an object activated for the first time, while this stub runs no message, and
		/// Awake waits for Engine's next Wake.
		/// </summary>
		public void SetActive(bool value) {
			active = value;
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component {
			foreach (Component c in components)
				if (c is T t) return t;
			return null;
		}
	}

	public class Component {
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class Transform : Component {
		Transform up;
		readonly List<Transform> children = new List<Transform>();

		public Transform parent {
			get { return up; }
			set {
				if (up != null) up.children.Remove(this);
				up = value;
				if (up != null) up.children.Add(this);
			}
		}

		public int childCount {
			get { return children.Count; }
		}

		public Transform GetChild(int index) {
			return children[index];
		}

		public Transform FindChild(string name) {
			return children.Find(c => c.gameObject.name == name);
		}
	}

	public class Canvas : Behaviour {
	}

	public class Camera : Behaviour {
		/// <summary>
		/// The position is ignored and an empty Ray is returned, where Unity's camera gives a ray
		/// through that screen point.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position) {
			return new Ray();
		}
	}

	public static class AudioListener {
		public static bool pause;
	}

	public struct Ray {
	}

	public struct RaycastHit {
	}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3(Vector2 v) {
			return new Vector3(v.x, v.y, 0);
		}

		public override string ToString() {
			return "(" + x + ", " + y + ")";
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains(Vector2 point) {
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}

		public override string ToString() {
			return "(" + x + ", " + y + ", " + width + ", " + height + ")";
		}
	}

	public static class Mathf {
		public const float PI = (float)Math.PI;

		public static float Atan2(float y, float x) {
			return (float)Math.Atan2(y, x);
		}

		public static float Abs(float f) {
			return Math.Abs(f);
		}

		/// <summary>
		/// Math.Clamp throws ArgumentException when min is greater than max, unlike Unity's
		/// Mathf.Clamp, which returns a value without throwing.
		/// </summary>
		public static float Clamp(float value, float min, float max) {
			return Math.Clamp(value, min, max);
		}
	}

	public static class Screen {
		public static int width, height;
	}

	public struct Touch {
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { Escape }

	public enum RuntimePlatform { Android, WindowsEditor, OSXEditor }

	/// <summary>
	/// The host sets a frame's input before it runs; the Down and Up edges compare it with the frame before.
	/// </summary>
	public static class Input {
		public static Touch[] touches = new Touch[0];
		public static Vector3 mousePosition;
		public static bool mouseHeld;
		public static float horizontal;
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static bool mouseWasHeld;
		static readonly HashSet<KeyCode> keysWereHeld = new HashSet<KeyCode>();

		public static int touchCount {
			get { return touches.Length; }
		}

		public static Touch GetTouch(int index) {
			return touches[index];
		}

		public static float GetAxis(string axisName) {
			return axisName == "Horizontal" ? horizontal : 0;
		}

		public static bool GetMouseButtonDown(int button) {
			return button == 0 && mouseHeld && !mouseWasHeld;
		}

		public static bool GetMouseButton(int button) {
			return button == 0 && mouseHeld;
		}

		public static bool GetMouseButtonUp(int button) {
			return button == 0 && !mouseHeld && mouseWasHeld;
		}

		public static bool GetKeyDown(KeyCode key) {
			return keys.Contains(key) && !keysWereHeld.Contains(key);
		}

		internal static void EndFrame() {
			mouseWasHeld = mouseHeld;
			mouseHeld = false;
			touches = new Touch[0];
			horizontal = 0;
			keysWereHeld.Clear();
			keysWereHeld.UnionWith(keys);
			keys.Clear();
		}
	}

	public static class Application {
		public static RuntimePlatform platform;
		public static int loadedLevel;

		/// <summary>
		/// The scene changes at the end of the frame.
		/// </summary>
		public static void LoadLevel(string name) {
			Engine.pending = name;
		}

		public static void LoadLevel(int index) {
			LoadLevel(Engine.scenes[index]);
		}

		public static void OpenURL(string url) {
			Debug.Log("OpenURL " + url);
		}

		public static void Quit() {
			Debug.Log("Quit");
			Engine.quit = true;
		}
	}

	public static class Time {
		public static float timeScale = 1;
	}

	/// <summary>
	/// Kept in memory for the run.
	/// </summary>
	public static class PlayerPrefs {
		public static readonly SortedDictionary<string, int> values = new SortedDictionary<string, int>();

		public static int GetInt(string key) {
			int value;
			values.TryGetValue(key, out value);
			return value;
		}

		public static void SetInt(string key, int value) {
			values[key] = value;
		}

		public static void DeleteAll() {
			values.Clear();
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	/// <summary>
	/// Records what OnGUI draws in a frame, with the rotation that RotateAroundPivot gave it.
	/// </summary>
	public static class GUI {
		public static int depth;
		public static readonly List<string> drawn = new List<string>();

		public static void DrawTexture(Rect position, Texture2D image) {
			drawn.Add("texture " + position + " rotated " + GUIUtility.angle + " about " + GUIUtility.pivot);
		}
	}

	public static class GUIUtility {
		internal static float angle;
		internal static Vector2 pivot;

		public static void RotateAroundPivot(float angle, Vector2 pivotPoint) {
			GUIUtility.angle += angle;
			pivot = pivotPoint;
		}
	}

	public class Texture2D {
	}

	public class Sprite {
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text;
	}
}
