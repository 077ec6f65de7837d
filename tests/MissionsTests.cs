using System.Linq;
using UnityEngine;
using Xunit;

public class MissionsTests : SceneTest
{
    Missions_CS missions => game.missions;

    [Fact]
    public void FirstRunTakesTheDefaultTargetsAndTheFirstTwoMissions()
    {
        Run(1);
        string[] keys = { "Mission_RunForMeters", "Mission_RunForSeconds", "Mission_RunForMetersNoKill", "Mission_RunForSecondsNoKill", "Mission_KillEnemies", "Mission_DestroyBuildings" };
        Assert.Equal(new[] { 100, 30, 100, 30, 10, 10 }, keys.Select(PlayerPrefs.GetInt));
        Assert.Equal("RUN FOR\n100 METERS", missions.GetMission_1_Name());
        Assert.Equal("RUN FOR\n30 SECONDS", missions.GetMission_2_Name());
    }

    [Fact]
    public void PassedMissionIsSavedRewardedOnceAtDeathAndReplacedWithARaisedTarget()
    {
        PlayerPrefs.SetInt("Mission_RunForSeconds", 1);
        Run(52);
        Assert.True(missions.IsMission_2_Passed());
        Assert.Equal(1, PlayerPrefs.GetInt("mission_2_passed"));

        Touch(Placed("Powerups/TntBox_1"), 0.7f);
        Assert.Equal(game.missionCoins, game.coins);
        Assert.Equal(31, PlayerPrefs.GetInt("Mission_RunForSeconds"));
        Assert.False(missions.IsMission_2_Passed());
        Assert.NotEqual(1, PlayerPrefs.GetInt("mission_2"));
        Assert.NotEqual(0, PlayerPrefs.GetInt("mission_2"));
        Assert.False(missions.SetMission_2_GetCoins());

        missions.SetEnemiesKilled(100);
        missions.CheckMissions();
        Assert.True(missions.IsMission_2_Passed());
        Assert.True(missions.SetMission_2_GetCoins());
    }

    [Fact]
    public void SkipDrawsAnyOfTheSixMissionsButTheActiveOnes()
    {
        Run(1);
        string[] names = Enumerable.Range(0, 60).Select(_ => { missions.SkipMission(2); return missions.GetMission_2_Name(); }).Distinct().ToArray();
        Assert.Equal(5, names.Length);
        Assert.Contains("DESTROY\n10 BUILDINGS", names);
        Assert.Contains("100 METERS\nWITH NO KILL", names);
        Assert.DoesNotContain(missions.GetMission_1_Name(), names);
    }

    [Theory]
    [InlineData(0, 100, 0, 0, 0, true)]
    [InlineData(0, 99, 0, 0, 0, false)]
    [InlineData(1, 0, 30, 0, 0, true)]
    [InlineData(2, 100, 0, 0, 0, true)]
    [InlineData(2, 100, 0, 1, 0, false)]
    [InlineData(3, 0, 30, 0, 0, true)]
    [InlineData(3, 0, 30, 1, 0, false)]
    [InlineData(4, 0, 0, 10, 0, true)]
    [InlineData(5, 0, 0, 0, 10, true)]
    [InlineData(5, 0, 0, 0, 9, false)]
    public void EachMissionChecksItsOwnCounter(int mission, int distance, int time, int kills, int buildings, bool passed)
    {
        SetMission_1(mission);
        Run(1);
        missions.SetDistance(distance);
        missions.SetTime(time);
        missions.SetEnemiesKilled(kills);
        missions.SetBuildingsDestroyed(buildings);
        missions.CheckMissions();
        Assert.Equal(passed, missions.IsMission_1_Passed());
    }
}
