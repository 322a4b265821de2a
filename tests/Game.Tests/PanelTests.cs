/*
 * Tests of the pause and game-over panels. Pausing freezes game time and the engine sound.
 * Retiring or quitting ends the game and compares the score only with the stored high score of the
 * current difficulty. Capturing every enemy base wins after a delay, and the game then stops time.
 */
using UnityEngine;
using Xunit;

public class PanelTests : GameTest
{
    /// <summary>
    /// The second AudioSource on the player is treated here as the engine sound.
    /// </summary>
    private static bool engineOn { get { return player.GetComponents<AudioSource>()[1].isPlaying; } }

    [Fact]
    public void theBackKeyPausesAndResumeCarriesOn()
    {
        play();
        takeOff();
        controls("back");
        // The short wait lets the pause take effect before it is checked.
        wait(0.02f);
        Assert.True(game.pausePanel.activeSelf);
        Assert.True(game.getIsGamePaused());
        Assert.False(engineOn);

        float time = Time.time;
        Vector3 position = game.getPlayerTransform().position;
        wait(2);
        // While paused, two seconds of waiting leave both Time.time and the player's x exactly
        // unchanged.
        Assert.Equal(time, Time.time);
        Assert.Equal(position.x, game.getPlayerTransform().position.x);

        controls("resume");
        Assert.False(game.pausePanel.activeSelf);
        Assert.True(engineOn);
        wait(0.5f);
        // After resuming, the plane moves forward again within half a second.
        Assert.True(game.getPlayerTransform().position.x > position.x);
    }

    [Fact]
    public void retiringShowsTheKillsAndStoresANewHighScoreOfItsDifficulty()
    {
        // Difficulty 2 keeps its record under "high score difficult", and 41 beats the stored 40.
        // The larger easy record does not block the badge, which shows that only the current
        // difficulty's entry is compared.
        PlayerPrefs.SetInt("difficulty", 2);
        PlayerPrefs.SetInt("high score difficult", 40);
        PlayerPrefs.SetInt("high score easy", 1000);
        play();
        game.changeScore(41);
        controls("back");
        wait(0.02f);
        controls("retire");

        Assert.True(game.gameOverPanel.activeSelf);
        Assert.Equal("You have retired from the battle!", game.gameOverInfoText.text);
        Assert.Equal("fighters:  0", game.fighterText.text);
        Assert.Equal("bombers:  0", game.bomberText.text);
        Assert.Equal("Ground Targets:  0", game.GroundTargetsText.text);
        Assert.Equal("41", game.finalScoreText.text);
        Assert.True(game.newHighScoreBadge.activeSelf);
        Assert.Equal(41, PlayerPrefs.GetInt("high score difficult"));
        Assert.False(game.youWonText.activeSelf);

        controls("menu");
        // Going to the menu restores a time scale of 1 and leaves Scenes.settings set.
        Assert.Equal(1f, Time.timeScale);
        Assert.NotNull(Scenes.settings);
    }

    [Fact]
    public void aScoreNotAboveTheStoredHighScoreLeavesIt()
    {
        PlayerPrefs.SetInt("high score easy", 41);
        play();
        game.changeScore(41);
        game.quitGame();

        Assert.False(game.newHighScoreBadge.activeSelf);
        Assert.Equal(41, PlayerPrefs.GetInt("high score easy"));
        Assert.Equal(0, PlayerPrefs.GetInt("high score default"));
    }

    [Fact]
    public void withEveryEnemyBaseTakenTheGameIsWonFiveSecondsLater()
    {
        play();
        float taken = Time.time;
        // Bases 1 to 7 are the enemy's (base 0 is the player's), so clearing them takes every
        // enemy base.
        for (int i = 1; i < 8; i++)
        {
            destroyAll(i);
        }

        Assert.True(waitFor(() => game.gameOverPanel.activeSelf, 7.5f));
        // The win panel appears 5 to 6.1 seconds after the last base falls. Time is stopped at
        // that point, so timeScale is 0.
        Assert.InRange(Time.time - taken, 5, 6.1f);
        Assert.Equal("Well Done! you captured the island!", game.gameOverInfoText.text);
        Assert.True(game.youWonText.activeSelf);
        Assert.True(game.youWonText2.activeSelf);
        Assert.Equal(0f, Time.timeScale);
    }
}
