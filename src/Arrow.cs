using UnityEngine;

/// <summary>
/// Turns this object every frame so its forward axis faces the assigned points transform.
/// </summary>
public class Arrow : MonoBehaviour {
	public Transform points;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		transform.LookAt (points);
	}
}
