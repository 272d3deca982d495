// The host's part, which Unity plays in the game: it feeds input, steps frames and reads the screen,
// taking one command a line (see README).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public partial class Host
{
	/// <summary>
	/// Screen.width / 2 divides ints before the vector is made. With the 1280x720 screen this is
	/// (640, 360, 0), where a bare tap lands and every swipe starts.
	/// </summary>
	static readonly Vector3 Centre = new Vector3(Screen.width / 2, Screen.height / 2);
	/// <summary>
	/// Stays empty unless Game sets it, so show on the Flurry screen prints "panels: " with no
	/// names.
	/// </summary>
	GameObject[] panels = new GameObject[0];

	public bool Quit { get; private set; }

	Host()
	{
		Application.quitting += () => Quit = true;
	}

	/// <summary>Runs the commands, one a line, and returns what the game and its services printed.</summary>
	public string Run(string commands) => Printed(() => {
		foreach (var line in commands.Split('\n')) {
			// Quit is checked before each line, so the lines after a quit are skipped.
			if (Quit)
				break;
			// TrimEntries also strips a trailing carriage return, so "wait 5\r" gives the words
			// wait and 5.
			Do(line.Split(' ', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries));
			if (Quit)
				Console.WriteLine("application quit");
		}
	});

	/// <summary>What is printed while the action runs.</summary>
	public static string Printed(Action action)
	{
		var output = Console.Out;
		var printed = new StringWriter();
		Console.SetOut(printed);
		// Output is restored in finally, so a throwing command leaves Console.Out as it was; what
		// it had printed is then lost with the exception.
		try {
			action();
		} finally {
			Console.SetOut(output);
		}
		return printed.ToString();
	}

	void Frames(int count)
	{
		for (int i = 0; i < count && !Quit; i++)
			SceneManager.Step();
	}

	void Do(string[] words)
	{
		// A blank line splits to no words, so FirstOrDefault gives null and nothing happens.
		switch (words.FirstOrDefault()) {
		case null:
			break;
		case "wait":
			Frames(int.Parse(words[1]));
			break;
		case "tap":
			// Both coordinates are needed: "tap 100" has only two words and taps the centre. The
			// button is down for one frame, so GetMouseButtonDown sees it in that frame.
			Input.mousePosition = words.Length > 2 ? new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture)) : Centre;
			Input.SetMouseButton(true);
			Frames(1);
			Input.SetMouseButton(false);
			break;
		case "swipe":
			Input.SetMouseButton(true);
			for (int i = 0; i <= 3; i++) {
				// Four frames at heights 0, 33.3, 66.7 and 100 from the centre; any word but up
				// moves downward.
				Input.mousePosition = Centre + new Vector3(0, (words[1] == "up" ? 100 : -100) * i / 3f);
				Frames(1);
			}
			Input.SetMouseButton(false);
			break;
		case "click":
			var button = typeof(Startscript).GetMethod(words[1], BindingFlags.Public | BindingFlags.Instance);
			if (button == null) {
				Console.WriteLine("no button calls " + words[1]);
				break;
			}
			// Single throws unless exactly one Startscript is found, as on the Flurry screen,
			// which has none.
			button.Invoke(Object.FindObjectsOfType<Startscript>().Single(), null);
			Frames(1);
			break;
		case "key":
			var key = Enum.Parse<KeyCode>(words[1], true);
			Input.SetKey(key, true);
			Frames(1);
			Input.SetKey(key, false);
			break;
		case "background":
		case "foreground":
			foreach (var g in Object.FindObjectsOfType<GameObject>())
				g.SendMessage("OnApplicationPause", words[0] == "background");
			break;
		case "menu":
			var item = string.Join(" ", words.Skip(1));
			// Every public or non-public method whose ContextMenu item equals the rejoined words
			// is invoked, on every behaviour found.
			foreach (var b in Object.FindObjectsOfType<MonoBehaviour>())
				foreach (var m in b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (m.GetCustomAttribute<ContextMenu>()?.menuItem == item)
						m.Invoke(b, null);
			break;
		case "show":
			Console.WriteLine("panels: " + string.Join(" ", panels.Where(p => p.activeInHierarchy).Select(p => p.name)));
			foreach (var t in Object.FindObjectsOfType<Text>().Where(t => t.enabled))
				Console.WriteLine($"text {t.name}: {t.text}");
			foreach (var t in Object.FindObjectsOfType<TextMesh>())
				Console.WriteLine($"text {t.name}: {t.text}");
			Console.WriteLine("timeScale: " + Time.timeScale.ToString("0.##", CultureInfo.InvariantCulture));
			if (GameManager.GM)
				Console.WriteLine("bulb: " + (Vector2)GameManager.GM.Player.transform.position);
			break;
		default:
			Console.WriteLine("unknown command: " + string.Join(" ", words));
			break;
		}
	}
}
