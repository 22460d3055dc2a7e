using UnityEngine;

/// <summary>
/// The gear statue in flatland; FlowerCounter stands it up when the third Lego is collected.
/// </summary>
public class gearStatue : MonoBehaviour {
	
	public void standUp(){
		animation.Play();
	}
}
