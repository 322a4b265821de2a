using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BaseTests : GameTest
{
    // Destroys every live structure of a base, as bombs would
    private static void destroyAll(int i)
    {
        foreach (GameObject structure in standing(i))
        {
            structure.GetComponent<AirstripStructures>().killObject();
        }
    }

    [Fact]
    public void anEnemyBaseWithNoStructureLeftIsCapturedAFewSecondsLater()
    {
        play();
        destroyAll(1);
        wait(0.1f);
        Assert.Equal("Enemy base captured", game.notificationText.text);
        Assert.Equal(AirstripModel.NONE, strip(1).getStatus());

        Assert.True(waitFor(() => strip(1).getStatus() == AirstripModel.USA, 7));
        Assert.True(strip(1).airstripObjectsUSA[AirstripModel.FLAG].activeSelf);
        wait(1.1f);
        Assert.True(game.islandStatus[1].color.g > game.islandStatus[1].color.r);
        Assert.Equal(200, retireScore());
    }

    [Fact]
    public void aFriendlyBaseWithNoStructureLeftIsOverrun()
    {
        play();
        destroyAll(0);
        wait(0.1f);
        Assert.Equal("friendly base overrun", game.notificationText.text);

        wait(2);
        Assert.Equal(AirstripModel.JAP, strip(0).getStatus());
        Assert.True(strip(0).airstripObjectsJAP[AirstripModel.FLAG].activeSelf);
        // the first wave is planned for the new owner: enemy fighters loitering 100 to 250 out
        Assert.InRange(field<float>(strip(0), "loiterDist"), 100, 250);
        Assert.InRange(field<int>(strip(0), "aircraftType"), 0, 2);
    }
}
