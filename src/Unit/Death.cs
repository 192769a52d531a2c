using UnityEngine;

public class Death : MonoBehaviour {
	
	private AudioSource theSoundOfDeath;
	private ParticleSystem blood;

	// Use this for initialization
	void Start () {
		theSoundOfDeath = GetComponent<AudioSource>();
		blood = GetComponent<ParticleSystem>();
	}
	
	// Update is called once per frame
	void Update () {
		// Removes the effect when its particles stop, so a looping system would never be
		// destroyed.
		if(!blood.isPlaying) {
			Destroy(this.gameObject);
		}
	}
}
