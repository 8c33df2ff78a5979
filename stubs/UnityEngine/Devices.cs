// Stand-in for the Unity engine, not the engine: time, input, camera, physics, sound, animation, saved settings, scenes and UI text, as the game's scripts call them. The devices are fields that whoever plays sets.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Time {
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public enum KeyCode { Mouse0 }

	public struct Touch {
		public Vector2 position;
	}

	public static class Input {
		public static Vector3 mousePosition;
		public static List<KeyCode> held = new List<KeyCode>();
		public static Touch[] touches = new Touch[0];
		public static int touchCount => touches.Length;

		public static bool GetKey(KeyCode key) => held.Contains(key);
		public static Touch GetTouch(int index) => touches[index];
	}

	/// <summary>Orthographic.</summary>
	public class Camera : Behaviour {
		public float orthographicSize;
		public int pixelWidth, pixelHeight;

		/// <summary>The active camera tagged "MainCamera".</summary>
		public static Camera main => Engine.all<Camera>().Find(c => c.tag == "MainCamera");
		Vector3 viewSize => new Vector3(2 * orthographicSize * pixelWidth / pixelHeight, 2 * orthographicSize);

		public Vector3 ScreenToViewportPoint(Vector3 p) => new Vector3(p.x / pixelWidth, p.y / pixelHeight);
		public Vector3 ViewportToWorldPoint(Vector3 v) => transform.position + new Vector3((v.x - 0.5f) * viewSize.x, (v.y - 0.5f) * viewSize.y);
		public Vector3 WorldToViewportPoint(Vector3 w) => new Vector3((w.x - transform.position.x) / viewSize.x + 0.5f, (w.y - transform.position.y) / viewSize.y + 0.5f);
	}

	public enum ForceMode2D { Impulse }

	/// <summary>No gravity; the engine's fixed step moves the object by velocity.</summary>
	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float mass = 1;

		public void AddForce(Vector2 force, ForceMode2D mode) {
			velocity = new Vector2(velocity.x + force.x / mass, velocity.y + force.y / mass);
		}
	}

	/// <summary>An unrotated box of size centred on the object; every overlap counts as a trigger.</summary>
	public class Collider2D : Component {
		public Vector2 size = new Vector2(1, 1);

		internal bool overlaps(Collider2D other) {
			Vector3 d = transform.position - other.transform.position;
			return Mathf.Abs(d.x) * 2 < size.x + other.size.x && Mathf.Abs(d.y) * 2 < size.y + other.size.y;
		}
	}

	/// <summary>Makes no sound: it only tells whether its clip, length seconds long, plays.</summary>
	public class AudioSource : Behaviour {
		public float length;
		float end, left;
		public bool isPlaying => Engine.time < end;

		public void Play() {
			end = Engine.time + length;
		}

		public void Pause() {
			left = isPlaying ? end - Engine.time : 0;
			end = 0;
		}

		public void UnPause() {
			end = Engine.time + left;
		}
	}

	/// <summary>Plays no animation: it keeps the triggers it was set.</summary>
	public class Animator : Behaviour {
		public List<string> triggers = new List<string>();

		public void SetTrigger(string name) {
			triggers.Add(name);
		}
	}

	/// <summary>Kept in memory.</summary>
	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out int value) ? value : defaultValue;

		public static void SetInt(string key, int value) {
			ints[key] = value;
		}
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		/// <summary>Builders of the scenes by name, in place of scene files.</summary>
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static string loading;

		/// <summary>At the end of the frame, every object is replaced with what the scene's builder makes.</summary>
		public static void LoadScene(string name) {
			loading = name;
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text;
		public Color color;
	}
}
