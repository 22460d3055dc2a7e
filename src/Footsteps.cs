using UnityEngine;

public class Footsteps : MonoBehaviour {
    float nextHit = 0;
    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    void OnTriggerEnter(Collider other) {

        // Plays at most one step sound per second, on entering Grass triggers.
        if (other.gameObject.tag == "Grass" & Time.time > nextHit) {
            nextHit = Time.time + 1.0f;
            audio.Play();
        }
    }
}
