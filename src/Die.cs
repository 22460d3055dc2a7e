using UnityEngine;

public class Die : MonoBehaviour {	
	public float howLong = 3f;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Called every frame, it adds another destroy; the first, due howLong seconds after the first
		// frame, is the one that holds.
		Destroy(gameObject, howLong);
	}
}
