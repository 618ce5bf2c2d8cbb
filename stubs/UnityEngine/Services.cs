// Stand-in for the Unity engine's application services: the app itself, PlayerPrefs, the log,
// Resources, and Social, a plain local stand-in for the sign-in and leaderboard service.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {

	public static class Application {
		public static void Quit() {
			Host.quit = true;
		}

		/// <summary>
		/// There is no browser or store app here: the link is printed.
		/// </summary>
		public static void OpenURL(string url) {
			Console.WriteLine("OpenURL: " + url);
		}

		/// <summary>
		/// At the end of this frame the scene is unloaded and the one at that build index is built.
		/// </summary>
		public static void LoadLevel(int index) {
			Host.levelToLoad = index;
		}
	}

	/// <summary>
	/// Kept in a file, one "key TAB value" a line, written at the end of each frame that changed
	/// them, so a restart reads them back.
	/// </summary>
	public static class PlayerPrefs {
		public static string file = "PlayerPrefs.txt";
		static Dictionary<string, string> values = new Dictionary<string, string>();
		static bool changed;

		public static string GetString(string key) {
			return GetString(key, string.Empty);
		}

		public static string GetString(string key, string defaultValue) {
			string value;
			return values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetString(string key, string value) {
			values[key] = value;
			changed = true;
		}

		internal static void Reload() {
			values.Clear();
			changed = false;
			if (File.Exists(file)) {
				foreach (string line in File.ReadAllLines(file)) {
					string[] pair = line.Split('\t');
					values[pair[0]] = pair[1];
				}
			}
		}

		internal static void Save() {
			if (changed) {
				List<string> lines = new List<string>();
				foreach (KeyValuePair<string, string> pair in values) {
					lines.Add(pair.Key + "\t" + pair.Value);
				}
				File.WriteAllLines(file, lines);
				changed = false;
			}
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}

		public static void LogError(object message) {
			Console.WriteLine("Error: " + message);
		}
	}

	public static class Resources {
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static Object Load(string path) {
			return assets[path];
		}

		/// <summary>
		/// For the host: makes a new object a prefab under that path, out of the scene.
		/// </summary>
		public static GameObject Add(string path, GameObject prefab) {
			Host.objects.Remove(prefab);
			assets[path] = prefab;
			return prefab;
		}
	}

	/// <summary>
	/// Signs a local player in and keeps the best score of each leaderboard on this machine.
	/// </summary>
	public static class Social {
		public static readonly LocalUser localUser = new LocalUser();
		static readonly Dictionary<string, long> leaderboards = new Dictionary<string, long>();

		public static void ReportScore(long score, string board, Action<bool> callback) {
			if (!localUser.authenticated) {
				callback(false);
				return;
			}
			long best;
			if (!leaderboards.TryGetValue(board, out best) || score > best) {
				leaderboards[board] = score;
			}
			callback(true);
		}

		public static void ShowLeaderboardUI() {
			foreach (KeyValuePair<string, long> board in leaderboards) {
				Console.WriteLine("Leaderboard " + board.Key + ": " + board.Value);
			}
		}
	}

	public class LocalUser {
		public bool authenticated;

		public void Authenticate(Action<bool> callback) {
			authenticated = true;
			callback(true);
		}
	}
}
