/*
 * Animates a falling, spinning object that drifts 20 units down with a random sideways shift, then
 * destroys itself 12 units below its start, before the tween ends.
 */
using UnityEngine;
using DG.Tweening;

public class Leaves : MonoBehaviour {

	float rotateDirection;
	Vector3 pointA;
	// Use this for initialization
	void Start () {
	
		rotateDirection = Random.Range (-1.0f, 1.0f);
		pointA = this.transform.position;
		// SetRelative makes the target an offset from the current position, and the random 5 to 10
		// second duration sets the fall speed.
		MoveObject(new Vector3(Random.Range(-5f, 5f), -20, 0), Random.Range(5f, 10f));
	}
	
	// Update is called once per frame
	void Update () {
		// Spins at 250 degrees per second in the direction fixed by the sign picked in Start.
		if (rotateDirection < 0)
			this.transform.Rotate (0, 0, -250 * Time.deltaTime);
		else
			this.transform.Rotate (0, 0, 250 * Time.deltaTime);

        if (this.GetComponent<Transform>().position.y <= pointA.y - 12)
            Destroy(this.gameObject);
	}

	void MoveObject(Vector3 endPos, float time)
	{
		transform.DOMove(endPos, time, false).SetRelative ();
	}
}
