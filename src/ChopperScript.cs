/*
 * Every 5 seconds it picks one of six attack slots ahead of or behind the player and arms a shot 2
 * seconds later. Each frame it turns toward that slot's point and eases toward it at height 108,
 * and FixedUpdate applies the position Update computed. Front slots fire rockets and rear slots
 * spawn cycles.
 */
using UnityEngine;

/// <summary>
/// Chopper script.
/// Follows the player at a fixed height and attacks it.
/// </summary>
public class ChopperScript : MonoBehaviour {
	private float x;
	private float y=108;
	private float z;
	
	//player
	public GameObject Player;
	//rocket
	public GameObject rocketPrefab;
	public GameObject cyclePrefab;
	private Vector3 target;
	private Vector3 newPos;
	private string position="front";
	/// <summary>
	/// The first choice waits 5 seconds, and until then the chopper eases toward the default
	/// "front" point without firing.
	/// </summary>
	private float nextTime=5.0f;
	private float nextMissile;
	private bool readyMissile;
	/// <summary>
	/// Cycles left to spawn; rear slots can only be chosen while this is above 0.
	/// </summary>
	private int maxSpawn=7;
	
	// Use this for initialization
	void Start () {
		x=transform.position.x;
		y=108;
		z=transform.position.z;
		// FixedUpdate can run before the first Update: it keeps the chopper where it is placed.
		newPos=transform.position;
	}
	
	void Update (){
		if (Time.time>nextTime){
			nextTime=Time.time+5;
			nextMissile=Time.time+2;
			// Integer Random.Range excludes the upper bound, so 1 to 3 gives front slots only, and
			// 1 to 12 gives a rear slot (10 to 12) one time in four.
			int attackPosition=Random.Range(1, 4);
			if (maxSpawn>0){
				attackPosition=Random.Range(1, 13);
			}
			if (attackPosition==1){
				position="front";
				readyMissile=true;
			}
			if (attackPosition==2){
				position="frontLeft";
				readyMissile=true;
			}
			if (attackPosition==3){
				position="frontRight";
				readyMissile=true;
			}
			if (attackPosition==4){
				position="front";
				readyMissile=true;
			}
			if (attackPosition==5){
				position="frontLeft";
				readyMissile=true;
			}
			if (attackPosition==6){
				position="frontRight";
				readyMissile=true;
			}
			if (attackPosition==7){
				position="front";
				readyMissile=true;
			}
			if (attackPosition==8){
				position="frontLeft";
				readyMissile=true;
			}
			if (attackPosition==9){
				position="frontRight";
				readyMissile=true;
			}
			if (attackPosition==10){
				position="rear";
				readyMissile=true;
			}
			if (attackPosition==11){
				position="rearLeft";
				readyMissile=true;
			}
			if (attackPosition==12){
				position="rearRight";
				readyMissile=true;
			}
		}
		if (position=="front"){
			target = new Vector3(0, 108, Player.transform.position.z+50);
		}
		if (position=="frontLeft"){
			target = new Vector3(-10, 108, Player.transform.position.z+50);
		}
		if (position=="frontRight"){
			target = new Vector3(10, 108, Player.transform.position.z+50);
		}
		if (position=="rear"){
			target = new Vector3(0, 108, Player.transform.position.z-30);
		}
		if (position=="rearLeft"){
			target = new Vector3(-15, 108, Player.transform.position.z-30);
		}
		if (position=="rearRight"){
			target = new Vector3(15, 108, Player.transform.position.z-30);
		}
		transform.LookAt(target);
		// Lerp closes a fraction of the remaining gap each frame: from z 0 toward target z 100, z
		// becomes 13, while x closes only 0.9 percent, so sideways moves are slow.
		x=Mathf.Lerp(transform.position.x, target.x, 0.009f);
		z=Mathf.Lerp(transform.position.z, target.z, 0.13f);
		
		newPos = new Vector3(x, y, z);
		// Fires at most once per choice, after the 2-second delay and only while the player's z is
		// positive; until then the armed shot waits.
		if (readyMissile & Time.time>nextMissile & Player.transform.position.z>0){
			readyMissile=false;
			if (position=="front" |position=="frontLeft"|position=="frontRight"){
				Instantiate(rocketPrefab, transform.position, transform.localRotation);
			}
			if (position=="rear" |position=="rearLeft"|position=="rearRight"){
				if (maxSpawn>0){
					maxSpawn--;
					Instantiate(cyclePrefab, transform.position, transform.localRotation);
				}
			}
		}
	}
	
	void FixedUpdate (){
		transform.position = newPos;
	}
}
