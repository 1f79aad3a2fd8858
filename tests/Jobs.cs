using System.Linq;
using UnityEngine;
using Xunit;

// One class, so the tests run one at a time: the scene, ispauseActive and PlayerPrefs are static.
public class Jobs {
	static GameObject Make (string name, bool active = true) {
		GameObject made = new GameObject (name) { tag = name };
		made.SetActive (active);
		made.AddComponent<BoxCollider> ().isTrigger = true;
		return made;
	}

	static void Frames (int count, params KeyCode[] keys) {
		for (int i = 0; i < count; i++) Engine.Frame (1f / 60, keys);
	}

	static void Touch (Component horse, string tag) {
		horse.gameObject.SendMessage ("OnTriggerEnter", Make (tag).GetComponent<Collider> ());
	}

	/// <summary>
	/// Sets each public GameObject field to a new object named after it, active only when its name
	/// occurs in shown, which is a substring test.
	/// </summary>
	static void Wire (object script, string shown) {
		foreach (var field in script.GetType ().GetFields ())
			if (field.FieldType == typeof (GameObject)) field.SetValue (script, Make (field.Name, shown.Contains (field.Name)));
	}

	// A new scene with the panels and arrows wired as the inspector would, after its first frame.
	static CompletePoint Scene (string level = "Level1") {
		Engine.LoadLevel (level, int.Parse (level.Substring (5)));
		// These are reset by hand because the pause flag and time scale are static and an earlier
		// test can leave them changed. LoadLevel clears only the scene and the coroutines.
		GAMEStates.ispauseActive = false;
		Time.timeScale = 1;
		CompletePoint horse = Make ("horse").AddComponent<CompletePoint> ();
		horse.gameObject.AddComponent<Rigidbody> ();
		horse.states = Make ("GAMEStates").AddComponent<GAMEStates> ();
		Wire (horse.states, "Canvasbtn butttons SmoythCam");
		Wire (horse, "arrow1");
		// This frame runs Start on both scripts before any test acts.
		Frames (1);
		return horse;
	}

	[Fact]
	public void ArrowFacesItsPoints () {
		Arrow arrow = Scene ().arrow1.AddComponent<Arrow> ();
		arrow.points = Make ("Cylinder1").transform;
		arrow.points.position = new Vector3 (10, 0, 10);
		Frames (1);
		// The arrow stands at the origin, so a point at (10, 0, 10) gives atan2(10, 10) = 45
		// degrees of yaw, and a point at (-10, 0, 0) gives -90.
		Assert.Equal (45, arrow.transform.eulerAngles.y, 3);
		arrow.points.position = new Vector3 (-10, 0, 0);
		Frames (1);
		Assert.Equal (-90, arrow.transform.eulerAngles.y, 3);
	}

	[Fact]
	public void ResultCameraEasesToNinety () {
		ComPleteCamLerp cam = Scene ().gameObject.AddComponent<ComPleteCamLerp> ();
		Frames (2);
		// Two frames of 1/60 s are expected to turn it 90 × 1.5 / 60 = 2.25 degrees, and ten
		// seconds more to bring it within 0.01 of 90.
		Assert.Equal (90 * 1.5f / 60, cam.transform.eulerAngles.y, 3);
		Frames (600);
		Assert.Equal (90, cam.transform.eulerAngles.y, 2);
	}

	[Fact]
	public void CylindersShowTheNextArrow () {
		CompletePoint horse = Scene ();
		GameObject[] arrows = { horse.arrow1, horse.arrow2, horse.arrow3, horse.arrow4, horse.arrow5 };
		for (int i = 1; i <= 4; i++) {
			Touch (horse, "Cylinder" + i);
			Assert.DoesNotContain (Engine.scene, made => made.name == "Cylinder" + i);
			// Touching Cylinder i must remove that cylinder and leave only arrow i + 1, at index
			// i, shown.
			for (int a = 0; a < 5; a++) Assert.Equal (a == i, arrows[a].activeSelf);
		}
	}

	[Fact]
	public void FailingShowsTheFailedPanelOnce () {
		CompletePoint horse = Scene ();
		GAMEStates states = horse.states;
		Touch (horse, "destroy");
		Assert.True (Time.timeScale == 0.1f && !states.Canvasbtn.activeSelf && !states.butttons.activeSelf);
		Frames (10);
		Touch (horse, "Complete");
		// At time scale 0.1 each frame advances 1/600 s, so the failed panel must still be hidden
		// after 28 frames and shown after the 29th. The Complete touch in between must not show
		// the complete panel.
		Frames (18);
		Assert.False (states.failed.activeSelf);
		Frames (1);
		Assert.True (states.failed.activeSelf && GAMEStates.ispauseActive && !states.complete.activeSelf);
	}

	[Theory]
	[InlineData ("Level8", 0, 8, 2)]
	[InlineData ("Level4", 8, 8, 1)]
	[InlineData ("Level5", 0, 5, 3)]
	[InlineData ("Level30", 5, 5, 0)]
	public void FinishingSavesAndStopsTheHorse (string level, int opl, int savedOpl, int locii) {
		CompletePoint horse = Scene (level);
		GAMEStates states = horse.states;
		PlayerPrefs.SetInt ("opl", opl);
		PlayerPrefs.SetInt ("locii", 0);
		Touch (horse, "Complete");
		Assert.DoesNotContain (Engine.scene, made => made.tag == "Complete");
		Assert.True (!states.Canvasbtn.activeSelf && !states.butttons.activeSelf);
		Assert.True (PlayerPrefs.GetInt ("opl") == savedOpl && PlayerPrefs.GetInt ("locii") == locii);
		Frames (10);
		// After finishing, a destroy touch must not bring up the failed panel.
		Touch (horse, "destroy");
		Frames (18);
		Assert.False (states.complete.activeSelf || horse.gameObject.GetComponent<Rigidbody> ().isKinematic);
		Frames (1);
		Assert.True (states.complete.activeSelf && !states.failed.activeSelf);
		Assert.False (horse.gameObject.GetComponent<Rigidbody> ().isKinematic);
		// One frame of 4.6 s is expected to make the horse's body kinematic.
		Engine.Frame (4.6f);
		Assert.True (horse.gameObject.GetComponent<Rigidbody> ().isKinematic);
	}

	[Fact]
	public void EscapePausesAndResumes () {
		GAMEStates states = Scene ().states;
		Frames (1, KeyCode.Escape);
		// The pause panel is checked only after a second frame with no key held.
		Frames (1);
		Assert.True (states.pause.activeSelf && GAMEStates.ispauseActive);
		Assert.False (states.Canvasbtn.activeSelf || states.butttons.activeSelf);
		Frames (1, KeyCode.Escape);
		Assert.False (states.pause.activeSelf || GAMEStates.ispauseActive);
		Assert.True (states.Canvasbtn.activeSelf && states.butttons.activeSelf);
		// Unpaused, one frame must restore both the time scale and the volume to 1.
		Time.timeScale = AudioListener.volume = 0.5f;
		Frames (1);
		Assert.True (Time.timeScale == 1 && AudioListener.volume == 1);
		states.failed.SetActive (true);
		// With the failed panel shown, Escape must leave the pause panel hidden.
		Frames (1, KeyCode.Escape);
		Assert.False (states.pause.activeSelf);
	}

	[Fact]
	public void CamSwitchAlternatesTheCameras () {
		GAMEStates states = Scene ().states;
		for (int call = 1; call <= 3; call++) {
			states.camSwitch ();
			Assert.True (states.frntCam.activeSelf == (call != 2) && states.SmoythCam.activeSelf == (call == 2));
		}
	}

	[Fact]
	public void ResetValueShowsLoading () {
		GAMEStates states = Scene ().states;
		GAMEStates.ispauseActive = true;
		states.resetvalue ();
		Assert.True (!GAMEStates.ispauseActive && states.loading.activeSelf);
	}

	[Fact]
	public void HardelDropsThePipes () {
		HorseHrdelTrigger horse = Scene ().gameObject.AddComponent<HorseHrdelTrigger> ();
		horse.pipes = new[] { Make ("pipe1"), Make ("pipe2") };
		foreach (GameObject pipe in horse.pipes) pipe.AddComponent<Rigidbody> ().isKinematic = true;
		Touch (horse, "destroy");
		// Each pipe adds its Rigidbody's isKinematic and its BoxCollider's isTrigger, so two pipes
		// give four words.
		string Pipes () => string.Concat (horse.pipes.Select (pipe => $"{pipe.GetComponent<Rigidbody> ().isKinematic} {pipe.GetComponent<BoxCollider> ().isTrigger} "));
		Assert.Equal ("True True True True ", Pipes ());
		Touch (horse, "Hardel");
		Assert.Equal ("False False False False ", Pipes ());
	}

	[Fact]
	public void JumpPointsPlayTheJump () {
		JumpPointTrigger horse = Scene ().gameObject.AddComponent<JumpPointTrigger> ();
		horse.anim = horse.gameObject.AddComponent<Animation> ();
		for (int i = 1; i <= 11; i++) {
			Transform point = Make ("jump" + i).transform;
			point.position = new Vector3 (0, 0, 100 * i);
			typeof (JumpPointTrigger).GetField ("jumpdistance" + i).SetValue (horse, point);
		}
		Frames (1);
		Assert.True (horse.anim.IsPlaying ("horseRun"));
		// z 1108 is 8 past the eleventh point at 1100. At the origin the nearest point is 100
		// away, and the run clip plays.
		horse.transform.position = new Vector3 (0, 0, 1108);
		Frames (1);
		Assert.True (horse.anim.IsPlaying ("horseJump"));
	}
}
