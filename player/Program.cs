// The host program: starts the app at the splash scene, plays one typed command a line and prints
// the screen on `show`. See README.md for the commands.
using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Program {

	/// <summary>
	/// Commands run until input ends or Host.quit is set; Host.Close then unloads the scene, so
	/// OnDestroy runs, and writes PlayerPrefs to their file.
	/// </summary>
	static void Main() {
		Scenes.Register();
		Host.Start(0);
		string line;
		// Host.quit is checked before the next read, so a quit command, or an Application.Quit
		// made during a frame, ends the loop without waiting for more input.
		while (!Host.quit && (line = Console.ReadLine()) != null) {
			Command(line);
		}
		Host.Close();
		Console.WriteLine("(app closed)");
	}

	public static void Command(string line) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) {
			return;
		}
		// This is null on the splash scene, because only the game scene builds a GameManager.
		GameManager game = Find<GameManager>();
		float seconds;
		switch (words[0]) {
		case "wait":
		case "pause":
			// The invariant culture makes "2.5" parse on any locale. As a worked case, "wait 10"
			// runs Math.Round(10 * 30) = 300 frames, while "pause 10" sleeps in real time and
			// plays no frames.
			if (words.Length != 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) {
				Console.WriteLine(words[0] + " takes a number of seconds, as in: " + words[0] + " 10");
			} else if (words[0] == "wait") {
				Host.Run(seconds);
			} else {
				Host.Pause(seconds);
			}
			// These commands return before Host.Frame, so they don't move game time.
			return;
		case "show":
			Console.Write(Screen());
			return;
		case "quit":
			Host.quit = true;
			return;
		case "back":
			// The key lasts only one frame, because Host.Frame resets keyDown after Update.
			Host.keyDown = KeyCode.Escape;
			break;
		case "tap":
			// A touch on the play area: its collider gets OnMouseDown and its button calls setCount.
			if (game != null) {
				game.gameObject.SendMessage("OnMouseDown");
				game.setCount();
			}
			break;
		default:
			// Any public parameterless method declared on GameManager itself counts as a button.
			// DeclaredOnly keeps out inherited methods such as ToString.
			MethodInfo button = typeof(GameManager).GetMethod(words[0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, Type.EmptyTypes);
			if (game == null || button == null) {
				Console.WriteLine("No command or button '" + words[0] + "' here");
				return;
			}
			try {
				button.Invoke(game, null);
			} catch (TargetInvocationException e) {
				Debug.LogError(e.InnerException.ToString());
			}
			break;
		}
		// After back, tap or a button, one frame runs, so Update, coroutines, destroys and any
		// asked-for scene load take effect.
		Host.Frame();
	}

	/// <summary>
	/// The active texts, the open panels, the bar, the camera's colour and the live coins, leaves and
	/// floating texts.
	/// </summary>
	public static string Screen() {
		StringBuilder screen = new StringBuilder();
		bool game = Find<GameManager>() != null;
		screen.AppendLine("--- scene " + (game ? "game" : "splash") + " at " + Time.time.ToString("F1", CultureInfo.InvariantCulture) + " s");
		int coins = 0, leaves = 0, texts = 0;
		foreach (GameObject go in Host.objects) {
			Text text = go.GetComponent<Text>();
			if (text != null && go.activeSelf) {
				screen.AppendLine(go.name + ": " + text.text);
			}
			// The tag is tested first because the doller prefab also carries Leaves. If Leaves
			// were tested first, coins would be counted as leaves.
			if (go.tag == "DOLLER") {
				coins++;
			} else if (go.GetComponent<Leaves>() != null) {
				leaves++;
			} else if (go.GetComponent<RemoveText>() != null) {
				texts++;
			}
		}
		if (game) {
			screen.Append("open:");
			foreach (GameObject panel in Scenes.panels) {
				if (panel.activeSelf) {
					screen.Append(" " + panel.name);
				}
			}
			screen.AppendLine();
			// The bar's x scale is fill / 300, so a scale of 0.5 prints 150.0 of 300.
			screen.AppendLine("bar: " + (Find<BarProgress>().transform.localScale.x * 300).ToString("F1", CultureInfo.InvariantCulture) + " of 300");
			screen.AppendLine("camera: " + Find<Camera>().backgroundColor);
		}
		screen.AppendLine("coins: " + coins + ", leaves: " + leaves + ", floating texts: " + texts);
		return screen.ToString();
	}

	/// <summary>
	/// Find returns the first match in Host.objects order. Prefabs held by Resources are not in
	/// that list, so they are never found.
	/// </summary>
	static T Find<T>() where T : Component {
		foreach (GameObject go in Host.objects) {
			T found = go.GetComponent<T>();
			if (found != null) {
				return found;
			}
		}
		return null;
	}
}
