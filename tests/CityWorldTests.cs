/*
 * Checks world objects around the player: explosions and their distance falloff, turret and
 * helicopter fire, traffic and pedestrian spawners on waypoint rings, and distance culling. Each
 * test builds bare game objects with sphere colliders and the components under test, then calls
 * Open to start them. It then advances simulated time and inspects health, active flags and
 * spawned clones. Names and tags decide the reactions, for example the tags barrel, tagcar and
 * car, and the names collider and Car_player.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ExplosiveTests : SceneKit
{
    /// <summary>
    /// Places a tagged object with a sphere collider; the tag decides how explosions treat it.
    /// </summary>
    GameObject At(string name, string tag, Vector3 at, float radius = 0.5f, bool trigger = false)
    {
        GameObject g = Go(name, null, tag);
        g.transform.position = at;
        Sphere(g, radius, trigger);
        return g;
    }

    [Fact]
    public void APlayersGrenadeHurtsByTagWithFalloffAndABarrelBurnsThenExplodes()
    {
        // A Control exists in the scene but is disabled, so it does not update.
        Make<Control>("Control").enabled = false;
        // The grenade goes off after 0.5 seconds with radius 5 and energy 10.
        var granade = At("granade", "PlayerBullet", Vector3.zero).AddComponent<WGranade>();
        (granade.delay, granade.radius, granade.energy, granade.byPlayer) = (0.5f, 5, 10, true);
        GameObject barrel = At("barrel", "barrel", new Vector3(1, 0, 0));
        barrel.AddComponent<Player>().isBot = true;
        var wb = barrel.AddComponent<Wbarrel>();
        (wb.radius, wb.energy, wb.fxfire) = (4, 5, Hidden("fire", barrel));
        (wb.postEffect, wb.explSnd) = (Prefab(Go("Explosion")), Prefab(Go("explSnd")));
        var taxi = At("taxi", "tagcar", new Vector3(0, 0, 3)).AddComponent<Ai_Car>();
        taxi.gameObject.AddComponent<NavMeshAgent>();
        taxi.target = taxi.transform.position;
        GameObject car = At("car", "car", new Vector3(0, 0, -2));
        car.AddComponent<Cameras>();
        car.AddComponent<Damage_car>().damage_audio = car.AddComponent<AudioSource>();
        Player walker = At("walker", "Player", new Vector3(3, 0, 0)).AddComponent<Player>();
        Open();
        // Nothing is hurt at 0.4 seconds, before the delay ends.
        Host.Run(0.4f);
        Assert.Equal(100f, barrel.GetComponent<Player>().health);
        Host.Run(0.2f);
        Assert.True(granade == null);
        // The expected losses fall by 10 per unit of distance: 40 for the barrel at 1, 30 for the
        // car at 2 and 20 for the taxi at 3. The walker, 3 units away, ends up hurt only by the
        // barrel.
        Assert.Equal(100 - 40f, barrel.GetComponent<Player>().health);
        Assert.True(wb.fxfire.activeSelf);
        Assert.Equal(150 - 20f, taxi.health);
        Assert.Equal(500 - 30, car.GetComponent<Damage_car>().health);

        // The barrel explodes with radius 4 and energy 5. The walker 2 units away loses 10, which
        // matches 5 for each unit inside the radius.
        barrel.GetComponent<Player>().health = 0;
        Host.Frame(0.1f);
        Assert.True(barrel == null);
        Assert.NotNull(GameObject.Find("Explosion(Clone)"));
        Assert.Equal(2000f - 10, walker.health);
    }

    [Fact]
    public void TurretAndHelicopterFireAtThePlayerWithACooldownAndTheHelicopterFliesToAWaypoint()
    {
        // The player is a bare tagged sphere at the origin. The turret's trigger reaches it from
        // 10 units away, and the helicopter's radius-40 trigger from about 31.6.
        At("player", "Player", Vector3.zero);
        GameObject bullet = Prefab(Make<Rigidbody>("bullet").gameObject);
        GameObject mount = Go("mount");
        mount.transform.position = new Vector3(10, 0, 0);
        mount.AddComponent<Rigidbody>().isKinematic = true;
        mount.AddComponent<rotateTurrel>().isActive = true;
        var turret = Make<fireturrel>("turret", mount);
        Sphere(turret.gameObject, 20, true);
        (turret.isActive, turret.bulletPrefab) = (true, bullet);
        turret.firepoint = Go("firepoint", Go("gun", turret)).transform;
        GameObject heli = At("heli", "Untagged", new Vector3(0, 10, -30), 40, true);
        heli.AddComponent<Rigidbody>();
        var gun = heli.AddComponent<helicfire>();
        (gun.bulletPrefab, gun.firepoint) = (bullet, heli.transform);
        heli.AddComponent<helicmove>().isActive = true;
        var rotor = Make<rotateHelic>("rotor", heli);
        // A waypoint far along negative z draws the helicopter away from its start.
        At("wp", "WP", new Vector3(0, 10, -200));
        // A kinematic crate with offrigid stays still until a Car_player object touches it.
        GameObject crate = At("crate", "Untagged", new Vector3(0, 0, 5), 0.5f, true);
        crate.AddComponent<Rigidbody>().isKinematic = true;
        crate.AddComponent<offrigid>();
        Open();
        Host.Run(0.1f);
        // Both guns fire once in the first 0.1 seconds, then wait on a cooldown and are ready
        // again a second later.
        Assert.False(turret.canFire || gun.canFire);
        Rigidbody[] shots = Object.FindObjectsOfType<Rigidbody>().Where(r => r.name == "bullet(Clone)").ToArray();
        Assert.Equal(2, shots.Length);
        Assert.InRange(shots.Max(s => s.velocity.magnitude), 10, 49);
        Host.Run(1f);
        Assert.True(turret.canFire && gun.canFire);
        Assert.NotEqual(Quaternion.identity, mount.transform.rotation);
        Assert.NotEqual(Quaternion.identity, rotor.transform.localRotation);
        Host.Run(2f);
        Assert.True(heli.transform.position.z < -31);

        // The Car_player object overlaps the crate, which turns physical and is removed within ten
        // seconds.
        At("Car_player", "Untagged", new Vector3(0, 0, 5));
        Open();
        Host.Run(0.1f);
        Assert.False(crate.GetComponent<Rigidbody>().isKinematic);
        Host.Run(10f);
        Assert.True(crate == null);
    }
}

public class TrafficTests : CityKit
{
    /// <summary>
    /// Returns a trigger sphere whose radius gives the spawn components their area.
    /// </summary>
    Transform Spawner(float radius)
    {
        GameObject s = Go("spawner");
        Sphere(s, radius, true);
        return s.transform;
    }

    /// <summary>
    /// Places n trigger points evenly on a circle of the given radius, with point 0 on the positive
    /// x axis; with n of 1 the single point sits at (distance, 0, 0).
    /// </summary>
    GameObject[] Ring(string name, int n, float distance)
    {
        GameObject[] points = Many(n, i => Go(name));
        for (int i = 0; i < n; i++)
        {
            points[i].transform.position = new Vector3(Mathf.Cos(i * 2 * Mathf.PI / n), 0, Mathf.Sin(i * 2 * Mathf.PI / n)) * distance;
            Sphere(points[i], 0.5f, true);
        }
        return points;
    }

    [Fact]
    public void CarsSpawnAtPointsFollowTheirWaypointsAndTakeDamage()
    {
        BuildCity();
        GameObject taxi = Go("Car_Ai", null, "tagcar");
        Sphere(taxi, 1);
        taxi.AddComponent<NavMeshAgent>();
        taxi.AddComponent<Ai_Car>();
        // Eleven car prefabs are registered under Car/Car_Ai1 to Car_Ai11, and every spawned car
        // is expected to be named Car_player1.
        for (int i = 1; i <= 11; i++) Prefab(taxi, "Car/Car_Ai" + i);
        Transform spawner = Spawner(50);
        var res = spawner.gameObject.AddComponent<Res_Car>();
        res.maxaicars = 5;
        var water = spawner.gameObject.AddComponent<reswater>();
        water.prefab = Prefab(Go("puddle"));
        GameObject[] points = Ring("point_car", 150, 40);
        // Every point leads to point 0 at (40, 0, 0), so each spawned car targets it.
        foreach (GameObject p in points) p.AddComponent<Point_car>().next = new[] { points[0] };
        Open();
        Host.Run(0.1f);
        Ai_Car[] cars = Object.FindObjectsOfType<Ai_Car>();
        // Between 1 and 5 cars are expected, 5 being maxaicars.
        Assert.InRange(cars.Length, 1, 5);
        Assert.All(cars, c => Assert.Equal("Car_player1", c.name));
        Assert.All(cars, c => Assert.Equal(new Vector3(40, 0, 0), c.target));
        Assert.NotNull(GameObject.Find("puddle(Clone)"));
        Ai_Car car = cars[0];
        float before = Vector3.Distance(car.transform.position, car.target);
        Host.Run(1f);
        Assert.True(Vector3.Distance(car.transform.position, car.target) < before - 2);

        // A small collider object placed on the car costs it 3 health.
        GameObject bump = Go("collider");
        bump.transform.position = car.transform.position;
        Sphere(bump, 0.5f, true);
        Open();
        Host.Run(0.05f);
        Assert.Equal(150 - 3f, car.health);
    }

    [Fact]
    public void PeopleSpawnWalkGetRemovedFarAwayAndDieIntoBloodAndARagdoll()
    {
        BuildCity();
        GameObject man = Go("Ai");
        man.AddComponent<CharacterController>();
        man.AddComponent<Animator>();
        man.AddComponent<Player>().isBot = true;
        var ai = man.AddComponent<Ai_Man>();
        Make<SkinnedMeshRenderer>("mesh", man);
        var death = man.AddComponent<Death_man>();
        (death.man, death.ai_Man) = (man, ai);
        GameObject rag = Go("ragdoll");
        rag.AddComponent<MaterialChanger>().meshObj = rag.AddComponent<SkinnedMeshRenderer>();
        death.BotRagDoll = Prefab(rag);
        // Sixteen pedestrian prefabs are registered, and res.man counts live people in its single
        // slot.
        for (int i = 1; i <= 16; i++) Prefab(man, "Man/Ai" + i);
        Transform spawner = Spawner(20);
        var res = spawner.gameObject.AddComponent<Res_Man>();
        res.man = new int[1];
        GameObject point = Ring("point_man", 1, 15)[0];
        point.AddComponent<MeshRenderer>();
        point.AddComponent<Point>();
        Open();
        Host.Run(0.1f);
        // Starting hides the point's renderer.
        Assert.False(point.GetComponent<Renderer>().enabled);
        Ai_Man walker = Object.FindObjectOfType<Ai_Man>();
        Assert.Equal(1, res.man[0]);
        Vector3 from = walker.transform.position;
        Host.Run(1f);
        Assert.True(Vector3.Distance(from, walker.transform.position) > 1);
        // Moving the spawner 100 units away removes the walker and brings the count back to 0.
        spawner.position = new Vector3(0, 0, 100);
        Host.Run(0.05f);
        Assert.True(walker == null);
        Assert.Equal(0, res.man[0]);

        spawner.position = Vector3.zero;
        point.transform.position = new Vector3(0, 0, 14);
        Host.Run(0.1f);
        walker = Object.FindObjectOfType<Ai_Man>();
        // A car-tagged object landing on the walker costs 5 score, leaves blood and a ragdoll and
        // frees the count.
        cc.score = 100;
        GameObject car = Go("truck", null, "car");
        car.transform.position = walker.transform.position;
        Sphere(car, 1, true);
        Open();
        Host.Run(0.05f);
        Assert.True(walker == null);
        Assert.Equal(95, cc.score);
        Assert.NotNull(GameObject.Find("Blood_man(Clone)"));
        Assert.NotNull(Object.FindObjectOfType<MaterialChanger>());
        Assert.Equal(0, res.man[0]);
    }
}

public class CullingTests : SceneKit
{
    [Fact]
    public void NearObjectsAreOnAndFarOnesOff()
    {
        // Things 0 and 1 belong to the district, 2 and 3 to the car list, and 4 and 5 carry the
        // Optimizer tag. Even-numbered things sit 50 units out and odd-numbered ones 150.
        GameObject[] things = Many(6, i => Go("thing" + i, null, i >= 4 ? "Optimizer" : "Untagged"));
        for (int i = 0; i < 6; i++) things[i].transform.position = new Vector3(0, 0, i % 2 == 0 ? 50 : 150);
        var viewer = Make<City_district>("viewer");
        viewer.district = new[] { things[0], things[1] };
        viewer.gameObject.AddComponent<Hide_car>().car = new[] { things[2], things[3] };
        var optimizer = viewer.gameObject.AddComponent<Optimizer>();
        (optimizer.dist, optimizer.steps) = (100 * 100, 2);
        // dist is written as 100 squared. The expected on and off states match a reach of 100
        // units compared on squared distance.
        Open();
        Host.Frame();
        Assert.Equal(new[] { true, false, true, false, true, false }, things.Select(t => t.activeSelf));
        // From z 200 the near and far sets swap, since the odd things are now 50 away and the even
        // ones 150.
        viewer.transform.position = new Vector3(0, 0, 200);
        Host.Frame();
        Assert.Equal(new[] { false, true, false, true, false, true }, things.Select(t => t.activeSelf));
    }
}
