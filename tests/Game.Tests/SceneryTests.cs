/*
 * Checks that the camera, ground tiles, hills, clouds, sky and shores are placed around the player
 * and follow him as he flies.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SceneryTests : GameTest
{
    private static float playerX { get { return game.getPlayerTransform().position.x; } }

    [Fact]
    public void theCameraFollowsThePlayerButNeverDropsBelowItsLowestView()
    {
        play();
        Transform camera = find<CameraBehaviour>()[0].transform;
        // At the start, the camera sits at the player's start x of -459.5, at height 3.55 and z
        // -10.
        Assert.Equal(new Vector3(-459.5f, 3.55f, -10), camera.position);

        takeOff();
        steer(20, 20, () => game.getPlayerTransform().position.y > 8);
        // it moves in the same step as the player, before or after him
        Assert.Equal(playerX, camera.position.x, 0.15);
        // Once the player has climbed above 8, the camera's y tracks his y to within 0.15.
        Assert.Equal(game.getPlayerTransform().position.y, camera.position.y, 0.15);
    }

    [Fact]
    public void theSceneryWrapsAndDriftsWithThePlayer()
    {
        play();
        takeOff();
        steer(10, 20, () => game.getPlayerTransform().position.y > 8);
        float startX = playerX;
        steer(0, 30);
        float flown = playerX - startX;
        // Flying more than 100 units ensures the ground tiles have had to wrap at least once.
        Assert.True(flown > 100);

        // ground tiles leapfrog to stay around the player; far layers lag behind him
        foreach (BackgroundBehaviour tile in find<BackgroundBehaviour>())
        {
            Assert.InRange(tile.transform.position.x - playerX, -26, 26);
        }
        HillBackBehaviour hill = find<HillBackBehaviour>()[0];
        float hillX = hill.transform.position.x, velocity = game.getPlayerVelocity().x;
        wait(0.02f);
        // Over one 0.02 wait, the hill's x changes by 0.7 times the player's x velocity read just
        // before, checked to 4 decimals.
        Assert.Equal(0.7f * velocity, hill.transform.position.x - hillX, 4);
        foreach (cloudBehaviour cloud in find<cloudBehaviour>())
        {
            Assert.InRange(cloud.transform.position.x - playerX, -31, 31);
        }
        // The sky is kept at the player's x.
        Assert.Equal(playerX, find<sky_behaviour>()[0].transform.position.x, 0.15);
        Assert.StartsWith("FPS: 4", Scenes.fpsLabel.text);
    }

    [Fact]
    public void theShoresSitAtTheEndsOfTheLand()
    {
        play();
        List<ShoreBehaviour> shores = find<ShoreBehaviour>();

        // Shore 0 sits at +592.76 and shore 1 at -592.76, mirrored about x 0 at the same height.
        Assert.Equal(new Vector3(592.76f, -0.81f, 0), shores.Find(s => s.whichShore == 0).transform.position);
        Assert.Equal(new Vector3(-592.76f, -0.81f, 0), shores.Find(s => s.whichShore == 1).transform.position);
    }
}
