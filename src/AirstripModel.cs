/*
 * Runs one airstrip that either side can own. It shows the owner's base items, rebuilds lost ones
 * over time, launches waves of aircraft from the object pool, and hands the base to the other side
 * once every item of the owner is gone. initialise must run first: it picks the owner and sets the
 * AA gun, layout, deploy and restore state, then sets initialised. FixedUpdate polls three things
 * each physics step: whether the base has been overrun, whether the restore timer has run out, and
 * whether the deploy timer has run out. A handover sets the status to NONE at once, and the
 * changeAirstripStatus coroutine installs the new owner after a delay.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Handles the status of airbase, when it gets destroyed how to spawn items etc.
/// </summary>
public class AirstripModel : MonoBehaviour
{

	/// <summary>
	/// Live objects, indexed by the slot constants below (FLAG 0 to TENT 6), so each array needs at
	/// least numberOfItems entries; a null entry counts as missing.
	/// </summary>
	public GameObject[] airstripObjectsUSA;
	/// <summary>
	/// Wreck counterparts at the same indices; setObjectPositions moves them with their live
	/// object, and they are hidden when that object is restored or its side is cleared.
	/// </summary>
	public GameObject[] deadAirstripObjectsUSA;
	public GameObject[] airstripObjectsJAP;
	public GameObject[] deadAirstripObjectsJAP;

	/// <summary>
	/// Slot indices into all four object arrays; loops here run over slots 0 to 6.
	/// </summary>
	static public int AAGUN_1=1;
	static public int AAGUN_2=2;
	static public int TOWER=3;
	static public int BOWSER=4;
	static public int BOWSER_1=5;
	static public int TENT=6;
	static public int FLAG=0;
 
	/// <summary>
	/// Owner codes stored in airstripStatus; NONE marks the gap between an overrun and the
	/// coroutine installing the new owner.
	/// </summary>
	static public int JAP = 1;
	static public int USA = 0;
	static public int NONE = 2;

	/// <summary>
	/// Loop bound for every scan of the object arrays, fixed at 7 in Awake to cover slots 0 to 6.
	/// </summary>
	int numberOfItems;
	int baseNumber;
	int airstripStatus=NONE;
	/// <summary>
	/// Set to true during the overrun check and cleared again in the same step.
	/// </summary>
	bool isDead = false;
	/// <summary>
	/// Stays false until initialise has run; the restore and deploy timers in FixedUpdate are
	/// skipped until then.
	/// </summary>
	bool initialised = false;
	/// <summary>
	/// 1 or 2, from Random.Range(1, 3); only a value of 2 lets the BOWSER_1 slot be shown or
	/// restored.
	/// </summary>
	int bowsers = 0;
	bool aaGun1Active = false;
	bool aaGun2Active = false;

	/// <summary>
	/// The next restore is due once Time.time passes lastRestoredTime + timeDelay; both are reset
	/// by setRestoreTimeDelay.
	/// </summary>
	float lastRestoredTime;
	float timeDelay=0f;

	/// <summary>
	/// Works like the restore timer: the first gap of a wave comes from setDeployStatus, and the
	/// gaps between aircraft within a wave are 2 seconds.
	/// </summary>
	float lastDeployedTime;
	float deployDelay;

	int numberOfAircraft;
	int aircraftType;
	/// <summary>
	/// Aircraft launched so far in the current wave, compared with numberOfAircraft.
	/// </summary>
	int deployCounter;
	int takeoffDirection;
	/// <summary>
	/// 0 plans a fighter wave and 1 a bomber wave; chosen by setDeployStatus.
	/// </summary>
	int bomberOrFighter;
	float loiterAltitude;
	float loiterDist;


	// Use this for initialization
	void Awake ()
	{
		airstripStatus = NONE;
		numberOfItems = 7;
	}
	
	/// <summary>
	/// Picks the next rebuild gap from the owner and the "difficulty" pref, then restarts the timer
	/// from now. Enemy bases rebuild faster at harder settings (easy 15 to 30 s, hard 8 to 15 s)
	/// and friendly bases slower (easy 8 to 15 s, hard 10 to 30 s). If the pref matches none of the
	/// three values, or the status is NONE, the previous gap is kept.
	/// </summary>
	public void setRestoreTimeDelay(){
		if (airstripStatus == JAP) {
			if (UnityEngine.PlayerPrefs.GetInt ("difficulty") == (int)Difficulty.easy) {
				timeDelay = Random.Range (15f, 30f);
			}
			if (UnityEngine.PlayerPrefs.GetInt ("difficulty") == (int)Difficulty.medium) {
				timeDelay = Random.Range (10f, 20f);
			}
			if (UnityEngine.PlayerPrefs.GetInt ("difficulty") == (int)Difficulty.hard) {
				timeDelay = Random.Range (8f, 15f);
			}
		}
		if (airstripStatus == USA) {
			if (UnityEngine.PlayerPrefs.GetInt ("difficulty") == (int)Difficulty.easy) {
				timeDelay = Random.Range (8f, 15f);
			}
			if (UnityEngine.PlayerPrefs.GetInt ("difficulty") == (int)Difficulty.medium) {
				timeDelay = Random.Range (10f, 20f);
			}
			if (UnityEngine.PlayerPrefs.GetInt ("difficulty") == (int)Difficulty.hard) {
				timeDelay = Random.Range (10f, 30f);
			}
		}

		lastRestoredTime = Time.time;	

		}

	/// <summary>
	/// Plans the next wave: the delay before it starts, fighters or bombers, how many, the aircraft
	/// type, and the loiter altitude and distance handed to each aircraft. It also restarts the
	/// deploy timer. FixedUpdate calls it at initialisation, after each finished wave and on a
	/// handover.
	/// </summary>
	public void setDeployStatus(){
		if (UnityEngine.PlayerPrefs.GetInt ("difficulty") == (int)Difficulty.easy) {
			deployDelay = Random.Range (30f, 90f);
		}
		if (UnityEngine.PlayerPrefs.GetInt ("difficulty") == (int)Difficulty.medium) {
			deployDelay = Random.Range (20f, 60f);
		}
		if (UnityEngine.PlayerPrefs.GetInt ("difficulty") == (int)Difficulty.hard) {
			deployDelay = Random.Range (10f, 30f);
		}

        // getBoolPref defaults to true, so unless the pref says otherwise only fighters are
        // planned; Random.Range(0, 2) with ints yields 0 or 1.
        if (!GameControl.instance.getBoolPref("lite version", true)) {
            bomberOrFighter = Random.Range(0, 2); //0 is fighters, 1 is bombers
        } else {
            bomberOrFighter = 0;
        }

		// Integer Random.Range excludes its upper bound, so on hard Range(1, 5) gives 1 to 4 enemy
		// bombers.
		if (bomberOrFighter == 1) {
		
			if (UnityEngine.PlayerPrefs.GetInt ("difficulty") == (int)Difficulty.easy) {
				numberOfAircraft = 1;
			}
			if (UnityEngine.PlayerPrefs.GetInt ("difficulty") == (int)Difficulty.medium) {
				numberOfAircraft = Random.Range (1,3);
			}
			if (UnityEngine.PlayerPrefs.GetInt ("difficulty") == (int)Difficulty.hard) {
				numberOfAircraft = Random.Range (1,5);
			}
			loiterAltitude = Random.Range (8f, 15f);
			loiterDist = Random.Range (600f, 900f);
		
			if (airstripStatus == JAP) {
			takeoffDirection = EnemyBomber.LEFT;
			aircraftType = Random.Range (0, 2);
			} else {
				takeoffDirection = FriendlyBomber.RIGHT;
				aircraftType = FriendlyBomber.BOMBER1;
				// Friendly bombers ignore difficulty and replace the count above with 1 to 3.
				numberOfAircraft = Random.Range (1, 4);//allow up to 3 bombers per base
			}
		
		} else if (bomberOrFighter == 0) {	
			// Enemy fighters later recompute this in deployAircraft from the player's side, so the
			// value set here is used mainly by friendly fighters.
			takeoffDirection = FriendlyFighter.RIGHT;
			loiterAltitude = Random.Range (4f,12f);
			if (airstripStatus == JAP) {
				aircraftType = Random.Range (0, 3);
				loiterDist = Random.Range (100f, 250f);
				if (UnityEngine.PlayerPrefs.GetInt ("difficulty") == (int)Difficulty.easy) {
				numberOfAircraft = Random.Range (1, 3);
				}
				if (UnityEngine.PlayerPrefs.GetInt ("difficulty") == (int)Difficulty.medium) {
					numberOfAircraft = Random.Range (1,4);
				}
				if (UnityEngine.PlayerPrefs.GetInt ("difficulty") == (int)Difficulty.hard) {
					numberOfAircraft = Random.Range (1,6);
				}
			} else {
				aircraftType = FriendlyFighter.HELLCAT;
				numberOfAircraft = Random.Range (1, 4);
				if (aircraftType == FriendlyFighter.HELLCAT) {
					loiterDist = Random.Range (200f, 500f);
				} else {
					loiterDist = 3f;
				}
			}

		}
		// The wave's first launch happens deployDelay seconds after this point.
		lastDeployedTime = Time.time;

	}
	
	public int getStatus(){
		return airstripStatus;
	}

	public void setBaseNumber(int value){
		baseNumber = value;
	}

	public void setAAGun1State(bool value){
		aaGun1Active = value;
	}

	public void setAAGun2State(bool value){
		aaGun2Active = value;
	}

	/// <summary>
	/// The overrun check runs before the timers, so on the step a base falls the status is already
	/// NONE and no restore fires for it.
	/// </summary>
	void FixedUpdate ()
	{

		// The owner is overrun when no slot holds an active, non-null live object; a single
		// surviving item keeps the base alive.
		if (airstripStatus == USA && !isDead) {
						isDead = true;
						for (int i=0; i<numberOfItems; i++) {
								if (airstripObjectsUSA [i] != null && airstripObjectsUSA [i].activeSelf)
										isDead = false;
						}
						if (isDead && airstripStatus != NONE) {
			
								StartCoroutine (changeAirstripStatus (JAP, 2f));
								// Setting NONE right away stops this check and the restore timer
								// from firing again while the coroutine waits.
								airstripStatus = NONE;
								isDead = false;
								GameControl.instance.removeNotification ();
								GameControl.instance.setNotification ("friendly base overrun");
						}
		
				} else if (airstripStatus == JAP && !isDead) {
						isDead = true;
						for (int i=0; i<numberOfItems; i++) {
								if (airstripObjectsJAP [i] != null && airstripObjectsJAP [i].activeSelf)
										isDead = false;
						}
						if (isDead && airstripStatus != NONE) {
								// A captured enemy base turns friendly after a random 2 to 7 s and
								// adds the "japBaseTakeOver" score; a lost friendly base turns
								// enemy after a fixed 2 s.
								StartCoroutine (changeAirstripStatus (USA, Random.Range (2f, 7f)));
								airstripStatus = NONE;
								isDead = false;
								//score handling
								GameControl.instance.changeScore (Constants.scoreList ["japBaseTakeOver"]);
								GameControl.instance.removeNotification ();
								GameControl.instance.setNotification ("Enemy base captured");
						}
				}
		
		if (!isDead && airstripStatus != NONE && Time.time > (lastRestoredTime + timeDelay) && initialised) {
						// The new gap is drawn before restoreObject, so each check brings back at
						// most one item.
						setRestoreTimeDelay ();
						restoreObject ();
				}
		
		// Example: with 3 aircraft and a 40 s delay, launches happen at 40, 42 and 44 s. At 46 s
		// the counter equals 3, so a new wave is planned and the counter is reset. The counter
		// also advances when no aircraft is spawned because the pool was empty or the player was
		// out of range.
		if (!isDead && Time.time > (lastDeployedTime + deployDelay) && initialised) {
			lastDeployedTime = Time.time;
			if (deployCounter < numberOfAircraft) {
				deployDelay = 2f;
				deployAircraft();
				deployCounter++;
			} else {
				setDeployStatus();
				deployCounter=0;
			}
		}

	}

	/// <summary>
	/// Takes one aircraft from ObjectPool that matches the owner and the planned wave, places it at
	/// the runway end facing its takeoff direction, passes on the loiter settings, activates it and
	/// sets its status to TAKEOFF. Nothing happens when the status is NONE or the pool returns
	/// null.
	/// </summary>
	void deployAircraft(){
		if (airstripStatus == JAP) {
			if (bomberOrFighter == 0) {
				//only deploy fighters when in range
				if (Mathf.Abs (GameControl.instance.getPlayerTransform ().position.x - this.transform.position.x) < 200f) {
					GameObject item = null;

					if (aircraftType == EnemyModel.FIGHTER1) {
						item = ObjectPool.instance.GetPooledFighter1 ();
					} else if (aircraftType == EnemyModel.FIGHTER2) {
						item = ObjectPool.instance.GetPooledFighter2 ();
					} else if (aircraftType == EnemyModel.FIGHTER3) {
						item = ObjectPool.instance.GetPooledFighter3 ();
					}
		
					if (item != null) {
			
						// The fighter takes off towards the player: if the player is left of the
						// base it flies LEFT.
						if(GameControl.instance.getPlayerTransform().position.x<this.transform.position.x){
							takeoffDirection = EnemyModel.LEFT;
						}else{
							takeoffDirection = EnemyModel.RIGHT;
						}
			
			
						// The spawn point is 9.5 units behind the base on the side opposite the
						// flight direction, so the aircraft crosses the runway as it takes off.
						if (takeoffDirection == EnemyModel.RIGHT) {
							item.transform.position = new Vector3 (this.transform.position.x - 9.5f, -0.13f, 0f);
						} else {
							item.transform.position = new Vector3 (this.transform.position.x + 9.5f, -0.13f, 0f);
						}
		
						item.GetComponent<EnemyModel> ().setFlightDirection (takeoffDirection);

						item.GetComponent<EnemyModel> ().setLoiterAltitude (loiterAltitude);
						item.GetComponent<EnemyModel> ().setLoiterPosition (this.transform.position.x);
						item.GetComponent<EnemyModel> ().setLoiterDistance (loiterDist);
						item.GetComponent<EnemyModel> ().setType (aircraftType);

						// The TAKEOFF status is set after SetActive, so any OnEnable logic on the
						// component runs before it.
						item.SetActive (true);
						item.GetComponent<EnemyModel> ().setStatus (EnemyModel.TAKEOFF);
			
					}
				}
				//else if type bomber
			} else {
	
				GameObject item = null;
		    
				// aircraftType was drawn as 0 or 1 in setDeployStatus; a value matching neither
				// bomber constant leaves item null and nothing launches.
				if (aircraftType == EnemyBomber.BOMBER1) {
					item = ObjectPool.instance.GetPooledEnemyBomber1 ();
				} else if (aircraftType == EnemyBomber.BOMBER2) {
					item = ObjectPool.instance.GetPooledEnemyBomber2 ();
				}


				if (item != null) {
					if (takeoffDirection == EnemyBomber.RIGHT) {
						item.transform.position = new Vector3 (this.transform.position.x - 9.5f, 0f, 0f);
					} else {
						item.transform.position = new Vector3 (this.transform.position.x + 9.5f, 0f, 0f);
					}
		
					item.GetComponent<EnemyBomber> ().setFlightDirection (takeoffDirection);
			
					item.GetComponent<EnemyBomber> ().setLoiterAltitude (loiterAltitude);
					item.GetComponent<EnemyBomber> ().setLoiterPosition (this.transform.position.x);
					item.GetComponent<EnemyBomber> ().setLoiterDistance (loiterDist);
					item.GetComponent<EnemyBomber> ().setType (aircraftType);
			
					item.SetActive (true);
					item.GetComponent<EnemyBomber> ().setStatus (EnemyBomber.TAKEOFF);
			}
	


		}

		} else if (airstripStatus == USA) {
			
			// Friendly Hellcats launch regardless of where the player is, with an 8-unit runway
			// offset, and are given the PATROL mission.
			if (bomberOrFighter == 0) {
		
				if (aircraftType == FriendlyFighter.HELLCAT) {
					GameObject item = ObjectPool.instance.GetPooledFriendlyFighter1 ();
					if (item != null) {
						if (takeoffDirection == FriendlyFighter.RIGHT) {
							item.transform.position = new Vector3 (this.transform.position.x - 8f, -0.13f, 0f);
						} else {
							item.transform.position = new Vector3 (this.transform.position.x + 8f, -0.13f, 0f);
						}
					
						item.GetComponent<FriendlyFighter> ().setFlightDirection (takeoffDirection);
					
						item.GetComponent<FriendlyFighter> ().setLoiterAltitude (loiterAltitude);
						item.GetComponent<FriendlyFighter> ().setLoiterPosition (this.transform.position.x);
						item.GetComponent<FriendlyFighter> ().setLoiterDistance (loiterDist);

						item.GetComponent<FriendlyFighter> ().setMissionState (FriendlyFighter.PATROL);
						item.GetComponent<FriendlyFighter> ().setType (FriendlyFighter.HELLCAT);
					
						item.SetActive (true);
						item.GetComponent<FriendlyFighter> ().setStatus (FriendlyFighter.TAKEOFF);
					
					}
		
		
				} else if (Mathf.Abs (GameControl.instance.getPlayerTransform ().position.x - this.transform.position.x) < 200f) {
					// This branch gives a P51 the FOLLOW mission and turns it towards the player,
					// using the same 200-unit range rule as enemy fighters.
					GameObject item = ObjectPool.instance.GetPooledFriendlyFighter2 ();
					if (item != null) {
						if (GameControl.instance.getPlayerTransform ().position.x < this.transform.position.x) {
							takeoffDirection = FriendlyFighter.LEFT;
						} else {
							takeoffDirection = FriendlyFighter.RIGHT;
						}
					
					
						if (takeoffDirection == FriendlyFighter.RIGHT) {
							item.transform.position = new Vector3 (this.transform.position.x - 8f, -0.13f, 0f);
						} else {
							item.transform.position = new Vector3 (this.transform.position.x + 8f, -0.13f, 0f);
						}
					
						item.GetComponent<FriendlyFighter> ().setFlightDirection (takeoffDirection);
					
						item.GetComponent<FriendlyFighter> ().setLoiterAltitude (loiterAltitude);
						item.GetComponent<FriendlyFighter> ().setLoiterPosition (this.transform.position.x);
						item.GetComponent<FriendlyFighter> ().setLoiterDistance (loiterDist);

						item.GetComponent<FriendlyFighter> ().setMissionState (FriendlyFighter.FOLLOW);
						item.GetComponent<FriendlyFighter> ().setType (FriendlyFighter.P51);
					
						item.SetActive (true);
						item.GetComponent<FriendlyFighter> ().setStatus (FriendlyFighter.TAKEOFF);
					
					}
				}
			} else {
				
				GameObject item = null;
		
				// Friendly bombers keep the direction chosen in setDeployStatus.
				item = ObjectPool.instance.GetPooledFriendlyBomber ();
		
		
				if (item != null) {
					if (takeoffDirection == FriendlyBomber.RIGHT) {
						item.transform.position = new Vector3 (this.transform.position.x - 9.5f, 0f, 0f);
					} else {
						item.transform.position = new Vector3 (this.transform.position.x + 9.5f, 0f, 0f);
					}
			
					item.GetComponent<FriendlyBomber> ().setFlightDirection (takeoffDirection);
			
					item.GetComponent<FriendlyBomber> ().setLoiterAltitude (loiterAltitude);
					item.GetComponent<FriendlyBomber> ().setLoiterPosition (this.transform.position.x);
					item.GetComponent<FriendlyBomber> ().setLoiterDistance (loiterDist);
					item.GetComponent<FriendlyBomber> ().setType (aircraftType);
			
					item.SetActive (true);
					item.GetComponent<FriendlyBomber> ().setStatus (FriendlyBomber.TAKEOFF);
				}
			
			}
		}


	}


	
	/// <summary>
	/// Scans the owner's slots in index order and restores the first inactive, non-null item it may
	/// bring back. It shows the live object, hides its wreck and returns, so one item comes back
	/// per call. AA guns come back only if their flag is set, BOWSER_1 only when bowsers is 2, and
	/// other slots always. Example: if the flag (0) and the tower (3) are both down, the flag
	/// returns first and the tower on the next timer.
	/// </summary>
	void restoreObject(){
		//find inactive items and check for their allowance ie.; AA guns and towers
		if (airstripStatus == USA) {
			for (int i=0; i<numberOfItems; i++) {
				if (airstripObjectsUSA [i] != null && !airstripObjectsUSA [i].activeSelf) {
					// A gun slot whose flag is off matches none of the branches, so the scan moves
					// on to the next slot.
					if (i == AAGUN_1 && aaGun1Active) {
		
						airstripObjectsUSA [i].SetActive (true);
						if (deadAirstripObjectsUSA [i] != null)
		    				deadAirstripObjectsUSA [i].SetActive (false);
		    				return;
					} else if (i == AAGUN_2 && aaGun2Active) {
		    
						airstripObjectsUSA [i].SetActive (true);
						if (deadAirstripObjectsUSA [i] != null)
		    				deadAirstripObjectsUSA [i].SetActive (false);
		    				return;

					} else if (i != BOWSER_1 && i != AAGUN_1 && i != AAGUN_2) {
						airstripObjectsUSA [i].SetActive (true);
						if (deadAirstripObjectsUSA [i] != null)
		    				deadAirstripObjectsUSA [i].SetActive (false);
						return;
					} else if (i == BOWSER_1 && bowsers == 2) {
						airstripObjectsUSA [i].SetActive (true);
						if (deadAirstripObjectsUSA [i] != null)
		    				deadAirstripObjectsUSA [i].SetActive (false); 
						return;
					}		
		    
				}
			}
		} else if (airstripStatus == JAP) {
			// Same rules as the USA branch, applied to the JAP arrays.
			for (int i=0; i<numberOfItems; i++) {
				if (airstripObjectsJAP [i] != null && !airstripObjectsJAP [i].activeSelf) {
					if (i == AAGUN_1 && aaGun1Active) {
		
						airstripObjectsJAP [i].SetActive (true);
						if (deadAirstripObjectsJAP [i] != null)
		    				deadAirstripObjectsJAP [i].SetActive (false);
		
						return;
					} else if (i == AAGUN_2 && aaGun2Active) {
		    
						airstripObjectsJAP [i].SetActive (true);
						if (deadAirstripObjectsJAP [i] != null)
		    				deadAirstripObjectsJAP [i].SetActive (false);
		
						return;

					} else if (i != BOWSER_1 && i != AAGUN_1 && i != AAGUN_2) {
		
						airstripObjectsJAP [i].SetActive (true);
						if (deadAirstripObjectsJAP [i] != null)
		    				deadAirstripObjectsJAP [i].SetActive (false);
		
						return;
					} else if (i == BOWSER_1 && bowsers == 2) {
						airstripObjectsJAP [i].SetActive (true);
						if (deadAirstripObjectsJAP [i] != null)
		    				deadAirstripObjectsJAP [i].SetActive (false);
		
						return;
					}
		    
				}
			}
		}
	
	}
	
	//set initial status of the base, active or inactive/ guns on or off, banners etc. 
	public void initialise (int value)
	{
		// Call order matters: setBaseNumber must come before this for the medium enemy gun lookup.
		// The gun flags and bowser count must be set before activateObjectsImmediately reads them.
		airstripStatus = value;
		setAAGunStatus ();
		clearObjects ();
        bowsers = Random.Range(1, 3);
		setObjectPositions ();
		activateObjectsImmediately ();	
		setDeployStatus ();
		setRestoreTimeDelay ();
		// Until this line runs, FixedUpdate neither restores items nor deploys aircraft.
		initialised = true;
	}

	/// <summary>
	/// Each gun is decided on its own with a 50% chance, so zero, one or both may be active.
	/// </summary>
	void setRandomAAGunStatus(){
		if (Random.Range (0, 2) == 0)
			aaGun1Active = true;
		else
			aaGun1Active = false;
		if (Random.Range (0, 2) == 0)
			aaGun2Active = true;
		else
			aaGun2Active = false;
	}

	/// <summary>
	/// Exactly one of the two guns is active, each with a 50% chance.
	/// </summary>
	void setRandom1AAGunStatus(){
		if (Random.Range (0, 2) == 0) {
			aaGun1Active = true;
			aaGun2Active = false;
		} else {
			aaGun1Active = false;
			aaGun2Active = true;
		}
	}

	/// <summary>
	/// Enemy bases get no guns on easy and both on hard. Friendly bases get both on easy, exactly
	/// one on medium and a random mix on hard. With status NONE, or an unmatched difficulty, the
	/// flags stay as they were.
	/// </summary>
	void setAAGunStatus(){
		if (airstripStatus == JAP) {
			if (UnityEngine.PlayerPrefs.GetInt ("difficulty") == (int)Difficulty.easy) {
				aaGun1Active = false;
				aaGun2Active = false;
			} 

			if (UnityEngine.PlayerPrefs.GetInt ("difficulty") == (int)Difficulty.medium) {
				// On medium the enemy gun count comes from Constants.baseGuns for this base; 1
				// picks one gun at random, and any value other than 0, 1 or 2 leaves the flags
				// unchanged.
				if (Constants.baseGuns [baseNumber] == 0) {
					aaGun1Active = false;
					aaGun2Active = false;
				}
				if (Constants.baseGuns [baseNumber] == 1) {
					if (Random.Range (0, 2) == 0) {
						aaGun1Active = true;
						aaGun2Active = false;
					} else {
						aaGun1Active = false;
						aaGun2Active = true;
					}
				}
				if (Constants.baseGuns [baseNumber] == 2) {
					aaGun1Active = true;
					aaGun2Active = true;
				}

			} 

			if (UnityEngine.PlayerPrefs.GetInt ("difficulty") == (int)Difficulty.hard) {
				aaGun1Active = true;
				aaGun2Active = true;
			}
		}
		if (airstripStatus == USA) {
			if (UnityEngine.PlayerPrefs.GetInt ("difficulty") == (int)Difficulty.easy) {
				aaGun1Active = true;
				aaGun2Active = true;
			}
			if (UnityEngine.PlayerPrefs.GetInt ("difficulty") == (int)Difficulty.medium) {
				setRandom1AAGunStatus ();
			}
			if (UnityEngine.PlayerPrefs.GetInt ("difficulty") == (int)Difficulty.hard) {
				setRandomAAGunStatus ();
			}
		}
	}
		              
	//destroy visible objects
	void clearObjects(){
		// Hides both the live and wreck objects of the side that does not own the base.
		if (airstripStatus == JAP) {
			for (int i=0; i<numberOfItems; i++) {
				if (airstripObjectsUSA [i] != null)
					airstripObjectsUSA [i].SetActive (false);
				if (deadAirstripObjectsUSA [i] != null)
					deadAirstripObjectsUSA [i].SetActive (false);
			}
		} else if (airstripStatus == USA) {
			for (int i=0; i<numberOfItems; i++) {
				if (airstripObjectsJAP [i] != null)
					airstripObjectsJAP [i].SetActive (false);
				if (deadAirstripObjectsJAP [i] != null)
					deadAirstripObjectsJAP [i].SetActive (false);
			}
		}
	}

	//change status of base after a delay and replace with new prefabs, when base is destroyed.
	IEnumerator changeAirstripStatus(int value, float delayTime){
		// The status stays NONE for delayTime seconds, so no restores happen meanwhile.
		yield return new WaitForSeconds (delayTime);
		airstripStatus = value;
		// The restore timer is not reset here. Once more than timeDelay has passed since
		// lastRestoredTime, the first FixedUpdate after the handover restores an item straight
		// away.
		setAAGunStatus ();
        bowsers = Random.Range(1, 3);
		setObjectPositions ();
		// The next wave is planned for the new owner, timed from the moment of the handover.
		setDeployStatus ();
		if (airstripStatus == JAP) {
			// Only the new owner's flag is shown; its other items come back one at a time through
			// restoreObject.
			for (int i=0; i<numberOfItems; i++) {
				if (airstripObjectsUSA [i] != null)
					airstripObjectsUSA [i].SetActive (false);
				if (deadAirstripObjectsUSA [i] != null)
					deadAirstripObjectsUSA [i].SetActive (false);
			}
			//activate game object flag
			airstripObjectsJAP [FLAG].SetActive (true);
		} else if (airstripStatus == USA) {

			for (int i=0; i<numberOfItems; i++) {
				if (airstripObjectsJAP [i] != null)
					airstripObjectsJAP [i].SetActive (false);
				if (deadAirstripObjectsJAP [i] != null)
					deadAirstripObjectsJAP [i].SetActive (false);
			}
			airstripObjectsUSA [FLAG].SetActive (true);
		}
			
	}


	
	//activate object without delay, good for initialisation
	void activateObjectsImmediately(){
		// The flag, tower, tent and first bowser are always shown. The guns and second bowser
		// depend on the flags set earlier, and any status other than USA takes the JAP branch.
		if (airstripStatus == USA) {
			airstripObjectsUSA [FLAG].SetActive (true);
			airstripObjectsUSA [BOWSER].SetActive (true);
			airstripObjectsUSA [TOWER].SetActive (true);
			airstripObjectsUSA [TENT].SetActive (true);
			if (aaGun1Active) {
				airstripObjectsUSA [AAGUN_1].SetActive (true);
			}
			if (aaGun2Active) {
				airstripObjectsUSA [AAGUN_2].SetActive (true);
			}	
			if (bowsers == 2) {
				airstripObjectsUSA [BOWSER_1].SetActive (true);
			}
		} else {

			airstripObjectsJAP [FLAG].SetActive (true);
			airstripObjectsJAP [BOWSER].SetActive (true);
			airstripObjectsJAP [TOWER].SetActive (true);
			airstripObjectsJAP [TENT].SetActive (true);
			if (aaGun1Active) {
				airstripObjectsJAP [AAGUN_1].SetActive (true);
			}
			if (aaGun2Active) {
				airstripObjectsJAP [AAGUN_2].SetActive (true);
			}	
			if (bowsers == 2) {
				airstripObjectsJAP [BOWSER_1].SetActive (true);
			}
		}



	}

	


	//set object positions randomly
	void setObjectPositions(){


		// Randomises only the local x of each item and keeps y and z. The dead arrays are used
		// here without null checks, so slots 1 to 6 of both dead arrays must be assigned.
		if (airstripStatus == USA) {
		
			Vector3 position = airstripObjectsUSA [FLAG].transform.localPosition;
			if (Random.Range (0, 2) == 0)
				position.x = -9.5f;
			else
				position.x = -1f;
			airstripObjectsUSA [FLAG].transform.localPosition = position;

			// One draw is shared by the live object and its wreck, so a wreck appears where its
			// item stood.
			float value = Random.Range (2.5f, 4f);
			position = airstripObjectsUSA [BOWSER].transform.localPosition;
			position.x = value;
			airstripObjectsUSA [BOWSER].transform.localPosition = position;

			position = deadAirstripObjectsUSA [BOWSER].transform.localPosition;
			position.x = value;
			deadAirstripObjectsUSA [BOWSER].transform.localPosition = position;

			// The second bowser sits 2 units right of the first, for example 3.1 and 5.1.
			position = airstripObjectsUSA [BOWSER_1].transform.localPosition;
			position.x = value + 2f;
			airstripObjectsUSA [BOWSER_1].transform.localPosition = position;

			position = deadAirstripObjectsUSA [BOWSER_1].transform.localPosition;
			position.x = value + 2f;
			deadAirstripObjectsUSA [BOWSER_1].transform.localPosition = position;


			value = Random.Range (-8f, -2.5f);
			position = airstripObjectsUSA [TOWER].transform.localPosition;
			position.x = value;
			airstripObjectsUSA [TOWER].transform.localPosition = position;
		
			position = deadAirstripObjectsUSA [TOWER].transform.localPosition;
			position.x = value;
			deadAirstripObjectsUSA [TOWER].transform.localPosition = position;

			value = Random.Range (9f, 12f);
			position = airstripObjectsUSA [TENT].transform.localPosition;
			position.x = value;
			airstripObjectsUSA [TENT].transform.localPosition = position;
		
			position = deadAirstripObjectsUSA [TENT].transform.localPosition;
			position.x = value;
			deadAirstripObjectsUSA [TENT].transform.localPosition = position;

		
			value = Random.Range (-13f, -11f);
			position = airstripObjectsUSA [AAGUN_1].transform.localPosition;
			position.x = value;
			airstripObjectsUSA [AAGUN_1].transform.localPosition = position;
		
			position = deadAirstripObjectsUSA [AAGUN_1].transform.localPosition;
			position.x = value;
			deadAirstripObjectsUSA [AAGUN_1].transform.localPosition = position;

		
			// The second gun sits either at 1 or at 14 to 16, each with a 50% chance.
			if (Random.Range (0, 2) == 0)
				value = 1f;
			else
				value = Random.Range (14f, 16f);

			position = airstripObjectsUSA [AAGUN_2].transform.localPosition;
			position.x = value;
			airstripObjectsUSA [AAGUN_2].transform.localPosition = position;
		
			position = deadAirstripObjectsUSA [AAGUN_2].transform.localPosition;
			position.x = value;
			deadAirstripObjectsUSA [AAGUN_2].transform.localPosition = position;
		
		



		} else {
		
			Vector3 position = airstripObjectsJAP [FLAG].transform.localPosition;
			if (Random.Range (0, 2) == 0)
				position.x = -9.5f;
			else
				position.x = -1f;
		
		
			airstripObjectsJAP [FLAG].transform.localPosition = position;
		
			float value = Random.Range (2.5f, 4f);
			position = airstripObjectsJAP [BOWSER].transform.localPosition;
			position.x = value;
			airstripObjectsJAP [BOWSER].transform.localPosition = position;
		
			position = deadAirstripObjectsJAP [BOWSER].transform.localPosition;
			position.x = value;
			deadAirstripObjectsJAP [BOWSER].transform.localPosition = position;

			position = airstripObjectsJAP [BOWSER_1].transform.localPosition;
			position.x = value + 2f;
			airstripObjectsJAP [BOWSER_1].transform.localPosition = position;
			position = deadAirstripObjectsJAP [BOWSER_1].transform.localPosition;
			position.x = value + 2f;
			deadAirstripObjectsJAP [BOWSER_1].transform.localPosition = position;

		
		
			value = Random.Range (-8f, -2.5f);
			position = airstripObjectsJAP [TOWER].transform.localPosition;
			position.x = value;
			airstripObjectsJAP [TOWER].transform.localPosition = position;
		
			position = deadAirstripObjectsJAP [TOWER].transform.localPosition;
			position.x = value;
			deadAirstripObjectsJAP [TOWER].transform.localPosition = position;

		
			value = Random.Range (9f, 12f);
			position = airstripObjectsJAP [TENT].transform.localPosition;
			position.x = value;
			airstripObjectsJAP [TENT].transform.localPosition = position;
		
			position = deadAirstripObjectsJAP [TENT].transform.localPosition;
			position.x = value;
			deadAirstripObjectsJAP [TENT].transform.localPosition = position;

		
		
			value = Random.Range (-13f, -11f);
			position = airstripObjectsJAP [AAGUN_1].transform.localPosition;
			position.x = value;
			airstripObjectsJAP [AAGUN_1].transform.localPosition = position;
		
			position = deadAirstripObjectsJAP [AAGUN_1].transform.localPosition;
			position.x = value;
			deadAirstripObjectsJAP [AAGUN_1].transform.localPosition = position;

		
			// Same 50/50 placement for the enemy second gun.
			if (Random.Range (0, 2) == 0)
				value = 1f;
			else
				value = Random.Range (14f, 16f);

			position = airstripObjectsJAP [AAGUN_2].transform.localPosition;
			position.x = value;
			airstripObjectsJAP [AAGUN_2].transform.localPosition = position;
		
			position = deadAirstripObjectsJAP [AAGUN_2].transform.localPosition;
			position.x = value;
			deadAirstripObjectsJAP [AAGUN_2].transform.localPosition = position;

		}
	}



}
