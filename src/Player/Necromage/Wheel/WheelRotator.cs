/*
 * Builds three concentric rings of 3, 6 and 12 trigger rooms, each tagged Room with a child marker
 * tagged WizardCatDragon. Holding D spins the rings one way and holding A the other. The middle
 * ring always counter-rotates. Once a spin starts, the other key cannot reverse it, and the spin
 * continues until the outer ring's angle lands just past a multiple of 30 degrees, which sets the
 * direction back to null. A grinding sound's volume is raised while spinning.
 */
using UnityEngine;

[RequireComponent (typeof (AudioSource))]
public class WheelRotator : MonoBehaviour {

	public Sprite[] InnerRingImages;
	public Sprite[] MiddleRingImages; 
	public Sprite[] OuterRingImages; 
	public Sprite[] NumberImages;
	public Sprite CenterRingImage;

	/// <summary>
	/// Null means idle; true is the D direction and false the A direction.
	/// </summary>
	private bool? startRotate;
	private GameObject[] Rings = new GameObject[3];
	private int ringsCreated = 0;
	/// <summary>
	/// Marker radius per ring, indexed by ringsCreated, so CreateRing must be called inner, middle,
	/// outer, as Start does.
	/// </summary>
	private float[] length = new float[] {0.5f, 1.6f, 3.5f};
	private AudioSource grindingSound;
	private bool soundStarted = false;
	private float startTime;

	void Start () {
		//inner ring
		Rings[0] = CreateRing(InnerRingImages, 3);
		//outer rings
		Rings[1] = CreateRing(MiddleRingImages, 6);
		Rings[2] = CreateRing(OuterRingImages, 12);

		grindingSound = GetComponent<AudioSource>();
	}
	
	void Update () {
		if(Input.GetKey("d")) { if(startRotate == true || startRotate == null) { startRotate = true;} }
		if(Input.GetKey("a")) { if(startRotate == false || startRotate == null) { startRotate = false;} }

		if(startRotate == false) {Rotate(-1.5f);}
		if(startRotate == true) {Rotate(1.5f);}

		if(Input.GetKey("a") || Input.GetKey("d") || startRotate != null) {
			if(!soundStarted) {
				startTime = Time.time;
				soundStarted = true;
			}
			// Lerp clamps its factor to 0..1, so the volume reaches 1 after 0.2 seconds.
			grindingSound.volume = Mathf.Lerp(0,1,(Time.time - startTime)*5);
		}
		else {
			if(soundStarted) {
				startTime = Time.time;
				soundStarted = false;
			}
			grindingSound.volume = Mathf.Lerp(1,0,Time.time-startTime);
			grindingSound.volume = 0;
		}
	}

	private GameObject CreateRing(Sprite[] images, int size) {
		GameObject ring = new GameObject();

		for(int i = 0; i < size; i+= 1) {
			GameObject emptyRoom = new GameObject();
			GameObject emptyCharacter = new GameObject();
			emptyRoom.tag = "Room";
			emptyCharacter.tag = "WizardCatDragon";

			//Add Numbers to the outer ring
			if(size == 12) {
				// Only the 12-room outer ring gets number sprites, so NumberImages needs at least
				// 12 entries.
				GameObject num = new GameObject();
				num.transform.Rotate(Vector3.back * 15);
				num.transform.parent = emptyRoom.transform; 
				num.AddComponent<SpriteRenderer>().sprite = NumberImages[i];
				num.transform.localPosition = new Vector3(0,0,-1);
			}

			// Types cycle warrior, ranger, mage around each ring, and images is indexed by type,
			// so it needs at least 3 sprites.
			int type = i % 3;

			//set room type
			Room room = emptyRoom.AddComponent<Room>();
			switch(type) {
			case 0:
				room.type = Room.roomType.warriorDead;
				break;
			case 1:
				room.type = Room.roomType.rangerDead;
				break;
			case 2:
				room.type = Room.roomType.mageDead;
				break;

			}

			BoxCollider2D collider = emptyRoom.AddComponent<BoxCollider2D>();
			SpriteRenderer tempRenderer = emptyRoom.AddComponent<SpriteRenderer>();

			// The integer division is exact here: rooms sit 120, 60 or 30 degrees apart for 3, 6
			// or 12 rooms.
			int angle = (360 / size) * i;
			emptyCharacter.transform.parent = emptyRoom.transform;
			// Puts the marker at the ring's radius, half a room's width left of straight up; on
			// the outer ring that is -15 degrees at radius 3.5, about (-0.91, 3.38).
			emptyCharacter.transform.localPosition = new Vector3(Mathf.Sin(-(360 / size) * 0.5f * Mathf.PI / 180) * length[ringsCreated],Mathf.Cos(-(360 / size) * 0.5f * Mathf.PI / 180)  * length[ringsCreated],0);
			Vector3 colliderPosition = emptyCharacter.transform.localPosition;
			Vector3 scale;
			switch(ringsCreated) {
			case 0:
				scale = new Vector3(0.7f,1.5f,0.9f);
				colliderPosition.x = -0.7f;
				colliderPosition.y = colliderPosition.y + 0.5f;
				break;
			case 1:
				scale = new Vector3(1.5f,1f,1.5f);
				colliderPosition.x = colliderPosition.x + -0.1f;
				colliderPosition.y = colliderPosition.y + 0.7f;
				break;
			case 2:
				scale = new Vector3(1.5f,1f,1.5f);
				colliderPosition.x = colliderPosition.x + -0.1f;
				colliderPosition.y = colliderPosition.y + 0.7f;
				break;
			default:
				scale = new Vector3(1f,1f,1f);
				break;
			}
			collider.size = scale;
			collider.transform.Rotate(Vector3.forward * 45);
			collider.isTrigger = true;
			tempRenderer.sprite = images[type];
			collider.offset = colliderPosition;

			emptyRoom.transform.Rotate(Vector3.back * angle);
			emptyRoom.transform.parent = ring.transform;
		}
		ringsCreated += 1;
		return ring;
	}

	private void Rotate(float RotateSpeed) {
		for(int i = 0; i < 3; i++) {
			// The speed is negated for the middle ring only and restored right after.
			if(i==1) {RotateSpeed = -RotateSpeed;}

			Rings[i].transform.Rotate(Vector3.back * RotateSpeed);

			if(i==1) {RotateSpeed = -RotateSpeed;}
		}

		// Spinning with D from 0, the outer ring goes 358.5, 357, and so on, and stops at 331.5,
		// since 331.5 % 30 = 1.5.
		if(Rings[2].transform.eulerAngles.z % 30 < 2) {
			startRotate = null;
		}
	}
}
