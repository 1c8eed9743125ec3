/*
 * Drives LevelManager through the scene from Program.BuildScene, advancing time with the stub's
 * Frame at 30 frames per second. Load resets the statics that outlive a test (saved prefs, time
 * scale and the win flag) before each scene load. RewardYes adds a paused "yes" reward at level 0
 * on top of that. Each fact then checks the levels, missions, health and reward panel it expects.
 */
using UnityEngine;
using Xunit;

public class LevelManagerTests
{
    static LevelManager Load(int level)
    {
        // Clears the level and weapon saved by earlier tests so they can't leak into this one.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("current_level", level);
        // The reward tests leave the time scale at 0, which would freeze Time.time and every
        // pending Invoke.
        Time.timeScale = 1;
        GamePlayManager.IsWin = false;
        MonoBehaviour.LoadScene(Program.BuildScene());
        return LevelManager.instance;
    }

    static LevelManager RewardYes(float hitPoints)
    {
        LevelManager level = Load(0);
        FPSPlayer.instance.hitPoints = hitPoints;
        // Pauses first, as Program does, so the tests can see whether the reward restores the time
        // scale.
        Time.timeScale = 0;
        level.GiveHealthReward("yes");
        return level;
    }

    /// <summary>
    /// Runs seconds × 30 frames of 1/30 s each, so Run(2) is 60 frames.
    /// </summary>
    static void Run(float seconds) { for (int i = 0; i < seconds * 30; i++) MonoBehaviour.Frame(1f / 30); }

    [Fact]
    public void LoadsTheSavedLevel()
    {
        LevelManager level = Load(4);
        Assert.Equal("4", Program.Shown(level.Levels));
        Assert.Equal(4, PlayerPrefs.GetInt("current_level"));
        // The test expects 18 to be set during loading, since DeleteAll cleared any saved weapon.
        Assert.Equal(18, PlayerPrefs.GetInt("selected_weapon"));
        // From BuildScene, level 4 gives x = 10 × 4 = 40 and health 100 + 10 × 4 = 140.
        Assert.Equal(40, level.Player.position.x);
        Assert.Equal(140, FPSPlayer.instance.hitPoints);
        Assert.Equal(140, level.HealthSlider.maxValue);
        Assert.Equal("", Program.Shown(level.LevelObjects[4].LevelElement) + Program.Shown(level.Missions));
        Assert.False(level.RewardStatusPanel.activeSelf);
    }

    [Fact]
    public void KillsWinAfterADelay()
    {
        // Level 2 needs 1 + 2 % 3 = 3 kills; the win is expected after 1.4 s but by 1.6 s.
        Load(2).TotalEnemyDie = 3;
        Run(1.4f);
        Assert.False(GamePlayManager.IsWin);
        Run(0.2f);
        Assert.True(GamePlayManager.IsWin);
    }

    [Fact]
    public void PickupMissionShowsAfterKillsThenWins()
    {
        // Level 1 is odd, so it has a pickup, and it needs 1 + 1 % 3 = 2 kills.
        LevelManager level = Load(1);
        level.TotalEnemyDie = 2;
        Run(2);
        Assert.Equal("1", Program.Shown(level.Missions));
        Assert.False(GamePlayManager.IsWin);
        level.IsMissionCompleated = true;
        Run(2);
        Assert.True(GamePlayManager.IsWin);
    }

    [Fact]
    public void SliderFollowsHitPoints()
    {
        LevelManager level = Load(0);
        FPSPlayer.instance.hitPoints = 35;
        // 0.04 × 30 is 1.2, so this runs two frames, enough for an Update to copy the hit points
        // to the slider.
        Run(0.04f);
        Assert.Equal(35, level.HealthSlider.value);
    }

    [Fact]
    public void SoldiersShowOnTheirLevelsOnly()
    {
        LevelManager level = Load(8);
        level.SoldierActive();
        // Elements 3 and 4 are expected on level 8, and no elements on level 9.
        Assert.Equal("3,4", Program.Shown(level.LevelObjects[8].LevelElement));
        level = Load(9);
        level.SoldierActive();
        Assert.Equal("", Program.Shown(level.LevelObjects[9].LevelElement));
    }

    [Fact]
    public void HealthRewardYesThenNo()
    {
        LevelManager level = RewardYes(30);
        // At level 0 the maximum is 100, so 30 hit points rising to 80 means a gain of 50.
        Assert.Equal((80f, "you have Successfully Received Health", true, 0f), (FPSPlayer.instance.hitPoints, level.RewardStatus.text, level.RewardStatusPanel.activeSelf, Time.timeScale));
        level.GiveHealthReward("no");
        Assert.Equal((80f, "Failed to load your Reward", false, 1f), (FPSPlayer.instance.hitPoints, level.RewardStatus.text, level.RewardStatusPanel.activeSelf, Time.timeScale));
    }

    [Fact]
    public void RewardCapsAtMaxHealthAndCloses()
    {
        LevelManager level = RewardYes(70);
        // 70 + 50 would be 120, so the test expects the value to be capped at level 0's maximum of
        // 100.
        Assert.Equal(100, FPSPlayer.instance.hitPoints);
        level.RewardClose();
        Assert.Equal((false, 1f), (level.RewardStatusPanel.activeSelf, Time.timeScale));
        // An unknown answer is expected to change neither health nor the panel.
        level.GiveHealthReward("maybe");
        Assert.Equal((100f, false), (FPSPlayer.instance.hitPoints, level.RewardStatusPanel.activeSelf));
    }
}
