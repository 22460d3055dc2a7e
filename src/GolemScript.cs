/*
 * Drives a golem that either patrols the location waypoints or, when playerGrown is set at Start,
 * chases the object tagged Player; once death is called it stays kneeling. Update measures the
 * distance to target and toggles the walkForward and swipe Animator bools. FixedUpdate turns the
 * golem toward target, and other scripts poll isDead. playerGrown picks the target only in Start,
 * so setting it later changes the distance thresholds but not what the golem follows.
 */
using UnityEngine;

public class GolemScript : MonoBehaviour {
    private GameObject Player;
    private GameObject target;
    private Animator anim;
    private float lookWeight;
    private float smoothNeck;
    private float lookSmoother = 3.0f;
    private Quaternion rotationTarget;
    public GameObject[] location;
    public int currentLocation;
    private float tempRange;
    private float restPeriod;
    private float nextHit;
    private bool walking;
    public bool playerGrown;
    public bool dead;

    // Use this for initialization
    void Start() {
        Player = GameObject.FindGameObjectWithTag("Player");
        anim = GetComponent<Animator>();
        if (!playerGrown) {
            target = location[currentLocation];
        } else {
            target = Player;
        }
    }

    // Update is called once per frame
    void Update() {
        // This runs even when dead, so target must stay assigned.
        tempRange = Vector3.Distance(transform.position, target.transform.position);

        if (!dead) {
            if (!playerGrown) {
                // On a patrol arrival within 10 units the golem stops, switches target, and rests
                // for 3 seconds.
                if (tempRange < 10 && walking) {
                    walking = false;
                    // Pre-increment: the index moves on to the next waypoint, then the target takes
                    // it; after the sixth (index 5) it wraps to 0, so location needs six entries.
                    if (currentLocation < 5) {
                        target = location[++currentLocation];
                    } else if (currentLocation >= 5) {
                        currentLocation = 0;
                        target = location[0];
                    }

                    anim.SetBool("walkForward", false);
                    restPeriod = Time.time + 3;
                } else if (tempRange >= 10 && Time.time > restPeriod && !walking) {
                    anim.SetBool("walkForward", true);
                    walking = true;

                }
            } else if (playerGrown) {
                // When chasing within 40 units it stops and swipes for at least 2 seconds. swipe
                // stays set until the player is 40 or more away.
                if (tempRange < 40 && walking) {
                    walking = false;
                    anim.SetBool("walkForward", false);
                    anim.SetBool("swipe", true);
                    restPeriod = Time.time + 2;
                } else if (tempRange >= 40 && Time.time > restPeriod && !walking) {
                    walking = true;
                    anim.SetBool("walkForward", true);
                    anim.SetBool("swipe", false);
                }
            }
        }
    }

    void FixedUpdate() {
        //LookAt Target
        if (!dead) {
            // The target's height is replaced by the golem's own before taking the direction.
            Vector3 relativePos = new Vector3(target.transform.position.x, transform.position.y, target.transform.position.z) - transform.position;
            rotationTarget = Quaternion.LookRotation(relativePos, Vector3.up);
            transform.rotation = Quaternion.Slerp(transform.rotation, rotationTarget, Time.deltaTime * 10.2f);
        }
    }

    /// <summary>
    /// Maps Vector3.Angle's 0 to 180 onto 0 to 360, for example 30 degrees with AngleDir -1 gives
    /// 330.
    /// </summary>
    float contAngle(Vector3 fwd, Vector3 targetDir, Vector3 upDir) {
        float angle = Vector3.Angle(fwd, targetDir);

        if (AngleDir(fwd, targetDir, upDir) == -1) {
            return 360.0f - angle;
        } else {
            return angle;
        }
    }

    /// <summary>
    /// Returns the sign of the cross product of fwd and targetDir dotted with up: 1, -1, or 0 when
    /// the vectors are parallel.
    /// </summary>
    public static float AngleDir(Vector3 fwd, Vector3 targetDir, Vector3 up) {
        Vector3 perp = Vector3.Cross(fwd, targetDir);
        float dir = Vector3.Dot(perp, up);

        if (dir > 0.0f) {
            return 1.0f;
        } else if (dir < 0.0f) {
            return -1.0f;
        } else {
            return 0.0f;
        }
    }

    public bool isDead() {
        return dead;
    }

    /// <summary>
    /// Once dead is set, Update and FixedUpdate stop changing animation and rotation, leaving only
    /// kneeling set.
    /// </summary>
    public void death() {
        dead = true;
        playerGrown = false;
        anim.SetBool("swipe", false);
        anim.SetBool("walkForward", false);
        anim.SetBool("kneeling", true);
    }
}
