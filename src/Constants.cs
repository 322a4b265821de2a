/*
 * Holds game-wide tuning values as statics and fills the lookup tables for bases, hit limits and
 * scores in its Awake. Other scripts read these tables by key, so this Awake has to run before any
 * lookup.
 */
using UnityEngine;
using System.Collections.Generic;

public class Constants : MonoBehaviour
{
    public static string PREFAB_HELLCAT = "Prefabs/Player";
    public static float groundWidth = 10.22f;
    /// <summary>
    /// Island width in ground tiles; BackgroundBehaviour treats (islandWidth - 3) × groundWidth as
    /// the point where tiles stop wrapping.
    /// </summary>
    public static int islandWidth = 58;

    public static int endOfBackhillsLeft = -460;
    public static int endOfFrontHillsLeft = -500;
    public static int endOfBackhillsRight = 460;
    public static int endOfFrontHillsRight = 500;

    public static int playerFuel = 50;
    public static int playerAmmo = 300;
    public static int playerBombs = 5;
    public static int playerLives = 5;

    public static float difficultyFactor = 1.7f;

    /// <summary>
    /// Keyed by object tag, plus the bulletHit and japBaseTakeOver entries; AirstripStructures
    /// reads it to award points.
    /// </summary>
    public static IDictionary<string, int> scoreList = new Dictionary<string, int>();
    /// <summary>
    /// Hits needed to destroy an object with this tag, before AirstripStructures applies the
    /// difficulty scaling.
    /// </summary>
    public static IDictionary<string, int> damageList = new Dictionary<string, int>();
    /// <summary>
    /// Both base maps use keys 0 to 7, so one index reads matching entries from each.
    /// </summary>
    public static IDictionary<int, int> basePositions = new Dictionary<int, int>();
    public static IDictionary<int, int> baseGuns = new Dictionary<int, int>();

    //sounds
    public static float fighterLowVolRange = 0.5f;
    /// <summary>
    /// Sound settings come as low and high bounds for each sound type, plus fixed pitches and the
    /// player engine volume.
    /// </summary>
    public static float fighterHighVolRange = 0.75f;

    public static float BomberLowVolRange = 0.5f;
    public static float BomberHighVolRange = 0.75f;

    public static float playerLowVolRange = 0.4f;
    public static float playerHighVolRange = 0.65f;

    public static float explosionLowVolRange = 0.75f;
    public static float explosionHighVolRange = 0.95f;

    public static float aaGunLowVolRange = 0.8f;
    public static float aaGunHighVolRange = 1f;
    
    public static float playerPitch = 1f;
    public static float fighterPitch = 1f;
    public static float bomberPitch = 0.9f;
    public static float aaGunPitch = 0.8f;
    public static float explosionLowPitchRange = 0.93f;
    public static float explosionHighPitchRange = 1f;
    public static float playerEngineVolume = 0.4f;
    void Awake()
    {
        // Static tables outlive scene reloads, so clearing them first keeps Dictionary.Add from
        // throwing on keys left by an earlier Awake.
        basePositions.Clear();
        baseGuns.Clear();
        damageList.Clear();
        scoreList.Clear();

        basePositions.Add(0, -450);
        basePositions.Add(1, -350);
        basePositions.Add(2, -200);
        basePositions.Add(3, 0);
        basePositions.Add(4, 150);
        basePositions.Add(5, 340);
        basePositions.Add(6, 400);
        basePositions.Add(7, 450);

        baseGuns.Add(0, 0);
        baseGuns.Add(1, 0);
        baseGuns.Add(2, 0);
        baseGuns.Add(3, 1);
        baseGuns.Add(4, 1);
        baseGuns.Add(5, 1);
        baseGuns.Add(6, 2);
        baseGuns.Add(7, 2);

        damageList.Add("tree", 20);
        damageList.Add("village", 12);
        damageList.Add("player", 50);
        damageList.Add("friendlyFighter", 12);
        damageList.Add("enemyFighter", 10);
        damageList.Add("enemyBomber", 100);
        damageList.Add("friendlyBomber", 100);
        damageList.Add("japBowser", 20);
        damageList.Add("usaBowser", 20);
        damageList.Add("japTower", 20);
        damageList.Add("usaTower", 20);
        damageList.Add("japTent", 15);
        damageList.Add("usaTent", 15);
        damageList.Add("japFlag", 3);
        damageList.Add("usaFlag", 3);
        damageList.Add("japAAGun", 15);
        damageList.Add("usaAAGun", 15);

        scoreList.Add("treeScore", 5);
        scoreList.Add("villageScore", 5);
        scoreList.Add("japTower", 40);
        scoreList.Add("japBowser", 40);
        scoreList.Add("japTent", 40);
        scoreList.Add("japFlag", 10);
        scoreList.Add("japAAGun", 60);
        scoreList.Add("enemyFighter", 20);
        scoreList.Add("enemyBomber", 40);
        scoreList.Add("bulletHit", 1);
        scoreList.Add("japBaseTakeOver", 200);
    }
}
