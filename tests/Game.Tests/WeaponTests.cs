/*
 * Checks the player's gun and bombs: how many rounds one second of fire uses, bullet speed and
 * direction, bullet expiry, running out of ammunition, and bombs falling to the ground and
 * exploding. Most tests start from flyLevel. One checks that bombs do nothing before the player is
 * flying.
 */
using UnityEngine;
using Xunit;

public class WeaponTests : GameTest
{
    /// <summary>
    /// Takes off and climbs for 9 seconds, tilts the nose down for 0.8 seconds to level out, then
    /// holds tilt 0.
    /// </summary>
    private void flyLevel()
    {
        play();
        controls("takeoff");
        wait(9);
        controls("tilt 0.1");
        wait(0.8f);
        controls("tilt 0");
        wait(0.5f);
    }

    [Fact]
    public void holdingFireShootsBulletsAlongTheNoseThatExpireAfterASecond()
    {
        flyLevel();
        controls("fire");
        wait(1);
        controls("hold");

        // The ammo bar is the fraction left of 300 rounds, so one second of fire used 9 or 10 of
        // them.
        int shots = 300 - (int)System.Math.Round(game.ammoBar.value * 300);
        Assert.InRange(shots, 9, 10);
        float nose = game.getPlayerTransform().eulerAngles.z * Mathf.Deg2Rad;
        GameObject bullet = pooled("playerBullets").Find(b => b.activeSelf);
        Vector2 velocity = bullet.GetComponent<Rigidbody2D>().velocity;
        // Bullets travel at speed 20, and their x share of that speed matches the cosine of the
        // nose angle.
        Assert.Equal(20, velocity.magnitude, 2);
        Assert.Equal(Mathf.Cos(nose), velocity.x / 20, 1);
        Assert.True(bullet.transform.position.x > game.getPlayerTransform().position.x);

        wait(1.1f);
        // A further 1.1 seconds is enough for every bullet fired to expire.
        Assert.Equal(0, active(pooled("playerBullets")));
    }

    [Fact]
    public void theGunStopsWhenTheAmmunitionRunsOut()
    {
        flyLevel();
        controls("fire");
        // At about 10 rounds a second, 40 seconds is more than enough to fire all 300.
        wait(40);

        Assert.Equal(0f, game.ammoBar.value);
        Assert.Equal(0, active(pooled("playerBullets")));
    }

    [Fact]
    public void aBombDroppedInFlightArcsDownAndExplodesOnTheGround()
    {
        flyLevel();
        controls("bomb");
        wait(0.1f);

        // Each bomb takes 0.2 off the bomb bar.
        Assert.Equal(0.8f, game.bombBar.value, 3);
        GameObject bomb = pooled("playerBombs")[0];
        Assert.True(bomb.activeSelf);
        Assert.True(bomb.transform.position.y < game.getPlayerTransform().position.y);

        Assert.True(waitFor(() => !bomb.activeSelf, 10));
        // The bomb ends between y -1 and -0.5 at ground level, leaving a small explosion behind.
        Assert.InRange(bomb.transform.position.y, -1f, -0.5f);
        Assert.Contains(pooled("smallExplosions"), e => e.activeSelf);
    }

    [Fact]
    public void bombsOnlyDropInFlight()
    {
        play();
        // Bombing before takeoff and at the start of the takeoff roll drops nothing, so the bar
        // stays full.
        controls("bomb", "takeoff", "bomb");
        wait(1);

        Assert.Equal(1f, game.bombBar.value);
        Assert.Equal(0, active(pooled("playerBombs")));
    }
}
