using UnityEngine;

/// <summary>
/// The offline-bonus bar. Its fill runs from 0 to 300, where 300 is full, and shows as the bar's
/// width.
/// </summary>
public class BarProgress : MonoBehaviour {

	double progress;

	public void updateProgress(double value) {
		progress = value;
		transform.localScale = new Vector3((float)(progress / 300), 1, 1);
	}

	// Adds one countdown tick's share of the bar.
	public void setProgress(double step) {
		updateProgress(progress + step);
	}
}
