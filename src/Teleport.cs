/*
 * When a collider tagged golem1, golem2 or golem3 enters this trigger, asks the GUIFade on Black
 * to change to level 1, 5 or 8.
 */
using UnityEngine;

public class Teleport : MonoBehaviour {
	public GameObject Black;
	private GUIFade Blackscript;
	// Use this for initialization
	void Start () {
		Blackscript = Black.GetComponent(typeof(GUIFade)) as GUIFade;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other){
		if(other.gameObject.tag == "golem1"){
			Blackscript.changeLevel(1);
		}
		if(other.gameObject.tag == "golem2"){
			Blackscript.changeLevel(5);
		}
		if(other.gameObject.tag == "golem3"){
			Blackscript.changeLevel(8);
		}
	}
}
