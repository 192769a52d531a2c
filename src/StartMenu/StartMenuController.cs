/*
 * Runs a start menu where start, quit and sound each show their own panel and hide the other two.
 * No on either prompt hides all three. Yes on start loads Tutorial, and Yes on quit exits.
 */
using UnityEngine;

public class StartMenuController : MonoBehaviour {
	public GameObject startPanel;
	public GameObject quitPanel;
	public GameObject soundPanel;

	// Use this for initialization
	void Start () {
		DisableOuterPanels();
	}

	void DisableOuterPanels() {
		startPanel.SetActive(false);
		quitPanel.SetActive(false);
		soundPanel.SetActive(false);
	}

	//Menu
	public void OnStart() {
		startPanel.SetActive(true);
		quitPanel.SetActive(false);
		soundPanel.SetActive(false);
	}
	public void OnQuit() {
		startPanel.SetActive(false);
		quitPanel.SetActive(true);
		soundPanel.SetActive(false);
	}
	public void OnSound() {
		startPanel.SetActive(false);
		quitPanel.SetActive(false);
		soundPanel.SetActive(true);
	}

	//Action
	public void OnStartYes() {
		Application.LoadLevel("Tutorial");
	}
	public void OnStartNo() {
		DisableOuterPanels();
	}
	public void OnQuitYes() {
		Application.Quit();
	}
	public void OnQuitNo() {
		DisableOuterPanels();
	}
	public void OnSoundPlus() {
		// AudioListener.volume is a global gain from 0 to 1, and each press moves it by 0.1.
		AudioListener.volume += 0.1F;
	}
	public void OnSoundMin () {
		AudioListener.volume -= 0.1F;
	}
}
