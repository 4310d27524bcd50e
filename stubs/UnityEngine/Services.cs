// Stand-in for Unity's time, input, levels, storage, sound, sprites, lights, animators and script attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	/// <summary>
	/// In this stub, PlayerPrefs keeps values only in memory, so they are gone when the process
	/// ends, unlike Unity, which saves them between sessions.
	/// </summary>
	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
	}

	public enum KeyCode { Return, Escape }

	public static class Input {
		internal static HashSet<KeyCode> up = new HashSet<KeyCode>();
		public static int touchCount { get; set; }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		// The key counts as released for the next frame.
		public static void Release(KeyCode key) { up.Add(key); }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Application {
		// The levels by index, as the example builds them.
		public static Dictionary<int, Action> levels = new Dictionary<int, Action>();
		public static void LoadLevel(int index) { Engine.level = index; }
	}

	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new Dictionary<string, int>();
		public static void SetInt(string key, int value) { ints[key] = value; }
		public static int GetInt(string key) { return ints.GetValueOrDefault(key); }
	}

	public static class Resources {
		static Dictionary<string, Object> assets = new Dictionary<string, Object>();
		public static Object Load(string path) { return assets.GetValueOrDefault(path); }
		public static void Register(string path, Object asset) { assets[path] = asset; }
	}

	public class AudioClip : Object {
		public float length;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		/// <summary>
		/// Play only prints "play: " and the clip name to the console, where Unity would play the
		/// sound.
		/// </summary>
		public void Play() { Console.WriteLine("play: " + clip?.name); }
	}

	public class Sprite : Object { }

	public class SpriteRenderer : Component {
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
		public string sortingLayerName;
		public int sortingOrder;
	}

	public class Light : Behaviour { }

	public class Animator : Behaviour {
		// Made on the first SetBool, so that copies of a prefab never share it.
		Dictionary<string, bool> bools;
		public void SetBool(string name, bool value) { (bools ??= new Dictionary<string, bool>())[name] = value; }
		public bool GetBool(string name) { return bools != null && bools.GetValueOrDefault(name); }
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponentAttribute : Attribute {
		internal Type type;
		public RequireComponentAttribute(Type type) { this.type = type; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class RangeAttribute : Attribute {
		/// <summary>
		/// This stub ignores min and max, unlike Unity's RangeAttribute, which keeps them as
		/// fields.
		/// </summary>
		public RangeAttribute(float min, float max) { }
	}

	public class ExecuteInEditMode : Attribute { }
}
