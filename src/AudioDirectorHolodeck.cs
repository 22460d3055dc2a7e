/*
 * Plays scripted two-voice dialogue in stages, choosing the stage each frame from integer
 * PlayerPrefs flags: the intro while L0 is 0, then sequences gated by L1 and B0, L3 and B1, and L2
 * and B2. This class only reads L1, L2 and L3, and it writes L0, B0, B1 and B2. Each sequence is a
 * timed state machine in Update. Once Time.time passes clipWait, clipQueue advances and the clip
 * at that index plays on the interviewer or albert audio source. The animator's "talking" bool is
 * then set, and clipWait moves forward by that step's delay. Finishing a sequence saves its flag,
 * usually activates one Choice, and disables the barrier.
 */
using UnityEngine;

public class AudioDirectorHolodeck : MonoBehaviour {
	
	/// <summary>
	/// Index of the last clip played in the running sequence, with -1 meaning none yet. Update only
	/// increments it and nothing resets it, so a sequence that starts from -1 can only begin when
	/// no earlier sequence has played since this component was created.
	/// </summary>
	private int clipQueue=-1;
	public GameObject albert;
	public GameObject interviewer;
	public GameObject interviewerWhole;
	public GameObject control01;
	public GameObject control02;
	public GameObject control03;
	public GameObject barrier;
	public GameObject Black;
	private GUIFade Blackscript;
	Choice choice1;
	Choice choice2;
	Choice choice3;
	public AudioClip[] sfxIntro;
	public AudioClip[] sfx1Out;
	public AudioClip[] sfx2Out;
	public AudioClip[] sfx3Out;
	/// <summary>
	/// Time.time after which the next step may run; each step pushes it forward by a fixed delay,
	/// e.g. a step run at 10 s with +4 makes the next step wait until past 14 s.
	/// </summary>
	private float clipWait;
	private Animator anim;
	/// <summary>
	/// Set when the final sequence ends or its revisit line plays, so the revisit branch and its
	/// one-shot clip do not repeat on later frames.
	/// </summary>
	private bool done = false;
	// Use this for initialization
	void Start () {
		// Update depends on all of these lookups: the Animator carries the "talking" bool, GUIFade
		// supplies changeLevel, and each Choice is activated at the end of one sequence.
		anim=interviewerWhole.GetComponent<Animator>();
		Blackscript = Black.GetComponent(typeof(GUIFade)) as GUIFade;
		choice1 = control01.GetComponent(typeof(Choice)) as Choice;
		choice2 = control02.GetComponent(typeof(Choice)) as Choice;
		choice3 = control03.GetComponent(typeof(Choice)) as Choice;
		// clipQueue is still -1 here, so the first clip of whichever sequence runs waits until 3
		// seconds after Start.
		if(clipQueue==-1){
			clipWait=Time.time+3;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// The flags are read fresh every frame, and PlayerPrefs.GetInt returns 0 for a key never
		// set, so a missing L0 runs the intro.
		if (PlayerPrefs.GetInt("L0")==0){
			// Only one step runs per frame: the else-if chain matches the current clipQueue, and
			// the step that runs moves it to the next value, whose branch then waits for the new
			// clipWait.
			if (Time.time>clipWait & clipQueue==-1){
				clipQueue++;
				// sfxIntro needs at least 17 clips, indices 0 to 16.
				interviewer.audio.PlayOneShot(sfxIntro[clipQueue]);
				// talking is true while the interviewer speaks and false from the moment an albert
				// clip starts; back-to-back interviewer clips, such as indices 2 and 3, leave it
				// true.
				anim.SetBool("talking",true);
				clipWait=Time.time+4;
			}
			else if(Time.time>clipWait & clipQueue==0){
				anim.SetBool("talking",false);
				clipQueue++;
				albert.audio.PlayOneShot(sfxIntro[clipQueue]);
				clipWait=Time.time+3;
			}
			else if (Time.time>clipWait & clipQueue==1){
				clipQueue++;
				interviewer.audio.PlayOneShot(sfxIntro[clipQueue]);
				anim.SetBool("talking",true);
				clipWait=Time.time+14.6f;
			}
			else if (Time.time>clipWait & clipQueue==2){
				clipQueue++;
				interviewer.audio.PlayOneShot(sfxIntro[clipQueue]);
				clipWait=Time.time+13f;
			}
			else if (Time.time>clipWait & clipQueue==3){
				anim.SetBool("talking",false);
				clipQueue++;
				albert.audio.PlayOneShot(sfxIntro[clipQueue]);
				clipWait=Time.time+1.2f;
			}
			else if (Time.time>clipWait & clipQueue==4){
				clipQueue++;
				interviewer.audio.PlayOneShot(sfxIntro[clipQueue]);
				anim.SetBool("talking",true);
				clipWait=Time.time+13.6f;
			}
			else if (Time.time>clipWait & clipQueue==5){
				anim.SetBool("talking",false);
				clipQueue++;
				albert.audio.PlayOneShot(sfxIntro[clipQueue]);
				clipWait=Time.time+5.2f;
			}
			else if (Time.time>clipWait & clipQueue==6){
				clipQueue++;
				interviewer.audio.PlayOneShot(sfxIntro[clipQueue]);
				anim.SetBool("talking",true);
				clipWait=Time.time+6.3f;
			}
			else if (Time.time>clipWait & clipQueue==7){
				clipQueue++;
				interviewer.audio.PlayOneShot(sfxIntro[clipQueue]);
				clipWait=Time.time+14f;
			}
			else if (Time.time>clipWait & clipQueue==8){
				anim.SetBool("talking",false);
				clipQueue++;
				albert.audio.PlayOneShot(sfxIntro[clipQueue]);
				clipWait=Time.time+16.6f;
			}
			else if (Time.time>clipWait & clipQueue==9){
				clipQueue++;
				interviewer.audio.PlayOneShot(sfxIntro[clipQueue]);
				anim.SetBool("talking",true);
				clipWait=Time.time+17.7f;
			}
			else if (Time.time>clipWait & clipQueue==10){
				clipQueue++;
				interviewer.audio.PlayOneShot(sfxIntro[clipQueue]);
				clipWait=Time.time+14.7f;
			}
			else if (Time.time>clipWait & clipQueue==11){
				anim.SetBool("talking",false);
				clipQueue++;
				albert.audio.PlayOneShot(sfxIntro[clipQueue]);
				clipWait=Time.time+4.8f;
			}
			else if (Time.time>clipWait & clipQueue==12){
				clipQueue++;
				interviewer.audio.PlayOneShot(sfxIntro[clipQueue]);
				anim.SetBool("talking",true);
				clipWait=Time.time+12.73f;
			}
			else if (Time.time>clipWait & clipQueue==13){
				anim.SetBool("talking",false);
				clipQueue++;
				albert.audio.PlayOneShot(sfxIntro[clipQueue]);
				clipWait=Time.time+7.3f;
			}
			else if (Time.time>clipWait & clipQueue==14){
				clipQueue++;
				interviewer.audio.PlayOneShot(sfxIntro[clipQueue]);
				anim.SetBool("talking",true);
				clipWait=Time.time+5.34f;
			}
			else if (Time.time>clipWait & clipQueue==15){
				clipQueue++;
				interviewer.audio.PlayOneShot(sfxIntro[clipQueue]);
				clipWait=Time.time+13.75f;
				// Progress is saved as the last interviewer clip starts, not when it ends. From
				// the next frame L0 is 1, so Update takes the branch below, which clears "talking"
				// once this clip ends.
				PlayerPrefs.SetInt("L0",1);
				// These two calls happen once, in the frame L0 is saved; on later loads with L1
				// still 0, the branch below keeps the barrier disabled instead.
				choice1.activate ();
				barrier.SetActive (false);
			}
			else if (Time.time>clipWait & clipQueue==16){
				anim.SetBool("talking",false);
			}
		}
		else if (PlayerPrefs.GetInt("L0")==1){
			// While L1 is 0 there is no dialogue; only the barrier is opened, and the intro's
			// talking ends with its last clip.
			if (PlayerPrefs.GetInt("L1")==0){
				barrier.SetActive(false);
				if (Time.time>clipWait & clipQueue==16){
					anim.SetBool("talking",false);
				}
			}
			else if (PlayerPrefs.GetInt("L1")==1){
				if (PlayerPrefs.GetInt("B0")==0){
					// This sequence starts from clipQueue -1, so it only plays when no earlier
					// sequence has run first; its opening clip waits for the 3 seconds set in
					// Start.
					if (Time.time>clipWait & clipQueue==-1){
						clipQueue++;
						// sfx1Out needs at least 5 clips, indices 0 to 4.
						interviewer.audio.PlayOneShot(sfx1Out[clipQueue]);
						anim.SetBool("talking",true);
						clipWait=Time.time+7.7f;
					}
					else if(Time.time>clipWait & clipQueue==0){
						anim.SetBool("talking",false);
						clipQueue++;
						albert.audio.PlayOneShot(sfx1Out[clipQueue]);
						clipWait=Time.time+4.86f;
					}
					else if (Time.time>clipWait & clipQueue==1){
						clipQueue++;
						interviewer.audio.PlayOneShot(sfx1Out[clipQueue]);
						anim.SetBool("talking",true);
						clipWait=Time.time+12.7f;
					}
					else if (Time.time>clipWait & clipQueue==2){
						anim.SetBool("talking",false);
						clipQueue++;
						albert.audio.PlayOneShot(sfx1Out[clipQueue]);
						clipWait=Time.time+18.75f;
					}
					else if (Time.time>clipWait & clipQueue==3){
						clipQueue++;
						interviewer.audio.PlayOneShot(sfx1Out[clipQueue]);
						anim.SetBool("talking",true);
						clipWait=Time.time+11.4f;
						// Saving B0 sends the next frame to the B0 == 1 branch, which clears
						// "talking" once this clip ends. This sequence unlocks choice3.
						PlayerPrefs.SetInt("B0",1);
						choice3.activate();
						barrier.SetActive(false);
					}
					else if (Time.time>clipWait & clipQueue==4){
						anim.SetBool("talking",false);
					}
				}
				else if (PlayerPrefs.GetInt("B0")==1){
					// With B0 saved, this stage waits on L3. Until L3 is 1, the barrier is
					// disabled every frame, and talking is cleared after the wait for sfx1Out
					// index 4 ends.
					if (PlayerPrefs.GetInt("L3")==0){
						barrier.SetActive(false);
						if (Time.time>clipWait & clipQueue==4){
							anim.SetBool("talking",false);
						}
					}
					else if (PlayerPrefs.GetInt("L3")==1){
						if (PlayerPrefs.GetInt("B1")==0){
							// Here the voices alternate on every step, starting with the
							// interviewer, so talking flips on each step as well.
							if (Time.time>clipWait & clipQueue==-1){
								clipQueue++;
								// sfx2Out needs at least 9 clips, indices 0 to 8.
								interviewer.audio.PlayOneShot(sfx2Out[clipQueue]);
								anim.SetBool("talking",true);
								clipWait=Time.time+6.5f;
							}
							else if(Time.time>clipWait & clipQueue==0){
								anim.SetBool("talking",false);
								clipQueue++;
								albert.audio.PlayOneShot(sfx2Out[clipQueue]);
								clipWait=Time.time+13;
							}
							else if (Time.time>clipWait & clipQueue==1){
								clipQueue++;
								interviewer.audio.PlayOneShot(sfx2Out[clipQueue]);
								anim.SetBool("talking",true);
								clipWait=Time.time+7.54f;
							}
							else if (Time.time>clipWait & clipQueue==2){
								anim.SetBool("talking",false);
								clipQueue++;
								albert.audio.PlayOneShot(sfx2Out[clipQueue]);
								clipWait=Time.time+12.4f;
							}
							else if (Time.time>clipWait & clipQueue==3){
								clipQueue++;
								interviewer.audio.PlayOneShot(sfx2Out[clipQueue]);
								anim.SetBool("talking",true);
								clipWait=Time.time+15.3f;
							}
							else if (Time.time>clipWait & clipQueue==4){
								anim.SetBool("talking",false);
								clipQueue++;
								albert.audio.PlayOneShot(sfx2Out[clipQueue]);
								clipWait=Time.time+1.4f;
							}
							else if (Time.time>clipWait & clipQueue==5){
								clipQueue++;
								interviewer.audio.PlayOneShot(sfx2Out[clipQueue]);
								anim.SetBool("talking",true);
								clipWait=Time.time+10.8f;
							}
							else if (Time.time>clipWait & clipQueue==6){
								anim.SetBool("talking",false);
								clipQueue++;
								albert.audio.PlayOneShot(sfx2Out[clipQueue]);
								clipWait=Time.time+1.65f;
							}
							else if (Time.time>clipWait & clipQueue==7){
								clipQueue++;
								interviewer.audio.PlayOneShot(sfx2Out[clipQueue]);
								anim.SetBool("talking",true);
								clipWait=Time.time+22.3f;
								// Saving B1 sends the next frame to the B1 == 1 branch, which
								// clears "talking" once this clip ends. This sequence unlocks
								// choice2.
								PlayerPrefs.SetInt("B1",1);
								choice2.activate();
								barrier.SetActive(false);
							}
							else if (Time.time>clipWait & clipQueue==8){
								anim.SetBool("talking",false);
							}
						}
						else if (PlayerPrefs.GetInt("B1")==1){
							// After B1 is saved, this stage waits on L2. It keeps the barrier
							// disabled and clears talking after the wait for sfx2Out index 8 ends.
							if (PlayerPrefs.GetInt("L2")==0){
								barrier.SetActive(false);
								if (Time.time>clipWait & clipQueue==8){
									anim.SetBool("talking",false);
								}
							}
							else if (PlayerPrefs.GetInt("L2")==1){
								if (PlayerPrefs.GetInt("B2")==0){
									if (Time.time>clipWait & clipQueue==-1){
										// This sequence opens with albert, so "talking" is cleared
										// first. sfx3Out needs at least 18 clips: indices 0 to 16
										// here and 17 for the revisit line below.
										anim.SetBool("talking",false);
										clipQueue++;
										albert.audio.PlayOneShot(sfx3Out[clipQueue]);
										clipWait=Time.time+4.15f;
									}
									else if(Time.time>clipWait & clipQueue==0){
										clipQueue++;
										interviewer.audio.PlayOneShot(sfx3Out[clipQueue]);
										anim.SetBool("talking",true);
										clipWait=Time.time+3.9f;
									}
									else if (Time.time>clipWait & clipQueue==1){
										anim.SetBool("talking",false);
										clipQueue++;
										albert.audio.PlayOneShot(sfx3Out[clipQueue]);
										clipWait=Time.time+8f;
									}
									else if (Time.time>clipWait & clipQueue==2){
										clipQueue++;
										interviewer.audio.PlayOneShot(sfx3Out[clipQueue]);
										anim.SetBool("talking",true);
										clipWait=Time.time+6.2f;
									}
									else if (Time.time>clipWait & clipQueue==3){
										anim.SetBool("talking",false);
										clipQueue++;
										albert.audio.PlayOneShot(sfx3Out[clipQueue]);
										clipWait=Time.time+1.63f;
									}
									else if (Time.time>clipWait & clipQueue==4){
										clipQueue++;
										interviewer.audio.PlayOneShot(sfx3Out[clipQueue]);
										anim.SetBool("talking",true);
										clipWait=Time.time+9.9f;
									}
									else if (Time.time>clipWait & clipQueue==5){
										anim.SetBool("talking",false);
										clipQueue++;
										albert.audio.PlayOneShot(sfx3Out[clipQueue]);
										clipWait=Time.time+1.75f;
									}
									else if (Time.time>clipWait & clipQueue==6){
										clipQueue++;
										interviewer.audio.PlayOneShot(sfx3Out[clipQueue]);
										anim.SetBool("talking",true);
										clipWait=Time.time+12.32f;
									}
									else if (Time.time>clipWait & clipQueue==7){
										anim.SetBool("talking",false);
										clipQueue++;
										albert.audio.PlayOneShot(sfx3Out[clipQueue]);
										clipWait=Time.time+2.1f;
									}
									else if (Time.time>clipWait & clipQueue==8){
										clipQueue++;
										interviewer.audio.PlayOneShot(sfx3Out[clipQueue]);
										anim.SetBool("talking",true);
										clipWait=Time.time+3.9f;
									}
									else if (Time.time>clipWait & clipQueue==9){
										anim.SetBool("talking",false);
										clipQueue++;
										albert.audio.PlayOneShot(sfx3Out[clipQueue]);
										clipWait=Time.time+2f;
									}
									else if (Time.time>clipWait & clipQueue==10){
										clipQueue++;
										interviewer.audio.PlayOneShot(sfx3Out[clipQueue]);
										anim.SetBool("talking",true);
										clipWait=Time.time+6.7f;
									}
									else if (Time.time>clipWait & clipQueue==11){
										// Interviewer clips 11 and 12 play back to back, so
										// talking is left true from the step before.
										clipQueue++;
										interviewer.audio.PlayOneShot(sfx3Out[clipQueue]);
										clipWait=Time.time+3.3f;
									}
									else if (Time.time>clipWait & clipQueue==12){
										anim.SetBool("talking",false);
										clipQueue++;
										albert.audio.PlayOneShot(sfx3Out[clipQueue]);
										clipWait=Time.time+3.85f;
									}
									else if (Time.time>clipWait & clipQueue==13){
										clipQueue++;
										interviewer.audio.PlayOneShot(sfx3Out[clipQueue]);
										anim.SetBool("talking",true);
										clipWait=Time.time+2.47f;
									}
									else if (Time.time>clipWait & clipQueue==14){
										anim.SetBool("talking",false);
										clipQueue++;
										albert.audio.PlayOneShot(sfx3Out[clipQueue]);
										clipWait=Time.time+1f;
									}
									else if (Time.time>clipWait & clipQueue==15){
										clipQueue++;
										interviewer.audio.PlayOneShot(sfx3Out[clipQueue]);
										anim.SetBool("talking",true);
										clipWait=Time.time+3f;
									}
									else if (Time.time>clipWait & clipQueue==16){
										// Unlike the earlier sequences, this one saves its flag
										// only after the last clip's wait has passed. done is set
										// first so the B2 == 1 branch below, which the next frame
										// would otherwise take, stays off.
										done=true;
										anim.SetBool("talking",false);
									PlayerPrefs.SetInt("B2",1);
										barrier.SetActive(false);
										// Instead of activating a Choice, the finished sequence
										// asks GUIFade to change to level 0.
										Blackscript.changeLevel(0);
									}
								}
								else if (PlayerPrefs.GetInt("B2")==1 && !done){
									done = true;
									albert.audio.PlayOneShot(sfx3Out[17]);
									barrier.SetActive(false);
									interviewerWhole.SetActive(false);
								}
							}
						}
					}
				}
			}
		}
	}
}
