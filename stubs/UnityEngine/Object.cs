// Stand-in for the Unity engine: objects, components and behaviours, with the lifecycle messages
// that the player loop (Host.cs) sends them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		/// <summary>
		/// As in Unity, a destroyed object compares equal to null.
		/// </summary>
		public static bool operator ==(Object a, Object b) {
			return ReferenceEquals(a, b) || (a is null || a.destroyed) && (b is null || b.destroyed);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals(object other) {
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}

		/// <summary>
		/// Copies a prefab into the scene: every component and its fields, with references to the
		/// prefab's own object and components pointed at the copy's. Awake and OnEnable follow.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.tag = source.tag;
			copy.transform.position = position;
			Dictionary<Object, Object> map = new Dictionary<Object, Object> { { source, copy }, { source.transform, copy.transform } };
			foreach (Component c in source.components) {
				if (!(c is Transform)) {
					map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType()));
				}
			}
			foreach (KeyValuePair<Object, Object> pair in map) {
				if (!(pair.Key is Component) || pair.Key is Transform) {
					continue;
				}
				for (Type t = pair.Key.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						object value = f.GetValue(pair.Key);
						if (value is Object o && map.TryGetValue(o, out Object mapped)) {
							value = mapped;
						}
						f.SetValue(pair.Value, value);
					}
				}
			}
			foreach (Component c in copy.components) {
				Host.Awaken(c);
			}
			return copy;
		}

		/// <summary>
		/// Destroys a game object at the end of the frame.
		/// </summary>
		public static void Destroy(Object obj) {
			Host.doomed.Add((GameObject)obj);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component {
		class Routine {
			internal string name;
			internal IEnumerator body;
			internal long resumeFrame;
		}

		internal bool started;
		readonly List<Routine> routines = new List<Routine>();

		public void StartCoroutine(IEnumerator routine) {
			Run(new Routine { body = routine });
		}

		/// <summary>
		/// Starts the coroutine method of that name with one argument; StopCoroutine(name) stops it.
		/// </summary>
		public void StartCoroutine(string methodName, object value) {
			MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			Run(new Routine { name = methodName, body = (IEnumerator)m.Invoke(this, new object[] { value }) });
		}

		public void StopCoroutine(string methodName) {
			routines.RemoveAll(r => r.name == methodName);
		}

		void Run(Routine routine) {
			routines.Add(routine);
			Step(routine);
		}

		/// <summary>
		/// Runs the coroutine to its next yield: WaitForSeconds resumes it once that much game time
		/// has passed, anything else on the next frame.
		/// </summary>
		void Step(Routine routine) {
			bool more = false;
			try {
				more = routine.body.MoveNext();
			} catch (Exception e) {
				Debug.LogError(e.ToString());
			}
			if (!more) {
				routines.Remove(routine);
				return;
			}
			WaitForSeconds wait = routine.body.Current as WaitForSeconds;
			long frames = wait == null ? 1 : (long)Math.Ceiling(wait.seconds * Host.fps - 0.0001);
			routine.resumeFrame = Host.frame + Math.Max(1, frames);
		}

		internal void Resume() {
			foreach (Routine routine in routines.ToArray()) {
				if (routines.Contains(routine) && routine.resumeFrame <= Host.frame) {
					Step(routine);
				}
			}
		}

		/// <summary>
		/// Calls the behaviour's own method of that name, if it has one, and logs what it throws,
		/// as Unity does.
		/// </summary>
		internal void Send(string message, params object[] args) {
			MethodInfo m = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Array.ConvertAll(args, a => a.GetType()), null);
			if (m == null) {
				return;
			}
			try {
				m.Invoke(this, args);
			} catch (TargetInvocationException e) {
				Debug.LogError(e.InnerException.ToString());
			}
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		/// <summary>
		/// A new object belongs to the scene being played, unless the host hands it to Resources as a
		/// prefab.
		/// </summary>
		public GameObject(string name) {
			this.name = name;
			transform = (Transform)Attach(new Transform());
			Host.objects.Add(this);
		}

		public bool activeSelf {
			get { return active; }
		}

		public void SetActive(bool value) {
			active = value;
		}

		internal Component Attach(Component c) {
			c.gameObject = this;
			c.name = name;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = (T)Attach(new T());
			if (Host.objects.Contains(this)) {
				Host.Awaken(c);
			}
			return c;
		}

		public T GetComponent<T>() {
			foreach (Component c in components) {
				if (c is T found) {
					return found;
				}
			}
			return default(T);
		}

		/// <summary>
		/// Calls the method of that name on every behaviour of the object (the host's taps use it).
		/// </summary>
		public void SendMessage(string methodName) {
			foreach (Component c in components.ToArray()) {
				(c as MonoBehaviour)?.Send(methodName);
			}
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Host.objects.FindAll(go => go.active && go.tag == tag).ToArray();
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 eulerAngles;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Transform parent;

		/// <summary>
		/// With worldPositionStays false the position is kept relative to the new parent.
		/// </summary>
		public void SetParent(Transform p, bool worldPositionStays) {
			if (!worldPositionStays && p != null) {
				position = p.position + position;
			}
			parent = p;
		}

		public void Rotate(float xAngle, float yAngle, float zAngle) {
			eulerAngles = eulerAngles + new Vector3(xAngle, yAngle, zAngle);
		}
	}
}
