using UnityEngine;

public class Choice : MonoBehaviour { 
	public GameObject myParent ;
	public GameObject Player ; //Player Object so we can track how close it is
	
	public bool First ;
	public bool Second ;
	public bool Third ;
	private Choice script ;
	
	private int activateOne ;
	private int activateTwo;
	private int activateThree ;
	
	private Vector3 restPosition ;
	private bool positionSet ;
	
	private bool isPlaying = true ;
		
		// Use this for initialization
		void Start () {
			Player = GameObject.FindGameObjectWithTag("Player") ; //Player Character
			script = GetComponent(typeof(Choice)) as Choice ; //connects our script to this object
			// Read before sinking, so restPosition holds the spot it rises back to.
			restPosition = myParent.transform.localPosition ;
			
			//This code assumes only 1 of these can be active
			if(First){
				// One twentieth of normal speed.
				animation["First Memory"].speed = 0.05f ;
				myParent.transform.localPosition += Vector3.down * 4.0f ;
			}
			if(Second){
				animation["Second Memory"].speed = 0.05f ;
				myParent.transform.localPosition += Vector3.down * 4.0f ;
			}
			if(Third){
				animation["Third Memory"].speed = 0.05f ;
				myParent.transform.localPosition += Vector3.down * 4.0f ;
			}
			
			// Only 1 unlocks; a missing key reads as 0 and keeps it sunk.
			activateOne = PlayerPrefs.GetInt("L0") ;
			activateTwo = PlayerPrefs.GetInt("L3") ;
			activateThree = PlayerPrefs.GetInt ("L1") ;
	
		}
		
		// Update is called once per frame
		void Update () { 
		
			//Code we used to test, this will only work in the editor
			if(Application.isEditor){
				if(Input.GetKey(KeyCode.Alpha1)){
					activateOne = 1 ;
				}
				else if(Input.GetKey(KeyCode.Alpha2)){
					activateTwo = 1 ;
				}
				else if(Input.GetKey(KeyCode.Alpha3)){
					activateThree = 1 ;
				}
			}
		
			if(First && !positionSet && activateOne == 1){
				// Rises one unit per second, so from 4 units down it takes about 4 seconds; once
				// past the start height it snaps back and positionSet stops all rising.
				if(myParent.transform.localPosition.y > restPosition.y ){
					positionSet = true ;
					myParent.transform.localPosition = restPosition ;
				}
				else{
					myParent.transform.localPosition += Vector3.up * Time.deltaTime ;
				}
			}
			if(Second && !positionSet && activateTwo == 1){
				if(myParent.transform.localPosition.y > restPosition.y ){
					positionSet = true ;
					myParent.transform.localPosition = restPosition ;
				}
				else{
					myParent.transform.localPosition += Vector3.up * Time.deltaTime ;
				}
			}
			if(Third && !positionSet && activateThree == 1){
				if(myParent.transform.localPosition.y > restPosition.y ){
					positionSet = true ;
					myParent.transform.localPosition = restPosition ;
				}
				else{
					myParent.transform.localPosition += Vector3.up * Time.deltaTime ;
				}
			}
			
			
			
			float distance = Vector3.Distance(myParent.transform.position , Player.transform.position) ;
			
			// isPlaying makes Stop and Play fire only when the player crosses the 4 unit line, not
			// every frame.
			if(isPlaying){
				if(distance <=4.0f){
					isPlaying = false ;
					animation.Stop() ;
					Quaternion newRotation = Quaternion.LookRotation( (Player.transform.position - myParent.transform.position), Vector3.up);
					// Runs only on the frame the player enters range, so it turns to face the player
					// at once.
					transform.rotation = newRotation;
				}
			}
			else{
					if(distance > 4.0f){
					isPlaying = true ;
					animation.Play() ;
				}
			}
		}
		
		void OnCollisionEnter(Collision other){
		}
		
		
		//Once this is called the memory rises into its place
		public void activate(){
			if(First){
				activateOne = 1;
			}
			if(Second){
				activateTwo = 1 ;
			}
			if(Third){
				activateThree = 1 ;
			}
		}
}
