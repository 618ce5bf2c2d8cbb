using UnityEngine;

/// <summary>
/// GameManager's progress object in the game scene.
/// </summary>
public class Progress : MonoBehaviour {
}
