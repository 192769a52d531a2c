/*
 * Kills each Unit entering its trigger and loses one health per kill; at zero it loads PlayerWins
 * after one second, and it draws one heart per health point.
 */
using UnityEngine;

public class CenterThingy : MonoBehaviour {

	public int Health = 5;
	public Texture2D Heart;

	void OnTriggerEnter2D(Collider2D other) {

		Unit unit = other.gameObject.GetComponent<Unit>();

		if(unit) {
			unit.Die();
			Health--;
			if(Health == 0) {
				Invoke("LevelLoader",1);
			}
		}

	}

	private void LevelLoader() {
		Application.LoadLevel("PlayerWins");
	}

	void OnGUI() {
		float size = Screen.width/192; 
		for(int i=0;i<Health;i++) {
			GUI.DrawTexture(new Rect(size*20+i*size*9, size*2, size*8, size*8),Heart);		
		}
	}
}
