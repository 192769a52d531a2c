using UnityEngine;

public class BackScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
		// Space reloads the Game scene; mouse input is not checked here.
		if (Input.GetKeyDown(KeyCode.Space))
		{
			Application.LoadLevel("Game");
		}
	}
}
