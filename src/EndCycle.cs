/*
 * Ends the level once when the Player-tagged object enters or is already inside this trigger,
 * storing 1 under L3 in PlayerPrefs before calling endThisForGood.
 */
using UnityEngine;

public class EndCycle : MonoBehaviour {
	public GUITexture Black;
	private GUIFade BlackScript;
	private bool isTriggered = false;
	
	// Use this for initialization
	void Start () {
		BlackScript = Black.GetComponent(typeof(GUIFade)) as GUIFade;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	 void OnTriggerEnter(Collider other) {
        if (isTriggered == false && other.gameObject.tag == "Player") {
            isTriggered = true;
			PlayerPrefs.SetInt("L3", 1);
			BlackScript.endThisForGood();
        }
	 }
	
	/// <summary>
	/// Catches a player already inside the trigger.
	/// </summary>
	void OnTriggerStay(Collider other) {
        if (isTriggered == false && other.gameObject.tag == "Player") {
            isTriggered = true;
			PlayerPrefs.SetInt("L3", 1);
			BlackScript.endThisForGood();
        }
	 }
}
