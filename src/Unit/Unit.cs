/*
 * Moves a minion and kills it when it enters a room whose type matches its own. Entering any Room
 * retargets it to that room's WizardCatDragon child, which it follows until it is within 0.2
 * units. Die reports to the MinionIndicator, spawns deathPrefab, then destroys the unit.
 */
using UnityEngine;

public class Unit : MonoBehaviour {
	public unitType type;
	private Vector3 target = Vector3.zero;
	public float speed = 10;
	private bool targetReached = true;
	private Transform targetTransform;
	public GameObject deathPrefab;


	void Update() {
		// Without a target, target is Vector3.zero, so the unit heads for the origin; reaching the
		// origin or a marker switches off its first child.
		if(Vector3.Distance(target,transform.position) < 0.2f) {
			targetReached = true;
			target = Vector3.zero;
			transform.GetChild(0).gameObject.SetActive(false);
		}
		else if(!targetReached) {
			target = targetTransform.position;
		}

		// Speed is a distance per frame, not scaled by Time.deltaTime.
		transform.position = Vector3.MoveTowards(transform.position, target, speed);
		transform.rotation = Quaternion.LookRotation(transform.forward,Vector3.zero+transform.position);
	}

	public void Die() {
		GameObject.FindGameObjectWithTag("MinionIndicator").GetComponent<MinionIndicator>().IncreaseScore();

		Vector3 temp = transform.position;
		temp.z = -1;
		Instantiate(deathPrefab, temp, Quaternion.identity);
		Destroy(this.gameObject);
	}

	void OnTriggerEnter2D(Collider2D other) {
		if(other.tag == "Room")
		{
			//Kill the minion :D (on appropriate rooms)
			Room room = other.GetComponent<Room>();
			switch(room.type) {
			case Room.roomType.warriorDead:
				if(type==Unit.unitType.warrior) {Die();}
				break;
			case Room.roomType.rangerDead:
				if(type==Unit.unitType.ranger) {Die();}
				break;
			case Room.roomType.mageDead:
				if(type==Unit.unitType.mage) {Die();}
				break;
			}

			//set move target to the dragon ninja LMFAO
			foreach(Transform t in room.transform)
			{
				if(t.tag == "WizardCatDragon" )
				{
					target = t.position;
					targetTransform = t;
					targetReached = false;
				}
			}
		}
		transform.parent = other.gameObject.transform;
	}

	public enum unitType {warrior, mage, ranger}
}
