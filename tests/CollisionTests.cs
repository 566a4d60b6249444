// Collisions: asteroid against shield and ship, resource asteroids, the boundary, the health zone.
using System.Linq;
using PathologicalGames;
using TMPro;
using UnityEngine;
using Xunit;

public class CollisionTests
{
    /// <summary>
    /// Loads a scene with every hint seen, starts the level, waits up to 3 s for the first active
    /// asteroid under Asteroids, then steps once more.
    /// </summary>
    static GameScene Battle()
    {
        var scene = GameScene.LoadSeen();
        scene.StartLevel();
        GameScene.Until(() => Asteroid(scene) != null, 3f, "the first wave");
        UnityHost.Step(0.02f);
        return scene;
    }

    static GameObject Asteroid(GameScene scene)
    {
        // Returns the first active child that has a contact component, or null if there is none.
        // Children without one, such as skill balls, are skipped.
        return GameScene.Children(scene.asteroids.transform)
            .FirstOrDefault(t => t.gameObject.activeSelf && t.GetComponent<Done_DestroyByContact>() != null)?.gameObject;
    }

    static GameObject Player()
    {
        return GameObject.Find("ShipBattle/Done_Player");
    }

    static bool Spawned(GameObject asteroid)
    {
        // Asks the "star" pool whether the object is still out, so a recycled asteroid answers
        // false.
        return PoolManager.Pools["star"].IsSpawned(asteroid.transform);
    }

    [Fact]
    public void AsteroidAgainstShield_IsRecycledAndItsEnergyBringsASkillBall()
    {
        var scene = Battle();
        var asteroid = Asteroid(scene);
        var shield = Player().transform.Find("Sheilds").GetChild(0).Find("piece").gameObject;
        // Energy is collected before the hit. Afterwards some child of Asteroids must carry a
        // skill ball with a skillItem set.
        scene.controller.CollectShieldEnergy(9);
        asteroid.SendMessage("OnCollisionEnter", new Collision(shield));
        Assert.False(Spawned(asteroid));
        Assert.Contains(GameScene.Children(scene.asteroids.transform), t => t.GetComponent<Done_skill_ball_destory>()?.skillItem != null);
        scene.NoExceptions();
    }

    [Fact]
    public void AsteroidAgainstShip_TakesALightShakesAndPushesTheWall()
    {
        var scene = Battle();
        // The controller's coroutines are stopped before the wall's z is read, and the wall must
        // sit lower 1.1 s after the hit.
        scene.controller.StopAllCoroutines();
        var asteroid = Asteroid(scene);
        var player = Player();
        var wallZ = scene.wall.transform.localPosition.z;
        asteroid.SendMessage("OnCollisionEnter", new Collision(player));
        Assert.False(Spawned(asteroid));
        // The hit must turn light child 3 off, start the shake, and leave the resource count at
        // "0".
        Assert.False(player.transform.Find("ship_small/Light_small").GetChild(3).gameObject.activeSelf);
        Assert.True(scene.shipBattle.transform.Find("ShipHpBoundary").GetComponent<ScreenShake>().isshakeCamera);
        UnityHost.Run(1.1f);
        Assert.True(scene.wall.transform.localPosition.z < wallZ);
        Assert.Equal("0", scene.controller.allRescourceSizeText.text);

        // A second plain asteroid, spawned from the pool and hitting the ship, must leave only
        // lights 0 and 1 on.
        PoolManager.Pools["star"].Spawn(PoolManager.Pools["star"].prefabs["planet_belt_05"], scene.asteroids.transform).SendMessage("OnCollisionEnter", new Collision(player));
        Assert.Equal(new[] { true, true, false, false }, GameScene.Children(player.transform.Find("ship_small/Light_small")).Select(t => t.gameObject.activeSelf));
        scene.NoExceptions();
    }

    [Fact]
    public void ResourceAsteroidAgainstShip_IsCollected()
    {
        var scene = Battle();
        var asteroid = Asteroid(scene);
        // The asteroid is marked as a resource before the hit, so the count must read "1" and
        // light 3 must be on.
        asteroid.GetComponent<Done_DestroyByContact>().rescourceTag = true;
        asteroid.SendMessage("OnCollisionEnter", new Collision(Player()));
        Assert.False(Spawned(asteroid));
        Assert.Equal("1", scene.controller.allRescourceSizeText.text);
        Assert.True(Player().transform.Find("ship_small/Light_small").GetChild(3).gameObject.activeSelf);
        scene.NoExceptions();
    }

    [Fact]
    public void AsteroidLeavingTheBoundary_IsRecycledAndPushesTheWallUnlessTheModeSparesIt()
    {
        var scene = Battle();
        scene.controller.StopAllCoroutines();
        var boundary = scene.shipBattle.transform.Find("ShipHpBoundary").gameObject;
        var asteroid = Asteroid(scene);
        var wallZ = scene.wall.transform.localPosition.z;
        // The message carries the asteroid's "collider" child, the object tagged Asertoid, not its
        // root.
        boundary.SendMessage("OnTriggerExit", asteroid.transform.Find("collider").GetComponent<Collider>());
        Assert.False(Spawned(asteroid));
        UnityHost.Run(1.1f);
        var pushed = scene.wall.transform.localPosition.z;
        Assert.True(pushed < wallZ);

        // With battleType 1004, the wall must not move after another asteroid leaves, though that
        // asteroid is still recycled.
        scene.controller.battleType = 1004;
        var spared = PoolManager.Pools["star"].Spawn(PoolManager.Pools["star"].prefabs["planet_belt_05"], scene.asteroids.transform);
        boundary.SendMessage("OnTriggerExit", spared.Find("collider").GetComponent<Collider>());
        Assert.False(Spawned(spared.gameObject));
        UnityHost.Run(1.1f);
        Assert.Equal(pushed, scene.wall.transform.localPosition.z);
        scene.NoExceptions();
    }

    [Fact]
    public void HealthZone_GivesBackAHitWhileTheShipStaysAndGoesWhenAnAsteroidEnters()
    {
        var scene = Battle();
        var zone = new GameObject("HpMark");
        var mark = zone.AddComponent<Done_DestroyByHPMark>();
        UnityHost.Step(0.02f);
        // The hit count is read after the zone's first step.
        var hits = scene.controller._leftHitSize;
        var ship = Player().GetComponent<Collider>();
        // 120 steps with the ship inside must give back exactly one hit, not one per step.
        for (int i = 0; i < 120; i++)
        {
            zone.SendMessage("OnTriggerStay", ship);
            UnityHost.Step(0.02f);
        }
        Assert.Equal(hits + 1, scene.controller._leftHitSize);

        // One asteroid collider inside the zone destroys it within one step.
        zone.SendMessage("OnTriggerStay", Asteroid(scene).transform.Find("collider").GetComponent<Collider>());
        UnityHost.Step(0.02f);
        Assert.True(zone == null);
        scene.NoExceptions();
    }
}
