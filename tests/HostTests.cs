/*
 * Plays scripted sessions through Host.Do and checks the status line it returns, covering the menu
 * panels, level changes, wheel turning, spawning, deaths and both endings. Each test starts from a
 * new Host, which loads StartMenu again.
 */
using System;
using System.IO;
using Xunit;

public class HostTests {
	/// <summary>
	/// Confirming start loads Tutorial, as StartLoadsTutorialThenGame checks; the space press that
	/// follows leaves it for Game.
	/// </summary>
	static Host Game() {
		var h = new Host();
		h.Do("press OnStartYes");
		h.Do("key space");
		return h;
	}

	/// <summary>
	/// Each send waits 30 frames, 0.6 s at 0.02 s per frame, longer than the 0.5 s delay Host gives
	/// the indicator.
	/// </summary>
	static void Send(Host h, int count, string click) {
		for (int i = 0; i < count; i++) {
			h.Do(click);
			h.Do("wait 30");
		}
	}

	[Fact]
	public void MenuPanelsAndSound() {
		var h = new Host();
		Assert.Equal("StartMenu start: False quit: False sound: False volume: 1.0", h.Do("wait 1"));
		Assert.Equal("StartMenu start: True quit: False sound: False volume: 1.0", h.Do("press OnStart"));
		Assert.Equal("StartMenu start: False quit: True sound: False volume: 1.0", h.Do("press OnQuit"));
		Assert.Equal("StartMenu start: False quit: False sound: True volume: 1.0", h.Do("press OnSound"));
		Assert.EndsWith("volume: 1.1", h.Do("press OnSoundPlus"));
		Assert.EndsWith("volume: 1.0", h.Do("press OnSoundMin"));
		Assert.Equal("StartMenu start: False quit: False sound: False volume: 1.0", h.Do("press OnQuitNo"));
		Assert.Equal("Quit", h.Do("press OnQuitYes"));
	}

	[Fact]
	public void StartLoadsTutorialThenGame() {
		var h = new Host();
		Assert.Equal("Tutorial", h.Do("press OnStartYes"));
		Assert.Equal("Tutorial", h.Do("click 1"));
		Assert.StartsWith("Game", h.Do("click 0"));
	}

	[Fact]
	public void WheelTurnsStopsAtStepAndGrinds() {
		var h = Game();
		// Five frames of d turn the rings 7.5 degrees, 1.5 per frame, the middle one the other
		// way; 352.5 is 360 - 7.5.
		Assert.Contains("rings: 352.5 7.5 352.5 sound: 0.4", h.Do("key d 5"));
		Assert.Contains("rings: 331.5 28.5 331.5 sound: 0.0", h.Do("wait 30"));
		h.Do("key a 5");
		Assert.Contains("rings: 0 0 0 sound: 0.0", h.Do("wait 30"));
	}

	[Fact]
	public void SpawnsWhereTheMouseAimsAfterDelay() {
		var h = Game();
		var s = h.Do("click 0 700 300");
		Assert.Contains("left: 19", s);
		Assert.EndsWith("minions: 1 (4.5, 0.0, 0.0)", s);
		// A second click inside the delay leaves the count at 19.
		Assert.Contains("left: 19", h.Do("click 1"));
		h.Do("wait 30");
		s = h.Do("click 2 100 300");
		Assert.Contains("left: 18", s);
		Assert.EndsWith(" (-4.5, 0.0, 0.0)", s);
	}

	[Fact]
	public void MinionDiesInItsRoomAndIsCarriedInAnother() {
		var h = Game();
		Assert.Contains("left: 19 bar: 1 hearts: 5 deaths: 1 marked: 0 minions: 0", h.Do("click 1 400 300"));
		Assert.Contains("deaths: 0", h.Do("wait 55"));
		h.Do("click 0");
		Assert.EndsWith("minions: 1 (-0.0, -3.5, 0.0)", h.Do("wait 19"));
		Assert.EndsWith("minions: 1 (-0.9, -2.8, 0.0)", h.Do("key d 12"));
	}

	[Fact]
	public void DragonMarkAfterFiveDeathsDropsAtSlot() {
		var h = Game();
		Send(h, 5, "click 1 400 300");
		Assert.Contains("bar: 0 hearts: 5 deaths: 1 marked: 1 minions: 1", h.Do("click 0"));
		Assert.Contains("marked: 0", h.Do("wait 20"));
	}

	[Fact]
	public void FiveAtTheCentreWinForThePlayer() {
		var h = Game();
		Send(h, 5, "click 0 400 300");
		Assert.Contains("hearts: 2", h.Do("wait 1"));
		Assert.Contains("hearts: 0", h.Do("wait 60"));
		Assert.Equal("PlayerWins", h.Do("wait 50"));
		Assert.Equal("PlayerWins", h.Do("click 0"));
		Assert.StartsWith("Game", h.Do("key space"));
	}

	[Fact]
	public void GodWinsWhenAllTwentyAreSentAndDead() {
		var h = Game();
		Send(h, 19, "click 1 400 300");
		Send(h, 1, "click 0");
		Assert.Contains("left: 0 bar: 4 hearts: 5 deaths: 0 marked: 0 minions: 1", h.Do("click 1"));
		Assert.Equal("GodWins", h.Do("wait 90"));
	}

	[Fact]
	public void ProbeLogsColliderAboveClickAndWorldPoint() {
		var h = Game();
		var log = new StringWriter();
		Console.SetOut(log);
		h.Do("click 0 400 300");
		h.Do("click 0 0 600");
		// Screen centre (400, 300) maps to the camera position (0, 0, -10); the top-left corner
		// (0, 600) maps to x = (0 - 400) * 10 / 600 = -6.7 and y = (600 - 300) * 10 / 600 = 5.0,
		// with no collider above it, hence Null.
		Assert.Equal("UnityEngine.BoxCollider2D\n(0.0, 0.0, -10.0)\nNull\n(-6.7, 5.0, -10.0)\n", log.ToString());
	}
}
