/*
 * Xunit tests that use the shared GameTest helpers (play, takeOff, controls, wait, waitFor, pool,
 * game, player) to check how stored options change a game. Each test writes its PlayerPrefs before
 * calling play(), then places or waits for aircraft and asserts on crash states, active pooled
 * objects, island icons and the score.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class OptionTests : GameTest
{
    [Theory]
    [InlineData(1, true)]
    [InlineData(0, false)]
    public void withMidAirCollisionsOnPlanesThatTouchInTheAirCrash(int collisions, bool crash)
    {
        // The theory runs twice. With the option at 1, the player and a fighter placed 1.5 units
        // to his right both crash within half a second. With 0, neither does.
        PlayerPrefs.SetInt("mid air collisions", collisions);
        play();
        takeOff();
        GameObject fighter = pool.GetPooledFighter2();
        fighter.transform.position = game.getPlayerTransform().position + new Vector3(1.5f, 0, 0);
        // The pooled fighter gets its type before SetActive on the next line brings it into play.
        fighter.GetComponent<EnemyModel>().setType(EnemyModel.FIGHTER2);
        fighter.SetActive(true);
        wait(0.5f);

        Assert.Equal(crash, player.getCrashing());
        Assert.Equal(crash, fighter.GetComponent<EnemyModel>().getCrashing());
    }

    [Fact]
    public void theFullVersionSendsEscortsShowsEveryIslandAndLaunchesBomberWaves()
    {
        // Lite version 0 selects the full game, and difficulty 2 is the hardest setting.
        PlayerPrefs.SetInt("lite version", 0);
        PlayerPrefs.SetInt("difficulty", 2);
        play();
        controls("takeoff");
        wait(1.6f);
        // Three escort fighters are active 1.6 seconds after takeoff.
        Assert.Equal(3, pool.getFriendlyFighters2().FindAll(f => f.activeSelf).Count);
        for (int i = 0; i < 8; i++)
        {
            // Alpha 1 on all eight island icons means every island is shown. In the lite version,
            // islands 3 and 7 stay at alpha 0.
            Assert.Equal(1f, game.islandStatus[i].color.a);
        }

        // Either enemy bomber type counts. waitFor must see the condition within its 120 limit, or
        // the assertion fails.
        Assert.True(waitFor(() => pool.getEnemyBombers1().Exists(b => b.activeSelf) || pool.getEnemyBombers2().Exists(b => b.activeSelf), 120));
        Assert.True(waitFor(() => pool.getFriendlyBombers().Exists(b => b.activeSelf), 120));
        // each side's bombers bomb the other side's bases
        Assert.True(waitFor(() => pooled("friendlyBombs").Exists(b => b.activeSelf), 120));
        Assert.True(waitFor(() => pooled("enemyBombs").Exists(b => b.activeSelf), 120));
    }

    [Fact]
    public void escortsFollowThePlayer()
    {
        PlayerPrefs.SetInt("lite version", 0);
        play();
        takeOff();
        steer(10, 20, () => game.getPlayerTransform().position.y > 8);
        steer(0, 40);
        // An x above -250 means the player has flown well east of his start at -459.5.
        Assert.True(game.getPlayerTransform().position.x > -250);

        List<GameObject> escorts = pool.getFriendlyFighters2().FindAll(f => f.activeSelf);
        Assert.Equal(3, escorts.Count);
        foreach (GameObject escort in escorts)
        {
            // Each escort stays within 40 units of the player's x.
            Assert.InRange(escort.transform.position.x - game.getPlayerTransform().position.x, -40, 40);
        }
    }

    [Fact]
    public void playerBulletsShootBombersDown()
    {
        play();
        GameObject bomber = pool.GetPooledEnemyBomber1();
        EnemyBomber model = bomber.GetComponent<EnemyBomber>();
        bomber.transform.position = new Vector3(0, 40, 0);
        model.setType(EnemyBomber.BOMBER1);
        bomber.SetActive(true);

        // 100 / 1.7 at easy difficulty = 58 damage: 15 hits of 4
        Assert.Equal(15, shootDown(bomber, model.getCrashing));
        // 15 comes from the 15 hits at one point each, and 40 from the downed bomber.
        Assert.Equal(15 + 40, retireScore());
        // The counter text keeps two spaces after the colon.
        Assert.Equal("bombers:  1", game.bomberText.text);
    }
}
