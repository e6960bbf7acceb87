// The level's scene, built in code as Unity would load it: the objects that the HUD's inspector
// fields and look-ups use, with their names, tags, children and components; and the device input,
// one command at a time, with the frames that follow it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds every object that HudCameraScript's fields and look-ups use, runs one first frame, then
/// lets Do feed one input command with its frames and Status print one line of HUD state. The
/// constructor clears the whole scene and all preferences first, so each new Level starts from
/// nothing.
/// </summary>
public class Level {
	/// <summary>
	/// Seconds per frame: each FrameLoop.Step gets this as Time.deltaTime, so one second of waiting
	/// is 50 frames.
	/// </summary>
	public const float frame = 0.02f;
	/// <summary>
	/// The index sets each button's x as 2 * i - 7, so pause sits at -7 and gear at 7, two units
	/// apart. These names are also the BUTTON argument of Do and the keys of buttons.
	/// </summary>
	public static readonly string[] buttonNames = { "pause", "horn", "light", "camera", "start", "race", "break", "gear" };
	/// <summary>
	/// Status pairs these tags by index with its five HUD flags, so the two orders must stay
	/// aligned.
	/// </summary>
	public static readonly string[] checkpointTags = { "startPosition", "endPosition", "gasStation", "repairShop", "sleepingPosition" };

	public readonly string levelName;
	public readonly HudCameraScript hud;
	public readonly Dictionary<string, GameObject> buttons = new Dictionary<string, GameObject>();
	public readonly Dictionary<string, GameObject> checkpoints = new Dictionary<string, GameObject>();

	/// <summary>
	/// Reset and DeleteAll come first so that a second Level in the same process, as the tests
	/// build, keeps no objects, no queued input and no saved GameOver, Earning or Time from the
	/// previous run.
	/// </summary>
	public Level(int level, int truck) {
		FrameLoop.Reset();
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("Level", level);
		PlayerPrefs.SetInt("Truck", truck);

		GameObject hudCamera = Make("HUD Camera");
		// ScreenPointToRay starts rays at the camera's z and sends them along +z, so from z -10 a
		// ray meets the buttons at z 0.
		hudCamera.transform.position = new Vector3(0, 0, -10);
		hud = hudCamera.AddComponent<HudCameraScript>();
		hud.HudCamera = hudCamera.AddComponent<Camera>();
		hud.hudObj = Make("hudObj");
		for (int i = 0; i < buttonNames.Length; i++) {
			GameObject button = buttons[buttonNames[i]] = Make(buttonNames[i], hud.hudObj);
			// Every button sits at y -4. For example, camera (index 3) is at x -1. Click and touch
			// aim at exactly this point, and the unit-size box colliders of neighbours two units
			// apart never overlap.
			button.transform.position = new Vector3(2 * i - 7, -4, 0);
			button.AddComponent<SpriteRenderer>();
			button.AddComponent<BoxCollider>();
		}
		hud.pauseButton = buttons["pause"];
		hud.hornButton = buttons["horn"];
		hud.lightButton = buttons["light"];
		hud.cameraButton = buttons["camera"];
		hud.startButton = buttons["start"];
		hud.raceButton = buttons["race"];
		hud.breakButton = buttons["break"];
		hud.gearButton = buttons["gear"];
		hud.startButtonHelp = Make("start help", hud.hudObj, false);
		GameObject lifeAndTime = Make("life and time", hud.hudObj);
		hud.timeBar = Make("time bar", lifeAndTime);
		hud.timeBar.transform.localScale = new Vector3(0.866f, 1, 1);
		hud.lifesNumber = Make("lives", lifeAndTime);
		hud.lifesNumber.AddComponent<TextMesh>();
		// 0.1 is also the scale that the crash test expects the lives text to return to after its
		// pulse.
		hud.lifesNumber.transform.localScale = new Vector3(0.1f, 0.1f, 1);
		hud.insideView = Make("inside view", hud.hudObj);
		hud.outsideView = Make("outside view", hud.hudObj, false);

		hud.objectiveDialog = Make("objective dialog");
		hud.objectiveDialog.transform.position = new Vector3(0, -5, 0);
		hud.objectiveDialog.AddComponent<SpriteRenderer>();
		hud.objectiveText = Make("objective text", hud.objectiveDialog);
		hud.objectiveText.AddComponent<TextMesh>();
		hud.levelStrip = Make("level strip");
		// The level start test expects the strip near x 0 after two seconds and at -8 after 1.1
		// more.
		hud.levelStrip.transform.position = new Vector3(8, 2, 0);
		hud.levelStrip.AddComponent<SpriteRenderer>();
		// With no parent, its activeInHierarchy does not follow hudObj, which the pause test
		// expects to be hidden while this menu shows.
		hud.pauseMenu = Make("pause menu", null, false);
		hud.pauseMainMenuButton = Make("main menu", hud.pauseMenu);
		hud.pauseRestartButton = Make("restart", hud.pauseMenu);
		hud.pauseResumeButton = Make("resume", hud.pauseMenu);
		// No field is set for the checklist. FindWithTag matches the tag exactly and only on
		// active objects, so the tag is its only link.
		Make("checklist").tag = "CheckList";

		GameObject[] trucks = new GameObject[4], insideCameras = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			trucks[i] = Make("Truck" + (i + 1));
			trucks[i].AddComponent<AudioSource>();
			trucks[i].AddComponent<DriveScript>();
			// The lights start off. Transform.FindChild still reaches inactive children, which the
			// light test relies on.
			Make("Head Lights", trucks[i], false);
			insideCameras[i] = Make("inside camera", trucks[i]);
		}
		hud.driveTrucks = trucks;
		(hud.Truck1, hud.Truck2, hud.Truck3, hud.Truck4) = (trucks[0], trucks[1], trucks[2], trucks[3]);
		(hud.InSideCamera1, hud.InSideCamera2, hud.InSideCamera3, hud.InSideCamera4) = (insideCameras[0], insideCameras[1], insideCameras[2], insideCameras[3]);
		// Both fields hold one object, so deactivating it through either field hides it for both.
		hud.OutSideCamera = hud.outsideCamera = Make("outside camera", null, false);
		hud.OutSideCamera.AddComponent<SmoothFollowCSharp>();

		hud.progressBar = Make("progress bar", null, false);
		hud.progressBar.AddComponent<Animation>();
		// Animation only records the clip name given to Play. The fill command sends
		// progressBarFinished to this object, and AnimationEventsScript raises its event from that
		// message.
		hud.progressBar.AddComponent<AnimationEventsScript>();
		// Each checkpoint is named and tagged alike, so Find and FindWithTag reach it while it is
		// active. The dictionary still holds it for reach after it is deactivated.
		foreach (string tag in checkpointTags) (checkpoints[tag] = Make(tag)).tag = tag;
		Make("Map");
		hud.fireControls = Make("fire controls", null, false);
		Make("New Text", hud.fireControls);
		hud.waterTruck = Make("water truck", null, false);
		hud.fireDestination = Make("fire destination", null, false);
		hud.explosiveObject = Make("explosive object", null, false);
		hud.mapIndicator = Make("map indicator", null, false);

		// Only the names matter: AudioSource writes "sound: " plus the clip name, which the tests
		// look for in the output.
		hud.hornClip = new AudioClip { name = "horn" };
		hud.breakClip = new AudioClip { name = "brake" };
		hud.busStartClip = new AudioClip { name = "engine start" };
		hud.busSoundClip = new AudioClip { name = "engine" };
		hud.crashSoundClip = new AudioClip { name = "crash" };
		hud.lightSoundClip = new AudioClip { name = "light switch" };

		// Program stops once loadedLevelName differs from levelName. The single Step then runs
		// Awake and Start on the scripts of active objects only.
		Application.LoadLevel(levelName = "Level_" + level);
		FrameLoop.Step(frame);
	}

	/// <summary>
	/// Registers the object in the scene list through the GameObject constructor. Scripts on an
	/// object made inactive get no Awake, Start or Update until it and its parents are active.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, bool active = true) {
		GameObject made = new GameObject(name);
		made.transform.parent = parent?.transform;
		made.SetActive(active);
		return made;
	}

	// One input command, then its frames: wait SECONDS, click|touch|release BUTTON, reach TAG, fill,
	// leave, crash or resume.
	public void Do(string command) {
		// Splits at the first space only, so the argument keeps any later spaces. A bare word such
		// as fill leaves the argument empty.
		string[] words = command.Trim().Split(' ', 2);
		string argument = words.Length > 1 ? words[1] : "";
		switch (words[0]) {
		case "wait":
			// Runs seconds / frame frames, rounded: 1.1 gives 55 frames and 0.01 rounds to none.
			// The return skips the shared step below, so the count is exact.
			for (int i = (int)Math.Round(float.Parse(argument, CultureInfo.InvariantCulture) / frame); i > 0; i--) FrameLoop.Step(frame);
			return;
		case "click":
			// An unknown button name throws from the dictionary look-up. The down press lasts one
			// frame, because Step clears input after each frame.
			Input.mousePosition = buttons[argument].transform.position;
			Input.mouseDown = true;
			FrameLoop.Step(frame);
			// The up flag is seen on the shared step below, so a click spans two frames.
			Input.mouseUp = true;
			break;
		case "touch":
		case "release":
			Vector3 spot = buttons[argument].transform.position;
			// The touch lasts exactly one frame, since Step empties touches afterwards.
			Input.touches.Add(new Touch { position = new Vector2(spot.x, spot.y), phase = words[0] == "touch" ? TouchPhase.Began : TouchPhase.Ended });
			break;
		case "reach": hud.showProgressBar(checkpoints[argument]); break;
		// SendMessage does nothing while the progress bar is inactive in the hierarchy, so fill
		// only counts while a bar is showing.
		case "fill": hud.progressBar.SendMessage("progressBarFinished"); break;
		case "leave": hud.hideProgressBar(); break;
		case "crash": hud.consumeLife(); break;
		case "resume": hud.resumeFunction(); break;
		default: throw new ArgumentException("unknown command: " + command);
		}
		FrameLoop.Step(frame);
	}

	static string Shown(params GameObject[] objects) {
		// Keeps argument order and joins only objects active in the hierarchy. It gives an empty
		// string when none are shown.
		return string.Join(",", objects.Where(o => o.activeInHierarchy).Select(o => o.name));
	}

	public static string SpriteOf(GameObject button) {
		// "-" means no sprite has ever been assigned. A button without a SpriteRenderer would
		// throw.
		return button.GetComponent<SpriteRenderer>().sprite?.name ?? "-";
	}

	// One line of what the HUD shows.
	public string Status() {
		// The order follows checkpointTags, so sleepStation pairs with sleepingPosition.
		bool[] flags = { hud.startPosition, hud.endPosition, hud.gasStation, hud.repairShop, hud.sleepStation };
		// The lives text carries its own leading space, for example " x 4". The invariant culture
		// keeps the decimal point the same on every machine.
		return string.Format(CultureInfo.InvariantCulture,
			"time {0:0.00} lives{1} earning {2} gear {3} | race {4} brake {5} gear {6} start {7} light {8} | shown: {9} | truck z {10:0.00} pitch {11:0.00} | visits: {12}",
			hud.mytime, hud.lifesNumber.GetComponent<TextMesh>().text, hud.earning, hud.direction,
			SpriteOf(hud.raceButton), SpriteOf(hud.breakButton), SpriteOf(hud.gearButton), SpriteOf(hud.startButton), SpriteOf(hud.lightButton),
			Shown(hud.startButtonHelp, hud.pauseMenu, hud.insideView, hud.outsideView, hud.fireControls),
			hud.Truck.transform.position.z, hud.Truck.audio.pitch, string.Join(",", checkpointTags.Where((tag, i) => flags[i])));
	}
}
