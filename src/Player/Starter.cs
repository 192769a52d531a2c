using UnityEngine;

public class Starter : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
		// Left click or Space loads the Game scene.
		if (Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.Space))
		{
			Application.LoadLevel("Game");
		}
	}
}
