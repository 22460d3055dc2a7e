/*
 * Drives the player's bike from keyboard and head-tracking input. Update turns input into speed,
 * sideways shift and jump lift, adds them to the x, y and z fields, regenerates health and sets
 * engine sound. FixedUpdate copies those fields to the transform, fades the red overlays by lost
 * health and feeds the steed and bingo animators and HeadLook components. OnTriggerEnter starts
 * jumps on ramps, ends the level and applies enemy hits. Rocket calls reportDamage, and other
 * scripts read the speed through getVelocity.
 */
using UnityEngine;

public class CycleScript : MonoBehaviour {
	public GameObject steed;
	public GameObject bingo;
	public GameObject steedHelmet;
	
	public Transform steedHead;
	public Transform steedEyes;
	public Transform steedLEye;
	public Transform steedForehead;
	
	public Transform bingoHead;
	public Transform bingoLEye;
	public Transform bingoREye;
	
	public Transform steedTarget;
	
	private Animator anim;
	private Animator steedAnim;
	private Animator bingoAnim;
	private HeadLook steedLook;
	private HeadLook bingoLook;
	private float steedLookWeight;
	private float bingoLookWeight;
	private float steedSmoothNeck;
	private float bingoSmoothNeck;
	
	private float steedLookSmoother = 3f;
	private float bingoLookSmoother = 3f;
	
	private float velocity;
	private float acceleration = 3f;
	
	/// <summary>
	/// Working position: Start seeds it from the transform, Update changes it, and FixedUpdate
	/// copies it back to the transform.
	/// </summary>
	private float x;
	private float y;
	private float z;
	private float sideShift;
	private float upLift;
	/// <summary>
	/// Height at which a jump stops rising; 92.4, used below and in the animators, is the ground
	/// height.
	/// </summary>
	private float apex = 105f;
	
	private bool airborne;
	private bool apexReached;
	
	private float customTilt;
	
	/// <summary>
	/// The maximum is 50. Regeneration stops at 50, but hits subtract with no floor, so health can
	/// go below zero.
	/// </summary>
	private int health = 50;
	public GUITexture Black;
	public GUITexture RedLeft;
    public GUITexture RedRight;
	private GUIFade BlackScript;
	
	private float healthTick;
	private bool winGame;
	
	public AudioClip[] steedSFX;
	public AudioClip[] bingoSFX;
	public AudioClip[] otherSFX;
	
	void Start () {
		anim = GetComponent<Animator>();
		steedAnim = steed.GetComponent<Animator>();
		bingoAnim = bingo.GetComponent<Animator>();
		steedLook = steed.AddComponent<HeadLook>();
		bingoLook = bingo.AddComponent<HeadLook>();
		x = transform.position.x;
		y = transform.position.y;
		z = transform.position.z;
		BlackScript = Black.GetComponent(typeof(GUIFade)) as GUIFade;
	}
	
	void Update () {
		if (Application.isEditor && Input.GetKey(KeyCode.Q)){
			health = 50;
		}		
		// Runs once a second. The material is picked after the increment, so 19 becomes 20 and
		// selects texture_helmet4, and reaching 50 selects texture_helmet1. At full health nothing
		// is reloaded.
		if (Time.time > healthTick){
			healthTick = Time.time + 1f;
			if (health < 50){
				health++;
				Material[] materialArray = steedHelmet.transform.renderer.materials;
				if (health < 20){
					materialArray[0] = Resources.Load("texture_helmet5", typeof(Material)) as Material;
				}
				if (health >= 20 && health < 30){
                    materialArray[0] = Resources.Load("texture_helmet4", typeof(Material)) as Material;
                }
				if (health >= 30 && health < 40){
                    materialArray[0] = Resources.Load("texture_helmet3", typeof(Material)) as Material;
                }
				if (health >= 40 && health < 50){
                    materialArray[0] = Resources.Load("texture_helmet2", typeof(Material)) as Material;
                }
				if (health >= 50){
                    materialArray[0] = Resources.Load("texture_helmet1", typeof(Material)) as Material;
                }
                // renderer.materials hands back a copy, so the edited array must be assigned back
                // for the change to show.
                steedHelmet.renderer.materials = materialArray;
				
			}			
		}
		
		if (Input.GetKey(KeyCode.R)){			
			OVRDevice.ResetOrientation(0);
		}
		
		if (Input.GetKey(KeyCode.Escape)){
			Application.Quit();
		}
		if (Input.GetAxis("Vertical") > 0f){
			// Below 1, speed grows 1.5 per second; from 1 to 1.5 it grows 3 per second. Nothing
			// here adds more past 1.5, though the last step can carry it slightly beyond. Nothing
			// is gained in the air.
			if (velocity <= 1f && airborne == false){
				velocity = velocity + (acceleration/2)*Time.deltaTime;
				anim.SetFloat("velocity", velocity);
			}
			if (velocity > 1f && velocity <= 1.5f && airborne == false) {
				velocity = velocity + acceleration*Time.deltaTime;
				anim.SetFloat("velocity", velocity);
			}
		} else if (Input.GetAxis("Vertical") <= 0f) {
			if (velocity > 0f){
				velocity = velocity - acceleration*Time.deltaTime;
			} else {
				velocity = 0f;
			}
			anim.SetFloat("velocity", velocity);
		}
		
		// Steering happens only inside the ±15 lane, while moving and on the ground. The shift is
		// twice the roll of steedLEye; in the editor the Horizontal axis replaces it with ±0.3 or
		// 0.
		if (x >= -15f && x <= 15f && velocity > 0.01f && airborne == false){
			sideShift = -steedLEye.localRotation.z*2f;
			if (Application.isEditor){
				if (Input.GetAxis("Horizontal") < 0f){
					sideShift = -0.3f;
				}
				if (Input.GetAxis("Horizontal") > 0f){
                    sideShift = 0.3f;
                }
				if (Input.GetAxis("Horizontal") == 0f){
                    sideShift = 0.0f;
                }
			}			
			// The shift is limited to the current speed, so at velocity 0.2 a shift of -0.3
			// becomes -0.2.
			if (sideShift < 0f){
				if (sideShift < -velocity){
					sideShift = -velocity;
				}
			} else if (sideShift > 0f && sideShift > velocity) {
				sideShift = velocity;
			}
		} else {
			sideShift = 0f;
		}
		
		// This clamp runs before sideShift is added, so the written x can pass ±15 by one step.
		// The next Update then skips steering and pulls x back.
		if (x < -15f){
			x = -15f;
		}
		
		if (x > 15f){
			x = 15f;
		}
		
		// Helmet audio is at full volume at speed 0.75 and the bike's own audio at 1.5. Pitch is
		// speed/5, which meets the fixed 0.4 used above 2.
		steedHelmet.audio.volume = velocity/0.75f;
		audio.volume = velocity/1.5f;
		
		if (velocity > 2f){
			audio.pitch = 0.4f;
		} else {
			audio.pitch = velocity/5f;
		}
		// Jump phases are tested on the transform's height, which lags y by one FixedUpdate. While
		// rising, lift is 0.5 plus a hundredth of the gap to apex, 0.626 at ground. Speed is
		// clamped to 0.5–1.5 and then multiplied by 1.3, so it climbs to 1.95 and holds there.
		if (airborne && transform.position.y < apex && apexReached == false) {
			upLift = 0.5f + (apex-transform.position.y)/100f;
			if (velocity < 0.5f){
				velocity = 0.5f;
			}
			if (velocity > 1.5f) {
				velocity = 1.5f;
			}
			velocity = velocity*1.3f;
		} else if (airborne && transform.position.y >= apex && apexReached == false) {
			apexReached = true;
			if (velocity < 0.5f){
                velocity = 0.5f;
            }
			if (velocity > 1.5f) {
                velocity = 1.5f;
            }
		} else if (airborne && transform.position.y > 92.4f && apexReached == true) {
			// Falling lift grows more negative as height drops, for example -0.55 at 100, until
			// 92.4 is reached.
			upLift = -0.5f-(apex-transform.position.y)/100f;
			if (velocity < 0.5f){
                velocity = 0.5f;
            }
			if (velocity > 1.5f){
                velocity = 1.5f;
            }
		} else if (airborne && transform.position.y <= 92.4f && apexReached == true) {
			airborne = false;
			apexReached = false;
			upLift = 0f;
		}
		
		// This comes after every speed change, so a bike at zero health does not move in z even
		// with forward held.
		if (health <= 0f){
			velocity = 0f;
		}
		x = x + sideShift;
		y = y + upLift;
		z = z + velocity;	
		
		if (airborne == false){
			if (y < 92.4f){
				y = 92.4f;
			}			
		}
	}
	
	void FixedUpdate () {
		// Alpha is 0 at full health and 0.4 at health 10.
		RedLeft.guiTexture.color = new Color(0.5f, 0.5f, 0.5f, (50f-health)/100f);
		RedRight.guiTexture.color = new Color(0.5f, 0.5f, 0.5f, (50f-health)/100f);
		transform.position = new Vector3(x,y,z);
		
		// STEED
		steedLook.position = steedTarget.position;
		// The weight is handed over before it is eased, so HeadLook gets last step's value.
		// smoothNeck reaches 1 in about 40 fixed steps.
		steedLook.weight = steedLookWeight;
        steedLookWeight = Mathf.Lerp(steedLookWeight, steedSmoothNeck, 
			Time.deltaTime * steedLookSmoother);
		if(steedSmoothNeck < 1f) {
			steedSmoothNeck += 0.025f;
		}
		
		if (airborne == false) {			
			steedAnim.SetFloat("tilting", -steedLEye.localRotation.z);
			steedAnim.SetBool("airborne", false);
			steedAnim.SetFloat("air", 92.4f);
		} else {
			steedAnim.SetBool("airborne", true);
			steedAnim.SetFloat("air", transform.position.y);
		}
		
		//BINGO
		bingoLook.position = steedForehead.position;
        bingoLook.weight = bingoLookWeight;
        bingoLookWeight = Mathf.Lerp(bingoLookWeight, bingoSmoothNeck, 
            Time.deltaTime * bingoLookSmoother);
        if(bingoSmoothNeck < 1f) {
            bingoSmoothNeck += 0.025f;
        }
		
		bingoLEye.rotation = Quaternion.LookRotation(steedEyes.position-bingoHead.position, Vector3.up);
		bingoREye.rotation = Quaternion.LookRotation(steedEyes.position-bingoHead.position, Vector3.up);
		
		if (airborne == false) {
			// Outside ±0.4 on the quaternion's y, the roll is passed with its sign unchanged
			// rather than negated.
			if (steedLEye.localRotation.y > -0.4f && steedLEye.localRotation.y < 0.4f){
			    bingoAnim.SetFloat("tilting", -steedLEye.localRotation.z);
			} else {
				bingoAnim.SetFloat("tilting", steedLEye.localRotation.z);
			}
			bingoAnim.SetBool("airborne", false);
			bingoAnim.SetFloat("air", 92.4f);
		} else {
			bingoAnim.SetFloat("tilting", 0f);
			bingoAnim.SetBool("airborne", true);
			bingoAnim.SetFloat("air", transform.position.y);
		}
	}
		
	void OnTriggerEnter(Collider other) {
		// Integer Random.Range excludes its upper bound, so it returns 1 or 2 and the clip plays
		// half the time.
		if (airborne == false && other.gameObject.tag == "Ramp"){
			airborne = true;
			other.audio.pitch = 1f;
			other.audio.Play();
			if (Random.Range(1,3)==2){
				bingo.audio.PlayOneShot(bingoSFX[4]);
			}
		}
		
		if (other.gameObject.tag == "EndLevel" && winGame == false){
			winGame = true;
			bingo.audio.PlayOneShot(bingoSFX[3]);
			BlackScript.endThisForGood();
		}
		
		if (airborne == false && other.gameObject.tag == "Enemy") {
			// Speed is scaled by health/50 before the 4 points are lost: at health 30, a speed of
			// 1.2 drops to 0.72.
			velocity = (velocity/50)*health;
			health = health - 4;
			EnemyCycleScript enemyScript = other.gameObject.GetComponent(typeof(EnemyCycleScript)) as EnemyCycleScript;
			enemyScript.playerHit(transform.position);
			// Values run from 1 to 7; each of 4 to 7 plays a clip, so a sound follows 4 hits in 7.
			int randomChance = Random.Range(1,8);
			if (randomChance > 3){
				if (randomChance == 4){
					bingo.audio.PlayOneShot(bingoSFX[0]);
				}
				if (randomChance == 5){
                    bingo.audio.PlayOneShot(bingoSFX[1]);
                }
				if (randomChance == 6){
                    bingo.audio.PlayOneShot(bingoSFX[3]);
                }
				if (randomChance == 7){
                    bingo.audio.PlayOneShot(bingoSFX[6]);
                }
			}
		}
	}
	
	public float getVelocity(){
		return velocity;
	}
	
	/// <summary>
	/// Each call removes 10. When health was 10 or less before the hit, endThis is also called, so
	/// 15 drops to 5 silently and the next hit takes it to -5 and calls endThis.
	/// </summary>
	public void reportDamage() {
		steed.audio.PlayOneShot(otherSFX[0]);
		if (health > 10){
			health = health - 10;
		} else if (health <= 10) {
			health = health - 10;
			BlackScript.endThis();
		}		
	}
}
