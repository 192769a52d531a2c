using UnityEngine;

public class Room : MonoBehaviour {

	public roomType type;

	// Use this for initialization
	void Start () {
	}

	/// <summary>
	/// Names the unit type this room kills; Unit.OnTriggerEnter2D reads it.
	/// </summary>
	public enum roomType {warriorDead, rangerDead, mageDead}
}
