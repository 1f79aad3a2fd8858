/*
 * Runs the level's result and pause flow. CompletePoint calls isfailed or isfinish, which hide the
 * HUD and start a frame counter. Update advances the counter and, on the 30th count, shows the
 * fail or complete panel and raises the static pause flag. Escape toggles pause while no result
 * panel is shown. The class also alternates two cameras and records progress in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;

public class GAMEStates : MonoBehaviour {
	public GameObject failed;
	public GameObject Canvasbtn;
	public GameObject SmoythCam;
	public GameObject frntCam;
	public int b;
	public int count;
	public GameObject pause;
	public GameObject complete;
	public GameObject butttons;
	public GameObject loading;

	/// <summary>
	/// Static, so it persists across scene loads; resetvalue clears it.
	/// </summary>
	public static bool ispauseActive;
	bool isfail;
	bool iscom;
	/// <summary>
	/// 0 means no result is pending. From 1, it counts Update frames until it reaches 30.
	/// </summary>
	int resultDelay=0;
	// Use this for initialization
	void Start () {
		resultDelay = 0;
		
	}


	// Update is called once per frame
	void Update () {
		if (resultDelay > 0) {
			resultDelay ++;
			// Starting from 1, the panel appears 29 frames later. At 60 fps that is about half a
			// second, and it does not depend on the time scale.
			if(resultDelay == 30)
			{
				resultDelay = 0;
				ispauseActive = true;

				if(isfail)
				{
					failed.SetActive(true);
				}
				if(iscom)
				{
					complete.SetActive(true);
				}
			}

		}
		if (ispauseActive) {
			StartCoroutine ("waiter");

		

		} 
		else if (resultDelay == 0) {
					// While not paused and no result is pending, volume and time scale return to
					// normal every frame, so CompletePoint's 0.1 slowdown holds through a result.
					AudioListener.volume = 1f;

				
					Time.timeScale = 1f;

				}
		if (Input.GetKeyDown (KeyCode.Escape) && !failed.activeSelf && !complete.activeSelf) {
			// Visible gameplay buttons mean the game is running, so Escape pauses; otherwise
			// Escape resumes.
			if(butttons.activeSelf)
			{
			ispause (true);
			}else{
				ispause(false);
			}

		}

	}

	public void ispause(bool a)
	{
		if (a) {
						Canvasbtn.SetActive (false);
						butttons.SetActive(false);
						pause.SetActive (true);
						ispauseActive = true;


				} else {
						Canvasbtn.SetActive (true);
						butttons.SetActive(true);
						pause.SetActive (false);
						ispauseActive = false;

				}
	}


	IEnumerator waiter()
	{
		yield return new WaitForSeconds (2f);
	
		
	}


	public void camSwitch()
	{
		// The count cycles 1, 2, 0: the first press shows the front camera, and the second
		// restores the smooth camera.
		count ++;
		if (count == 1) {

			SmoythCam.SetActive (false);
			frntCam.SetActive (true);
		

				}
		if (count == 2) {

			SmoythCam.SetActive (true);
			frntCam.SetActive (false);
			count=0;
		
				}

	}
	public void isfailed()
	{
		// A second report is ignored while the counter runs, so a finish and a failure cannot both
		// start.
		if (resultDelay == 0) {

			Canvasbtn.SetActive (false);
			butttons.SetActive(false);
			resultDelay = 1;
			isfail = true;
				}

		}
	public void isfinish()
	{
		// These key writes happen even if a result is already pending.
		if (Application.loadedLevelName == "Level4") {
			PlayerPrefs.SetInt("locii",1);
				}
		if (Application.loadedLevelName == "Level8") {
			PlayerPrefs.SetInt("locii",2);
				}
		if (Application.loadedLevelName == "Level5") {
			PlayerPrefs.SetInt("locii",3);
				}

		if (resultDelay == 0) {
			if (Application.loadedLevelName != "Level30") {

				// Keeps the highest completed build index in "opl"; a missing key reads as 0.
				if(PlayerPrefs.GetInt("opl")<Application.loadedLevel)
				PlayerPrefs.SetInt("opl",Application.loadedLevel);

			} 
			resultDelay = 1;
			iscom=true;
			Canvasbtn.SetActive (false);
						butttons.SetActive(false);
		
				}

	}
	public void resetvalue(){
		ispauseActive = false;
		loading.SetActive (true);
	}
}
