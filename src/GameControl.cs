using UnityEngine;
using UnityEngine.UI;    //Needed in order to use text objects
using UnityEngine.SceneManagement; //Needed in order to load the menu scene


/************************************************************************
 * NAME:GameControl
 * DESCRIPTION: This class manages the inidividual game scene
 ***********************************************************************/
public class GameControl : MonoBehaviour
{
   
    public static GameControl instance; //The gamecontrol is a singleton - there is only one instance
    private GameObject player;               //Reference to the gameobject containing the players plane model and controller
    private AircraftModel playerScript;     // reference to the player script that contains the player airplane model and controller
    private bool playerShoot;               //Indicates whether the player is shooting
    private bool isGamePaused;              //control the gamestate, motion etc
    private int playerControlState;         //Indicates whether the airlane control is set to keyboard or touchscreen
    private float difficultyFactor;         //indicates the difficulty factor (imported from player prefs saved database)
    private int fighterKills;               //number of enemy fighters killed
    private int bomberKills;                //number of enemy bombers killed
    private int groundTargetKills;          //number of enemy ground targets killed
    private bool notificationOn;            // notification notifier
    private float lastUpdatedTime;          //last score updated
    private float lastBaseCheckTime;        //last check of base status
    private int bases;                      //number of bases in the game
    private int playerAirstrip;             //location of the airstrip that the player is nearest to
    private int score;                      //current player score
    private int displayScore;               //shownscore
    private int newLifeScore;               //adds up to 500 points

    //Constants
    public static int UP = 1;               //indicates a movement upwards
    public static int DOWN = 2;             //indicates a movement downwards
    public static int LEVEL;                //indicates a movement level
    public static int TRUE = 1;             //value true
    public static int FALSE = 0;            //value false

   

    // reference to other scripts to make animations

    public GameObject pausePanel;           //pause game menu
    public GameObject landButton;           // land button
    public GameObject takeoffButton;        // takeoff button
    public GameObject[] airstrip;           //reference to all the aistrip objects in the game

    public Slider damageBar;                //reference to the slider object on the GUI representing the players
                                            //damage
    public Slider fuelBar;                  //reference to the slider object on the GUI representing the fuel level
    public Slider ammoBar;                  //reference to the slider object on the GUI representing the ammo level
    public Slider bombBar;                  //reference to the slider object on the GUI representing the bomb level
    public GameObject [] playerLives;       //reference to the index icons displayed in the GUI
    public Text scoreText;                  //reference to the text displaying the score in the GUI
    public Text notificationText;           //reference to the text used to display notifications to the user
    public GameObject gameOverPanel;        //reference to the game over panel that is display when game ends
    public Text fighterText;                //reference to the number of fighters the player killed
    public Text bomberText;                 //reference to the number of bombers the player killed
    public Text GroundTargetsText;          //reference to the number of ground targets the player killed
    public Text gameOverInfoText;           //reference to the cause of game over
    public Text finalScoreText;             //reference to the final score shown when the game is over
    public GameObject newHighScoreBadge;    //reference to the new high score badge to be displayed if a new high score is
                                            //achieved
    public GameObject youWonText;           //reference to the text shown when the game is won
    public GameObject youWonText2;          //reference to the text shown when the game is won
    public Image[] islandStatus;            // reference to the icons indicating bases captured in the game

    public Slider positionSlider;           //Used for debugging to show position of player on the map
   
    //local use variables
    private float scoreUpdateDelay = 0.03f;             // update score delay
    private float checkBaseStatusDelay = 1f;            //check base status state as pilot increment battle

    private void Awake()
    {
        
        //Check if the instance already exists

        if (instance == null)

            //If not, set this to the instance

            instance = this;


        else if (instance != this)

            //Destroy this - enforces the singleton pattern so there can only ever be one instance

            Destroy(gameObject);


        
    }

    
    //Initialises the game in the scene
  
    void Start()
    {
        // prevents the screen from sleeping while the game runs
        Screen.sleepTimeout = SleepTimeout.NeverSleep;


            //Load the difficulty and set it
            if (PlayerPrefs.GetInt("difficulty") == (int)Difficulty.easy) {
                // Easy divides by the shared factor and hard multiplies by it, so the two sit
                // symmetrically around 1.0. Any other stored value leaves
                // difficultyFactor at its default of 0.
                difficultyFactor = (1.0f / Constants.difficultyFactor);
            }
            else if (PlayerPrefs.GetInt("difficulty") == (int)Difficulty.medium)
            {
                difficultyFactor = 1.0f;
            }
            else if (PlayerPrefs.GetInt("difficulty") == (int)Difficulty.hard)
            {
                difficultyFactor = (1.0f * Constants.difficultyFactor);
            }

        
            //Instantiate the player airplane
            player = Instantiate(Resources.Load<GameObject>(Constants.PREFAB_HELLCAT), new Vector3(0, -0.13f, 0), Quaternion.identity);
            playerScript = player.GetComponent<AircraftModel>();
        



            //Instantiate the airstrips
            bases = PlayerPrefs.GetInt("max bases", 8);

            // Assumes airstrip and Constants.basePositions hold at least "max bases" entries
            // (default 8), otherwise this indexes out of range.
            for (int i = 0; i < bases; i++)
            {
                airstrip[i] = ObjectPool.instance.GetPooledAirstrip();

                // The pool can run dry and return null, which leaves that slot null. Later loops
                // over bases still dereference every slot.
                if (airstrip[i] != null)
                {
                    airstrip[i].SetActive(true);

                    airstrip[i].transform.position = new Vector3(Constants.basePositions[i], 0, 0);

                    airstrip[i].GetComponent<AirstripModel>().setBaseNumber(i);


                    // Base 0 is always the player's starting airstrip. The plane is placed 9.5
                    // units to its left, the same offset used when resetting after a landing.
                    if (i == 0)
                    {
                        airstrip[i].GetComponent<AirstripModel>().initialise(AirstripModel.USA);
                        player.transform.position = new Vector3(airstrip[i].transform.position.x - 9.5f, -0.13f, 0);
                       
                    }
                    else
                    {
                        airstrip[i].GetComponent<AirstripModel>().initialise(AirstripModel.JAP);
                    }
                }

            }
        //Hide the status icons of the extra islands for LITE version
        if(GameControl.instance.getBoolPref("lite version", true))
        {
            // Icons 3 to 7 are made fully transparent, so this expects islandStatus to hold at
            // least 8 entries.
            for(int i = 3; i < 8; i++)
            {
                islandStatus[i].color = new Color(0f, 0f, 0f, 0f);
            }
        }

       
            //Instantiate the trees
            int numtrees = 50;
            // Trees are scattered over plus or minus width. With islandWidth 5 and groundWidth 10,
            // for example, that gives -40 to 40.
            float width = ((Constants.islandWidth-1) * Constants.groundWidth);
            GameObject tree = null;

            // Each pass draws one tree from each of the three pools, so up to 150 trees are
            // placed. Empty pools are skipped by addTree.
            for (int i = 0; i < numtrees; i++)
            {
                tree = ObjectPool.instance.GetPooledTree1();
                addTree(tree, Random.Range(-width, width));

                tree = ObjectPool.instance.GetPooledTree2();
                addTree(tree, Random.Range(-width, width));

                tree = ObjectPool.instance.GetPooledTree3();
                addTree(tree, Random.Range(-width, width));
            }



            //Instantiate the clouds
            for (int i = 0; i < 7; i++)
            {
                GameObject cloud = ObjectPool.instance.GetPooledClouds();

                if (cloud != null)
                {
                    cloud.GetComponent<cloudBehaviour>().setCloudRandomPosition();
                    cloud.GetComponent<cloudBehaviour>().setCloudType(Random.Range(0, 5));
                    cloud.GetComponent<cloudBehaviour>().setCloudScale(Random.Range(0.9f, 1.2f));
                    cloud.SetActive(true);
                }
            }
        
    }
   
    // Use this to add trees to the scene
    private void addTree(GameObject tree, float position)
    {
        if (tree != null)
        {

            tree.transform.position = new Vector3(position, -0.2f, 0);
            tree.SetActive(true);
        }
    }

    

 /******************************************************
 * Called every game iteration
 * Handles the updating of the GUI items such as
 * play, player bar charts, score etc
 * *****************************************************/

    void Update()
    {
        // Sets the position slider on the GUI
        positionSlider.value = (600 + getPlayerTransform().position.x) / 1200;


        //check base status every second to test for a win
        if (Time.time > lastBaseCheckTime + checkBaseStatusDelay)
        {
            lastBaseCheckTime = Time.time;

            setBaseStatus();
            
            // This test repeats every second once all bases are held, so wonGame can be queued
            // more than once before the first call pauses the game.
            if (checkBaseStatus())
            {
                //player wins by capturing the island
                Invoke("wonGame", 5);
            }
            else
            {
                //a base lost again before the win shows calls the win off
                CancelInvoke("wonGame");
            }
           
        }

        // The shown score moves by only one point per 0.03 s tick, so it counts up or down towards
        // score rather than jumping. A 100 point gain takes about 3 s to display.
        if (Time.time > lastUpdatedTime + scoreUpdateDelay)
        {
            lastUpdatedTime = Time.time;

            if (displayScore < score)
            {
                displayScore++;
                scoreText.text = System.String.Empty + displayScore;
            }else 
            if (displayScore > score)
            {
                displayScore--;
                scoreText.text = System.String.Empty + displayScore;
            }
        }


        //Pause the game when the escape/back key is pressed
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            pauseGame();
            pausePanel.SetActive(true);
        }

        //Control the amount of altitude
        if (playerScript != null)
        {
            // The tilt is squared for finer control near level, and the sign is kept. A tilt of
            // 0.5 gives 0.25 and -0.5 gives -0.25.
            float value = -Input.acceleration.x;
            if (value > 0)
            {
                playerScript.playerAdjustAngle(value*value);
            }
            else
            if (value < 0)
            {
                playerScript.playerAdjustAngle(-(value * value));
            }
        }

    }

    // Sets a notification to be shown in the GUI
    public void setNotification(string text)
    {
        // While a notification is showing, new ones are dropped rather than queued. Callers must
        // call removeNotification first to force one through.
        if (!notificationOn)
        {
            notificationText.text = text;
            Invoke("removeNotification", 5);
            notificationOn = true;
        }
    }

    //Method to remove a notification shown on the GUI
    public void removeNotification()
    {
        // Cancelling here stops an earlier scheduled removal from clearing a notification that was
        // set later.
        CancelInvoke("removeNotification");
        notificationText.text = string.Empty;
        notificationOn = false;
    }

    //Set state = true to display land button on the GUI
    public void setLandButtonState(bool state)
    {
        landButton.SetActive(state);
    }

    //Set state = true to display takeoff button on the GUI
    public void setTakeoffButtonState(bool state)
    {
        takeoffButton.SetActive(state);
    }

    //Sets the value for player shoot
    public void setPlayerShootState(bool value)
    {
        if (playerScript != null)
        {
            playerScript.setShootState(value);
        }
    }

    public void playerBomb()
    {
        if (playerScript != null)
        {
            playerScript.dropBomb();
        }
    }

    /* Getter methods for Player */
    public Transform getPlayerTransform()
    {
        if (playerScript != null)
        {
            return playerScript.getTransform();
        }
        return null;
    }

    public Vector3 getPlayerVelocity()
    {
        if (playerScript != null)
        {
            return playerScript.getVelocity();
        }
    
        return new Vector3(0,0,0);
    }

    public int getPlayerStatus()
    {
        if (playerScript != null)
        {
            return playerScript.getStatus();
        }

        return AircraftModel.STANDBY;
    }

    public bool getPlayerCrashing()
    {
        if (playerScript != null)
        {
            return playerScript.getCrashing(); 
        }
        
        return false;
    }

    /* Getter methods */

    //Pause game
    public bool getIsGamePaused()

    {
        return isGamePaused;
    }

    public void pauseGame()
    {
        // timeScale 0 halts physics and Time-based updates. Invoke timers driven by scaled time
        // also wait until resumePlay restores 1.
        Time.timeScale = 0;
        isGamePaused = true;

        if (playerScript != null)
        {
            playerScript.stopEngineSound();
        }
    }

    public void resumePlay()
    {
        pausePanel.SetActive(false);
        isGamePaused = false;
        Time.timeScale = 1;

        if (playerScript != null)
        {
            playerScript.startEngineSound();
        }
    }

    /* Setter methods for control elements */

    public void setDamageBar(float value)
    {
        // The bar shows remaining health. Damage equal to the player's limit gives 0, and no
        // damage gives 1.
        damageBar.value = (1 - (value / Constants.damageList["player"]));
    }

    public void setFuelBar(float value)
    {
        fuelBar.value = (value / Constants.playerFuel);
    }

    public void setAmmoBar(float value)
    {
        ammoBar.value = (value / Constants.playerAmmo);
    }

    public void setBombBar(float value)
    {
        bombBar.value = (value / Constants.playerBombs);
    }




    public void setPlayerLives(int lives)
    {
        // Every icon up to Constants.playerLives is set, so playerLives must hold at least that
        // many entries. Lives above the limit simply show all icons.
        for (int i = 0; i < Constants.playerLives; i++)
        {
            if (i < lives)
            {
                playerLives[i].SetActive(true);
            } else
            {
                playerLives[i].SetActive(false);
            }
        }
    }

    //Sets the player state
    public void setPlayerStatus(int value)
    {
        if (playerScript != null)
        {
            playerScript.setStatus(value);
        }
    }

    //Called whenever the player taxis to take-off from the runway
    public void playerTakeOff()
    {
        setPlayerStatus(AircraftModel.TAKEOFF);
        setTakeoffButtonState(false);
        // Escorts are only deployed in the full version, staggered 0.5 s apart so the three
        // fighters don't spawn on top of each other.
        if(!getBoolPref("lite version", true))
        {
            Invoke("deploySqadron", 0.5f);
            Invoke("deploySqadron", 1f);
            Invoke("deploySqadron", 1.5f);
        }
    }

    //Add a squadron of P51's following the player at screen start
    private void deploySqadron()
    {
        //Get an instance of the P51 prefab from the ObjectPool
        GameObject sqadronP51 = ObjectPool.instance.GetPooledFriendlyFighter2();
        int direction = playerScript.getTakeoffDirection();
        // The escort spawns at whichever base is closest, whoever owns it, which should be the
        // base the player is just taking off from.
        float newxposition = airstrip[findClosestBase()].transform.position.x;


        if (sqadronP51 != null)
        {
            //set the position of the P51 to be off-screen of the taxis position 
            if (direction == AircraftModel.RIGHT)
            {
                // RIGHT spawns the escort 9.5 units to the left of the base, and any other value
                // to the right.
                sqadronP51.transform.position = new Vector3(newxposition - 9.5f, -0.13f, 0);
            }
            else
            {
                sqadronP51.transform.position = new Vector3(newxposition + 9.5f, -0.13f, 0);
            }

            //set the derection and attributes of the fighter
            sqadronP51.GetComponent<FriendlyFighter>().setFlightDirection(direction);
            sqadronP51.GetComponent<FriendlyFighter>().setLoiterAltitude(Random.Range(8.0f, 12.0f));
            sqadronP51.GetComponent<FriendlyFighter>().setLoiterPosition(getPlayerTransform().position.x);
            sqadronP51.GetComponent<FriendlyFighter>().setLoiterDistance(3.0f);
            sqadronP51.GetComponent<FriendlyFighter>().setMissionState(FriendlyFighter.FOLLOW);
            sqadronP51.GetComponent<FriendlyFighter>().setType(FriendlyFighter.P51);
            sqadronP51.SetActive(true);
            sqadronP51.GetComponent<FriendlyFighter>().setStatus(FriendlyFighter.TAKEOFF);
        }

    }


    //Methods to get game play data

    //Gets a preferance key (used often to find the control mechanism selected)
    public bool getBoolPref(string key, bool defaultValue = true)
    {
        // Bools are stored as 0 or 1 ints in PlayerPrefs. Any nonzero stored value reads back as
        // true.
        return System.Convert.ToBoolean(PlayerPrefs.GetInt(key, System.Convert.ToInt32(defaultValue)));
    }

    //returns the difficulty factor selected by the player from the menu
    public float getDifficultyFactor()
    {
        return difficultyFactor;

    }

    public void addFighterKill()
    {
        fighterKills++;
    }

    public void addBomberKill()
    {
        bomberKills++;
    }

    public void addGroundTargetKill()
    {
        groundTargetKills++;
    }

    public int getBases()
    {
        return bases;
    }

    //Adds the specified score to the player
    public void changeScore(int value)
    {
        score += value;
        newLifeScore += value;

        // Points beyond 500 are dropped rather than carried over. A total of 520 grants a life and
        // resets to 0, not 20.
        if(newLifeScore > 500)
        {
            playerScript.addLife();
            newLifeScore = 0;
            // Clearing first makes sure "New Life!" shows even if another notification is on
            // screen.
            removeNotification();
            setNotification("New Life!");
        }
    }

    public void quitGame()
    {
        showGameOverPanel("You have retired from the battle!", false);
    }

    public void exitToMenu()
    {
        // timeScale must be restored because it persists across scene loads, and the menu would
        // otherwise stay frozen after a pause.
        Time.timeScale = 1;
        SceneManager.LoadScene(0);
    }

   //What to do when the game is won
    public void wonGame()
    {
        showGameOverPanel("Well Done! you captured the island!", true);
        
    }

    //Show the game over panel and handle storing new high scores etc.
    public void showGameOverPanel(string text, bool won)
    {
        pauseGame();

        gameOverPanel.SetActive(true);
        fighterText.text = "fighters:  " + fighterKills.ToString();
        bomberText.text = "bombers:  " + bomberKills.ToString();
        GroundTargetsText.text = "Ground Targets:  " + groundTargetKills.ToString();
        gameOverInfoText.text = text;
        finalScoreText.text = System.String.Empty + score;
        // Each difficulty keeps its own high score key, and only the key for the current
        // difficulty is compared and updated.
        if (PlayerPrefs.GetInt("difficulty") == (int)Difficulty.easy && score > PlayerPrefs.GetInt("high score easy", 0)) // easy
        {
            PlayerPrefs.SetInt("high score easy", score);
            newHighScoreBadge.SetActive(true);
        }
        if (PlayerPrefs.GetInt("difficulty") == (int)Difficulty.medium && score > PlayerPrefs.GetInt("high score default", 0)) // normal
        {
            PlayerPrefs.SetInt("high score default", score);
            newHighScoreBadge.SetActive(true);
        }
        if (PlayerPrefs.GetInt("difficulty") == (int)Difficulty.hard && score > PlayerPrefs.GetInt("high score difficult", 0)) // difficult
        {
            PlayerPrefs.SetInt("high score difficult", score);
            newHighScoreBadge.SetActive(true);
        }

        if (won)
        {
            youWonText.SetActive(true);
            youWonText2.SetActive(true);
        }
    }

    //Resets the player, called when the player lands
    public void resetPlayer(int takeoffDirection)
    {
        // Only bases held by the USA side are landing candidates. If there are none, the game
        // ends.
        bool reset = false;
        int closestbase = 0; // base number in array
        // 10000 works as "infinitely far" only while every base lies within that distance of the
        // player.
        float mindistance = 10000;

        for (int i = 0; i < bases; i++)
        {
            if (airstrip[i].GetComponent<AirstripModel>().getStatus() == AirstripModel.USA)
            {
                //find the closest base to land safely
                if (Mathf.Abs(player.transform.position.x - airstrip[i].transform.position.x) < mindistance)
                {
                    mindistance = Mathf.Abs(player.transform.position.x - airstrip[i].transform.position.x);
                    closestbase = i;
                }
                reset = true;
            }
        }

        if (!reset)
        {
            //Show game over and quit panel
            showGameOverPanel("all your bases have been overrun!", false);
           
        }
        else
        {
            // Taking off to the right puts the plane left of the strip, so it taxis across the
            // runway, and the reverse for left.
            if (takeoffDirection == AircraftModel.RIGHT)
            {
                player.transform.position = new Vector3(airstrip[closestbase].transform.position.x - 9.5f, -0.13f, 0);
            } else
            {
                player.transform.position = new Vector3(airstrip[closestbase].transform.position.x + 9.5f, -0.13f, 0);
            }
        }

        // The buttons are switched even on game over, though the paused game over panel covers
        // them.
        setLandButtonState(false);
        setTakeoffButtonState(true);
    }

    //Returns the base number
    private int findClosestBase()
    {
        int closestbase = 0;
        float mindistance = 10000;


            for(int i = 0; i < bases; i++)
            {
                    //find the closest base to land safely
                if (Mathf.Abs(player.transform.position.x - airstrip[i].transform.position.x) < mindistance)
                {
                    mindistance = Mathf.Abs(player.transform.position.x - airstrip[i].transform.position.x);
                    closestbase = i;
                }
                
            }
       
        return closestbase;
    }

    //Sets the status of each base on the GUI
    private void setBaseStatus()
    {
        for (int i = 0; i < bases; i++)
        {
            //the icons of the extra islands stay hidden in the LITE version
            if (i >= 3 && getBoolPref("lite version", true))
            {
                continue;
            }
            if(airstrip[i].GetComponent<AirstripModel>().getStatus() == AirstripModel.JAP)
            {
                //red
                islandStatus[i].color = new Color(79.0f / 255.0f, 0 / 255.0f, 0 / 255.0f);
            } else
            {
                //green
                islandStatus[i].color = new Color(0 / 255.0f, 140 / 255.0f, 24 / 255.0f);
            }
        }
    }

    //Checks the status of all bases on the island
    private bool checkBaseStatus()
    {
        // With zero bases the loop never runs and this reports a win.
        bool won = true;

        for (int i = 0; i < bases; i++)
        {
            if (airstrip[i].GetComponent<AirstripModel>().getStatus() == AirstripModel.JAP)
            {
                won = false;
            }
        }
        return won;
    }

}
