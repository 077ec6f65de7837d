/*
 * Plays the example scene frame by frame to check how the world reacts to the car: buildings that
 * tint, spark and break, their drops, coins, springs, traffic cars, placeholders that become
 * pooled objects, the pool itself, effects, a flashing button and the camera resize flag. Each
 * test gets a freshly built scene from SceneTest with the random state seeded, and most first run
 * ten frames so that every placeholder already holds its real object. The car is driven by placing
 * it with MoveTo and Touch or by holding keys through Run. Results are read back from game
 * counters, object activity, material colours, posted sound events and objects found by name near
 * a position.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WorldTests : SceneTest
{
    [Fact]
    public void HitsTintTheBuildingThrowSparksAndTheFifthBreaksIt()
    {
        // Mission 5 goes in the first slot because a single broken building is expected to pass
        // it, as the last assert checks.
        SetMission_1(5);
        PlayerPrefs.SetInt("Mission_DestroyBuildings", 1);
        Run(10);
        GameObject building = Placed("Buildings/Building_1");
        BuildingManager_CS manager = building.GetComponent<BuildingManager_CS>();
        // Each hit should lower green and blue by 0.2 while red stays 1: hit 1 gives 0.8 and hit 4
        // gives 0.2, which is the last step before the break.
        for (int hit = 1; hit <= 4; hit++)
        {
            // A gap of 1.4 puts the car just touching the building for one frame, then 3.4 away,
            // so each call counts as one separate contact.
            Touch(building, 1.4f);
            Color tint = manager.modelMeshRender.material.color;
            Assert.Equal(1, tint.r);
            Assert.Equal(1 - 0.2f * hit, tint.g, 4);
            Assert.Equal(tint.g, tint.b);
        }
        Assert.Equal(4, Posted("building_impact"));
        // All four sparks are expected at x 3.07 within 0.01 at the same time, so each hit takes
        // its own effect object from the pool instead of reusing one.
        Assert.Equal(4, Near("Buildings/BuildingsPartilesCollision_1", new Vector3(3.07f, 0, 0), 0.01f).Length);
        Assert.Equal(0, game.buildingsBroken);

        // The fifth contact should hide the model and leave exactly one debris object where the
        // building stands.
        Touch(building, 1.4f);
        Assert.False(manager.building.activeSelf);
        Assert.Single(Near("Buildings/BuildingsDebris_1", building.transform.position, 0.01f));
        Assert.Equal(1, game.buildingsBroken);
        // One more frame runs before the mission check, so the mission state is expected to update
        // on a later frame than the break.
        Run(1);
        Assert.True(game.missions.IsMission_1_Passed());
    }

    [Fact]
    public void HittingABuildingThrowsTheCarBackwards()
    {
        Run(10);
        // Touch returns the velocity right after contact, and a building should push the car back
        // along negative x faster than 9.
        Assert.True(Touch(Placed("Buildings/Building_1"), 1.4f).x < -9);
    }

    [Fact]
    public void TurboBreaksABellagioAtOnceIntoTheSafeWorthFive()
    {
        Run(10);
        GameObject bellagio = Placed("Buildings/Bellagio_1");
        // The car starts 4 units short and holds Space for one frame, so the following contact is
        // a turbo hit that breaks the Bellagio at once.
        MoveTo(bellagio.transform.position - new Vector3(4, 0, 0));
        Run(1, KeyCode.Space);
        Touch(bellagio, 1.4f);

        Assert.Equal(1, game.buildingsBroken);
        // Exactly one safe should stand where the Bellagio was, and no loose coins within 2 units,
        // because the five coins come from the safe.
        GameObject safe = Near("Powerups/BellagioSafe", bellagio.transform.position, 0.01f).Single();
        Assert.Empty(Near("Powerups/Coin_1", bellagio.transform.position, 2));
        Touch(safe, 0);
        Assert.Equal(5, game.coins);
        Run(400);
        Assert.False(safe.activeSelf);
    }

    [Fact]
    public void ChristmasTreeDropsFiveCoinsAndNoEnemies()
    {
        Run(10);
        GameObject tree = Placed("UrbanFurniture/TreeChristmas_1");
        // Broken is called directly, with no car contact, to check only the drop.
        tree.GetComponent<BuildingManager_CS>().Broken();

        Assert.Equal(5, Near("Powerups/Coin_1", tree.transform.position, 1).Length);
        Assert.Empty(Near("Enemies/Enemies_2/EnemyZombie_1", tree.transform.position, 3));
    }

    [Theory]
    [InlineData(0, 0.15f, 1, 0)]
    [InlineData(0.15f, 0.7f, 0, 1)]
    [InlineData(0.7f, 0.85f, 0, 2)]
    [InlineData(0.85f, 0.95f, 0, 4)]
    [InlineData(0.95f, 1, 0, 5)]
    public void OneRollPicksTheDropAndUpToThreeEnemiesFollow(float from, float to, int tnt, int coins)
    {
        Run(10);
        Vector3 at = new Vector3(4, 0, 0);
        // Seeds are tried from 0 upward until one's first value lands in the row's range.
        // Reseeding with the same seed makes Broken draw that same value first.
        for (int seed = 0; ; seed++)
        {
            UnityEngine.Random.InitState(seed);
            float roll = UnityEngine.Random.value;
            UnityEngine.Random.InitState(seed);
            if (roll >= from && roll < to)
                break;
        }
        Placed("Buildings/Building_1").GetComponent<BuildingManager_CS>().Broken();

        Assert.Equal(tnt, Near("Powerups/TntBox_1", at, 1).Length);
        Assert.Equal(coins, Near("Powerups/Coin_1", at, 1).Length);
        // The enemy count depends on later rolls, so only the range of zero to three within 2.2
        // units is checked.
        Assert.InRange(Object.FindObjectsOfType<Enemy_CS>().Count(e => Vector3.Distance(e.transform.position, at) < 2.2f), 0, 3);
    }

    [Fact]
    public void CoinCountsOnceHidesAndALeftCoinGoesBackToThePool()
    {
        Run(10);
        PowerupManager_CS coin = Placed("Powerups/Coin_1").GetComponent<PowerupManager_CS>();
        Touch(coin.gameObject, 0);
        Run(5);
        Assert.Equal(1, game.coins);
        Assert.False(coin.childObj.activeSelf);
        Assert.True(coin.particles.isPlaying);
        Assert.Equal(1, Posted("coin_collect"));

        // A coin spawned at Far, 40 units behind along z, is never touched. It should still be
        // active after 240 frames and back in the pool, inactive, by 400.
        GameObject left = Spawn("Powerups/Coin_1", Far);
        Run(240);
        Assert.True(left.activeSelf);
        Run(160);
        Assert.False(left.activeSelf);
    }

    [Fact]
    public void SpringThrowsTheCarUp()
    {
        Run(10);
        // A gap of 0.5 puts the car on the spring, which should give it an upward velocity above
        // 15.
        Assert.True(Touch(Placed("Powerups/Spring_1"), 0.5f).y > 15);
    }

    [Fact]
    public void TrafficDrivesNearThePlayerStopsAtTheCrossingAndQueues()
    {
        Run(10);
        // Sorting by x makes cars[0] the left car and cars[1] the right one.
        Car_CS[] cars = Object.FindObjectsOfType<Car_CS>().OrderBy(c => c.transform.position.x).ToArray();
        Assert.Equal(2, cars.Length);
        Run(10);
        Assert.Equal(cars[1].GetSpeed(), cars[1].GetComponent<Rigidbody>().velocity.x, 3);

        // After 250 more frames both cars should hold the crossing flag. The right car stops
        // between 4.2 and 4.4, and the left one queues about 1.3 behind it at rest.
        Run(250);
        Assert.True(cars[1].GetCrossFlag() && cars[0].GetCrossFlag());
        Assert.InRange(cars[1].transform.position.x, 4.2f, 4.4f);
        Assert.InRange(cars[0].transform.position.x, 2.9f, 3.1f);
        Assert.Equal(0, cars[0].GetComponent<Rigidbody>().velocity.magnitude);
    }

    [Fact]
    public void TrafficStaysWhileThePlayerIsAway()
    {
        // The player is moved away before any frame runs, so the car should never start and stays
        // exactly at its placed position.
        MoveTo(new Vector3(-1, 0, -4));
        Run(60);
        Car_CS car = Object.FindObjectsOfType<Car_CS>().First();
        Assert.Equal(new Vector3(0, 0, 4), car.transform.position);
        Assert.Equal(0, car.GetComponent<Rigidbody>().velocity.magnitude);
        Assert.False(car.GetCrossFlag());
    }

    [Fact]
    public void HitCarTurnsBlackSmokesStopsAndExplodesTwoSecondsLater()
    {
        Run(10);
        Car_CS car = Object.FindObjectsOfType<Car_CS>().OrderBy(c => c.transform.position.x).First();
        // A gap of 0.8 puts the car against the traffic car, which should turn black, smoke, hold
        // the crossing flag and post one impact sound.
        Touch(car.gameObject, 0.8f);
        Assert.Equal(Color.black, car.bodyRenderer.material.color);
        Assert.True(car.smokeParticle.isPlaying && car.GetCrossFlag());
        Assert.Equal(1, Posted("car_impact"));

        int frames = 0;
        // Frames are counted until the car goes inactive, capped at 120 so the loop ends even if
        // it never does. The explosion is expected after 95 to 100 frames.
        for (; car.gameObject.activeSelf && frames < 120; frames++)
            Run(1);
        Assert.InRange(frames, 95, 100);
        Assert.Single(Near("Enemies/EnemyParticlesExplosion_1", car.transform.position, 0.01f));
    }

    [Fact]
    public void PlaceholdersTurnIntoPooledObjectsShownOnlyNearThePlayer()
    {
        Run(10);
        ObjPlacer_CS placer = Object.FindObjectsOfType<ObjPlacer_CS>().First(p => p.objName == "Buildings/Building_1");
        // After replacement the placer's obj is null and its real object sits exactly at the
        // placer, while the zombie's real object waits inactive.
        Assert.Null(placer.obj);
        Assert.Equal(placer.transform.position, placer.objReal.transform.position);
        Assert.False(Placed("Enemies/Enemies_2/EnemyZombie_1").activeSelf);

        // At x -9.5 the building stays hidden, and setting minDistanceAdd to 1 widens the range
        // just enough to show it within 15 frames.
        MoveTo(new Vector3(-9.5f, 0, 0));
        Run(15);
        Assert.False(placer.objReal.activeSelf);
        placer.minDistanceAdd = 1;
        Run(15);
        Assert.True(placer.objReal.activeSelf);

        // Placers for a prefab name that does not exist, one reusable and one not, are both
        // expected to remain with objReal null.
        foreach (bool reusable in new[] { true, false })
        {
            GameObject placerObj = new GameObject("Placer");
            ObjPlacer_CS missing = placerObj.AddComponent<ObjPlacer_CS>();
            missing.objName = "Buildings/Nothing";
            missing.reusable = reusable;
            missing.SetPlayerTransform(player.transform);
        }
        Run(15);
        Assert.Equal(2, Object.FindObjectsOfType<ObjPlacer_CS>().Count(p => p.objName == "Buildings/Nothing" && p.objReal == null));
    }

    [Fact]
    public void ResetReturnsTheObjectThatComesBackRestored()
    {
        Run(10);
        ObjPlacer_CS placer = Object.FindObjectsOfType<ObjPlacer_CS>().First(p => p.objName == "Buildings/Building_1");
        BuildingManager_CS building = placer.objReal.GetComponent<BuildingManager_CS>();
        Touch(building.gameObject, 1.4f);
        // The building is hit once and then broken with BrokenExt, so the restore has both a tint
        // and a break to undo.
        building.BrokenExt();

        placer.Reset();
        Assert.Null(placer.objReal);
        // Reset clears objReal at once, and within 15 frames the same object should return, whole
        // and white again.
        Run(15);
        Assert.Same(building.gameObject, placer.objReal);
        Assert.True(building.building.activeSelf);
        Assert.Equal(Color.white, building.modelMeshRender.material.color);

        ObjPlacer_CS parkedPlacer = Object.FindObjectsOfType<ObjPlacer_CS>().First(p => p.objName == "Cars/CarOff_1");
        Rigidbody parked = parkedPlacer.objReal.GetComponent<Rigidbody>();
        parkedPlacer.Reset();
        // The velocity is set after Reset, so the zero velocity checked below must come from the
        // parked car being restored.
        parked.velocity = new Vector3(1, 0, 0);
        Run(15);
        Assert.Same(parked.gameObject, parkedPlacer.objReal);
        Assert.Equal(Vector3.zero, parked.velocity);

        Car_CS car = Object.FindObjectsOfType<Car_CS>().OrderBy(c => c.transform.position.x).Last();
        // The traffic car's placer is its parent, and Reset on it should clear the hit state. The
        // car should then move again, and a second hit should blacken it again.
        ObjPlacer_CS carPlacer = car.transform.parent.GetComponent<ObjPlacer_CS>();
        Touch(car.gameObject, 0.8f);
        carPlacer.Reset();
        Run(15);
        Assert.Same(car.gameObject, carPlacer.objReal);
        Assert.False(car.GetCrossFlag() || car.smokeParticle.isPlaying);
        Assert.Equal(Color.white, car.bodyRenderer.material.color);
        Assert.True(car.GetComponent<Rigidbody>().velocity.magnitude > 0);
        Touch(car.gameObject, 0.8f);
        Assert.Equal(Color.black, car.bodyRenderer.material.color);
    }

    [Fact]
    public void CarPlaceholdersVaryAndTreesTurnChristmasTrees()
    {
        // Each placer is added while its object is inactive and gets a child named after a prefab
        // first, so the child exists when the placer starts. Even indexes get cars and odd ones
        // trees, 1000 each.
        string[] names = new string[2000];
        ObjPlacer_CS[] placers = new ObjPlacer_CS[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            GameObject placerObj = new GameObject("Placer");
            placerObj.SetActive(false);
            placers[i] = placerObj.AddComponent<ObjPlacer_CS>();
            placers[i].obj = new GameObject(i % 2 == 0 ? "Cars/Car_1" : "UrbanFurniture/Tree_1");
            placers[i].obj.transform.parent = placerObj.transform;
            placerObj.SetActive(true);
        }
        Run(1);

        ILookup<string, ObjPlacer_CS> byName = placers.ToLookup(p => p.objName);
        // Of 1000 car placeholders, 40 to 80 should become TNT trucks and 200 to 270 each of the
        // four cars. Of 1000 trees, 15 to 40 should become Christmas trees.
        Assert.InRange(byName["Cars/TruckTnt"].Count(), 40, 80);
        for (int car = 1; car <= 4; car++)
            Assert.InRange(byName["Cars/Car_" + car].Count(), 200, 270);
        Assert.InRange(byName["UrbanFurniture/TreeChristmas_1"].Count(), 15, 40);
    }

    [Fact]
    public void PoolHandsBackOnlyFreeObjectsAndNothingForAnUnknownName()
    {
        Run(1);
        GameObject coin = Spawn("Powerups/Coin_1", Far);
        // Pushing deactivates the coin. While it is active again the pool must hand out another
        // object, and once it is inactive it hands back the same one.
        Pooling_CS.Instance.PushReusableObj(coin);
        Assert.False(coin.activeSelf);
        coin.SetActive(true);
        Assert.NotSame(coin, Pooling_CS.Instance.GetReusableObj("Powerups/Coin_1"));
        coin.SetActive(false);
        Assert.Same(coin, Pooling_CS.Instance.GetReusableObj("Powerups/Coin_1"));
        Assert.Null(Pooling_CS.Instance.GetAnObj("Powerups/Nothing"));
    }

    [Fact]
    public void EffectPlaysBothSystemsAndItsSoundThenGoesBackToThePool()
    {
        Run(1);
        // The spark is parented to the player so that its return can be checked to clear the
        // parent.
        GameObject spark = Spawn("Buildings/BuildingsPartilesCollision_1", Far);
        spark.transform.parent = player.transform;
        BuildingsPartilesCollision_CS effect = spark.GetComponent<BuildingsPartilesCollision_CS>();
        effect.Set();
        Assert.True(effect.particles_1.isPlaying && effect.particles_2.isPlaying);
        Assert.Equal(1, Posted("deafult"));

        // The effect should still be active after 74 frames and be back in the pool by 76,
        // unparented and the next object handed out for its name.
        Run(74);
        Assert.True(spark.activeSelf);
        Run(2);
        Assert.False(spark.activeSelf);
        Assert.Null(spark.transform.parent);
        Assert.Same(spark, Pooling_CS.Instance.GetReusableObj("Buildings/BuildingsPartilesCollision_1"));
    }

    [Fact]
    public void ButtonFlashesEveryFifthOfASecondWhileActiveAndInteractable()
    {
        // The button is built inactive so that its fields are set before the animation first runs.
        GameObject buttonObj = new GameObject("Button");
        buttonObj.SetActive(false);
        ButtonColorAnimation_CS animation = buttonObj.AddComponent<ButtonColorAnimation_CS>();
        animation.theButton = buttonObj.AddComponent<Button>();
        animation.buttonBg = buttonObj.AddComponent<Image>();
        animation.aColor = new Color(1, 0, 0);
        buttonObj.SetActive(true);

        // The colour should alternate every 10 frames, aColor at frame 11 and white at 21. Once
        // the button is not interactable it stays white.
        Run(11);
        Assert.Equal(animation.aColor, animation.buttonBg.color);
        Run(10);
        Assert.Equal(Color.white, animation.buttonBg.color);
        Run(10);
        animation.theButton.interactable = false;
        Run(10);
        Assert.Equal(Color.white, animation.buttonBg.color);
        Run(40);
        Assert.Equal(Color.white, animation.buttonBg.color);
    }

    [Fact]
    public void CameraResizeFlagIsClearedOnTheNextFrame()
    {
        CameraResize_CS resize = Camera.main.gameObject.AddComponent<CameraResize_CS>();
        resize.resize = true;
        Run(1);
        Assert.False(resize.resize);
    }
}
