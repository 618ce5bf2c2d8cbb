// Stand-in for the Unity engine: its player loop, driven by the host program (player/) in frames of
// 1/30 s of game time. Not part of Unity's API.
using System;
using System.Collections.Generic;
using System.Threading;

namespace UnityEngine {

	public static class Host {
		public const int fps = 30;

		/// <summary>
		/// The scenes by build index; the host registers a method that builds each one.
		/// </summary>
		public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static long frame;
		public static bool quit;
		public static KeyCode keyDown;
		internal static readonly List<GameObject> doomed = new List<GameObject>();
		internal static int levelToLoad = -1;

		/// <summary>
		/// Starts the app afresh at that scene: game time from zero, PlayerPrefs read from their file.
		/// </summary>
		public static void Start(int scene) {
			Unload();
			frame = 0;
			quit = false;
			PlayerPrefs.Reload();
			scenes[scene]();
		}

		/// <summary>
		/// One frame: Start for new behaviours, Update, coroutines, then the destroys and the scene
		/// load asked for during the frame.
		/// </summary>
		public static void Frame() {
			frame++;
			bool starting = true;
			while (starting) {
				starting = false;
				foreach (MonoBehaviour b in Behaviours()) {
					if (!b.started) {
						b.started = starting = true;
						b.Send("Start");
					}
				}
			}
			foreach (MonoBehaviour b in Behaviours()) {
				b.Send("Update");
			}
			foreach (MonoBehaviour b in Behaviours()) {
				b.Resume();
			}
			keyDown = KeyCode.None;
			foreach (GameObject go in doomed.ToArray()) {
				Remove(go);
			}
			doomed.Clear();
			if (levelToLoad >= 0) {
				int level = levelToLoad;
				levelToLoad = -1;
				Unload();
				scenes[level]();
			}
			PlayerPrefs.Save();
		}

		/// <summary>
		/// Plays that many seconds of game time, or less if the app quits.
		/// </summary>
		public static void Run(float seconds) {
			for (int i = 0; i < Math.Round(seconds * fps) && !quit; i++) {
				Frame();
			}
		}

		/// <summary>
		/// Sends the app to the background for that many seconds of real time: OnApplicationPause(true),
		/// no frames, so game time stands still, then OnApplicationPause(false).
		/// </summary>
		public static void Pause(float seconds) {
			foreach (MonoBehaviour b in Behaviours()) {
				b.Send("OnApplicationPause", true);
			}
			Thread.Sleep(TimeSpan.FromSeconds(seconds));
			foreach (MonoBehaviour b in Behaviours()) {
				b.Send("OnApplicationPause", false);
			}
		}

		/// <summary>
		/// Closes the app: the scene is unloaded (OnDestroy) and PlayerPrefs are written.
		/// </summary>
		public static void Close() {
			Unload();
			PlayerPrefs.Save();
		}

		internal static void Awaken(Component c) {
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null) {
				b.Send("Awake");
				if (c.gameObject.activeSelf) {
					b.Send("OnEnable");
				}
			}
		}

		static List<MonoBehaviour> Behaviours() {
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray()) {
				if (go.activeSelf && !go.destroyed) {
					foreach (Component c in go.components) {
						if (c is MonoBehaviour b) {
							list.Add(b);
						}
					}
				}
			}
			return list;
		}

		static void Remove(GameObject go) {
			if (go.destroyed) {
				return;
			}
			foreach (Component c in go.components.ToArray()) {
				if (c is MonoBehaviour b) {
					if (go.activeSelf) {
						b.Send("OnDisable");
					}
					b.Send("OnDestroy");
				}
				c.destroyed = true;
			}
			go.destroyed = true;
			objects.Remove(go);
		}

		static void Unload() {
			foreach (GameObject go in objects.ToArray()) {
				Remove(go);
			}
			objects.Clear();
			doomed.Clear();
		}
	}
}
