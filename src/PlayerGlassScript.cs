/*
 * Runs a scripted sequence for the player, stepped by the mode string: a wait, runs to Waypoint1
 * and Waypoint2, a glide toward Waypoint3, a steerable fall, and a landing at height 92 that picks
 * the next level by fall speed. Mode blocks in Update are tested in order, so a block that changes
 * mode lets the next one run in the same frame. downVector is the per-frame drop; reduce, called
 * by glassScript, lowers it. The camera stays 3 above the player in flight and fall.
 */
using UnityEngine;

public class PlayerGlassScript : MonoBehaviour {
	
	public GameObject chair;
	public GameObject camerax;
    public GameObject glass;
	public GameObject Black;
	public GameObject steedLEye;
	
	private GUIFade Blackscript;
	
	public GameObject Waypoint1;
    public GameObject Waypoint2;
    public GameObject Waypoint3;
	
	private bool chairPlayed = false;
	private bool fullyRotated = false;
	
	public AudioClip hitGround;
    public AudioClip hitGlass;
	public AudioClip hitWood;
	public AudioClip hurtOne;
	public AudioClip hurtTwo;
	
	public AudioClip bingoDead;
    public AudioClip bingoHit;
    public AudioClip bingoApplause;
	
	private float tempRange;
	private float tempRangeY;
	private int rangeCounter = 0;
	
	private Animator anim;
	private Quaternion rotationTarget;
	
	/// <summary>
	/// Set in Start to five seconds after startup; the chair sound plays once when under 2.6 s
	/// remain.
	/// </summary>
	private float waitAnimation = 10000f;
	private float gravity = 9.8f;
	/// <summary>
	/// Distance subtracted from y each frame in flight and fall; a landing with a drop above 5
	/// counts as a failure.
	/// </summary>
	private float downVector = 0.1f;
	
    private float glideVector;
    private float sideShift;
	
	public GameObject bingo;
	public Transform steedForehead;
    public Transform bingoHead;
    public Transform bingoLEye;
    public Transform bingoREye;
	private HeadLook bingoLook;
	private float bingoLookWeight;
    private float bingoSmoothNeck;
	private float bingoLookSmoother = 3f;
	
	private float idleReset = 0f;
	
	private string mode = "start";
	
	void Start () {
		anim = GetComponent<Animator>();
		waitAnimation = Time.time + 5f;
		bingoLook = bingo.AddComponent<HeadLook>();
		Blackscript = Black.GetComponent(typeof(GUIFade)) as GUIFade;
	}
	
	// Update is called once per frame
	void Update () {
		audio.pitch = 1f;
		if (Input.GetKey(KeyCode.R)){
			
			OVRDevice.ResetOrientation(0);
		}
		
		if (Input.GetKey(KeyCode.Escape)){
			Application.Quit();
		}
		
		bingoLook.position = steedForehead.position;
        bingoLook.weight = bingoLookWeight;
        bingoLookWeight = Mathf.Lerp(bingoLookWeight, bingoSmoothNeck,
            Time.deltaTime * bingoLookSmoother);
        if(bingoSmoothNeck < 1f) {
            bingoSmoothNeck += 0.025f;
        }
		
		bingoLEye.rotation = Quaternion.LookRotation(
			steedForehead.position-bingoHead.position, Vector3.up);
		bingoREye.rotation = Quaternion.LookRotation(
			steedForehead.position-bingoHead.position, Vector3.up);
		
		if (mode == "start") {
			float timetoStart = waitAnimation - Time.time;			
			
			if (timetoStart < 2.6 && chairPlayed == false) {
				chairPlayed = true;
				chair.audio.Play();
			}
			
			if (Time.time > waitAnimation){
				mode = "turnAround";		
			}
		}
		
		// Slerp with t of 1 returns the target, so the turn is instant. The run block below then
		// starts in the same frame.
		if (mode == "turnAround") {
			mode = "runWaypoint1";
			anim.SetBool("run", true);
			
			rotationTarget = Quaternion.LookRotation(
                Waypoint1.transform.position-transform.position, Vector3.up);
			transform.rotation = Quaternion.Slerp (
			    transform.rotation, rotationTarget, 1f );
		}
		
		if (mode == "runWaypoint1"){
			
			tempRange = Waypoint1.transform.position.z-transform.position.z;
			rotationTarget = Quaternion.LookRotation(
				Waypoint1.transform.position-transform.position, Vector3.up);
			transform.rotation = Quaternion.Slerp (
			    transform.rotation, rotationTarget, 1f );
			// Moves 4 units a second along world z whatever the facing. x slides down at 1 per
			// second until it is at or below the waypoint's x, then snaps to it.
			transform.position += Vector3.forward*4f*Time.deltaTime;
			if (transform.position.x > Waypoint1.transform.position.x){
				transform.position = new Vector3(transform.position.x - 1f*Time.deltaTime, transform.position.y, transform.position.z);
			}  else {
				transform.position = new Vector3(Waypoint1.transform.position.x, transform.position.y, transform.position.z);
			}
			
			
			camerax.transform.position += Vector3.forward*4f*Time.deltaTime;
			
			 // Within 1 unit in z, the player snaps onto Waypoint1 and faces Waypoint2.
			 if (tempRange <= 1f)
             {
                 mode = "runWaypoint2";
				 transform.position = Waypoint1.transform.position;
                  rotationTarget = Quaternion.LookRotation(
                         Waypoint2.transform.position-transform.position, Vector3.up);
                  transform.rotation = Quaternion.Slerp (
                      transform.rotation, rotationTarget, 1f );
             }
		}
		
		if (mode == "runWaypoint2"){
			tempRange = Waypoint2.transform.position.z-transform.position.z;
			transform.position += Vector3.forward*4f*Time.deltaTime;
			camerax.transform.position += Vector3.forward*4f*Time.deltaTime;
			 // Within 0.3 in z, the run animation gives way to flight and the flight sound plays.
			 if (tempRange <= 0.3f)
			 {                
                   anim.SetBool("run", false);
				   anim.SetBool("fly", true);
				   
				   camerax.audio.Play();
				   mode = "flyWaypoint3";			       
             }
			
		}
		
		if (mode == "flyWaypoint3"){
			tempRange = Waypoint3.transform.position.z-transform.position.z;
			tempRangeY = Waypoint3.transform.position.y-transform.position.y;
			
			// downVector grows 0.098 per second and glideVector 1 per second, and both are applied
			// per frame. The glide resets to 0 whenever the next step would pass z 31.
			downVector += (gravity/100f)*Time.deltaTime;
			glideVector += Vector3.forward.z*Time.deltaTime;
			if (transform.position.z + glideVector > 31f){
				glideVector = 0f;
			}
			transform.position = new Vector3(transform.position.x, transform.position.y-downVector, transform.position.z+glideVector);
			// The camera pitches 90 degrees a second until its x angle lies between 85 and 95. It
			// is then set to Quaternion(1,0,0,1), which as a rotation is 90 degrees about x.
			if (fullyRotated == false){
                 float rotateValue = 90f; 
			     Vector3 eulerAngles = camerax.transform.rotation.eulerAngles;
			     eulerAngles.x += rotateValue * Time.deltaTime;
				
				 camerax.transform.Translate(Vector3.up * Time.deltaTime*2f);
				 camerax.transform.Translate(Vector3.forward * Time.deltaTime);
			     if (eulerAngles.x > 85f && eulerAngles.x < 95f) {
				       fullyRotated = true;
				       Quaternion rotationTarget = new Quaternion(1f,0f,0f,1f);
				       camerax.transform.rotation = Quaternion.Slerp (
				       camerax.transform.rotation, rotationTarget, 1f );
	             } else {
				       camerax.transform.eulerAngles = eulerAngles;
			     }
			}
			camerax.transform.position = new Vector3(transform.position.x, 3f+transform.position.y, transform.position.z);
			
			 // Within 3 of Waypoint3 in z, the player is squared up, placed at its z and switched
			 // to the fall animation.
			 if (tempRange <= 3f)
             {
				transform.rotation = Quaternion.identity;
				transform.position = new Vector3(transform.position.x, transform.position.y, Waypoint3.transform.position.z);
				camerax.transform.position = new Vector3(transform.position.x, 3f+transform.position.y, transform.position.z);
				 
                anim.SetBool("run", false);
				anim.SetBool("fly", false);
				anim.SetBool("fall", true);
				
				mode = "falling";
             }


		}
		
		
		
		if (mode == "falling") {
			// The drop grows ten times faster than in flight. The sideways shift follows
			// steedLEye's local rotation x, limited to the drop, so at downVector 0.05 a tilt of
			// 0.2 moves 0.05.
			downVector += (gravity/10f)*Time.deltaTime;
			if (downVector > 0.01f){
				sideShift = steedLEye.transform.localRotation.x;
				    if (sideShift < 0f){
				        if (sideShift < -downVector){
                             sideShift = -downVector;
				        }
			        } else if (sideShift > 0f && sideShift > downVector) {
				        sideShift = downVector;
			        }

			} else {
				sideShift = 0f;
			}
			
			// A step that would leave the x span from -110.32419 to -59.81019 is dropped for that
			// frame.
			if (transform.position.x+sideShift < -110.32419f){
				sideShift = 0f;
			}
			
			if (transform.position.x+sideShift > -59.81019f){
                sideShift = 0f;
            }

			transform.rotation = Quaternion.identity;
			transform.position = new Vector3(transform.position.x+sideShift, transform.position.y-downVector, transform.position.z);
			camerax.transform.position = new Vector3(transform.position.x, 3f+transform.position.y, transform.position.z);	
			
			if (Time.time > idleReset){
				anim.SetBool("wasHit", false);
			}
		}
		
		// Any mode but dead qualifies, so this runs once. A drop above 5 plays the dead animation
		// and calls changeLevel(8); anything else plays success and calls changeLevel(4).
		if (transform.position.y <= 92f && mode != "dead") {
			transform.position = new Vector3(transform.position.x, 92f, transform.position.z);
			camerax.transform.position = new Vector3(transform.position.x, 3f+transform.position.y, transform.position.z);
			print ("Dead");
			mode = "dead";
			audio.PlayOneShot(hitGround);
			if (downVector > 5f){
				anim.SetBool("dead", true);
				bingo.audio.PlayOneShot(bingoDead);
				Blackscript.changeLevel(8);
			} else {
				anim.SetBool("success", true);
				bingo.audio.PlayOneShot(bingoApplause);
				Blackscript.changeLevel(4);
			}
		}
	}
	
	public void justHitWood() {
		audio.PlayOneShot(hitWood);
	}
	
	public void justHitGlass() {
        audio.PlayOneShot(hitGlass);
    }
	
	public string returnGameMode(){
		return mode;
	}
	
	void OnCollisionEnter(Collision collision) {
		if (mode == "running" && collision.gameObject.name == "Glass"){
		}
	}	
	
	public void reduce() {
		// Takes 0.5 off only when the result stays positive, so a drop of 0.4 is kept. hitType
		// gets the reduced value, and Range(0, 2) picks either hurt sound with equal chance.
		if ((downVector - 0.5f) > 0f){
		    downVector = downVector - 0.5f;
		}
		anim.SetBool("wasHit", true);
		anim.SetFloat("hitType", downVector);
		idleReset = Time.time + 2.2f;
		
		if (Random.Range(0, 2) == 0){
			audio.pitch = 1f;
			audio.PlayOneShot(hurtOne);
		} else {
			audio.pitch = 1f;
            audio.PlayOneShot(hurtTwo);
        }
	}
}
