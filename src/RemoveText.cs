/*
 * Floating money label: it shows perClickMoney times GameManager.instance.x and tweens 400 units
 * up over 5 seconds with a small sideways shift. It destroys itself once it has risen at least 400
 * units above where it started.
 */
using UnityEngine;
using DG.Tweening;
using System;
using UnityEngine.UI;

public class RemoveText : MonoBehaviour {

	Vector3 pointA;
	public Text uiText;
	// Use this for initialization
	void Start () {
		
		pointA = this.transform.position;
		MoveObject(new Vector3(UnityEngine.Random.Range(-1.0f, -5.0f), 400, 0), 5);
		// GameManager.instance must exist when this object starts.
		uiText.text = "$"+(GlobalData.perClickMoney * GameManager.instance.x).ToString();
	}
	
	// Update is called once per frame
	void Update () {
		
		if (this.GetComponent<Transform>().position.y >= pointA.y + 400)
			Destroy(this.gameObject);
	}
	
	void MoveObject(Vector3 endPos, float time)
	{
		transform.DOMove(endPos, time, false).SetRelative ();
	}
}
