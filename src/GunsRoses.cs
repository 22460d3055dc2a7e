/*
 * Counts hits on three golems through trigger contacts with objects tagged golemLeg1, golemLeg2 or
 * golemLeg3. Each hit takes 10 from that golem's 100 health and calls its death at 0 or below.
 * Once all three report isDead, it plays winSound and waits 6 seconds. It then stores 1 under the
 * PlayerPrefs key L2 and calls changeLevel with 9 at quality level 4 or 5, otherwise with 7.
 */
using UnityEngine;

public class GunsRoses : MonoBehaviour {
    public GameObject golem1;
    public GameObject golem2;
    public GameObject golem3;
    private GolemScript golemScript1;
    private GolemScript golemScript2;
    private GolemScript golemScript3;
    public GameObject Black;
    GUIFade Blackscript;
    float nextHit;
    float endTimer;
    bool queueWin;
    public AudioClip winSound;
    int GolemHealth1 = 100;
    int GolemHealth2 = 100;
    int GolemHealth3 = 100;


    // Use this for initialization
    void Start() {
        Debug.Log("Quality: " + QualitySettings.GetQualityLevel());
        golemScript1 = golem1.GetComponent(typeof(GolemScript)) as GolemScript;
        golemScript2 = golem2.GetComponent(typeof(GolemScript)) as GolemScript;
        golemScript3 = golem3.GetComponent(typeof(GolemScript)) as GolemScript;
        // All three golem objects and Black must hold the named components, because Update calls
        // into them every frame.
        Blackscript = Black.GetComponent(typeof(GUIFade)) as GUIFade;

    }

    // Update is called once per frame
    void Update() {
        // !queueWin makes the win sound and timer start just once.
        if (golemScript1.isDead() && golemScript2.isDead() && golemScript3.isDead() && !queueWin) {
            queueWin = true;
            endTimer = Time.time + 6;

            audio.PlayOneShot(winSound);
        }

        // queueWin is never cleared, so after the deadline this block runs on every later frame.
        if (queueWin && Time.time > endTimer) {
            PlayerPrefs.SetInt("L2", 1);
            if (QualitySettings.GetQualityLevel() == 5 || QualitySettings.GetQualityLevel() == 4) {
                Blackscript.changeLevel(9);
            } else {
                Blackscript.changeLevel(7);
            }
        }
    }

    void OnTriggerEnter(Collider other) {
        // nextHit is shared by all three legs, so any hit blocks hits on every golem for 0.3
        // seconds.
        if (other.gameObject.tag == "golemLeg1" && Time.time > nextHit) {
            nextHit = Time.time + 0.3f;
            audio.Play();
            GolemHealth1 = GolemHealth1 - 10;
            // Ten hits take health from 100 to 0, so the tenth hit calls death; any further hits
            // call it again.
            if (GolemHealth1 <= 0) {
                golemScript1.death();
            } else {
                Debug.Log("HIT Golem1: " + GolemHealth1);
            }
        }

        if (other.gameObject.tag == "golemLeg2" && Time.time > nextHit) {
            nextHit = Time.time + 0.3f;
            audio.Play();
            GolemHealth2 = GolemHealth2 - 10;

            if (GolemHealth2 <= 0) {
                golemScript2.death();
            } else {
                Debug.Log("HIT Golem2: " + GolemHealth2);
            }
        }

        if (other.gameObject.tag == "golemLeg3" && Time.time > nextHit) {
            nextHit = Time.time + 0.3f;
            audio.Play();
            GolemHealth3 = GolemHealth3 - 10;

            if (GolemHealth3 <= 0) {
                golemScript3.death();
            } else {
                Debug.Log("HIT Golem3: " + GolemHealth3);
            }
        }
    }
}
