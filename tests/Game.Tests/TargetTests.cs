/*
 * Checks the damage player weapons do to ground targets: bombs and bullets destroying enemy
 * structures, AA guns, trees and villages. It also checks what each kill adds to the score that
 * retireScore reports, with the number of hits needed rising with the difficulty factor.
 */
using UnityEngine;
using Xunit;

public class TargetTests : GameTest
{
    /// <summary>
    /// Returns the object at the given index in the enemy (JAP) list of the given base.
    /// </summary>
    private static GameObject structure(int strip, int index)
    {
        return GameTest.strip(strip).airstripObjectsJAP[index];
    }

    // Fires player bullets one after another down onto the target
    private void shoot(GameObject target, int bullets)
    {
        for (int i = 0; i < bullets; i++)
        {
            Vector3 p = target.transform.position;
            // Each bullet starts 2 above the target's current position and moves straight down.
            // The 0.2 wait lets it land before the next one is fired.
            fire(pool.GetPooledPlayerBullet(), p.x, p.y + 2, 0, -1);
            wait(0.2f);
        }
    }

    [Fact]
    public void aPlayerBombDestroysAnEnemyStructureShowingItsWreckAndScoring()
    {
        play();
        GameObject tower = structure(1, AirstripModel.TOWER);
        Vector3 above = tower.transform.position + new Vector3(0, 5, 0);
        // A bomb placed 5 above the tower with zero speed drops straight onto it.
        spawn(pool.GetPooledPlayerBomb(), above.x, above.y).GetComponent<Bomb>().setSpeed(new Vector3(0, 0, 0));
        wait(3);

        Assert.False(tower.activeSelf);
        // The structure's deadObject shows the wreck once the structure itself is gone.
        Assert.True(tower.GetComponent<AirstripStructures>().deadObject.activeSelf);
        // the tower's score and the point every player hit on an enemy target earns
        wait(2);
        // 41 is the tower's 40 plus 1 for the bomb's hit.
        Assert.Equal("41", game.scoreText.text);
        Assert.Equal(41, retireScore());
        Assert.Equal("Ground Targets:  1", game.GroundTargetsText.text);
    }

    [Fact]
    public void structuresTakeMoreBulletsAsDifficultyRises()
    {
        PlayerPrefs.SetInt("difficulty", 2);
        play();
        GameObject tent = structure(2, AirstripModel.TENT);

        // japTent 15 hits x 1.7 = 25
        shoot(tent, 24);
        Assert.True(tent.activeSelf);
        shoot(tent, 1);
        Assert.False(tent.activeSelf);
        Assert.Equal(25 + 40, retireScore());
    }

    [Fact]
    public void hitsOnAnAAGunBarrelCountForItsGun()
    {
        PlayerPrefs.SetInt("difficulty", 1);
        play();
        // base 6 has both guns at medium difficulty
        GameObject gun = structure(6, AirstripModel.AAGUN_1);
        GameObject barrel = gun.GetComponentInChildren<GunBarrel>().gameObject;
        Assert.True(gun.activeSelf);

        // Bullets hitting the barrel damage its gun. 15 hits at factor 1 destroy it, giving 15 hit
        // points plus 60.
        shoot(barrel, 15);
        Assert.False(gun.activeSelf);
        Assert.Equal(15 + 60, retireScore());
    }

    [Fact]
    public void treesAndVillagesFallToBulletsAndScore()
    {
        play();
        GameObject tree = pooled("trees1")[0];
        // A tree falls on its 20th hit.
        shoot(tree, 19);
        Assert.True(tree.activeSelf);
        shoot(tree, 1);
        Assert.False(tree.activeSelf);

        // a village takes 12 hits; later bullets find nothing there to score on
        GameObject target = new GameObject("aim");
        target.transform.position = new Vector3(Scenes.VILLAGES[0], 0, 0);
        shoot(target, 14);
        // The score is 20 hits plus 5 for the tree, and 12 hits plus 5 for the village. The last 2
        // of the 14 bullets add nothing.
        Assert.Equal(20 + 5 + 12 + 5, retireScore());
    }
}
