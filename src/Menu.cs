/*
 * On first run it sets up the saved progress flags, then maps held keys either to a progress reset
 * or to a quality level, each followed by GUIFade.changeLevel(0).
 */
using UnityEngine;

public class Menu : MonoBehaviour {

	private GUIFade Blackscript;

	void Start (){
		Blackscript = GetComponent(typeof(GUIFade)) as GUIFade;
		if (PlayerPrefs.HasKey("savedBefore")){
			Debug.Log("Save Found. Loading Player Preferences.");
		}
		else{
			Debug.Log("No save found. Initializing Player Preferences.");
			Initialize();
		}
	}
	
	// Update is called once per frame
	void Update () {
		// GetKey is true on every frame a key is held, and F8 is checked apart from the number
		// keys, so a reset and a quality change can both run in one frame.
		if (Input.GetKey(KeyCode.F8)){
			Initialize();
			Blackscript.changeLevel(0);
		}
		if (Input.GetKey(KeyCode.Alpha1)){
			// Keys 1 to 6 map to quality indices 0 to 5; false skips expensive changes such as
			// anti-aliasing.
			QualitySettings.SetQualityLevel(0,false);
			Blackscript.changeLevel(0);
		}
		else if (Input.GetKey(KeyCode.Alpha2)){
			QualitySettings.SetQualityLevel(1,false);
			Blackscript.changeLevel(0);
		}
		else if (Input.GetKey(KeyCode.Alpha3)){
			QualitySettings.SetQualityLevel(2,false);
			Blackscript.changeLevel(0);
		}
		else if (Input.GetKey(KeyCode.Alpha4)){
			QualitySettings.SetQualityLevel(3,false);
			Blackscript.changeLevel(0);
		}
		else if (Input.GetKey(KeyCode.Alpha5)){
			QualitySettings.SetQualityLevel(4,false);
			Blackscript.changeLevel(0);
		}
		else if (Input.GetKey(KeyCode.Alpha6)){
			QualitySettings.SetQualityLevel(5,false);
			Blackscript.changeLevel(0);
		}
	}
	
	/// <summary>
	/// Zeroes the stage flags that AudioDirectorHolodeck reads and writes savedBefore, so Start
	/// skips this on later runs; Save then writes the values to disk.
	/// </summary>
	void Initialize(){
		PlayerPrefs.SetString("savedBefore","true");
		PlayerPrefs.SetInt("L0",0);
		PlayerPrefs.SetInt("L1",0);
		PlayerPrefs.SetInt("L2",0);
		PlayerPrefs.SetInt("L3",0);
		PlayerPrefs.SetInt("L4",0);
		PlayerPrefs.SetInt("B0",0);
		PlayerPrefs.SetInt("B1",0);
		PlayerPrefs.SetInt("B2",0);
		Debug.Log("Initialization Done.");
		PlayerPrefs.Save();
	}
}
