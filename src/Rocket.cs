/*
 * Steers a missile at the Player-tagged bike and removes it after 3.74 s, on a second pass, or on
 * contact. Hitting the player calls reportDamage; hitting an enemy calls that enemy's destruct.
 */
using UnityEngine;

public class Rocket : MonoBehaviour {
	private GameObject Player;
	private CycleScript playerScript;
	
	private float Speed = 40f;
	private float Turn = 10f;
	private float timeBar;
	
	private float playerVelocity;
	private bool sightsOn = false;
	
	
	
	// Use this for initialization
	void Start () {
		timeBar = Time.time + 1f;
		Player = GameObject.FindGameObjectWithTag("Player");
		playerScript = Player.GetComponent(typeof(CycleScript)) as CycleScript;
		Destroy(gameObject, 3.74f);
	}
	
	// Update is called once per frame
	void Update () {
		playerVelocity = playerScript.getVelocity();
		// For the first second it swings toward a point 50 ahead of the player in z, at three
		// times its speed plus the player's. Slerp clamps t to 1, so at a step of 0.02 the rate of
		// 100 times the step turns it fully at once.
		if (Time.time < timeBar) {
            transform.rotation
             = Quaternion.Slerp(transform.rotation,
                                Quaternion.LookRotation((new Vector3(Player.transform.position.x, Player.transform.position.y, Player.transform.position.z+50f) - transform.position)),
                                Turn*10f*Time.deltaTime);
            transform.position += transform.forward * (Speed*3f + playerVelocity) * Time.deltaTime;
        } else if (Mathf.Abs(transform.position.y - Player.transform.position.y) < 3f) {
			if (transform.position.z > Player.transform.position.z) {
				sightsOn = true;
				transform.rotation
             = Quaternion.Slerp(transform.rotation,
                                Quaternion.LookRotation((Player.transform.position) - transform.position),
                                Turn*3f*Time.deltaTime);
            transform.position += transform.forward * Speed * Time.deltaTime;
			} else {
				if (sightsOn){
					Destroy(gameObject);
				}
				transform.rotation
             = Quaternion.Slerp(transform.rotation,
                                Quaternion.LookRotation((new Vector3(Player.transform.position.x, Player.transform.position.y, Player.transform.position.z+50f) - transform.position)),
                                Turn*Time.deltaTime);
                transform.position += transform.forward * 5f*(Speed + playerVelocity) * Time.deltaTime;
			}
        } else {
			transform.rotation
             = Quaternion.Slerp(transform.rotation,
                                Quaternion.LookRotation((new Vector3(Player.transform.position.x, Player.transform.position.y, Player.transform.position.z+50f) - transform.position)),
                                Turn*10f*Time.deltaTime);
            transform.position += transform.forward * (Speed + playerVelocity) * Time.deltaTime;
		}
	}
	
	void FixedUpdate () {
	}
	
	void OnCollisionEnter(Collision other) {
        if (other.gameObject.tag == "Player") {
            Destroy(gameObject);
			playerScript.reportDamage();
        }
		
		if (other.gameObject.tag == "Enemy") {
			EnemyCycleScript enemyScript = other.gameObject.GetComponent(typeof(EnemyCycleScript)) as EnemyCycleScript;
			enemyScript.destruct();
			Destroy(gameObject);
        }
    }
}
