using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads a scene afresh, as the example does, on empty preferences and a seeded
// random generator, so runs repeat.
public abstract class GameTest
{
    protected Host host;

    protected GameTest()
    {
        PlayerPrefs.file = null;
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        Input.acceleration = new Vector3(0, 0, 0);
    }

    protected void play(int seed = 1, int scene = Scenes.GAME)
    {
        UnityEngine.Random.InitState(seed);
        host = new Host(scene);
    }

    protected static GameControl game { get { return GameControl.instance; } }
    protected static AircraftModel player { get { return game.getPlayerTransform().GetComponent<AircraftModel>(); } }
    protected static ObjectPool pool { get { return ObjectPool.instance; } }

    protected void controls(params string[] lines)
    {
        foreach (string line in lines)
        {
            host.apply(line);
        }
    }

    protected void wait(float seconds)
    {
        host.wait(seconds);
    }

    // Takes off and climbs away from base 0 until flying
    protected void takeOff()
    {
        controls("takeoff");
        waitFor(() => game.getPlayerStatus() == AircraftModel.FLYING, 15);
    }

    // Tilts the device for one step and levels it again; returns how far the nose turned (one
    // step turns it, the next shows it)
    protected float tiltOnce(float tilt)
    {
        float before = game.getPlayerTransform().eulerAngles.z;
        Input.acceleration = new Vector3(tilt, 0, 0);
        wait(0.02f);
        Input.acceleration = new Vector3(0, 0, 0);
        wait(0.02f);
        return game.getPlayerTransform().eulerAngles.z - before;
    }

    // Tilts the device each step to bring the nose the shorter way round to the angle, as a
    // player would, for the given seconds or until the condition holds
    protected static void steer(float angle, float seconds, Func<bool> until = null)
    {
        for (int i = (int)(seconds / Time.fixedDeltaTime); i > 0 && (until == null || !until()); i--)
        {
            float difference = Mathf.Repeat(angle - game.getPlayerTransform().eulerAngles.z + 180, 360) - 180;
            float tilt = Mathf.Sqrt(Mathf.Abs(difference) / 56);
            Input.acceleration = new Vector3(difference >= 0 ? -tilt : tilt, 0, 0);
            EngineLoop.Step();
        }
        Input.acceleration = new Vector3(0, 0, 0);
    }

    // Steps until the condition holds; false if it did not within the time given
    protected static bool waitFor(Func<bool> condition, float seconds)
    {
        for (int i = (int)(seconds / Time.fixedDeltaTime); i > 0 && !condition(); i--)
        {
            EngineLoop.Step();
        }
        return condition();
    }

    protected static AirstripModel strip(int i)
    {
        return pool.getAirstrips()[i].GetComponent<AirstripModel>();
    }

    // Every component of the type on an active object of the scene
    protected static List<T> find<T>() where T : Component
    {
        var found = new List<T>();
        foreach (GameObject gameObject in EngineLoop.objects)
        {
            if (gameObject.activeInHierarchy && gameObject.GetComponent<T>() != null)
            {
                found.Add(gameObject.GetComponent<T>());
            }
        }
        return found;
    }

    // Fires player bullets down onto a plane until it starts to crash; returns how many
    protected int shootDown(GameObject plane, Func<bool> crashing)
    {
        int bullets = 0;
        while (!crashing())
        {
            Vector3 p = plane.transform.position;
            fire(pool.GetPooledPlayerBullet(), p.x, p.y + 1, 0, -1);
            wait(0.1f);
            bullets++;
        }
        return bullets;
    }

    // The first enemy fighter in use, or null
    protected static GameObject enemyFighter()
    {
        return pool.getFighters1().Find(f => f.activeSelf) ?? pool.getFighters2().Find(f => f.activeSelf)
            ?? pool.getFighters3().Find(f => f.activeSelf);
    }

    // The live structures of a base that stand now
    protected static List<GameObject> standing(int i)
    {
        AirstripModel model = strip(i);
        var found = new List<GameObject>();
        foreach (GameObject structure in model.getStatus() == AirstripModel.USA ? model.airstripObjectsUSA : model.airstripObjectsJAP)
        {
            if (structure.activeSelf)
            {
                found.Add(structure);
            }
        }
        return found;
    }

    // Destroys every live structure of a base, as bombs would
    protected static void destroyAll(int i)
    {
        foreach (GameObject structure in standing(i))
        {
            structure.GetComponent<AirstripStructures>().killObject();
        }
    }

    // Fires an enemy bullet down onto the player, as the enemy guns do, and lets it land
    protected void hitPlayer()
    {
        Vector3 p = game.getPlayerTransform().position;
        fire(pool.GetPooledEnemyBullet(), p.x + 0.3f, p.y + 1, 0, -1);
        wait(0.1f);
    }

    protected static int active(List<GameObject> objects)
    {
        return objects.FindAll(o => o.activeSelf).Count;
    }

    // Hands out a pooled object as the scripts do: switched on, then placed
    protected static GameObject spawn(GameObject pooled, float x, float y)
    {
        pooled.SetActive(true);
        pooled.transform.position = new Vector3(x, y, 0);
        return pooled;
    }

    // Fires a pooled bullet as the guns do: placed, then given an impulse of 20 along the direction
    protected static void fire(GameObject bullet, float x, float y, float dx, float dy)
    {
        spawn(bullet, x, y).GetComponent<Rigidbody2D>().AddForce(new Vector2(dx, dy).normalized * 20, ForceMode2D.Impulse);
    }

    // Retires, which pauses the game and shows the score and kill counts
    protected static int retireScore()
    {
        game.quitGame();
        return int.Parse(game.finalScoreText.text);
    }

    // The copies of one pooled kind, in use or not
    protected static List<GameObject> pooled(string name)
    {
        return field<List<GameObject>>(pool, name);
    }

    // A private value of a script, for the rules the screen doesn't show
    protected static T field<T>(object target, string name)
    {
        return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
    }
}
