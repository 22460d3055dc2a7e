using UnityEngine;

public class Die : MonoBehaviour {	
	public float howLong = 3f;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Called every frame, it reschedules the destroy, and the last call is the one that holds.
		Destroy(gameObject, howLong);
	}
}
