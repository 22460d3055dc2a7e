using UnityEngine;

/// <summary>
/// Cycles in 9-second steps on the audio DSP clock: a random track 1 to 5, then its pair 5 higher
/// (6 to 10), then track 0. soundClip needs 11 clips.
/// </summary>
public class AudioTest : MonoBehaviour {
	
	public AudioClip[] soundClip;
	private double nextTrack;
	private int flatTrack;
	private int songChoice;
	// Use this for initialization
	void Start () {
		audio.Play();
		nextTrack=AudioSettings.dspTime + 9; //change + value to length of track in seconds
		flatTrack = 1;
		// Integer Random.Range excludes the maximum, so this yields 1 to 5.
		songChoice = Random.Range(1,6);
	}
	
	// Update is called once per frame
	void Update () {
		if(AudioSettings.dspTime >= nextTrack) {
			if (flatTrack==1){
				nextTrack = AudioSettings.dspTime + 9; //change + value to length of track in seconds
				flatTrack = 2;
				audio.clip = soundClip[songChoice];
				audio.Play();
				if (songChoice==1){
					songChoice=6;
				}
				else if (songChoice==2){
					songChoice=7;
				}
				else if (songChoice==3){
					songChoice=8;
				}
				else if (songChoice==4){
					songChoice=9;
				}
				else if (songChoice==5){
					songChoice=10;
				}
			}
			else if (flatTrack==2){
				nextTrack = AudioSettings.dspTime + 9; //change + value to length of track in seconds
				flatTrack = 0;
				audio.clip = soundClip[songChoice];
				audio.Play();
				songChoice=0;
			}
			else if (flatTrack==0){
				nextTrack = AudioSettings.dspTime + 9; //change + value to length of track in seconds
				
				flatTrack = 1;
				audio.clip = soundClip[songChoice];
				audio.Play();
				songChoice = Random.Range(1,6);
			}
		}
	}
}
