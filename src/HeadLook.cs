using UnityEngine;

/// <summary>
/// Sits on a rider with an Animator and hands it the head look in the IK pass, the only time the
/// Animator takes it; the script that steers the head sets position and weight.
/// </summary>
public class HeadLook : MonoBehaviour {
	public Vector3 position;
	public float weight;
	private Animator anim;
	
	void Start () {
		anim = GetComponent<Animator>();
	}
	
	void OnAnimatorIK(int layerIndex) {
		anim.SetLookAtPosition(position);
		anim.SetLookAtWeight(weight);
	}
}
