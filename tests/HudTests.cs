// Each test builds the example's level and drives the HUD with the example's input commands.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds a fresh Level, so the static scene, input and preferences begin empty. Sound
/// lines are checked in the captured console output.
/// </summary>
public class HudTests {
	readonly StringWriter output = new StringWriter();

	/// <summary>
	/// Output is redirected before the Level is built, so sounds from its first frame are captured
	/// too.
	/// </summary>
	Level Play(int levelNumber, int truck, params string[] commands) {
		Console.SetOut(output);
		Level level = new Level(levelNumber, truck);
		foreach (string command in commands) level.Do(command);
		return level;
	}

	static string SpriteOf(Level level, string button) {
		return Level.SpriteOf(level.buttons[button]);
	}

	[Fact]
	public void LevelStartSetsTimeLivesTruckObjectiveAndStrip() {
		// Indexed by level number: level 0 gets 150 lives, then each run of four levels drops one
		// life, ending with 1 for levels 17 to 20.
		int[] lives = { 150, 5, 5, 5, 5, 4, 4, 4, 4, 3, 3, 3, 3, 2, 2, 2, 2, 1, 1, 1, 1 };
		for (int n = 0; n <= 20; n++) {
			HudCameraScript hud = Play(n, 1).hud;
			// Level 0 gets 15300 seconds, levels 19 and 20 get 400, and the rest get 300.
			float time = n == 0 ? 15300 : n >= 19 ? 400 : 300;
			Assert.Equal((lives[n], time), (hud.lifes, hud.totalTime));
			Assert.Equal(" " + time + " Sec", hud.objectiveText.GetComponent<TextMesh>().text);
		}
		Level level = Play(9, 3, "wait 2");
		// Two seconds in, only the chosen truck, here the third, is still active.
		Assert.Equal(new[] { false, false, true, false }, level.hud.driveTrucks.Select(t => t.activeSelf));
		Assert.Same(level.hud.Truck3, level.hud.Truck);
		Assert.Equal("l9", level.hud.levelStrip.GetComponent<SpriteRenderer>().sprite.name);
		Assert.InRange(level.hud.levelStrip.transform.position.x, -0.1f, 0.1f);
		level.Do("wait 1.1");
		Assert.Equal(-8f, level.hud.levelStrip.transform.position.x);
	}

	[Fact]
	public void Level0HidesLifeTimeAndChecklistStopsTheClockAndTakesLivesAtOnce() {
		// On level 0 the clock stays at 15300, and two back-to-back crashes take two lives (150 to
		// 148). Elsewhere the second crash is ignored.
		Level level = Play(0, 1, "wait 2", "crash", "crash");
		Assert.Equal(15300f, level.hud.mytime);
		Assert.False(level.hud.timeBar.activeInHierarchy);
		Assert.False(level.hud.checkListDialog.activeSelf);
		Assert.Equal(148, level.hud.lifes);
	}

	[Fact]
	public void ClockCountsDownAndTimeUpEndsTheGame() {
		// After 100 of 300 seconds (5000 frames) about 200 remain. The range absorbs float drift.
		Level level = Play(1, 1, "wait 100");
		Assert.InRange(level.hud.mytime, 199.9f, 200.1f);
		// The bar's drawn width is timeBarValue plus 0.14.
		Assert.Equal((150, level.hud.timeBarValue + 0.14f), (level.hud.earning, level.hud.timeBar.transform.localScale.x));
		// After 259 seconds, with 41 left, the level still runs. One more second, reaching 40
		// left, ends it with TimeUp and no earning.
		level.Do("wait 159");
		Assert.Equal("Level_1", Application.loadedLevelName);
		level.Do("wait 1");
		Assert.Equal(("Game Over", "TimeUp", 0), (Application.loadedLevelName, PlayerPrefs.GetString("GameOver"), PlayerPrefs.GetInt("Earning")));
	}

	[Fact]
	public void EarningBandsShareTheirEdgesWithTheLowerBand() {
		// Pausing stops the clock, so each set bar value holds. Each wait of 0.02 runs the single
		// frame that recomputes earning.
		Level level = Play(1, 1, "click pause");
		// Each edge belongs to the band below it: 0.8 earns 150, not 200; 0.5 earns 120; 0.3 earns
		// 90.
		foreach ((float bar, int earning) in new[] { (0.81f, 200), (0.8f, 150), (0.5f, 120), (0.3f, 90), (0.01f, 90) }) {
			level.hud.timeBarValue = bar;
			level.Do("wait 0.02");
			Assert.Equal(earning, level.hud.earning);
		}
	}

	[Fact]
	public void CrashTakesOneLifePerPulseAndNoLivesEndTheGame() {
		// The second crash falls inside the first one's pulse and is ignored, so 5 lives drop to
		// 4. After the 1.2 second pulse, the next crash takes a life again.
		Level level = Play(1, 1, "crash", "crash");
		Assert.Equal((4, " x 4"), (level.hud.lifes, level.hud.lifesNumber.GetComponent<TextMesh>().text));
		Assert.Contains("sound: crash", output.ToString());
		level.Do("wait 1.2");
		Assert.Equal(0.1f, level.hud.lifesNumber.transform.localScale.x);
		level.Do("crash");
		Assert.Equal(3, level.hud.lifes);
		// Level 17 has a single life, so one crash ends the game with Crash.
		Play(17, 1, "crash");
		Assert.Equal(("Game Over", "Crash"), (Application.loadedLevelName, PlayerPrefs.GetString("GameOver")));
	}

	[Fact]
	public void TimeUpAndNoLivesInOneFrameSaveCrash() {
		// With 40 seconds left, time-up and the last life lost land in one frame. The test expects
		// Crash to be the reason saved.
		Level level = Play(17, 1);
		level.hud.mytime = 40;
		level.Do("crash");
		Assert.Equal("Crash", PlayerPrefs.GetString("GameOver"));
	}

	[Fact]
	public void PedalsDriveTheTruckAndAnyReleaseResetsThem() {
		// Pressing race before the engine starts shows the start help and still sets raceOn.
		Level level = Play(1, 2, "touch race");
		DriveScript drive = level.hud.driveScript;
		Assert.True(level.hud.startButtonHelp.activeSelf && drive.raceOn);
		Assert.Equal("Race1", SpriteOf(level, "race"));
		level.Do("release race");
		level.Do("click start");
		level.Do("release gear");
		level.Do("touch race");
		level.Do("wait 1");
		// The truck moves on 51 frames: the touch frame plus the 50 of the wait. At speed 10 and
		// accelerator 1, that is 51 × 0.02 × 10 = 10.2.
		Assert.Equal((1f, 10.2f), (drive.accelerator, (float)Math.Round(level.hud.Truck2.transform.position.z, 2)));
		level.Do("touch break");
		level.Do("wait 1");
		Assert.Equal(10.2f, (float)Math.Round(level.hud.Truck2.transform.position.z, 2));
		Assert.Equal("Break1", SpriteOf(level, "break"));
		Assert.Contains("sound: brake", output.ToString());
		// Releasing any button, here horn, resets both pedals and their sprites.
		level.Do("release horn");
		Assert.Equal(("Race", "Break", 0f, false), (SpriteOf(level, "race"), SpriteOf(level, "break"), drive.accelerator, drive.raceOn));
	}

	[Fact]
	public void GearReleaseCyclesForwardReverseNeutral() {
		Level level = Play(1, 1);
		// Each gear release steps forward (1), reverse (-1), neutral (0), in that order.
		foreach ((float direction, string sprite) in new[] { (1f, "Gear1"), (-1f, "Gear3"), (0f, "Gear2") }) {
			level.Do("release gear");
			Assert.Equal((direction, sprite), (level.hud.direction, SpriteOf(level, "gear")));
		}
	}

	[Fact]
	public void StartButtonStartsTheEngineAndRacingRaisesItsPitch() {
		Level level = Play(1, 4, "click start", "touch race", "wait 1");
		Assert.Equal(1, level.hud.driveScript.engineStart);
		Assert.Equal("EngineOn", SpriteOf(level, "start"));
		Assert.Contains("sound: engine, looped, after 1 s", output.ToString());
		Assert.Contains("sound: engine start", output.ToString());
		// Holding race for a second raises the engine pitch. Releasing it and waiting two seconds
		// brings the pitch back to about 1.
		Assert.InRange(level.hud.Truck4.audio.pitch, 1.4f, 2.02f);
		level.Do("release race");
		level.Do("wait 2");
		Assert.InRange(level.hud.Truck4.audio.pitch, 0.99f, 1.01f);
	}

	[Fact]
	public void HornPlaysAndLightButtonTogglesTheHeadLights() {
		Level level = Play(1, 3, "click horn", "click light");
		GameObject lights = level.hud.Truck3.transform.FindChild("Head Lights").gameObject;
		Assert.Contains("sound: horn", output.ToString());
		Assert.Contains("sound: light switch", output.ToString());
		Assert.Equal(("HeadlightOn", true), (SpriteOf(level, "light"), lights.activeSelf));
		level.Do("click light");
		Assert.Equal(("HeadlightOff", false), (SpriteOf(level, "light"), lights.activeSelf));
		level.Do("click horn");
		// After the second horn click, the test expects three sound sources on the truck.
		Assert.Equal(3, level.hud.Truck3.components.OfType<AudioSource>().Count());
	}

	[Fact]
	public void CameraButtonSwitchesViewsAndTheOutsideCameraFollowsTheTruck() {
		Level level = Play(1, 2, "click start", "release gear", "touch race", "click camera", "wait 0.5");
		HudCameraScript hud = level.hud;
		Assert.True(hud.outsideView.activeSelf && !hud.insideView.activeSelf && !hud.InSideCamera2.activeSelf);
		Vector3 truck = hud.Truck2.transform.position, camera = hud.OutSideCamera.transform.position;
		Assert.True(truck.z > 5);
		// The outside camera stands 2 above and 10 behind the truck, the follow script's defaults.
		Assert.Equal((truck.y + 2, truck.z - 10), (camera.y, camera.z));
		level.Do("click camera");
		Assert.True(!hud.OutSideCamera.activeSelf && hud.InSideCamera2.activeInHierarchy && hud.insideView.activeSelf);
	}

	[Fact]
	public void PauseHidesTheHudBrakesStopsTheClockAndIgnoresButtons() {
		// The start and light clicks come while paused and are expected to have no effect, so the
		// light sprite stays unset.
		Level level = Play(1, 1, "click start", "release gear", "touch race", "click pause", "click start", "click light");
		HudCameraScript hud = level.hud;
		float time = hud.mytime, z = hud.Truck1.transform.position.z;
		level.Do("wait 1");
		Assert.Equal((time, z), (hud.mytime, hud.Truck1.transform.position.z));
		Assert.True(hud.pauseMenu.activeSelf && !hud.hudObj.activeSelf);
		Assert.Equal("-", SpriteOf(level, "light"));
		level.Do("resume");
		level.Do("wait 1");
		Assert.True(hud.mytime < time && hud.Truck1.transform.position.z > z && hud.hudObj.activeSelf && !hud.pauseMenu.activeSelf);
	}

	[Fact]
	public void CheckpointFillsThenSetsItsFlagAndShowsItsDialogAndTheChecklist() {
		// Reaching a checkpoint plays ShowProgress. Filling sets its flag, hides it and shows its
		// dialog. The dialog rises near y 0 within a second and is back at -5 after five. The
		// checklist shows at y 5 and has returned to -5 two seconds later.
		Level level = Play(1, 1, "reach gasStation");
		HudCameraScript hud = level.hud;
		Assert.Equal("ShowProgress", hud.progressBar.animation.playing);
		level.Do("fill");
		Assert.True(hud.gasStation && !level.checkpoints["gasStation"].activeSelf);
		Assert.Equal("GasStation", hud.objectiveDialog.GetComponent<SpriteRenderer>().sprite.name);
		level.Do("wait 1");
		Assert.InRange(hud.objectiveDialog.transform.position.y, -0.1f, 0.1f);
		level.Do("wait 4");
		Assert.Equal((-5f, 5f), (hud.objectiveDialog.transform.position.y, hud.checkListDialog.transform.position.y));
		level.Do("wait 2");
		Assert.Equal(-5f, hud.checkListDialog.transform.position.y);
	}

	[Fact]
	public void OneCheckpointFillsAtATimeUntilItFinishesOrIsLeft() {
		// The second reach comes while startPosition is still filling and is ignored. The gas
		// station is later left unfilled, so only the start and repair flags end up set.
		Level level = Play(1, 1, "reach startPosition", "reach gasStation", "fill", "leave", "reach gasStation", "leave", "reach repairShop", "fill");
		HudCameraScript hud = level.hud;
		Assert.Equal((true, false, true), (hud.startPosition, hud.gasStation, hud.repairShop));
		level.Do("leave");
		Assert.True(!hud.progressBar.activeSelf && hud.progressBar.animation.playing == null);
	}

	// Reaches and fills the checkpoints named by letter: s, e, g, r, p as in Level.checkpointTags.
	Level Visit(int levelNumber, string tags) {
		// The letters s, e, g, r and p map, through their index in "segrp", to checkpointTags.
		// Each letter becomes a reach followed by a fill.
		return Play(levelNumber, 1, tags.SelectMany(tag => new[] { "reach " + Level.checkpointTags["segrp".IndexOf(tag)], "fill" }).ToArray());
	}

	[Fact]
	public void FinishingCheckpointSavesTheLevelAndHandsOverToTheFirePhase() {
		// On level 5, visiting s and g reveals the fire target; visiting e afterwards finishes the
		// level.
		HudCameraScript hud = Visit(5, "sg").hud;
		Assert.True(hud.fireDestination.activeSelf && hud.explosiveObject.activeSelf && hud.mapIndicator.activeSelf);
		hud = Visit(5, "sge").hud;
		Assert.Equal(("LevelComplete", 200), (PlayerPrefs.GetString("GameOver"), PlayerPrefs.GetInt("Earning")));
		// Only a few frames pass in this run, so the saved Time stays close to the full 300
		// seconds.
		Assert.InRange(PlayerPrefs.GetInt("Time"), 298, 299);
		Assert.True(!hud.gameObject.activeSelf && GameObject.Find("Map") == null && !hud.outsideCamera.activeSelf && hud.waterTruck.activeSelf);
		Assert.Equal(1.1f, hud.fireControls.transform.Find("New Text").localScale.x, 3);
		Assert.All(hud.driveTrucks, truck => Assert.False(truck.activeSelf));
	}

	[Fact]
	public void EachLevelRevealsTheFireTargetOnItsVisitsAndFinishesOnItsOwnCheckpoint() {
		// Each entry reads finish:reveal for levels 1 to 20 in order. For example, "r:sg" means
		// level 9 reveals its fire target after s and g and finishes on r.
		string[] table = { "e:s", "g:s", "r:s", "p:s", "e:sg", "e:sr", "e:sp", "g:sp", "r:sg", "p:sr", "e:sgp", "e:sgr", "g:srp", "e:srp", "r:sp", "p:sgr", "e:sp", "g:sr", "e:sgrp", "e:sgrp" };
		for (int n = 1; n <= 20; n++) {
			string finish = table[n - 1].Substring(0, 1), reveal = table[n - 1].Substring(2);
			// Leaving out any single reveal checkpoint keeps the fire target hidden.
			foreach (char left in reveal) Assert.False(Visit(n, reveal.Replace(left.ToString(), "")).hud.fireDestination.activeSelf, "level " + n);
			Assert.True(Visit(n, reveal).hud.fireDestination.activeSelf, "level " + n);
			// Visiting the reveal checkpoints except the first, then the finish one, already shows
			// the fire controls.
			Assert.True(Visit(n, reveal.Substring(1) + finish).hud.fireControls.activeSelf, "level " + n);
		}
	}

	[Fact]
	public void GameOverBlocksTheHandOver() {
		// The crash takes level 17's only life. A later finish is expected to leave the HUD up and
		// hand nothing over to the fire phase.
		Level level = Play(17, 1, "crash", "reach endPosition", "fill", "wait 0.1");
		Assert.True(level.hud.gameObject.activeSelf && !level.hud.fireControls.activeSelf);
		Assert.Equal("Crash", PlayerPrefs.GetString("GameOver"));
	}
}
