/*
 * Drives the settings scene through controls() and checks three things: the sliders and toggles
 * show the defaults or the stored PlayerPrefs, each change is written back, and the next game
 * played uses the stored values.
 */
using UnityEngine;
using Xunit;

public class SettingsTests : GameTest
{
    private static SettingsScript settings { get { return Scenes.settings; } }

    [Fact]
    public void openingTheSettingsShowsTheDefaultsOrTheStoredChoices()
    {
        play(scene: Scenes.SETTINGS);
        // With nothing stored, the screen shows sensitivity 0.5, volume 1, collisions off and
        // medium difficulty.
        Assert.Equal(0.5f, settings.controlSlider.value);
        Assert.Equal(1f, settings.volumeSlider.value);
        Assert.False(settings.collisionToggle.isOn);
        Assert.True(settings.mediumDifficulty.isOn);
        Assert.False(settings.easyDifficulty.isOn || settings.hardDifficulty.isOn);

        PlayerPrefs.SetFloat("control sensitivity", 0.2f);
        PlayerPrefs.SetFloat("sound volume", 0.3f);
        PlayerPrefs.SetInt("mid air collisions", 1);
        PlayerPrefs.SetInt("difficulty", 2);
        // Playing the settings scene again rebuilds it from the values just stored, so difficulty
        // 2 turns the hard toggle on.
        play(scene: Scenes.SETTINGS);
        Assert.Equal(0.2f, settings.controlSlider.value);
        Assert.Equal(0.3f, settings.volumeSlider.value);
        Assert.True(settings.collisionToggle.isOn);
        Assert.True(settings.hardDifficulty.isOn);
        Assert.False(settings.mediumDifficulty.isOn);
    }

    [Fact]
    public void changingAControlStoresItAndADifficultyOnlyWhenTurnedOn()
    {
        play(scene: Scenes.SETTINGS);
        controls("sensitivity 0.8", "volume 0.25", "collisions on", "easy");

        Assert.Equal(0.8f, PlayerPrefs.GetFloat("control sensitivity"));
        Assert.Equal(0.25f, PlayerPrefs.GetFloat("sound volume"));
        Assert.Equal(1, PlayerPrefs.GetInt("mid air collisions"));
        // medium was turned off after easy was turned on, and stored nothing
        Assert.Equal(0, PlayerPrefs.GetInt("difficulty", -1));
        Assert.False(settings.mediumDifficulty.isOn);
    }

    [Fact]
    public void theNextGameUsesTheSettings()
    {
        play(scene: Scenes.SETTINGS);
        controls("sensitivity 1", "hard", "collisions on");
        play();

        // Hard gives a factor of 1.7, the same as stored difficulty 2 in StartAndFlyTests.
        Assert.Equal(1.7f, game.getDifficultyFactor(), 4);
        Assert.True(game.getBoolPref("mid air collisions", false));
        takeOff();
        // 0.1 squared x turn rate 3.5 x sensitivity (1 + 30 x 1)
        Assert.Equal(1.085f, tiltOnce(-0.1f), 2);
    }
}
