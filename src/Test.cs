/*
 * On a left click, logs the collider hit by a 10-unit upward 2D ray from the mouse's world point,
 * plus that point, and draws a debug line each step.
 */
using UnityEngine;

public class Test : MonoBehaviour {

	public Camera camera;

	// Use this for initialization
	void Start () {
	
	}

	void FixedUpdate () {
		if (Input.GetMouseButtonDown(0)) {
			Debug.Log(Physics2D.Raycast(camera.ScreenToWorldPoint(Input.mousePosition), Vector2.up,10).collider);
			Debug.Log(camera.ScreenToWorldPoint(Input.mousePosition));
		}
		Debug.DrawLine(camera.ScreenToWorldPoint(Input.mousePosition), Vector2.up);
	}
}
