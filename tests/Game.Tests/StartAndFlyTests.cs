/*
 * Checks the starting layout and the basics of flight. It covers where the player and the eight
 * bases start, how the stored difficulty becomes a factor, and how takeoff, tilt steering,
 * stalling and running out of fuel move the player through his status values.
 */
using UnityEngine;
using Xunit;

public class StartAndFlyTests : GameTest
{
    [Fact]
    public void aGameStartsBesideBaseZeroWithTheEnemyHoldingTheOtherBases()
    {
        play();

        // The player starts on the ground at x -459.5, beside base 0.
        Assert.Equal(-459.5f, game.getPlayerTransform().position.x, 3);
        Assert.Equal(AircraftModel.STANDBY, game.getPlayerStatus());
        Assert.True(game.takeoffButton.activeSelf);
        for (int i = 0; i < 8; i++)
        {
            // Each airstrip sits at its entry in Constants.basePositions. Base 0 is held by USA
            // and the other seven by JAP, and each has standing objects.
            Assert.Equal(Constants.basePositions[i], pool.getAirstrips()[i].transform.position.x);
            Assert.Equal(i == 0 ? AirstripModel.USA : AirstripModel.JAP, strip(i).getStatus());
            Assert.NotEmpty(standing(i));
        }
        // 150 trees and 7 clouds take every pooled one
        Assert.Null(pool.GetPooledTree1());
        Assert.Null(pool.GetPooledTree3());
        Assert.Null(pool.GetPooledClouds());
        // the lite version keeps the icons of islands 3 to 7 grey while the others show their owner
        wait(2);
        Assert.Equal(0f, game.islandStatus[3].color.a);
        Assert.Equal(0f, game.islandStatus[7].color.a);
        Assert.True(game.islandStatus[2].color.r > 0 && game.islandStatus[2].color.a == 1);
    }

    [Theory]
    [InlineData(0, 1 / 1.7f)]
    [InlineData(1, 1f)]
    [InlineData(2, 1.7f)]
    public void theStoredDifficultySetsTheDifficultyFactor(int difficulty, float factor)
    {
        PlayerPrefs.SetInt("difficulty", difficulty);
        play();

        Assert.Equal(factor, game.getDifficultyFactor(), 4);
    }

    [Fact]
    public void takingOffRollsClimbsAndFliesBurningFuel()
    {
        play();
        controls("takeoff");
        Assert.False(game.takeoffButton.activeSelf);
        Assert.Equal(AircraftModel.TAKEOFF, game.getPlayerStatus());

        // Ten seconds is enough to finish the takeoff roll and climb above 2.5.
        wait(10);

        Assert.Equal(AircraftModel.FLYING, game.getPlayerStatus());
        Assert.True(game.getPlayerTransform().position.y > 2.5f);
        Assert.True(game.getPlayerTransform().position.x > -450);
        Assert.True(game.fuelBar.value < 1);
        // By then the fuel bar has dropped below full and the wheels are up.
        Assert.False(player.GetComponentInChildren<Animator>().GetBool("wheelsDown"));
    }

    [Fact]
    public void tiltSteersTheNoseSquaredAndClampedToTheTurnRate()
    {
        play();
        controls("takeoff");
        wait(10);

        // 0.1 squared x turn rate 3.5 x sensitivity (1 + 30 x 0.5) = 0.56 degrees up a step
        Assert.Equal(0.56f, tiltOnce(-0.1f), 2);
        // A full tilt of 1 would give 3.5 x 16 = 56, so it is clamped to the turn rate of 3.5. A
        // positive tilt turns the nose down, hence the negative sign.
        Assert.Equal(-3.5f, tiltOnce(1), 2);
    }

    [Fact]
    public void pullingUpTooHardStallsAndThePlaneRecovers()
    {
        play();
        controls("takeoff");
        wait(10);
        // Holding tilt -0.2 for 0.7 seconds pulls up hard enough to stall. The status must reach
        // STALLING and then return to FLYING, each within 10.
        controls("tilt -0.2");
        wait(0.7f);
        controls("tilt 0");
        Assert.True(waitFor(() => game.getPlayerStatus() == AircraftModel.STALLING, 10));

        Assert.True(waitFor(() => game.getPlayerStatus() == AircraftModel.FLYING, 10));
    }

    [Fact]
    public void outOfFuelTheEngineStopsAndThePlaneGlidesDown()
    {
        play();
        controls("takeoff");
        // Fuel can take up to 210 to run out. After that the player is crashing, the engine sound
        // is off, and the status later becomes DEAD.
        Assert.True(waitFor(() => game.fuelBar.value == 0, 210));

        Assert.True(player.getCrashing());
        Assert.False(player.GetComponents<AudioSource>()[1].isPlaying);
        Assert.True(waitFor(() => game.getPlayerStatus() == AircraftModel.DEAD, 60));
    }
}
