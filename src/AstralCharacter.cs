/*
 * Turns the character to face the object tagged Player on each physics step. It eases the
 * Animator's head look-at weight up from zero so the gaze settles on PlayerHead, and it plays its
 * own audio once when the player first comes within 2 units. Update raises smoothNeck and
 * lookWeight, OnAnimatorIK hands them to the Animator, and FixedUpdate turns the body. Start must
 * find the Player before Update or FixedUpdate reads its position.
 */
using UnityEngine;

public class AstralCharacter : MonoBehaviour {
    private GameObject Player;
    public Transform PlayerHead;
    private Animator anim;
    private float lookWeight;
    private float smoothNeck;
    private float lookSmoother = 3.0f;
    private Quaternion rotationTarget;
    public bool spoken;

    // Use this for initialization
    void Start() {
        Player = GameObject.FindGameObjectWithTag("Player");
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update() {
        // lookWeight chases smoothNeck at deltaTime times 3 per frame, so the head eases in rather
        // than snapping.
        lookWeight = Mathf.Lerp(lookWeight, smoothNeck, Time.deltaTime * lookSmoother);
        // Adding 0.025 a frame takes smoothNeck to about 1 after roughly 40 frames, and then it
        // stops growing.
        if (smoothNeck < 1) {
            smoothNeck += 0.025f;
        }

        // spoken latches true, so the line plays only once; because the field is public, clearing
        // it rearms the greeting.
        if (!spoken) {
            float tempRange = Vector3.Distance(transform.position, Player.transform.position);
            if (tempRange <= 2) {
                Debug.Log("Talking");
                spoken = true;
                audio.Play();
            }
        }
    }

    // The animator takes look-at only in its IK pass.
    void OnAnimatorIK(int layerIndex) {
        anim.SetLookAtPosition(PlayerHead.transform.position);
        anim.SetLookAtWeight(lookWeight);
    }

    void FixedUpdate() {
        //LookAt Player
        Vector3 relativePos = new Vector3(Player.transform.position.x, transform.position.y, Player.transform.position.z) - transform.position;
        // Only the player's x and z are used, so the turn is about the vertical axis alone.
        rotationTarget = Quaternion.LookRotation(relativePos, Vector3.up);
        transform.rotation = Quaternion.Slerp(transform.rotation, rotationTarget, Time.deltaTime * 10.2f);
    }

    /// <summary>
    /// Maps the 0 to 180 result of Vector3.Angle onto 0 to 360, for example 90 degrees with
    /// AngleDir -1 gives 270.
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
    /// Returns the sign of the cross product of fwd and targetDir dotted with up: 1 when it points
    /// along up, -1 against it, and 0 when the vectors are parallel.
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
}
