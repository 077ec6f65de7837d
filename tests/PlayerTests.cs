using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class PlayerTests : SceneTest
{
    [Fact]
    public void StartHandsThePlayerOnStartsTheMissionsAndSetsItPlaying()
    {
        Run(10);

        Assert.Same(game, Get<GameController_CS>(player, "gameController"));
        Assert.True(Get<bool>(player, "isPlaying"));
        Assert.True(game.missions.IsMissionsSetted());
        // Only a placer that was handed the player shows what is near it.
        Assert.True(Placed("Buildings/Building_1").activeInHierarchy);
    }

    [Fact]
    public void ArrowsDriveForwardBelowFiveReverseWithoutACapAndTurn()
    {
        Run(1);
        MoveTo(Far);
        Run(100, KeyCode.UpArrow);
        Assert.InRange(body.velocity.x, 4.5f, 5.5f);

        body.velocity = new Vector3(6, 0, 0);
        Run(1, KeyCode.UpArrow);
        Assert.True(body.velocity.x < 6);

        Run(300, KeyCode.DownArrow);
        Assert.True(body.velocity.x < -8);

        Run(50, KeyCode.LeftArrow);
        Assert.InRange(player.transform.eulerAngles.y, 270, 359.9f);
        body.angularVelocity = Vector3.zero;
        Run(100, KeyCode.RightArrow);
        Assert.InRange(player.transform.eulerAngles.y, 0.1f, 90);
    }

    [Fact]
    public void TurboPushesToTenThenBreaksCrawlsAndRecovers()
    {
        Run(1);
        MoveTo(Far);
        ParticleSystem turboParticles = player.GetComponentInChildren<PlayerTurboParticles_CS>().particles;
        MotionBlur blur = Camera.main.GetComponent<MotionBlur>();

        Run(60, KeyCode.Space);
        Assert.InRange(body.velocity.magnitude, 9.5f, 10.8f);
        Assert.True(turboParticles.isPlaying && blur.enabled);
        Assert.Equal(1, Posted("player_turbo_on"));

        Run(20, KeyCode.Space);
        Assert.True(player.playerBrokenParticles.particles.isPlaying);
        Assert.Equal(1, Posted("player_turbo_explosion"));
        Assert.Equal(1, Posted("turbo_explosion"));

        Run(140);
        Assert.False(turboParticles.isPlaying || blur.enabled);
        Assert.InRange(body.velocity.x, 2, 2.9f);
        Assert.True(player.playerBrokenParticles.particles.isPlaying);
        Run(15);
        Assert.False(player.playerBrokenParticles.particles.isPlaying);
    }

    [Fact]
    public void HeatCoolsOnlyWhileDrivingForward()
    {
        Run(1);
        MoveTo(Far);
        Run(25, KeyCode.Space);
        float heat = Get<float>(player, "turboTimeCounter");
        Assert.InRange(heat, 0.45f, 0.51f);

        Run(10, KeyCode.DownArrow);
        Assert.Equal(heat, Get<float>(player, "turboTimeCounter"));
        Run(10, KeyCode.UpArrow);
        Assert.Equal(heat - 10 * 0.02f * 0.35f, Get<float>(player, "turboTimeCounter"), 4);
    }

    [Fact]
    public void SavedCharacterScalesEveryHandlingValueAndSetCharacterSwapsIt()
    {
        PlayerPrefs.SetInt("characterIndex", 1);
        Run(1);

        Assert.NotNull(player.GetComponentInChildren<Goat_CS>());
        Assert.Equal(30, body.mass);
        Dictionary<string, float> scaled = new Dictionary<string, float>
        {
            ["rotationForce"] = 1.875f, ["forwardForce"] = 12, ["retroForce"] = -15, ["bouncingForce"] = -5, ["turboTime"] = 3,
            ["afterTurboSlowTime"] = 1.5f, ["turboForce"] = 36, ["maxEnemyCollisionTime"] = 1.4f,
        };
        foreach (KeyValuePair<string, float> value in scaled)
            Assert.Equal(value.Value, Get<float>(player, value.Key), 4);

        AkSoundEngine.events.Clear();
        player.SetCharacter(2);
        Assert.Null(player.GetComponentInChildren<Goat_CS>());
        Assert.NotNull(player.GetComponentInChildren<Player_BB8_CS>());
        Assert.Equal(new[] { "player_stop", "player_bb8", "player_start" }, AkSoundEngine.events);

        player.SetCharacter(7);
        Assert.Single(Object.FindObjectsOfType<PlayerGeneric_CS>());
    }

    [Fact]
    public void DistanceIsReportedOneMeterAtATimeToTheGameAndTheMissions()
    {
        PlayerPrefs.SetInt("Mission_RunForMeters", 5);
        Run(1);
        MoveTo(Far);
        body.drag = 0;
        body.velocity = new Vector3(10, 0, 0);

        for (int frame = 0, meters = 0; frame < 50; frame++, meters = game.meters)
        {
            Run(1);
            Assert.InRange(game.meters - meters, 0, 1);
        }
        Assert.InRange(game.meters, 8, 10);
        Assert.True(game.missions.IsMission_1_Passed());
    }

    [Fact]
    public void EnemyContactBuildsDamageThatFadesAndKillsAtFull()
    {
        Run(1);
        GameObject enemy = Spawn("Enemies/Enemies_2/EnemyZombie_1", Far);
        MoveTo(Far - new Vector3(1, 0, 0));
        Run(11);
        Assert.Equal(10 * 0.02f / 0.7f, game.deathPercentage, 3);

        MoveTo(Far - new Vector3(3, 0, 0));
        Run(10);
        Assert.Equal(10 * 0.02f * 0.75f / 0.7f, game.deathPercentage, 3);

        MoveTo(Far - new Vector3(1, 0, 0));
        Run(40);
        Assert.False(player.gameObject.activeSelf);
        Assert.Null(player.playerExplosionParticles.transform.parent);
        Assert.True(player.playerExplosionParticles.particles_1.isPlaying);
        Assert.Equal(1, Posted("player_kill"));
        Assert.True(enemy.activeSelf);
    }

    [Fact]
    public void TurboHitKillsTheEnemyIntoThePool()
    {
        SetMission_1(4);
        PlayerPrefs.SetInt("Mission_KillEnemies", 1);
        Run(1);
        GameObject enemy = Spawn("Enemies/Enemies_2/EnemyZombie_1", Far);
        MoveTo(Far - new Vector3(3, 0, 0));
        Run(1, KeyCode.Space);
        MoveTo(Far - new Vector3(0.7f, 0, 0));
        Run(1, KeyCode.Space);

        Assert.Equal(1, game.enemiesKilled);
        Run(1);
        Assert.True(game.missions.IsMission_1_Passed());
        Assert.False(enemy.activeSelf);
        Assert.Single(Near("Enemies/EnemyParticlesExplosion_1", Far, 0.1f));
        Assert.Same(enemy, Pooling_CS.Instance.GetReusableObj("Enemies/Enemies_2/EnemyZombie_1"));
    }

    [Fact]
    public void TntKillsThePlayerAndBreaksTheBuildingsNearItWithNoDrops()
    {
        Run(10);
        GameObject bellagio = Placed("Buildings/Bellagio_1");
        Touch(Placed("Powerups/TntBox_1"), 0.7f);

        Assert.False(player.gameObject.activeSelf);
        Assert.False(bellagio.GetComponent<BuildingManager_CS>().building.activeSelf);
        Assert.Empty(Near("Powerups/BellagioSafe", bellagio.transform.position, 1));
        Assert.Equal(0, game.buildingsBroken);
        Assert.Single(Near("Enemies/EnemyParticlesExplosion_1", new Vector3(12, 0, 2), 0.1f));
    }

    [Fact]
    public void NeitherTntNorEnemiesHurtBeforePlayOrWithAJalapeno()
    {
        Spawn("Powerups/TntBox_1", new Vector3(0.7f, 0, 0));
        Run(10);
        Assert.True(player.gameObject.activeSelf);

        MoveTo(new Vector3(6, 0, -2));
        Run(1);
        Assert.True(player.IsTurbo());
        Spawn("Enemies/Enemies_2/EnemyZombie_1", Far);
        MoveTo(Far - new Vector3(1, 0, 0));
        Run(60);
        Assert.Equal(0, game.deathPercentage);
        Touch(Spawn("Powerups/TntBox_1", Far + new Vector3(5, 0, 0)), 0.7f);
        Assert.True(player.gameObject.activeSelf);
    }

    [Fact]
    public void JalapenoGivesTurboForFiveTimesTheTurboTime()
    {
        Run(10);
        Touch(Placed("Powerups/Jalapeno_1"), 0);
        MoveTo(Far);
        Run(370);
        Assert.True(player.IsTurbo());
        Assert.False(Get<bool>(player, "turboBroken"));
        Run(10);
        Assert.False(player.IsTurbo());
    }

    [Fact]
    public void CameraFollowsWidensWhileFastAndNarrowsBack()
    {
        Camera camera = Camera.main;
        Run(1);
        MoveTo(Far);
        body.drag = 0;
        body.velocity = new Vector3(3, 0, 0);
        Run(150);
        Assert.Equal(2, camera.orthographicSize);
        Vector3 offset = camera.transform.position - player.transform.position;
        Assert.Equal(-3, offset.x, 1);
        Assert.Equal(2, offset.y, 1);

        body.velocity = Vector3.zero;
        Run(150);
        Assert.Equal(1.5f, camera.orthographicSize);
    }

    [Fact]
    public void CarShowsItsShapeWhileABuildingHidesIt()
    {
        GameObject cameraObj = Camera.main.gameObject;
        cameraObj.tag = "Untagged";
        Run(35);
        PlayerCar_CS car = player.GetComponentInChildren<PlayerCar_CS>();
        Assert.True(car.model.activeSelf);
        cameraObj.tag = "MainCamera";
        MoveTo(new Vector3(5.6f, 0, 0));
        Run(35);
        Assert.True(car.modelShape.activeSelf);
        Assert.False(car.model.activeSelf);

        MoveTo(Far);
        Run(35);
        Assert.True(car.model.activeSelf);
    }

    class SpeedProbe : MonoBehaviour
    {
        public float speed;

        void SetSpeed(float speedRec) => speed = speedRec;
    }

    [Fact]
    public void GoatHandsItsSpeedOnAndBB8RollsItsSphere()
    {
        PlayerPrefs.SetInt("characterIndex", 1);
        Run(1);
        MoveTo(Far);
        SpeedProbe probe = player.GetComponentInChildren<Goat_CS>().playerChild.AddComponent<SpeedProbe>();
        body.velocity = new Vector3(3, 0, 0);
        Run(1);
        Assert.Equal(body.velocity.magnitude, probe.speed, 3);

        player.SetCharacter(2);
        body.velocity = new Vector3(5, 0, 0);
        Run(1);
        Assert.InRange(player.GetComponentInChildren<Player_BB8_Sphere_CS>().transform.localEulerAngles.x, 20, 30);
    }

    [Fact]
    public void TrailPlaysOnTerrainAndStopsElsewhere()
    {
        Run(3);
        ParticleSystem trail = player.GetComponentInChildren<PlayerTrail_CS>().trail;
        Assert.True(trail.isPlaying);

        Spawn("Enemies/Enemies_2/EnemyZombie_1", Far);
        MoveTo(Far + new Vector3(0.4f, 1, 0));
        Run(2);
        Assert.False(trail.isPlaying);
    }

    [Fact]
    public void SoundStartsWithTheCarAndFollowsSpeedAndSkidEachFrame()
    {
        Run(1);
        Assert.Equal(new[] { "player_car", "player_start", "player_turbo_off" }, AkSoundEngine.events.GetRange(0, 3));

        MoveTo(Far);
        body.velocity = new Vector3(3, 0, 0);
        body.angularVelocity = new Vector3(0, 5, 0);
        Run(1);
        Assert.InRange(AkSoundEngine.rtpcs["player_speed"], 200, 225);
        Assert.InRange(AkSoundEngine.rtpcs["skid_value"], 40, 50);
    }
}
