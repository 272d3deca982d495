// Stands in for the Unity engine (not run here): time, input, the screen, the application, player
// prefs, logging, GUI buttons and the plain components that the scripts use.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
	}

	public enum KeyCode { Escape = 27 }

	/// <summary>Mouse button 0 and keys, set by the host; the "down" states last the frame they went down in.</summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		static bool held, down;
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();

		public static bool GetMouseButtonDown(int button) => button == 0 && down;
		public static bool GetMouseButton(int button) => button == 0 && held;
		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
		public static bool GetKey(KeyCode key) => keys.Contains(key);

		/// <summary>Called by the host: mouse button 0 goes down or up.</summary>
		public static void SetMouseButton(bool pressed)
		{
			down |= pressed && !held;
			held = pressed;
		}

		/// <summary>Called by the host: a key goes down or up.</summary>
		public static void SetKey(KeyCode key, bool pressed)
		{
			if (pressed && keys.Add(key))
				keysDown.Add(key);
			else if (!pressed)
				keys.Remove(key);
		}

		internal static void NextFrame()
		{
			down = false;
			keysDown.Clear();
		}

		internal static void Reset()
		{
			held = false;
			keys.Clear();
			NextFrame();
		}
	}

	public static class Screen
	{
		public static int width => 1280;
		public static int height => 720;
	}

	public enum RuntimePlatform { LinuxPlayer = 13 }

	public static class Application
	{
		/// <summary>Raised by Quit; the host ends its run.</summary>
		public static event Action quitting;
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
		public static void Quit() => quitting?.Invoke();
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void DrawRay(Vector3 start, Vector3 dir) { }
	}

	/// <summary>Kept as key=value lines in playerprefs.txt in the working directory.</summary>
	public static class PlayerPrefs
	{
		const string FileName = "playerprefs.txt";

		static Dictionary<string, string> Load() => File.Exists(FileName)
			? File.ReadAllLines(FileName).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
			: new Dictionary<string, string>();

		static void Set(string key, IFormattable value)
		{
			var all = Load();
			all[key] = value.ToString(null, CultureInfo.InvariantCulture);
			File.WriteAllLines(FileName, all.Select(p => p.Key + "=" + p.Value));
		}

		public static bool HasKey(string key) => Load().ContainsKey(key);
		public static int GetInt(string key) => Load().TryGetValue(key, out var v) ? int.Parse(v, CultureInfo.InvariantCulture) : 0;
		public static float GetFloat(string key) => Load().TryGetValue(key, out var v) ? float.Parse(v, CultureInfo.InvariantCulture) : 0;
		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetFloat(string key, float value) => Set(key, value);
		public static void DeleteAll() => File.Delete(FileName);
	}

	public static class GUI
	{
		/// <summary>True in the frame the mouse went down inside the rect; GUI y counts from the top.</summary>
		public static bool Button(Rect position, string text) =>
			Input.GetMouseButtonDown(0) && position.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");
	}

	/// <summary>Bools, and the events of its clips, which the host gives as "when bool B turns true, after T seconds, send message M".</summary>
	public class Animator : Behaviour
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		List<(string name, float seconds, string message)> events = new List<(string, float, string)>();
		internal static readonly List<(Animator animator, string name, string message, float due)> pending = new List<(Animator, string, string, float)>();

		public void AddEvent(string name, float seconds, string message) => events.Add((name, seconds, message));

		public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;

		public void SetBool(string name, bool value)
		{
			if (value && !GetBool(name))
				pending.AddRange(events.Where(e => e.name == name).Select(e => (this, name, e.message, Time.time + e.seconds)));
			if (!value)
				pending.RemoveAll(p => p.animator == this && p.name == name);
			bools[name] = value;
		}

		internal static void Tick()
		{
			foreach (var p in pending.Where(p => Time.time >= p.due).ToList()) {
				pending.Remove(p);
				if (p.animator.gameObject.activeInHierarchy)
					p.animator.gameObject.SendMessage(p.message);
			}
		}
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public float pitch = 1;

		public void PlayOneShot(AudioClip clip)
		{
			if (enabled)
				Console.WriteLine("sound: " + clip.name);
		}
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public enum TextureFormat { RGB24 = 3 }

	/// <summary>Its pixels stay blank: nothing is rendered here.</summary>
	public class Texture2D : Object
	{
		public readonly int width, height;
		public Texture2D(int width, int height, TextureFormat format, bool mipChain) { this.width = width; this.height = height; }
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
	}

	public class GUITexture : Behaviour { }

	public class Renderer : Component
	{
		public string sortingLayerName = "Default";
	}

	public class HingeJoint2D : Behaviour { }

	public class SpringJoint2D : Behaviour { }

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Method)]
	public class ContextMenu : Attribute
	{
		public readonly string menuItem;
		public ContextMenu(string itemName) { menuItem = itemName; }
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	public class LocalUser
	{
		public bool authenticated { get; protected internal set; }
	}

	/// <summary>Unity's social API with no platform behind it: the local user is not signed in, and reports call back false.</summary>
	public static class Social
	{
		public static LocalUser localUser { get; } = new LocalUser();
		public static void ReportScore(long score, string board, Action<bool> callback) => callback(false);
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) => callback(false);
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}
}
