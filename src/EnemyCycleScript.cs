/*
 * Moves an enemy bike that follows the Player-tagged bike while within 240 units along z. Update
 * computes x and z, and FixedUpdate writes them at a fixed height of 92.4 and feeds the animator.
 * CycleScript calls playerHit on contact, and Rocket calls destruct.
 */
using UnityEngine;

public class EnemyCycleScript : MonoBehaviour {

	private Animator anim;
	
	private float tilting;
	private float velocity;
	private float sideShift = 0f;
	private float playerVelocity;
	private float acceleration = 3f;
	
	private float x;
	private float y = 92.4f;
	private float z;
	
	private bool following = false;
	
	/// <summary>
	/// Three hits of 3 from playerHit bring this to zero and destroy it.
	/// </summary>
	private int health = 9;
	
	private GameObject Player;
	
	public GameObject ExplodePrefab;
    public GameObject ImpactPrefab;
	
	private CycleScript playerScript;
	
	public AudioClip[] sfx;
	
	void Start () {
		anim = GetComponent<Animator>();
		Player = GameObject.FindGameObjectWithTag("Player");
		playerScript = Player.GetComponent(typeof(CycleScript)) as CycleScript;
		x = transform.position.x;
		y = 92.4f;
		z = transform.position.z;
		transform.rotation = Quaternion.identity;
	}
	
	void Update () {
		playerVelocity = playerScript.getVelocity();
		
		float differenceInZ = Player.transform.position.z-transform.position.z;
		float differenceInX = Player.transform.position.x-transform.position.x;
		
		if (Mathf.Abs(differenceInZ) <= 240f && health > 0){
			following = true;
		}
		
		if (Mathf.Abs(differenceInZ) > 240f){
			following = false;
		}
		
		if (following == true){
			// Behind the player it accelerates to 1.5 plus a tenth of the gap, which is 11.5 at
			// 100 behind. Ahead, it slows toward 0.05; level with the player, it copies the
			// player's speed.
			if (differenceInZ > 0f && velocity <= (1.5f+Mathf.Abs(differenceInZ/10f))) {
				velocity = velocity + acceleration*Time.deltaTime;				
			} else if (differenceInZ < 0f && velocity > 0.05f) {
				velocity = velocity - acceleration*Time.deltaTime;
			} else if (differenceInZ == 0f) {
				velocity = playerVelocity;
			}
			
			// Beyond 2 in x it steers toward the player. Within 1.5 it steers away only when the z
			// gap is under 2, otherwise keeping its last shift. Between 1.5 and 2 it goes
			// straight. Exactly level, Range gives -1, 0 or 1, which is a shift of -0.1, 0 or 0.1.
			if (differenceInX > 2f) {
				sideShift = 0.3f;
			} else if (differenceInX <= 1.5f && differenceInX > 0f) {
				if (Mathf.Abs(differenceInZ) < 2f) {
					sideShift = -0.3f;
				}
			} else if (differenceInX < -2f) {
				sideShift = -0.3f;
			} else if (differenceInX >= -1.5f && differenceInX < 0f) {
				if (Mathf.Abs(differenceInZ) < 2f) {
					sideShift = 0.3f;
				}
			} else if (differenceInX == 0) {
				sideShift = (Random.Range(-1,2)/10f);
			} else {
				sideShift = 0f;
			}
		} else {
			velocity = 0f;
		}
		
		if (sideShift > 0.3){
			sideShift = 0.3f;
		}
		
		if (sideShift < -0.3){
            sideShift = -0.3f;
        }
		
		x = x + sideShift;
		tilting = sideShift;
		
		if (x < -15f){
			x = -15f;
		}
		if (x > 15f){
			x = 15f;
		}
		
		z = z + velocity;
	}
	
	void FixedUpdate () {
		anim.SetFloat("velocity", velocity);
		anim.SetFloat("tilting", tilting);
		
		transform.position = new Vector3(x,y,z);
	}
	
	public void playerHit(Vector3 playerPosition) {
		health = health - 3;
		audio.PlayOneShot(sfx[1]);
		// The impact is placed halfway between the two bikes.
		Instantiate(ImpactPrefab, (transform.position+playerPosition)*0.5f, transform.localRotation);
		if (health <= 0){
			following = false;			
			destruct();
		}			
	}
	

	public void destruct(){
		audio.PlayOneShot(sfx[2]);
		Instantiate(ExplodePrefab, transform.position, transform.localRotation);
		Destroy(gameObject);
	}
}
