/*
 * Rotates about z to follow the mouse and spawns one of three minion prefabs per mouse button at
 * Spawner, limited by a delay-second cooldown and a count of twenty. Dying minions call
 * IncreaseScore, which moves the bar sprite on. Once enough have died, the next spawned minion has
 * its first child enabled. Once no minions are left to spawn and none are alive, it loads GodWins.
 */
using UnityEngine;

public class MinionIndicator : MonoBehaviour {

	public GameObject Spawner;
	public GameObject [] Minions;
	public SpriteRenderer NinjaBar;
	public Sprite [] DragonSprites;
	public TextMesh MinionsLeftDisplay;
	private bool canSpawn = true;
	public float delay;
	private int minionsLeft = 20;
	private int AliveMinions = 0;
	private int MinionScore = 0;

	// Use this for initialization
	void Start () {
		MinionsLeftDisplay.text = minionsLeft.ToString();
	}
	
	// Update is called once per frame
	void Update () {
		Rotate();
		MouseCheck();
	}

	private void Rotate() {
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		if (Physics.Raycast(ray,out hit, 1000)) {
			Vector2 dir = transform.position - hit.point;
			dir = dir.normalized;
			float angle = Vector2.Angle(dir,Vector2.up);
			
			// Vector2.Angle is unsigned, 0 to 180, so the sign comes from which half of the screen
			// the mouse is on.
			if(Input.mousePosition.x < Screen.width / 2) {angle *= -1;}
			transform.eulerAngles = new Vector3(0,0,angle);
		}
	}

	private void MouseCheck() {
		for(int i = 0; i < 3; i++) {
			if(Input.GetMouseButtonDown(i) && canSpawn && minionsLeft > 0) {
				Spawn(i);
			}
		}
	}

	private void Spawn(int type) {
		AliveMinions++;
		GameObject minion = (GameObject)Instantiate(Minions[type]);
		minion.transform.position = Spawner.transform.position;
		canSpawn=false;
		minionsLeft--;
		MinionsLeftDisplay.text = minionsLeft.ToString();
		// After five or more reports, this spawn gets its first child enabled, and the score and
		// bar sprite go back to index 0.
		if(MinionScore > 4) {
			minion.transform.GetChild(0).gameObject.SetActive(true);
			MinionScore = 0;
			NinjaBar.sprite = DragonSprites[MinionScore];
		}
		Invoke("EnableSpawn",delay);
	}

	private void EnableSpawn() {
		canSpawn=true;
	}

	public void IncreaseScore() {
		AliveMinions--;
		MinionScore++;
		if(minionsLeft == 0 && AliveMinions == 0) {
			Application.LoadLevel("GodWins");
		}
		if(MinionScore > 5) {return;}
		NinjaBar.sprite = DragonSprites[MinionScore];
	}

}
