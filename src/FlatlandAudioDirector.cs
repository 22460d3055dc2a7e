/*
 * Plays four voice lines in order: al1 at start, zimm 3 seconds later, al2 5.3 seconds after that,
 * then wiz 2 seconds later. Each step is driven by section and a deadline.
 */
using UnityEngine;
public class FlatlandAudioDirector : MonoBehaviour {
    public GameObject al1;
    public GameObject al2;
    public GameObject wiz;
    public GameObject zimm;
    /// <summary>
    /// Holds an absolute Time.time deadline, and Start overwrites this 10.
    /// </summary>
    float waitTime = 10.0f;
    int section = 1;

    // Use this for initialization
    void Start() {
        al1.audio.Play();
        waitTime = Time.time + 3.0f;
    }

    // Update is called once per frame
    void Update() {
        if (section == 1 && Time.time > waitTime) {
            waitTime = Time.time + 5.3f;
            section = 2;
            zimm.audio.Play();
        }
        if (section == 2 && Time.time > waitTime) {
            waitTime = Time.time + 2.0f;
            section = 3;
            al2.audio.Play();
        }
        if (section == 3 && Time.time > waitTime) {
            waitTime = Time.time + 2.0f;
            section = 4;
            wiz.audio.Play();
        }
    }
}
