/*
 * Breaks a pane once when the Player-tagged object enters or is already inside its trigger,
 * playing its animation and sound and removing this object 1.4 s later. When slowMe is set, it
 * also calls reduce on PlayerGlassScript to cut the fall speed.
 */
using UnityEngine;

public class glassScript : MonoBehaviour {
	private GameObject player;
	private PlayerGlassScript playerGlassScript;
	public GameObject actualGlass;
	
	private bool broken = false;
	public bool slowMe;
	
	void Start () {
		player = GameObject.FindGameObjectWithTag("Player");
		playerGlassScript = player.GetComponent(typeof(PlayerGlassScript)) as PlayerGlassScript;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnTriggerEnter(Collider other) {
        if (other.gameObject.tag == "Player" && broken == false) {
			broken = true;
            actualGlass.animation.Play();
			audio.pitch = 1f;
			audio.Play();
			Destroy(gameObject, 1.4f);
			
			if (slowMe) {
				playerGlassScript.reduce();
			}
        }
	}
	
	/// <summary>
	/// Covers a player already inside the trigger; broken keeps the effects to a single run.
	/// </summary>
	void OnTriggerStay(Collider other) {
        if (other.gameObject.tag == "Player" && broken == false) {
			broken = true;
            actualGlass.animation.Play();
			audio.pitch = 1f;
            audio.Play();
			Destroy(gameObject, 1.4f);
			
			if (slowMe) {
				playerGlassScript.reduce();
			}
        }
	 }
}
