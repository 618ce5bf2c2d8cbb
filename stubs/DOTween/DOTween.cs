// Stand-in for the DOTween tweening plug-in: only DOMove and SetRelative, driven by the engine's
// frames through a runner object that the first tween of a scene creates.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening {

	/// <summary>
	/// Moves a transform in a straight line over a duration of game time. It starts on the next
	/// frame from where the transform is then, and ends exactly at the end point.
	/// </summary>
	public class Tweener {
		internal Transform target;
		internal Vector3 from;
		internal Vector3 to;
		internal float duration;
		internal float elapsed;
		internal bool relative;
		internal bool begun;

		/// <summary>
		/// Moves one frame on; false once the move is over or its object is gone.
		/// </summary>
		internal bool Step() {
			if (target == null) {
				return false;
			}
			if (!begun) {
				begun = true;
				from = target.position;
				if (relative) {
					to = from + to;
				}
				return true;
			}
			elapsed += Time.deltaTime;
			if (elapsed >= duration) {
				target.position = to;
				return false;
			}
			target.position = from + (to - from) * (elapsed / duration);
			return true;
		}
	}

	public static class ShortcutExtensions {
		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping) {
			Tweener t = new Tweener { target = target, to = endValue, duration = duration };
			TweenRunner.Add(t);
			return t;
		}
	}

	public static class TweenSettingsExtensions {
		/// <summary>
		/// Makes the end value an offset from where the move starts.
		/// </summary>
		public static Tweener SetRelative(this Tweener t) {
			t.relative = true;
			return t;
		}
	}

	class TweenRunner : MonoBehaviour {
		static TweenRunner runner;
		readonly List<Tweener> tweens = new List<Tweener>();

		internal static void Add(Tweener t) {
			if (runner == null) {
				runner = new GameObject("[DOTween]").AddComponent<TweenRunner>();
			}
			runner.tweens.Add(t);
		}

		void Update() {
			tweens.RemoveAll(t => !t.Step());
		}
	}
}
