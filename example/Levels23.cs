/*
 * Builds the Level2 and Level3 enemies and bosses and registers those scenes. The build step runs
 * MakeLevel2 before MakeLevel3 because the Level3 list reuses falconsList[0]. Both lists also
 * reuse entries of gears, so the gear build must already have run. The Level2 scene passes its
 * controller through Water, which adds the water strip and returns the controller. Bosses start
 * from Enemy and then receive children, colliders, bullets, clips and Animator steps; where code
 * reaches a child with GetChild(0), it relies on the order in which children were just added.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>Level2 (falcons, the bomb carrier, water, LasirBall) and Level3 (ships, TheShipBoss).</summary>
public static partial class Scenes
{
    static GameObject[] falconsList, shipsList;
    static GameObject lasirBall, shipBoss;
    /// <summary>
    /// Made in MakeLevel2 and passed to the water in Water, so the level build must run before the
    /// Level2 scene loads.
    /// </summary>
    static GameObject waterSlash, waterSplash;

    static void RegisterLevels23()
    {
        Engine.Build(() => { MakeLevel2(); MakeLevel3(); });
        SceneManager.Register("Level2", () => Water(Level<Level2>(falconsList, lasirBall)));
        SceneManager.Register("Level3", () => Level<level3>(shipsList, shipBoss));
    }

    /// <summary>A short-lived effect (splash, foot effect): it removes itself.</summary>
    static GameObject Effect(string name)
    {
        var g = Engine.Prefab(name);
        g.AddComponent<kill>();
        // The same pairing as the shared explosion: kill plus an Animator step that calls killMe.
        g.AddComponent<Animator>().On("entry", 20, "killMe");
        Look(g, name);
        return g;
    }

    static GameObject Falcon(string color)
    {
        // For example, Falcon("Red") gives RedFalcon with 4 health at speed 25. Green gets 10
        // health, every other colour gets 4 health at speed 15, and every falcon is 4x4.
        var g = Enemy<FalconContorler>(color + "Falcon", color == "Green" ? 10 : 4, 4);
        g.GetComponent<FalconContorler>().FalconColor = color;
        Mover<StrightMove>(g, color == "Red" ? 25 : 15);
        return g;
    }

    static void MakeLevel2()
    {
        waterSlash = Effect("WaterSlash");
        waterSplash = Effect("WaterSplash");

        var purple = Falcon("Purpule");
        // The purple falcon carries both Falcon's StrightMove and an Avoider with speed 0.
        Mover<Avoider>(purple, 0);
        Body(Obj("TheSenser", purple), 16, 16, false);
        // Enemy adds no children, so the sensor just made is child 0; moved 8 toward -x, its 16x16
        // box covers local x from -16 to 0.
        purple.transform.GetChild(0).localPosition = new Vector3(-8, 0, 0);
        // Index 0 is the blue falcon, which Level3 reuses; entries 5 and 6 are the yellow and red
        // gears.
        falconsList = new[] { Falcon("Blue"), Falcon("Red"), purple, Falcon("Green"), BombCarrier(), gears[3], gears[1] };

        lasirBall = Enemy<LasirBall>("LasirBall", 100, 10);
        // The ball starts at x = 38, with 100 health and a 10x10 box.
        lasirBall.transform.position = new Vector3(38, 0, 0);
        var ball = lasirBall.GetComponent<LasirBall>();
        ball.lifeSpan = 0;
        ball.DieOnHit = false;
        ball.KillScore = 800;
        // The shields sit 8 units above and 8 below the centre, each a separate enemy child.
        ball.UpperShild = Shield("UpperShild", lasirBall, 8);
        ball.BottomShild = Shield("BottomShild", lasirBall, -8);
        ball.MainFireLocator = Obj("MainFireLocator", lasirBall).transform;
        ball.MainFireLocator.localPosition = new Vector3(-6, 0, 0);
        ball.EasyBullete = EnemyShot("EasyBullet", 1, 1, 2);
        ball.MidBullete = EnemyShot("MidBullet", 2, 2, 2.5f);
        ball.StrongBullete = EnemyShot("StrongBullet", 4, 5, 4, 20);
        ball.LaserCollider = Obj("Laser", lasirBall).AddComponent<CapsuleCollider2D>();
        ball.LaserCollider.size = new Vector2(3, 1);
        ball.LaserCollider.offset = new Vector2(-3, 0);
        ball.MySecondMouth = Obj("SecondMouth", lasirBall).AddComponent<AudioSource>();
        ball.LasirFireClip = Clip("LaserFire");
        ball.RapidFire = Clip("RapidFire");
        ball.SheildUp = Clip("ShieldUp");
        ball.DeathFireClip = Clip("DeathFire");
        ball.HealUpClip = Clip("HealUp");
        // The gun fires EasyBullete and starts disabled; Gun also adds a Gun child after the
        // children above.
        Gun(lasirBall, ball.EasyBullete, 30, 30).enabled = false;
        lasirBall.GetComponent<Animator>().On("entry", 50, "StartIdleFire").On("UpperShildDwn", 15, "LoseUperSheild")
            .On("LowerShildDwn", 15, "LoseBottomShild").On("LaserFire", 10, "PlayLaserFireClip").On("LaserFire", 60, "BigLaserOFF")
            .On("DeathFire", 20, "FireDeath").On("Die", 30, "AfterAnimationDie");
    }

    /// <summary>A shield part: an enemy of its own with its own rigidbody, that does not die by itself.</summary>
    static GameObject Shield(string name, GameObject boss, float y)
    {
        // Built with Obj and Body rather than Enemy, so a shield has no Animator, sprite or hit
        // sounds, and its drop list is empty rather than null.
        var g = Body(Obj(name, boss), 8, 4, true);
        // At x = -4, the 8-wide box spans local x from -8 to 0.
        g.transform.localPosition = new Vector3(-4, y, 0);
        g.AddComponent<AudioSource>();
        var e = g.AddComponent<EnamyContorl>();
        e.HelthPoints = 10;
        e.lifeSpan = 0;
        e.DieOnHit = false;
        e.CallDeingAutomatically = false;
        e.DieEffect = explosion;
        e.DropsList = new aDrop[0];
        return g;
    }

    /// <summary>The carried bomb: its child 0 explodes when the carrier drops it, then asks for a new one.</summary>
    static GameObject Bomb(GameObject parent)
    {
        // With no parent, the bomb is a standalone prefab used as the replacement; with a parent,
        // it is a child of the carrier.
        var bomb = parent == null ? Engine.Prefab("Boom") : Obj("Boom", parent);
        bomb.transform.localPosition = new Vector3(0, -0.4f, 0);
        // BoomCore is the bomb's first child, which BombCarrier reaches through GetChild(0).
        var core = Body(Obj("BoomCore", bomb), 4, 4, false);
        Look(core, "Boom");
        core.AddComponent<theBoomScript>().BoomSound = Clip("Boom");
        core.AddComponent<Animator>().On("BOOM", 5, "PlayBoomSound").On("BOOM", 30, "Die");
        return bomb;
    }

    static GameObject BombCarrier()
    {
        var g = Enemy<BoomCarrior>("BoomCarrior", 8, 6);
        var carrier = g.GetComponent<BoomCarrior>();
        Mover<StrightMove>(g, 10);
        // Enemy adds no children, so the carried bomb becomes the carrier's child 0.
        carrier.theBoomCarriorRef = Bomb(g);
        // Links the carried bomb's core back to its carrier component.
        carrier.theBoomCarriorRef.transform.GetChild(0).GetComponent<theBoomScript>().MotherShip = carrier;
        carrier.NewBoomPrefab = Bomb(null);
        carrier.ObjectsToDie = new[] { carrier.theBoomCarriorRef };
        // BoomSensor is a 6x36 box centred 22 units below the carrier, covering y from -40 to -4;
        // FrontHit is a 6x6 box 10 units toward -x.
        Sensor("BoomSensor", g, new Vector3(0, -22, 0), new Vector2(6, 36));
        Sensor("FrontHit", g, new Vector3(-10, 0, 0), new Vector2(6, 6));
        Body(Obj("Gear", g), 3, 3, false).transform.localPosition = new Vector3(0, 3, 0);
        return g;
    }

    static void Sensor(string name, GameObject carrier, Vector3 at, Vector2 size)
    {
        var s = Obj(name, carrier);
        s.transform.localPosition = at;
        s.AddComponent<CapsuleCollider2D>().size = size;
        // Each sensor has its own gravity-free rigidbody and reports to the carrier's GameObject
        // through PlayerEnterDetect.
        s.AddComponent<Rigidbody2D>().gravityScale = 0;
        s.AddComponent<PlayerEnterDetect>().MotherShip = carrier;
    }

    /// <summary>The water along the bottom of Level2.</summary>
    static LevelContorl Water(LevelContorl level)
    {
        // A 120x8 strip centred at y = -26, spanning x from -60 to 60 and y from -30 to -22.
        var water = Body(Obj("Water"), 120, 8, false);
        water.transform.position = new Vector3(0, -26, 0);
        var w = water.AddComponent<BackGroundContorl>();
        w.WaterSlashEffect = waterSlash;
        w.WaterSplashEffect = waterSplash;
        // Returns the level it was given, so the call can wrap Level<Level2> inside the scene
        // lambda.
        return level;
    }

    static GameObject Ship(string name, int hp, float speed)
    {
        var g = Enemy<EnamyContorl>(name, hp, 5);
        Mover<StrightMove>(g, speed);
        return g;
    }

    static GameObject Rocket()
    {
        var g = Enemy<EnamyContorl>("Rocket", 2, 2);
        g.GetComponent<EnamyContorl>().lifeSpan = 0;
        Mover<StrightMove>(g, 0);
        // Besides a StrightMove with speed 0, the rocket gets a FallowObject with speed 0.5 and
        // MoveToTarget off.
        var home = Mover<FallowObject>(g, 0.5f);
        home.MoveToTarget = false;
        return g;
    }

    static void MakeLevel3()
    {
        var basic = Ship("BasicShip", 5, 15);
        Gun(basic, enemyBullet, 70, 30);
        var gunShip = Ship("GunShip", 8, 12);
        var turret = Obj("Turret", gunShip);
        turret.AddComponent<GunFallow>();
        var turretGun = Gun(gunShip, enemyBullet, 50, 30);
        // Gun placed its Gun child on the ship. Reparenting with false keeps the local offset (-3,
        // 0, 0), now relative to the turret, so the gun follows the turret.
        turretGun.FireGun[0].transform.SetParent(turret.transform, false);
        var laser = Enemy<LaserKiller>("LaserKiller", 6, 5);
        Mover<StrightMove>(laser, 12);
        // The Liazer box is 30x1, centred at x = -17, so it spans local x from -32 to -2.
        Body(Obj("Liazer", laser), 30, 1, false).transform.localPosition = new Vector3(-17, 0, 0);
        var warned = Enemy<SpownWornning>("StritShip", 5, 5);
        Mover<StrightMove>(warned, 20);
        // Two Animator steps on entry: one calls StartWorning, a later one calls EndWorning.
        warned.GetComponent<Animator>().On("entry", 1, "StartWorning").On("entry", 60, "EndWorning");
        // Reuses the blue falcon and the green and blue gears from the other levels.
        shipsList = new[] { basic, Ship("FastShip", 3, 30), gunShip, laser, Ship("RocketShip", 2, 40), falconsList[0], gears[0], warned, gears[2] };

        shipBoss = Enemy<TheShipBoss>("ShipBoss", 300, 12);
        shipBoss.transform.position = new Vector3(38, 0, 0);
        var boss = shipBoss.GetComponent<TheShipBoss>();
        boss.DieOnHit = false;
        boss.KillScore = 1000;
        // A second collider on the boss itself: a circle of radius 2 at (-7.5, 4), beside the
        // 12x12 box from Enemy.
        var brain = shipBoss.AddComponent<CircleCollider2D>();
        brain.radius = 2;
        brain.offset = new Vector2(-7.5f, 4);
        boss.RocketsHolders = Obj("RocketsHolders", shipBoss);
        boss.RocketsHolders.transform.localPosition = new Vector3(-2, 0, 0);
        // The rocket prefab is kept as newRocketRef and is also instantiated three times below.
        boss.newRocketRef = Rocket();
        for (int i = 0; i < 3; i++)
        {
            var r = Object.Instantiate(boss.newRocketRef, boss.RocketsHolders.transform);
            r.name = "Rocket";
            // The copies sit at y = 6, 0 and -6 under RocketsHolders, all renamed to Rocket.
            r.transform.localPosition = new Vector3(0, 6 - 6 * i, 0);
        }
        boss.EyeBlack = Obj("EyeBlack", shipBoss);
        boss.MyLaser = EnemyShot("BossLaser", 2, 100, 1);
        // The laser shot does not travel, and its lifeTime drops from EnemyShot's 4 to 0.5.
        boss.MyLaser.GetComponent<BultMove>().travalSpeed = 0;
        boss.MyLaser.GetComponent<EnemyBulet>().lifeTime = 0.5f;
        // A 60x1 box with offset -30 spans local x from -60 to 0, so the beam reaches from its
        // origin toward -x.
        boss.MyLaser.GetComponent<BoxCollider2D>().size = new Vector2(60, 1);
        boss.MyLaser.GetComponent<BoxCollider2D>().offset = new Vector2(-30, 0);
        boss.myMouth2 = Obj("SecondMouth", shipBoss).AddComponent<AudioSource>();
        boss.BrainTakingDamage = Clip("BrainHit");
        boss.RocketLunch = Clip("RocketLaunch");
        shipBoss.GetComponent<Animator>().On("Die", 30, "AfterAnimationDie");
    }
}
