/*
 * Lets the player, while inside the trigger and holding E, open a two-second window. A Lego
 * touching the trigger during that window is destroyed and counted with a sound. The third Lego
 * calls standUp on the gearStatue and passes 6 to changeLevel on the GUIFade.
 */
using UnityEngine;

public class FlowerCounter : MonoBehaviour {
    int legoCount = 0;
    public GameObject Black;
    public GameObject gear;
    GUIFade Blackscript;
    gearStatue gearScript;
    bool alakazam = false;
    float timer = 0;

    // Use this for initialization
    void Start() {
        Blackscript = Black.GetComponent(typeof(GUIFade)) as GUIFade;
        gearScript = gear.GetComponent(typeof(gearStatue)) as gearStatue;
    }

    // Update is called once per frame
    void Update() {
        if (alakazam && Time.time > timer) {
            alakazam = false;
        }
    }

    void OnTriggerStay(Collider other) {
        if (other.gameObject.tag == "Lego" && alakazam) {
            // Clearing alakazam before counting lets each cast take only one Lego.
            alakazam = false;
            legoCount++;
            Destroy(other.gameObject);
            audio.Play();
            Debug.Log("Legos: " + legoCount);
            if (legoCount == 3) {
                gearScript.standUp();
                Blackscript.changeLevel(6);
            }
        }

        if (other.gameObject.tag == "Player" && Input.GetKey(KeyCode.E)) {
            castSpell();
        }
    }

    public void castSpell() {
        // Holding E recasts on every physics step and pushes timer forward, so the window lasts
        // until 2 seconds after E is released.
        timer = Time.time + 2.0f;
        if (!alakazam) {
            alakazam = true;
        }
    }
}
