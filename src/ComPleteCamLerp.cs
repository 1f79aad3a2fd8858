/*
 * Eases this object's Euler angles toward destEuler each frame, and holds the target yaw at
 * rotationAmount.
 */
using UnityEngine;

public class ComPleteCamLerp : MonoBehaviour {
	public float rotationAmount;
	public float rotationSpeed;
	public Vector3 destEuler = new Vector3 (0, 0, 0);
	Vector3 currEuler = new Vector3 (0, 0, 0);
	// Use this for initialization
	void Start () {
		rotationAmount = 90;
		rotationSpeed = 1.5f;
		transform.eulerAngles = destEuler;

	}

	// Update is called once per frame
	void Update () {
		
	
		// Each frame closes deltaTime×1.5 of the remaining gap, about 2.5% at 60 fps.
		currEuler = Vector3.Lerp(currEuler, destEuler, Time.deltaTime*rotationSpeed);
		transform.eulerAngles = currEuler;
		destEuler.y = rotationAmount;

	}
}
