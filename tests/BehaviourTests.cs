// Object behaviours: movers, rotators, shield pieces, shots, bombs, timed destruction, the
// wall push, the screen shake, the background scroll and the claw loop.
using System.Linq;
using System.Reflection;
using DG.Tweening;
using PathologicalGames;
using UnityEngine;
using Xunit;

public class BehaviourTests : System.IDisposable
{
    /// <summary>
    /// Each test starts from a reset host and a fixed random seed of 3, so the random choices the
    /// components make repeat from run to run.
    /// </summary>
    public BehaviourTests()
    {
        UnityHost.Reset();
        Random.InitState(3);
    }

    /// <summary>
    /// xUnit calls this after every test, so any exception the host caught during the test's steps
    /// fails that test here.
    /// </summary>
    public void Dispose()
    {
        Assert.Empty(UnityHost.Exceptions);
    }

    /// <summary>
    /// Makes a named object at a world position with the given components, for components that read
    /// their start position or find other objects by name.
    /// </summary>
    static GameObject At(string name, Vector3 position, params System.Type[] components)
    {
        var go = new GameObject(name, components);
        go.transform.position = position;
        return go;
    }

    /// <summary>
    /// Maps the y Euler angle from 0..360 onto -180..180, so a turn the other way reads as
    /// negative: 350 becomes -10, while 170 stays 170.
    /// </summary>
    static float SignedY(Transform t)
    {
        var y = t.localEulerAngles.y;
        return y > 180 ? y - 360 : y;
    }

    /// <summary>
    /// Compares within a distance of 0.001 rather than exactly, since rotations and eased moves
    /// leave float error.
    /// </summary>
    static void AssertNear(Vector3 expected, Vector3 actual)
    {
        Assert.True(Vector3.Distance(expected, actual) < 0.001f, "expected " + expected + ", got " + actual);
    }

    [Fact]
    public void Mover_Straight_GoesToZMinus8AtItsSpeed()
    {
        var asteroid = At("asteroid", new Vector3(2, 0, 10));
        var mover = asteroid.AddComponent<Done_Mover>();
        // After one step, GenerateAsteroid sends it off, and at randomSpeed 6 a further second
        // must leave it 6 units from (2, 0, 10), to two decimals.
        mover.randomSpeed = 6;
        UnityHost.Step(0.02f);
        mover.GenerateAsteroid();
        UnityHost.Run(1f);
        Assert.Equal(6f, Vector3.Distance(new Vector3(2, 0, 10), asteroid.transform.position), 2);
        // The straight path must end exactly at z = -8, and its end x must be one of the whole
        // numbers 0 to 3.
        GameScene.Until(() => asteroid.transform.position.z == -8f, 5f, "z = -8");
        var end = asteroid.transform.position;
        Assert.Contains(end.x, new[] { 0f, 1f, 2f, 3f });
    }

    // Also a target level with the start, and the start itself.
    [Theory]
    [InlineData(2, -8)]
    [InlineData(3, 10)]
    [InlineData(0, 10)]
    public void Mover_Bezier_WalksToItsTargetAndIsDestroyedThere(float x, float z)
    {
        // The start is (0, 0, 10), so the three targets are a point down the field, a point level
        // in z with the start, and the start itself.
        var asteroid = At("asteroid", new Vector3(0, 0, 10));
        var mover = asteroid.AddComponent<Done_Mover>();
        UnityHost.Step(0.02f);
        var target = new Vector3(x, 0, z);
        mover.GenerateTargertPisition(target);
        // Unity's Vector3 == compares within a small tolerance, so this waits for the end of the
        // path. One more step must then destroy the object, and the null comparison uses Unity's
        // overloaded equality, which is true for a destroyed object.
        GameScene.Until(() => asteroid.transform.position == target, 60f, "the path's end");
        UnityHost.Step(0.02f);
        Assert.True(asteroid == null, "not destroyed at the path's end");
    }

    [Fact]
    public void RandomRotator_SpinsAboutYAtAFixedRate()
    {
        // The rotator's speed is not set here. The test reads it back after the first step, so the
        // rate is checked against whatever value the component holds.
        var rock = new GameObject("rock").AddComponent<Done_RandomRotator>();
        UnityHost.Step(0.02f);
        var turn = SignedY(rock.transform);
        // The first step's turn divided by speed × SlowSpeed must come out as 5 or 10.
        var steps = Mathf.Abs(turn) / (rock.speed * ConstantManager.SlowSpeed);
        Assert.True(Mathf.Abs(steps - 5) < 0.01f || Mathf.Abs(steps - 10) < 0.01f, "turn " + turn);
        UnityHost.Run(0.04f);
        // A further 0.04 s at the same rate must add twice the first turn, so the total is three
        // times it (a first turn of 4 degrees ends at 12). x and z must stay at zero, so it spins
        // about y only.
        Assert.Equal(3 * turn, SignedY(rock.transform), 2);
        Assert.Equal(0f, rock.transform.localEulerAngles.x, 3);
        Assert.Equal(0f, rock.transform.localEulerAngles.z, 3);
    }

    [Fact]
    public void Rotation2_TurnsBackwardsAtTheShieldSpeed()
    {
        var shield = new GameObject("shield").AddComponent<Done_Rotation2>();
        UnityHost.Step(0.02f);
        // One step leaves y at -5 × SheildSpeed × SlowSpeed, and the minus sign is the backward
        // turn.
        Assert.Equal(-5 * ConstantManager.SheildSpeed * ConstantManager.SlowSpeed, SignedY(shield.transform), 3);
    }

    [Fact]
    public void AtFieldShield_PiecesMoveOutWhenEnabled()
    {
        // The parent stays inactive while the four pieces are built and parked at (5, 5, 5), so no
        // controller wakes until all four exist.
        var field = new GameObject("AtField");
        field.SetActive(false);
        // Each child name is paired with the unit local position it must reach: LEFT -x, TOP +z,
        // RIGHT +x, BOTTOM -z.
        var directions = new[] { ("LEFT", new Vector3(-1, 0, 0)), ("TOP", Vector3.forward), ("RIGHT", Vector3.right), ("BOTTOM", new Vector3(0, 0, -1)) };
        foreach (var (name, _) in directions)
        {
            GameScene.Node(field, name, typeof(AtFieldShieldController)).transform.localPosition = new Vector3(5, 5, 5);
        }
        // Enabling must shrink the pieces to scale zero at once, before any step. After 0.6 s each
        // must sit on its unit offset at scale one.
        field.SetActive(true);
        Assert.Equal(Vector3.zero, field.transform.Find("LEFT").localScale);
        UnityHost.Run(0.6f);
        foreach (var (name, direction) in directions)
        {
            AssertNear(direction, field.transform.Find(name).localPosition);
            AssertNear(Vector3.one, field.transform.Find(name).localScale);
        }
    }

    [Fact]
    public void CreatInTurns_CyclesItsFourChildren()
    {
        var shields = new GameObject("shields");
        for (int i = 0; i < 4; i++)
        {
            GameScene.Node(shields, "piece" + i).SetActive(false);
        }
        // CreatInTurns is added only after the four inactive children exist.
        shields.AddComponent<CreatInTurns>();
        UnityHost.Step(0.02f);
        UnityHost.Run(0.7f);
        // After the first step and 0.7 s more, child 0 must be at (0, 0, 1). At the end child 1
        // must be at (1, 0, 0), so the pieces take different places.
        AssertNear(new Vector3(0, 0, 1), shields.transform.GetChild(0).localPosition);
        // Step 4 shows child 0 at scale zero, the next pass grows it again.
        var order = new[] { 0, 1, 2, 3, 0, 0, 1 };
        // The first check runs no time and each later one runs a second. At every check exactly
        // one child may be active, the one the order names, so a second after child 3 the cycle is
        // back at child 0.
        for (int k = 0; k < order.Length; k++)
        {
            UnityHost.Run(k == 0 ? 0f : 1f);
            Assert.Equal(new[] { order[k] }, Enumerable.Range(0, 4).Where(i => shields.transform.GetChild(i).gameObject.activeSelf));
            AssertNear(k == 4 ? Vector3.zero : Vector3.one, shields.transform.GetChild(order[k]).localScale);
        }
        AssertNear(new Vector3(1, 0, 0), shields.transform.GetChild(1).localPosition);
    }

    [Fact]
    public void FullShieldMove_MovesAlongItsUpAxis()
    {
        var shield = new GameObject("FullShield");
        // Turned 90 degrees about x, the object's up axis points along world +z, so speed 3 for
        // one second must put it at (0, 0, 3).
        shield.transform.rotation = Quaternion.Euler(90, 0, 0);
        var move = shield.AddComponent<FullShieldMove>();
        // speed is a non-public instance field, so it is set by reflection. Renaming the field
        // breaks this line at run time, not at compile time.
        typeof(FullShieldMove).GetField("speed", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(move, 3f);
        UnityHost.Run(1f);
        AssertNear(new Vector3(0, 0, 3), shield.transform.position);
    }

    [Fact]
    public void ShootMove_FliesAlongTheShieldsAngleThenReturnsToThePlayer()
    {
        // playerPos must become the shot's parent as soon as the component is added, before any
        // step.
        var player = new GameObject("Done_Player");
        var playerPos = new GameObject("playerPos");
        var shot = new GameObject("shot");
        // The "shield" child, turned 90 degrees about y, faces +x, and after one second the shot
        // must be at (5, 0, 0) on that line.
        GameScene.Node(shot, "shield").transform.rotation = Quaternion.Euler(0, 90, 0);
        var move = shot.AddComponent<Done_ShootMove>();
        move.speed = 0.1f;
        Assert.Same(playerPos.transform, shot.transform.parent);
        UnityHost.Run(1f);
        AssertNear(new Vector3(5, 0, 0), shot.transform.position);
        // The flight ends with the component disabled. At that point the shot is a child of
        // Done_Player at its position, and playerPos is gone one step later.
        GameScene.Until(() => !move.enabled, 10f, "the shot back at the player");
        Assert.Same(player.transform, shot.transform.parent);
        AssertNear(player.transform.position, shot.transform.position);
        UnityHost.Step(0.02f);
        Assert.True(playerPos == null);
    }

    [Fact]
    public void SectorFly_TurnsThirtyDegreesPerNameDigitThenFlies()
    {
        // The name "2" at 30 degrees a digit gives 60 degrees in the x–y plane. After 0.04 s at
        // speed 0.5 the object must be 1 unit from the origin at that angle, about (0.5, 0.866,
        // 0).
        var fly = new GameObject("2").AddComponent<SectorFly>();
        fly.speed = 0.5f;
        UnityHost.Run(0.04f);
        AssertNear(new Vector3(Mathf.Cos(60 * Mathf.Deg2Rad), Mathf.Sin(60 * Mathf.Deg2Rad), 0) * 1f, fly.transform.position);
    }

    [Fact]
    public void AutoMoveAndAttack_HeadsForTheActiveAsteroidNearestThePlayer()
    {
        At("Done_Player", Vector3.zero);
        var near = At("near", new Vector3(3, 0, 0));
        // There are three tagged asteroids: near at 3 from the player, far at 8, and hidden at 1.
        // Hidden is inactive, so it must be passed over even though it is nearest.
        At("far", new Vector3(0, 0, -8)).tag = "Asertoid";
        var hidden = At("hidden", new Vector3(1, 0, 0));
        near.tag = hidden.tag = "Asertoid";
        hidden.SetActive(false);
        var start = new Vector3(0, 0, -6);
        var uav = At("uav", start).AddComponent<AutoMoveAndAttack>();
        uav.speed = 2;
        UnityHost.Run(0.5f);
        // Speed 2 for 0.5 s is 1 unit, taken straight from the start toward near.
        AssertNear(start + (near.transform.position - start).normalized, uav.transform.position);
    }

    [Fact]
    public void WatchManMove_WalksToTheMarkPoint()
    {
        At("markPoint", new Vector3(4, 0, 0));
        var watchman = new GameObject("watchman").AddComponent<WatchManMove>();
        // After 0.2 s it must be 1 unit toward the mark at (4, 0, 0), and after another second
        // exactly on it, so it stops at the mark rather than overshooting.
        watchman.distance = 0.1f;
        UnityHost.Run(0.2f);
        AssertNear(new Vector3(1, 0, 0), watchman.transform.position);
        UnityHost.Run(1f);
        Assert.Equal(new Vector3(4, 0, 0), watchman.transform.position);
    }

    [Fact]
    public void WeaponController_FiresFromTheSpawnAfterTheDelayAtItsRate()
    {
        var bolt = UnityHost.Prefab("Bolt");
        bolt.tag = "Bolt";
        var enemy = new GameObject("Enemy", typeof(AudioSource));
        var spawn = GameScene.Node(enemy, "spawn").transform;
        spawn.position = new Vector3(0, 0, 2);
        var weapon = enemy.AddComponent<Done_WeaponController>();
        weapon.shot = bolt;
        weapon.shotSpawn = spawn;
        weapon.delay = 0.1f;
        // With delay 0.1 and fireRate 0.25, shots fall at 0.1, 0.35, 0.6 and 0.85 s, which is four
        // within one second. Each must stay at the spawn point, and the enemy's AudioSource must
        // be playing.
        weapon.fireRate = 0.25f;
        UnityHost.Run(1f);
        var shots = GameObject.FindGameObjectsWithTag("Bolt");
        Assert.Equal(4, shots.Length);
        Assert.All(shots, s => Assert.Equal(spawn.position, s.transform.position));
        Assert.True(enemy.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void BombExplosion_OnlyAnAsteroidSetsItOff()
    {
        // The explosion prefab is registered under this resource path so it can be loaded by that
        // path.
        UnityHost.RegisterResource("Prefabs/Explosion", UnityHost.Prefab("Explosion"));
        var bombs = new GameObject("Bombs");
        // The parent is at (1, 0, 0) and the bomb at world (2, 0, 3). The explosion clone must end
        // under Bombs at the bomb's world position, not the parent's.
        bombs.transform.position = new Vector3(1, 0, 0);
        var bomb = GameScene.Node(bombs, "bomb", typeof(BombExplosion));
        bomb.transform.position = new Vector3(2, 0, 3);
        var wall = new GameObject("Wall", typeof(BoxCollider));
        wall.tag = "Wall";
        var rock = new GameObject("rock", typeof(SphereCollider));
        rock.tag = "Asertoid";
        // A hit from the Wall must leave the bomb in place. Only the Asertoid-tagged rock destroys
        // it, one step later.
        bomb.SendMessage("OnCollisionEnter", new Collision(wall));
        UnityHost.Step(0.02f);
        Assert.True(bomb != null);
        bomb.SendMessage("OnCollisionEnter", new Collision(rock));
        UnityHost.Step(0.02f);
        Assert.True(bomb == null);
        Assert.Equal(new Vector3(2, 0, 3), bombs.transform.Find("Explosion(Clone)").position);
    }

    static GameObject Asteroid(bool resource)
    {
        var rock = new GameObject("asteroid", typeof(SphereCollider));
        rock.tag = "Asertoid";
        // rescourceTag true makes a resource asteroid, false a plain one.
        rock.AddComponent<Done_DestroyByContact>().rescourceTag = resource;
        return rock;
    }

    [Fact]
    public void UavCollider_DiesOnAPlainAsteroidButNotOnAResourceOne()
    {
        // The "star" pool is created with the small explosion prefab before any hit.
        PoolManager.Pools.Create("star").AddPrefab(UnityHost.Prefab("meteorolite1_explosion_small"));
        var uav = new GameObject("uav").AddComponent<UavCollider>();
        // A resource asteroid must leave the uav in place, and a plain one destroys it within one
        // step.
        uav.SendMessage("OnCollisionEnter", new Collision(Asteroid(true)));
        UnityHost.Step(0.02f);
        Assert.True(uav != null);
        uav.SendMessage("OnCollisionEnter", new Collision(Asteroid(false)));
        UnityHost.Step(0.02f);
        Assert.True(uav == null);
    }

    [Fact]
    public void Explosioning_GrowsAndIsGoneAfterOneAndAHalfSeconds()
    {
        var explosion = new GameObject("explosion").AddComponent<Explosioning>();
        // It must still be there at 1.4 s with x scale past 2, and gone by 1.6 s.
        UnityHost.Run(1.4f);
        Assert.True(explosion != null);
        Assert.True(explosion.transform.localScale.x > 2f);
        UnityHost.Run(0.2f);
        Assert.True(explosion == null);
    }

    [Fact]
    public void DestoryByScale_GoesWhenItsScaleReachesOne()
    {
        var effect = new GameObject("effect", typeof(DestoryByScale));
        effect.transform.localScale = Vector3.zero;
        // The tween runs 0.3 s from zero to one. At 0.2 s the effect must remain, and it must be
        // destroyed within 0.3 s more, once the scale reaches one.
        effect.transform.DOScale(Vector3.one, 0.3f);
        UnityHost.Run(0.2f);
        Assert.True(effect != null);
        GameScene.Until(() => effect == null, 0.3f, "destroyed at scale 1");
    }

    [Fact]
    public void DestroyByTime_GoesAfterItsLifetime()
    {
        var effect = new GameObject("effect").AddComponent<Done_DestroyByTime>();
        // With a lifetime of 2, it must be alive at 1.9 s and gone by 2.1 s.
        effect.lifetime = 2f;
        UnityHost.Run(1.9f);
        Assert.True(effect != null);
        UnityHost.Run(0.2f);
        Assert.True(effect == null);
    }

    [Fact]
    public void WallTrigger_PushesThePlayerSevenInFrontOfTheWall()
    {
        var battle = new GameObject("ShipBattle");
        var wall = GameScene.Node(battle, "Wall", typeof(BoxCollider), typeof(WallRigidbodyTrigger));
        // The wall sits at local z 10, so the push puts the player at 10 - 7 = 3 in z and keeps
        // its x. This happens inside the message call, with no step.
        wall.transform.localPosition = new Vector3(0, 0, 10);
        var player = GameScene.Node(battle, "Done_Player", typeof(CapsuleCollider));
        player.tag = "Player";
        player.transform.localPosition = new Vector3(1, 0, 8);
        wall.SendMessage("OnCollisionEnter", new Collision(player));
        Assert.Equal(new Vector3(1, 0, 3), player.transform.localPosition);
        player.transform.localPosition = new Vector3(2, 0, 9);
        // OnCollisionStay pushes the same way: from z 9 the player again lands at z 3.
        wall.SendMessage("OnCollisionStay", new Collision(player));
        Assert.Equal(new Vector3(2, 0, 3), player.transform.localPosition);
    }

    [Fact]
    public void ScreenShake_JittersTheViewportThenRestoresIt()
    {
        var cam = new GameObject("Main Camera").AddComponent<Camera>();
        var ship = new GameObject("ShipBattle");
        // The controller is added to an inactive ShipBattle, so Unity doesn't wake it.
        ship.SetActive(false);
        var boundary = new GameObject("ShipHpBoundary");
        var shake = boundary.AddComponent<ScreenShake>();
        shake.cam = cam;
        boundary.AddComponent<Done_Destory_Ship_Boundary>().gameController = ship.AddComponent<Done_GameController>();
        UnityHost.Step(0.02f);
        // The flag is set after the first step. Over the next 20 steps at least one viewport
        // offset must be nonzero, every x and y must stay within 0.005, and width and height must
        // stay 1.
        shake.isshakeCamera = true;
        var offsets = Enumerable.Range(0, 20).Select(_ =>
        {
            UnityHost.Step(0.02f);
            return cam.rect;
        }).ToArray();
        Assert.Contains(offsets, r => r.x != 0 || r.y != 0);
        Assert.All(offsets, r => Assert.True(Mathf.Abs(r.x) <= 0.005f && Mathf.Abs(r.y) <= 0.005f && r.width == 1 && r.height == 1));
        // The flag must clear within 0.2 s, and the rect must then be back to exactly (0, 0, 1,
        // 1).
        GameScene.Until(() => !shake.isshakeCamera, 0.2f, "the shake's end");
        var rect = cam.rect;
        Assert.True(rect.x == 0 && rect.y == 0 && rect.width == 1 && rect.height == 1, rect.ToString());
    }

    [Fact]
    public void BGScroller_WrapsEveryTile()
    {
        var background = At("background", new Vector3(0, 0, 5)).AddComponent<Done_BGScroller>();
        background.scrollSpeed = 2;
        background.tileSizeZ = 10;
        // Seven seconds at speed 2 is 14 units. Wrapped by the tile size of 10 that leaves 4, and
        // 5 + 4 = 9 is the expected z.
        UnityHost.Run(7f);
        Assert.Equal(9f, background.transform.position.z, 2);
    }

    [Fact]
    public void ZhuaziLoop_ClawSwingsToX93AndBack()
    {
        var loop = new GameObject("zhuazi_loop");
        var claw = GameScene.Node(loop, "zhuazi").transform;
        loop.AddComponent<ZhuaziLoop>();
        // The claw must reach x above 92.9, return below 0.1, and reach 92.9 again, each within
        // 1.6 s, so the swing repeats.
        GameScene.Until(() => claw.localPosition.x > 92.9f, 1.6f, "x 93");
        GameScene.Until(() => claw.localPosition.x < 0.1f, 1.6f, "back to 0");
        GameScene.Until(() => claw.localPosition.x > 92.9f, 1.6f, "x 93 again");
    }
}
