using UnityEngine;

/// <summary>
/// Data-only marker for a button's ring and whether it is the highlighted version.
/// </summary>
public class ButtonType : MonoBehaviour {
	public ringType type;
	public versionType version;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public enum ringType {innerRing, outerRing}
	public enum versionType {normal, highlighted}
}
