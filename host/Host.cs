/*
 * Runs the game from typed commands with no engine: Application.load points at Build, which
 * creates each level's objects in code when a scene loads. Do turns a command into key, mouse or
 * menu input, steps that many frames and returns Status, one line describing the loaded level.
 * Main feeds it console lines until the game quits or input ends.
 */
using System.Linq;
using UnityEngine;
using static UnityEngine.Object;

// The start: builds each level as its scene would hold it and plays it from typed commands.
public class Host {
	MinionIndicator indicator;
	AudioSource grinding;

	public Host() {
		// Application fields are static, so a second Host in the same process would otherwise
		// start already quit.
		Application.quitting = false;
		Application.load = Build;
		Application.LoadLevel("StartMenu");
		Step();
	}

	static void Main() {
		var host = new Host();
		string line;
		while (!Application.quitting && (line = System.Console.ReadLine()) != null) System.Console.WriteLine(host.Do(line));
	}

	public string Do(string line) {
		var w = line.Split(' ');
		// Frames to run: "key d 5" holds d for 5, "wait 30" runs 30, and any other command,
		// including "key space" with no count, runs 1.
		int n = w.Length > 2 && w[0] == "key" ? int.Parse(w[2]) : w[0] == "wait" ? int.Parse(w[1]) : 1;
		// A click without coordinates, such as "click 1", keeps the last mouse position.
		if (w[0] == "click" && w.Length > 3) Input.mousePosition = new Vector3(int.Parse(w[2]), int.Parse(w[3]), 0);
		if (w[0] == "press") foreach (var m in FindObjectsOfType<StartMenuController>()) m.gameObject.SendMessage(w[1]);
		for (int i = 0; i < n; i++) {
			if (w[0] == "key") Input.held.Add(w[1]);
			// Frame clears Input.down after every frame, so a press counts only on the first; for
			// clicks w[1] is the button number that GetMouseButtonDown looks for.
			if (i == 0 && (w[0] == "key" || w[0] == "click")) Input.down.Add(w[1]);
			Step();
		}
		// Frame never clears held, so without this keys would stay down into the next command.
		Input.held.Clear();
		return Status();
	}

	void Step() {
		var level = Application.loadedLevelName;
		Application.Frame();
		// A level switch builds the new scene at the end of a frame, so a second frame runs its
		// Start and Update before Status reads it.
		if (level != Application.loadedLevelName) Application.Frame();
	}

	string Status() {
		var level = Application.loadedLevelName;
		if (Application.quitting) return "Quit";
		if (level == "StartMenu") {
			var m = FindObjectsOfType<StartMenuController>()[0];
			return $"{level} start: {m.startPanel.activeSelf} quit: {m.quitPanel.activeSelf} sound: {m.soundPanel.activeSelf} volume: {AudioListener.volume:F1}";
		}
		if (level != "Game") return level;
		var units = FindObjectsOfType<Unit>();
		var rings = FindObjectsOfType<Room>().Select(r => r.transform.parent).Distinct().Select(t => t.eulerAngles.z);
		// bar is the shown sprite's index in DragonSprites, hearts the DrawTexture calls of the
		// last frame, and marked the units whose first child is active.
		return $"{level} rings: {string.Join(" ", rings)} sound: {grinding.volume:F1} left: {indicator.MinionsLeftDisplay.text} bar: {System.Array.IndexOf(indicator.DragonSprites, indicator.NinjaBar.sprite)} hearts: {GUI.draws} deaths: {FindObjectsOfType<Death>().Length} marked: {units.Count(u => u.transform.GetChild(0).gameObject.activeSelf)} minions: {units.Length}" + string.Concat(units.Select(u => " " + u.transform.position));
	}

	/// <summary>
	/// Inactive, so FindObjectsOfType and the frame loop skip it, while root copies made by
	/// Instantiate come out active.
	/// </summary>
	static GameObject Prefab() {
		var g = new GameObject();
		g.SetActive(false);
		return g;
	}

	static Sprite[] Sprites(int n) => Enumerable.Range(0, n).Select(i => new Sprite()).ToArray();

	/// <summary>
	/// Called by Frame after the old scene is destroyed; any level other than the three named gets
	/// a BackScript.
	/// </summary>
	void Build(string level) {
		var o = new GameObject();
		if (level == "StartMenu") {
			var menu = o.AddComponent<StartMenuController>();
			menu.startPanel = new GameObject();
			menu.quitPanel = new GameObject();
			menu.soundPanel = new GameObject();
		}
		else if (level == "Tutorial") o.AddComponent<Starter>();
		else if (level != "Game") o.AddComponent<BackScript>();
		else {
			o.tag = "MainCamera";
			o.transform.position = new Vector3(0, 0, -10);
			o.AddComponent<Test>().camera = o.AddComponent<Camera>();

			var wheel = new GameObject();
			grinding = wheel.AddComponent<AudioSource>();
			var rotator = wheel.AddComponent<WheelRotator>();
			rotator.InnerRingImages = Sprites(3);
			rotator.MiddleRingImages = Sprites(3);
			rotator.OuterRingImages = Sprites(3);
			rotator.NumberImages = Sprites(12);

			var death = Prefab();
			death.AddComponent<Death>();
			death.AddComponent<AudioSource>();
			death.AddComponent<ParticleSystem>();

			var mi = new GameObject { tag = "MinionIndicator" };
			indicator = mi.AddComponent<MinionIndicator>();
			indicator.Spawner = new GameObject();
			indicator.Spawner.transform.parent = mi.transform;
			indicator.Spawner.transform.localPosition = new Vector3(0, -4.5f, 0);
			indicator.Minions = new GameObject[3];
			for (int i = 0; i < 3; i++) {
				var minion = indicator.Minions[i] = Prefab();
				var unit = minion.AddComponent<Unit>();
				unit.type = (Unit.unitType)i;
				unit.speed = .05f;
				unit.deathPrefab = death;
				minion.AddComponent<BoxCollider2D>().size = new Vector2(.3f, .3f);
				// An inactive child that Status reads through GetChild(0) as the marked flag;
				// copies keep it inactive.
				Prefab().transform.parent = minion.transform;
			}
			indicator.NinjaBar = new GameObject().AddComponent<SpriteRenderer>();
			indicator.DragonSprites = Sprites(6);
			indicator.NinjaBar.sprite = indicator.DragonSprites[0];
			indicator.MinionsLeftDisplay = new GameObject().AddComponent<TextMesh>();
			indicator.delay = .5f;

			var centre = new GameObject();
			centre.AddComponent<CenterThingy>().Heart = new Texture2D();
			var box = centre.AddComponent<BoxCollider2D>();
			box.size = new Vector2(.5f, .5f);
			// Frame sends OnTriggerEnter2D only for pairs in which at least one collider is a
			// trigger.
			box.isTrigger = true;
		}
	}
}
