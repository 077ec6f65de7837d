// The game's scene and prefabs as Unity would load them, built in code: art is a blank placeholder
// (an empty object where a model would be) and every collider is a sphere.
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public static class Scene
{
    /// <summary>
    /// The scene's top-level objects, which Build switches on at its end. Prefabs and character
    /// templates are made with inScene false and never enter this list.
    /// </summary>
    static readonly List<GameObject> roots = new List<GameObject>();

    /// <summary>
    /// Builds each object inactive, sets its fields, then activates the scene, so that Awake sees the
    /// scene's values.
    /// </summary>
    public static GameController_CS Build()
    {
        // Emptying the list keeps a second Build from switching on the objects of an earlier one.
        roots.Clear();
        // Prefabs are registered under their Resources paths first, so the pool's Resources.Load
        // finds them. None of them joins roots, so they stay inactive templates that Pooling_CS
        // copies.
        RegisterPrefabs();

        // This object carries the pool, the sound controller, the game controller and the
        // missions. The pool and the sound controller set their static Instance in Awake.
        GameObject manager = Root("GameManager", Vector3.zero);
        manager.AddComponent<Pooling_CS>();
        manager.AddComponent<WwiseController_CS>();
        GameController_CS game = manager.AddComponent<GameController_CS>();
        // GameController_CS uses missions in Start, so it must be set here; it is not looked up.
        game.missions = manager.AddComponent<Missions_CS>();
        game.player = Player();
        Camera(game.player);

        // The ground is a sphere of radius 10000 whose centre is 10000 below the origin, so its
        // top lies at y = 0.
        GameObject ground = Root("Ground", new Vector3(0, -10000, 0), "Terrain");
        Sphere(ground, 10000, false);

        // Each Place adds a placer at that position whose child bears the prefab path as its name.
        Place("Buildings/Building_1", new Vector3(4, 0, 0));
        Place("Powerups/Coin_1", new Vector3(2, 0, -2));
        Place("Powerups/Jalapeno_1", new Vector3(6, 0, -2));
        Place("Powerups/Spring_1", new Vector3(8, 0, -2));
        Place("Buildings/Bellagio_1", new Vector3(10, 0, 0));
        Place("Powerups/TntBox_1", new Vector3(12, 0, 2));
        Place("Enemies/Enemies_2/EnemyZombie_1", new Vector3(14, 0, 0));
        Place("UrbanFurniture/Tree_1", new Vector3(2, 0, -4));
        Place("UrbanFurniture/TreeChristmas_1", new Vector3(6, 0, -4));
        Place("Cars/CarOff_1", new Vector3(10, 0, -4));
        // Car_1 is placed twice, turned 90 degrees about y, on the line z = 4, where the
        // CrossTrigger sphere also stands.
        Place("Cars/Car_1", new Vector3(0, 0, 4), 90);
        Place("Cars/Car_1", new Vector3(-2, 0, 4), 90);
        Sphere(Root("Crossing", new Vector3(5, 0, 4), "CrossTrigger"), 0.3f, true);

        // Only the roots are switched on here. Prefabs and character templates remain inactive.
        foreach (GameObject root in roots)
            root.SetActive(true);
        return game;
    }

    /// <summary>
    /// The player starts at the origin, 10000 from the ground's centre. That is less than the radii
    /// sum of 10000.5, so the two solid spheres touch from the first frame.
    /// </summary>
    static PlayerController_CS Player()
    {
        GameObject player = Root("Player", Vector3.zero, "Player");
        Rigidbody body = player.AddComponent<Rigidbody>();
        body.drag = 1;
        body.angularDrag = 3;
        Sphere(player, 0.5f, false);

        PlayerController_CS controller = player.AddComponent<PlayerController_CS>();
        // Each Particles call puts a ParticleSystem on a new child, so BrokenParticles ends up
        // with three separate particle children.
        PlayerBrokenParticles_CS broken = Child("BrokenParticles", player).AddComponent<PlayerBrokenParticles_CS>();
        broken.particles = Particles(broken.gameObject);
        broken.explosion_1 = Particles(broken.gameObject);
        broken.explosion_2 = Particles(broken.gameObject);
        controller.playerBrokenParticles = broken;

        PlayerExplosionParticles_CS explosion = Child("ExplosionParticles", player).AddComponent<PlayerExplosionParticles_CS>();
        explosion.particles_1 = Particles(explosion.gameObject);
        explosion.particles_2 = Particles(explosion.gameObject);
        // The explosion object starts switched off, while BrokenParticles stays active.
        explosion.gameObject.SetActive(false);
        controller.playerExplosionParticles = explosion;

        // The character templates go in the order car, goat, BB8. Each is built by Character
        // outside roots, so it stays inactive.
        controller.playerGenericPrefabs = new PlayerGeneric_CS[] { Car(), Goat(), BB8() };
        return controller;
    }

    /// <summary>
    /// The car's PlayerCar_CS.model is the same Model child that serves as playerChild. ModelShape
    /// is added but switched off.
    /// </summary>
    static PlayerGeneric_CS Car()
    {
        PlayerGeneric_CS generic = Character<PlayerGeneric_CS>("PlayerCar", "player_car");
        GameObject car = generic.gameObject;
        PlayerCar_CS playerCar = car.AddComponent<PlayerCar_CS>();
        playerCar.model = generic.playerChild;
        playerCar.modelShape = Child("ModelShape", car);
        playerCar.modelShape.SetActive(false);

        PlayerTurboParticles_CS turbo = Child("TurboParticles", car).AddComponent<PlayerTurboParticles_CS>();
        turbo.particles = Particles(turbo.gameObject);

        // The trail sits below and behind the car's centre and carries its own small trigger
        // sphere.
        GameObject trailObj = Child("Trail", car, new Vector3(-0.4f, -0.45f, 0));
        Sphere(trailObj, 0.1f, true);
        trailObj.AddComponent<PlayerTrail_CS>().trail = Particles(trailObj);
        return generic;
    }

    /// <summary>
    /// Only the goat gets multipliers here. The car and BB8 keep the field defaults of
    /// PlayerGeneric_CS.
    /// </summary>
    static PlayerGeneric_CS Goat()
    {
        Goat_CS generic = Character<Goat_CS>("Goat", "player_goat");
        generic.speedMultiplier = 0.8f;
        generic.turnForceMultiplier = 1.5f;
        generic.massMultiplier = 0.5f;
        generic.restroSpeedMultiplier = 1.5f;
        generic.bouncingForceMultiplier = 0.5f;
        generic.turboTimeMultiplier = 2;
        generic.afterTurboSlowTimeMultiplier = 0.5f;
        generic.turboForceMultiplier = 1.2f;
        generic.lifeMultiplier = 2;
        return generic;
    }

    static PlayerGeneric_CS BB8()
    {
        PlayerGeneric_CS generic = Character<PlayerGeneric_CS>("BB8", "player_bb8");
        generic.gameObject.AddComponent<Player_BB8_CS>();
        Child("Sphere", generic.gameObject).AddComponent<Player_BB8_Sphere_CS>();
        return generic;
    }

    /// <summary>
    /// A character root is untagged and kept out of the scene, with a child named Model as its
    /// playerChild.
    /// </summary>
    static T Character<T>(string name, string soundName) where T : PlayerGeneric_CS, new()
    {
        T generic = Root(name, Vector3.zero, "Untagged", false).AddComponent<T>();
        generic.soundName = soundName;
        generic.playerChild = Child("Model", generic.gameObject);
        return generic;
    }

    static void Camera(PlayerController_CS player)
    {
        // The camera stands at (-3, 2, 0), tagged MainCamera. Its MotionBlur is added here so that
        // CameraManager_CS holds a reference to it.
        GameObject cameraObj = Root("Main Camera", new Vector3(-3, 2, 0), "MainCamera");
        UnityEngine.Camera gameCamera = cameraObj.AddComponent<UnityEngine.Camera>();
        gameCamera.orthographicSize = 1.5f;
        CameraManager_CS manager = cameraObj.AddComponent<CameraManager_CS>();
        manager.gameCamera = gameCamera;
        manager.player = player.transform;
        manager.playerController = player;
        manager.effectMotionBlur = cameraObj.AddComponent<MotionBlur>();
    }

    /// <summary>
    /// The child's name is the full prefab path. Pooling_CS files pushed objects under their name
    /// and GetAnObj loads by that same path, so this object and fresh copies share one pool list.
    /// </summary>
    static void Place(string prefab, Vector3 position, float yaw = 0)
    {
        GameObject placerObj = Root("Placer", position);
        placerObj.transform.rotation = Quaternion.Euler(0, yaw, 0);
        ObjPlacer_CS placer = placerObj.AddComponent<ObjPlacer_CS>();
        placer.obj = Child(prefab, placerObj);
        placer.reusable = true;
    }

    static void RegisterPrefabs()
    {
        // Debris_CS derives from BuildingsPartilesCollision_CS, so SpawnParticles finds the
        // component through GetComponent<BuildingsPartilesCollision_CS> whichever kind is built.
        Effect("Buildings/BuildingsDebris_1", true);
        Effect("Buildings/BuildingsPartilesCollision_1", false);
        Effect("Enemies/EnemyParticlesExplosion_1", false);

        Building("Buildings/Building_1", "Untagged");
        Building("Buildings/Bellagio_1", "Bellagio");
        Building("UrbanFurniture/TreeChristmas_1", "TreeChristmas");

        Pickup("Powerups/Coin_1", "Coin");
        // BellagioSafe is registered but not placed in this scene; it becomes reachable only by
        // loading its path.
        Pickup("Powerups/BellagioSafe", "BellagioSafe");
        Pickup("Powerups/Jalapeno_1", "Jalapeno");
        Sphere(Prefab("Powerups/Spring_1", "SpringTrigger"), 0.3f, true);

        // The TNT box's collider and tag sit on the Box child. Its CollisionForwarder_CS passes
        // collisions up to the TntManager_CS on the root.
        GameObject tnt = Prefab("Powerups/TntBox_1");
        tnt.AddComponent<TntManager_CS>();
        GameObject box = Child("Box", tnt);
        box.tag = "Tnt";
        Sphere(box, 0.3f, false);
        box.AddComponent<CollisionForwarder_CS>();

        // The zombie root and its Damage child both carry the Enemy tag. The solid 0.3 sphere
        // blocks, and the 0.7 trigger reaches farther.
        GameObject enemy = Prefab("Enemies/Enemies_2/EnemyZombie_1", "Enemy");
        enemy.AddComponent<Enemy_CS>();
        Sphere(enemy, 0.3f, false);
        GameObject damage = Child("Damage", enemy);
        damage.tag = "Enemy";
        Sphere(damage, 0.7f, true);
        // One template serves nine paths, so loading any of these enemy names copies the same
        // zombie.
        foreach (string name in new[] { "EnemyGinger_1", "EnemySnowman_1", "EnemyZombie_2", "EnemyZombie_3", "EnemyZombie_4", "EnemyZombie_5", "EnemyMummy_1", "EnemyMummy_2" })
            Engine.RegisterPrefab("Enemies/Enemies_2/" + name, enemy);

        // Car_1 to Car_4 are tagged Car; only Car_1 is placed.
        for (int i = 1; i <= 4; i++)
            TrafficCar("Cars/Car_" + i, "Car");
        TrafficCar("Cars/TruckTnt", "TruckTnt");

        // The tree gets a Rigidbody because UrbanFurniture_CS.ResetObj reads one. TreeChristmas_1
        // is built as a building instead.
        GameObject tree = Prefab("UrbanFurniture/Tree_1");
        tree.AddComponent<Rigidbody>().drag = 1;
        Sphere(tree, 0.3f, false);
        tree.AddComponent<UrbanFurniture_CS>();

        // Car_Off_CS derives from UrbanFurniture_CS, so the parked car also needs a Rigidbody. Its
        // Car tag matches the traffic cars.
        GameObject parked = Prefab("Cars/CarOff_1", "Car");
        parked.AddComponent<Rigidbody>().drag = 1;
        Sphere(parked, 0.4f, false);
        parked.AddComponent<Car_Off_CS>();
    }

    static void Effect(string path, bool debris)
    {
        GameObject effect = Prefab(path);
        BuildingsPartilesCollision_CS particles = debris ? effect.AddComponent<Debris_CS>() : effect.AddComponent<BuildingsPartilesCollision_CS>();
        particles.particles_1 = Particles(effect);
        particles.particles_2 = Particles(effect);
    }

    /// <summary>
    /// The root takes the given tag, while the Model child is tagged Building and holds the
    /// radius-1 solid sphere. A CollisionForwarder_CS passes hits from that child up to
    /// BuildingManager_CS. rotationObjs is empty rather than null.
    /// </summary>
    static void Building(string path, string tag)
    {
        GameObject building = Prefab(path, tag);
        BuildingManager_CS manager = building.AddComponent<BuildingManager_CS>();
        manager.building = Child("Model", building);
        manager.building.tag = "Building";
        manager.modelMeshRender = manager.building.AddComponent<MeshRenderer>();
        manager.rotationObjs = new Rigidbody[0];
        Sphere(manager.building, 1, false);
        manager.building.AddComponent<CollisionForwarder_CS>();
    }

    /// <summary>
    /// The pickup root stays untagged. The tag, the 0.3 trigger sphere and the forwarder sit on the
    /// Model child, so trigger entries travel up to PowerupManager_CS.
    /// </summary>
    static void Pickup(string path, string tag)
    {
        GameObject pickup = Prefab(path);
        PowerupManager_CS manager = pickup.AddComponent<PowerupManager_CS>();
        manager.childObj = Child("Model", pickup);
        manager.childObj.tag = tag;
        Sphere(manager.childObj, 0.3f, true);
        manager.childObj.AddComponent<CollisionForwarder_CS>();
        manager.particles = Particles(pickup);
    }

    static void TrafficCar(string path, string tag)
    {
        GameObject car = Prefab(path, tag);
        car.AddComponent<Rigidbody>();
        Sphere(car, 0.4f, false);
        Car_CS carScript = car.AddComponent<Car_CS>();
        carScript.bodyRenderer = Child("Body", car).AddComponent<MeshRenderer>();
        carScript.smokeParticle = Particles(car);
        // The Back child sits 0.6 behind the car's centre, with its own trigger tagged
        // CarBackTrigger.
        GameObject back = Child("Back", car, new Vector3(0, 0, -0.6f));
        back.tag = "CarBackTrigger";
        Sphere(back, 0.3f, true);
        // Only the truck gets the tnt flag and a TntManager_CS. Its solid sphere is on the root
        // itself, so collisions reach the manager with no forwarder.
        if (tag == "TruckTnt")
        {
            carScript.tnt = true;
            car.AddComponent<TntManager_CS>();
        }
    }

    static GameObject Prefab(string path, string tag = "Untagged")
    {
        GameObject prefab = Root(path, Vector3.zero, tag, false);
        Engine.RegisterPrefab(path, prefab);
        return prefab;
    }

    /// <summary>
    /// Each root is deactivated as soon as it is made, so components added afterwards stay dormant
    /// until something switches the root on.
    /// </summary>
    static GameObject Root(string name, Vector3 position, string tag = "Untagged", bool inScene = true)
    {
        GameObject root = new GameObject(name) { tag = tag };
        root.SetActive(false);
        root.transform.position = position;
        if (inScene)
            roots.Add(root);
        return root;
    }

    /// <summary>
    /// The default localPosition is the zero vector. Children are not deactivated here, so they
    /// follow their parent.
    /// </summary>
    static GameObject Child(string name, GameObject parent, Vector3 localPosition = new Vector3())
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        child.transform.localPosition = localPosition;
        return child;
    }

    /// <summary>
    /// Every collider in the scene is a sphere. Its radius and isTrigger are what Engine.Contacts
    /// reads to find overlaps and choose trigger or collision messages.
    /// </summary>
    static void Sphere(GameObject obj, float radius, bool trigger)
    {
        Collider collider = obj.AddComponent<Collider>();
        collider.radius = radius;
        collider.isTrigger = trigger;
    }

    /// <summary>
    /// Each call makes a new child named Particles, so one object can hold several.
    /// </summary>
    static ParticleSystem Particles(GameObject parent) => Child("Particles", parent).AddComponent<ParticleSystem>();
}
