using UnityEngine;

public class HorseHrdelTrigger : MonoBehaviour {
	public GameObject[] pipes;
	public int i;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	/// <summary>
	/// Touching a "Hardel" object makes every pipe a solid, non-kinematic body so physics lets it
	/// fall.
	/// </summary>
	void OnTriggerEnter(Collider col)
	{
				
				if (col.gameObject.tag == "Hardel") {
			print("collide");
				for(int i=0;i<pipes.Length;i++)
				{
					pipes[i].GetComponent<Rigidbody>().isKinematic = false;
					pipes[i].GetComponent<BoxCollider>().isTrigger=false;
				}
				}
	}

}
