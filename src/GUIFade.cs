using UnityEngine;

/// <summary>
/// Sits on the "Black" object with its full-screen black GUITexture. A level change fades the
/// texture in over about a second and then loads the level; a call while a fade runs changes nothing.
/// </summary>
public class GUIFade : MonoBehaviour {
	private int nextLevel = -1;
	private float alpha;
	
	// Use this for initialization
	void Start () {
		guiTexture.color = new Color(0.5f, 0.5f, 0.5f, 0f);
	}
	
	// Update is called once per frame
	void Update () {
		if (nextLevel >= 0 && alpha < 0.5f){
			// A GUITexture shows its texture fully at alpha 0.5, so half a unit a second takes a
			// second.
			alpha = alpha + Time.deltaTime/2f;
			if (alpha >= 0.5f){
				alpha = 0.5f;
				Application.LoadLevel(nextLevel);
			}
			guiTexture.color = new Color(0.5f, 0.5f, 0.5f, alpha);
		}
	}
	
	public void changeLevel(int level){
		if (nextLevel < 0){
			nextLevel = level;
		}
	}
	
	//The level that is loaded now, again
	public void endThis(){
		changeLevel(Application.loadedLevel);
	}
	
	//Back to the hub, level 0
	public void endThisForGood(){
		changeLevel(0);
	}
}
