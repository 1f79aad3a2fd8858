// Plays the engine's part for one level on the stand-in in stubs/: builds the objects a scene
// would hold, wires the scripts' fields, runs the frames and sends the triggers and key presses.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Program {
	static GameObject Make (string name, bool active = true, float x = 0, float z = 0) {
		GameObject made = new GameObject (name) { tag = name };
		made.SetActive (active);
		made.transform.position = new Vector3 (x, 0, z);
		made.AddComponent<BoxCollider> ().isTrigger = true;
		return made;
	}

	public static void Main (string[] args) {
		// With no arguments Level4 is played; a second argument of fail puts a destroy trigger
		// where the end marker would be and stops the horse there. The build index is the number
		// after the five letters of Level, so Level4 gives 4.
		string level = args.Length > 0 ? args[0] : "Level4";
		bool fail = args.Length > 1 && args[1] == "fail";
		Engine.LoadLevel (level, int.Parse (level.Substring (5)));
		GAMEStates states = Make ("GAMEStates").AddComponent<GAMEStates> ();
		foreach (var field in typeof (GAMEStates).GetFields ())
			if (field.FieldType == typeof (GameObject)) field.SetValue (states, Make (field.Name, "Canvasbtn butttons SmoythCam".Contains (field.Name)));
		ComPleteCamLerp resultCam = Make ("resultCam").AddComponent<ComPleteCamLerp> ();
		GameObject horse = Make ("horse");
		Rigidbody body = horse.AddComponent<Rigidbody> ();
		CompletePoint point = horse.AddComponent<CompletePoint> ();
		point.states = states;
		JumpPointTrigger jump = horse.AddComponent<JumpPointTrigger> ();
		jump.anim = horse.AddComponent<Animation> ();
		for (int i = 1; i <= 11; i++)
			typeof (JumpPointTrigger).GetField ("jumpdistance" + i).SetValue (jump, Make ("jump" + i, true, 7, 20 * i).transform);
		HorseHrdelTrigger hurdle = horse.AddComponent<HorseHrdelTrigger> ();
		hurdle.pipes = new[] { Make ("pipe1", true, -1, 70), Make ("pipe2", true, 1, 70) };
		foreach (GameObject pipe in hurdle.pipes) pipe.AddComponent<Rigidbody> ().isKinematic = true;
		List<GameObject> course = new List<GameObject> { Make ("Hardel", true, 0, 70) };
		// The cylinders stand 45 apart in z, with x alternating: Cylinder1 at (5, 45), Cylinder2
		// at (-5, 90), up to Cylinder4 at (-5, 180). The end marker follows at z 225.
		for (int i = 1; i <= 4; i++) course.Add (Make ("Cylinder" + i, true, i % 2 * 10 - 5, 45 * i));
		course.Add (Make (fail ? "destroy" : "Complete", true, 0, 225));
		GameObject[] arrows = new GameObject[5];
		for (int i = 0; i < 5; i++) {
			arrows[i] = Make ("arrow" + (i + 1), i == 0, 0, 45 * i);
			// Only arrow1 starts shown. Arrow i points at course entry i + 1, so arrow1 to arrow4
			// aim at the four cylinders and arrow5 at the end marker.
			arrows[i].AddComponent<Arrow> ().points = course[i + 1].transform;
			typeof (CompletePoint).GetField (arrows[i].name).SetValue (point, arrows[i]);
		}

		Dictionary<string, string> seen = new Dictionary<string, string> ();
		void Show (string what, object value) {
			// Prints a state only when its text changes, so the output lists changes rather than
			// one line per frame.
			if (seen.GetValueOrDefault (what) != what + ": " + value) Console.WriteLine (seen[what] = what + ": " + value);
		}
		for (int frame = 1; ; frame++) {
			float was = horse.transform.position.z;
			// The horse advances a third of a unit per frame, scaled by the time scale, until its
			// body turns kinematic. In the fail run it also halts at z 225.
			if (!body.isKinematic && !(fail && was >= 225)) horse.transform.position = new Vector3 (0, 0, was + Time.timeScale / 3);
			// ToArray lets reached objects be removed from course while looping over them. Each is
			// sent only once, and only if no script has already destroyed it.
			foreach (GameObject reached in course.Where (o => o.transform.position.z <= horse.transform.position.z).ToArray ()) {
				course.Remove (reached);
				if (Engine.scene.Contains (reached)) horse.SendMessage ("OnTriggerEnter", reached.GetComponent<Collider> ());
			}
			// Escape is held on frames 30 and 90, first to pause and then to resume.
			Engine.Frame (1f / 60, frame == 30 || frame == 90 ? new[] { KeyCode.Escape } : new KeyCode[0]);
			if (frame == 300) states.camSwitch ();
			GameObject shown = arrows.First (a => a.activeSelf);
			Show ("arrow", shown.name + " turned " + shown.transform.eulerAngles.y.ToString ("0") + " degrees");
			Show ("clip", jump.anim.IsPlaying ("horseJump") ? "horseJump" : "horseRun");
			Show ("pipes", hurdle.pipes[0].GetComponent<Rigidbody> ().isKinematic ? "standing" : "falling");
			Show ("paused", states.pause.activeSelf);
			Show ("camera", states.frntCam.activeSelf ? "front" : "smooth");
			Show ("result", states.failed.activeSelf ? "failed" : states.complete.activeSelf ? "complete" : "none");
			Show ("saved", "opl " + PlayerPrefs.GetInt ("opl") + ", locii " + PlayerPrefs.GetInt ("locii"));
			Show ("body kinematic", body.isKinematic);
			// The run ends on the first frame, after a result panel shows, in which the horse did
			// not move.
			if (seen["result"] != "result: none" && horse.transform.position.z == was) break;
		}
		states.resetvalue ();
		Show ("loading", states.loading.activeSelf);
		Console.WriteLine ("result camera turned " + resultCam.transform.eulerAngles.y.ToString ("0.#") + " degrees");
	}
}
