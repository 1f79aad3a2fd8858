/*
 * Handles the triggers this body enters. A "destroy" tag slows time and reports failure to
 * GAMEStates. A "Complete" tag slows time, removes the marker, reports the finish, and later
 * freezes this body. Each named cylinder checkpoint is consumed and shows the next arrow.
 */
using UnityEngine;
using System.Collections;

public class CompletePoint : MonoBehaviour {
	public GAMEStates states;
	public GameObject arrow1;
	public GameObject arrow2;
	public GameObject arrow3;
	public GameObject arrow4;
	public GameObject arrow5;
	// Use this for initialization
	void Start () {

	
	}

	// Update is called once per frame
	void Update () {
		
	}


	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "destroy") {
			Time.timeScale = 0.1f;
			states.isfailed();
		}
		if (col.gameObject.tag == "Complete") {
					print("finish");
					Time.timeScale = 0.1f;
					Destroy (col.gameObject);
			states.isfinish();

			StartCoroutine("Waitw");
		}
		// Cylinder1 through Cylinder4 are checkpoints taken in order. Hitting CylinderN leaves
		// only arrow N+1 active, so arrow1 is hidden from the first checkpoint onward.
		if(col.gameObject.name == "Cylinder1")
		{
			Destroy(col.gameObject);
			arrow2.SetActive(true);
			arrow1.SetActive(false);
			arrow3.SetActive(false);
			arrow4.SetActive(false);
			arrow5.SetActive(false);
		}
		if(col.gameObject.name == "Cylinder2")
		{
			Destroy(col.gameObject);
			arrow2.SetActive(false);
			arrow1.SetActive(false);
			arrow3.SetActive(true);
			arrow4.SetActive(false);
			arrow5.SetActive(false);
		}
		if(col.gameObject.name == "Cylinder3")
		{
			Destroy(col.gameObject);
			arrow2.SetActive(false);
			arrow1.SetActive(false);
			arrow3.SetActive(false);
			arrow4.SetActive(true);
			arrow5.SetActive(false);
		}
		if(col.gameObject.name == "Cylinder4")
		{
			Destroy(col.gameObject);
			arrow2.SetActive(false);
			arrow1.SetActive(false);
			arrow3.SetActive(false);
			arrow4.SetActive(false);
			arrow5.SetActive(true);
		}
	}

	IEnumerator Waitw()
	{
		// WaitForSeconds counts scaled time, so at the 0.1 scale set above this lasts about five
		// real seconds.
		yield return new WaitForSeconds (0.5f); 
		gameObject.GetComponent<Rigidbody> ().isKinematic = true;
		}
}
