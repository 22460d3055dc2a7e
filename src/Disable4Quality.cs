/*
 * Deactivates its GameObject in Start unless the flag for the current quality level, 0 to 5, is
 * set. All flags default to false, so every level meant to keep the object must be ticked. At a
 * level outside 0 to 5 no check matches and the object stays active.
 */
using UnityEngine;

public class Disable4Quality : MonoBehaviour {
    public bool enable0;
    public bool enable1;
    public bool enable2;
    public bool enable3;
    public bool enable4;
    public bool enable5;

    // Use this for initialization
    void Start() {
        // Each check reads the level afresh, and at most one can match.
        if (QualitySettings.GetQualityLevel() == 5 && !enable5) {
            this.gameObject.SetActive(false);
        }

        if (QualitySettings.GetQualityLevel() == 4 && !enable4) {
            this.gameObject.SetActive(false);
        }

        if (QualitySettings.GetQualityLevel() == 3 && !enable3) {
            this.gameObject.SetActive(false);
        }

        if (QualitySettings.GetQualityLevel() == 2 && !enable2) {
            this.gameObject.SetActive(false);
        }

        if (QualitySettings.GetQualityLevel() == 1 && !enable1) {
            this.gameObject.SetActive(false);
        }

        if (QualitySettings.GetQualityLevel() == 0 && !enable0) {
            this.gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update() {

    }
}
