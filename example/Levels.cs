/*
 * Builds the gear enemies and the two gear bosses, then registers the Level1 and TestLevel scenes
 * on shared level scaffolding. The build step makes the shared prefabs first, because Enemy reads
 * explosion and drops and ArmAttackSelector needs the attack selector. It then makes the gears and
 * gives the attack selector the green gear as its penalty entry. The scene lambdas read the static
 * gears and gearBoss fields when a scene loads. Level<T> adds the camera, the controller with its
 * lists and the ground, plus the help for Level1 only.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>The level scenes: camera, level controller with its lists, background, enemies and boss.</summary>
public static partial class Scenes
{
    /// <summary>
    /// The order is fixed and indexed from other levels: 0 green, 1 red, 2 blue, 3 yellow, 4
    /// jumping.
    /// </summary>
    static GameObject[] gears;
    static GameObject gearBoss;

    static void RegisterLevels()
    {
        Engine.Build(() =>
        {
            MakeShared();
            MakeGears();
            // gears[0], the green gear, becomes the attack selector's penalty entry.
            ArmAttackSelector(gears[0]);
        });
        // Level1 is the only scene that turns SpownOn off.
        SceneManager.Register("Level1", () => Level<Level1>(gears, gearBoss).SpownOn = false);
        // TestLevel also sets AttackWeopenSelector, in addition to the AttackWeaponSelector that
        // Level already set.
        SceneManager.Register("TestLevel", () => Level<TestLevelContorller>(gears, gearBoss).AttackWeopenSelector = attackSelector);
    }

    /// <summary>An enemy: the EnamyContorl subclass, collider, rigidbody without gravity, audio, animator, explosion, drops.</summary>
    static GameObject Enemy<T>(string name, int hp, float size = 5) where T : EnamyContorl
    {
        // Enemies are square: the default size of 5 gives a 5x5 box collider, plus a rigidbody
        // with gravity scale 0.
        var g = Body(Engine.Prefab(name), size, size, true);
        g.AddComponent<AudioSource>();
        g.AddComponent<Animator>();
        // AudioSource and Animator are added before T, so they already exist when T is attached,
        // and Gun can later reuse the AudioSource.
        var e = g.AddComponent<T>();
        e.HelthPoints = hp;
        e.DieEffect = explosion;
        // Every enemy shares the same drop prefabs, so the drops must be built before any enemy.
        e.DropsList = drops.Select(d => d.GetComponent<aDrop>()).ToArray();
        e.TakeDamge = Clip("EnemyHit");
        e.DieingSound = Clip("EnemyDie");
        Look(g, name);
        return g;
    }

    /// <summary>
    /// Every mover gets LeftMove on and qDirection set to Vector3.right; callers adjust the
    /// returned component further.
    /// </summary>
    static T Mover<T>(GameObject g, float speed) where T : aBehaviour
    {
        var m = g.AddComponent<T>();
        m.travalSpeed = speed;
        m.LeftMove = true;
        m.qDirection = Vector3.right;
        return m;
    }

    /// <summary>aFireEnamy with one gun on the enemy's front.</summary>
    static aFireEnamy Gun(GameObject g, GameObject bullet, int rate, int speed)
    {
        var f = g.AddComponent<aFireEnamy>();
        f.FireBult = bullet.GetComponent<classBult>();
        f.FireRate = rate;
        f.BultSpeed = speed;
        var gun = Obj("Gun", g);
        // The gun child sits 3 units toward -x from the enemy's centre.
        gun.transform.localPosition = new Vector3(-3, 0, 0);
        f.FireGun = new[] { gun };
        // Reuses the AudioSource that Enemy added, so the target must already have one.
        f.FireMouth = g.GetComponent<AudioSource>();
        f.FireSoundClip = Clip("EnemyFire");
        return f;
    }

    static void MakeGears()
    {
        var green = Enemy<EnamyContorl>("GreenGear", 5);
        Mover<StrightMove>(green, 15);
        var red = Enemy<EnamyContorl>("RedArmedGear", 8);
        Mover<StrightMove>(red, 10);
        Gun(red, enemyBullet, 60, 30);
        var blue = Enemy<EnamyContorl>("BlueFastGear", 3);
        // The blue gear's mover gets speed 0, then a radius of 35 and counter-clockwise turning.
        var round = Mover<RoundRound>(blue, 0);
        round.ClockWise = false;
        round.CircalRadious = 35;
        var yellow = Enemy<EnamyContorl>("YellowRoundGear", 5);
        // The yellow gear gets no Mover, so travalSpeed, LeftMove and qDirection are never set on
        // it; its circle has radius 8 at speed 100.
        var circle = yellow.AddComponent<CircleMove>();
        circle.CircleRadious = 8;
        circle.RoundMoveSpeed = 100;
        circle.HalfCircle = false;
        var jumping = Enemy<EnamyContorl>("JumpingGear", 5);
        Mover<WaveMove>(jumping, 12);
        gears = new[] { green, red, blue, yellow, jumping };

        var mini = Enemy<BossContorl>("MiniGearBoss", 20, 8);
        Mover<StrightMove>(mini, 6);
        mini.GetComponent<Animator>().On("Die", 20, "AfterAnimationDie");
        // BossContorl must derive from EnamyContorl (Enemy's constraint), so
        // GetComponent<EnamyContorl> returns the same component.
        mini.GetComponent<EnamyContorl>().KillScore = 100;
        mini.GetComponent<EnamyContorl>().DieOnHit = false;
        var egg = Enemy<BossEggs>("BossEgg", 3, 3);
        Mover<StrightMove>(egg, 8);
        // A boss egg chooses among the green gear, the blue gear and the mini boss.
        egg.GetComponent<BossEggs>().PossibleSponEnamy = new[] { green, blue, mini };

        // The gear boss starts at x = 38, with a 12x12 box and 100 health.
        gearBoss = Enemy<GearBossController>("GearBoss", 100, 12);
        gearBoss.transform.position = new Vector3(38, 0, 0);
        var boss = gearBoss.GetComponent<GearBossController>();
        boss.lifeSpan = 0;
        boss.DieOnHit = false;
        boss.KillScore = 500;
        // Children are added in order, so BossBody is child 0, Armed 1, BossEye 2, Muzzle 3 and
        // SecondMouth 4.
        Obj("BossBody", gearBoss);
        // Armed gets its own 4x12 collider, 6 units toward -x from the boss centre.
        Body(Obj("Armed", gearBoss), 4, 12, false).transform.localPosition = new Vector3(-6, 0, 0);
        Obj("BossEye", gearBoss);
        Obj("Muzzle", gearBoss).transform.localPosition = new Vector3(-8, 0, 0);   // child 3
        boss.MySecondMouth = Obj("SecondMouth", gearBoss).AddComponent<AudioSource>();
        boss.MainFireBult = EnemyShot("HugeGear", 3, 20, 6, 20);
        // The secondary attacks mix a small gear shot with two enemy prefabs: the green gear and
        // the boss egg.
        boss.SecondryGearAttack = new[] { EnemyShot("SmallGear", 1, 1, 2, 25), green, egg };
        boss.AssampleSound = Clip("Assemble");
        boss.ArmedHit = Clip("ArmedHit");
        boss.AttackSound = Clip("ChargeAttack");
        boss.ChargeStartUPClip = Clip("ChargeStart");
        gearBoss.GetComponent<Animator>().On("entry", 30, "PlayAssambleSound").On("Fire", 10, "MainFire")
            .On("Charage", 5, "PlayStartCharage").On("Charage", 10, "CharageUP").On("Charage", 15, "PlayCharageSound").On("Charage", 60, "ChargeDown")
            .On("Die", 30, "AfterAnimationDie");
    }

    /// <summary>A level: camera, controller with its lists, the background; Level1 gets the help.</summary>
    static T Level<T>(GameObject[] enemies, GameObject boss) where T : LevelContorl
    {
        MainCamera(30);
        var level = Obj("LevelContorl");
        level.AddComponent<AudioSource>();
        var c = level.AddComponent<T>();
        c.SFX_ExtraMouth = Obj("SFX_ExtraMouth", level).AddComponent<AudioSource>();
        c.MainCharaRef = player;
        // Copies the array into a new list, so changes to the controller's list leave the shared
        // arrays unchanged.
        c.EnamySpritsList = new List<GameObject>(enemies);
        c.LevelBoss = boss;
        c.TheBunusWeopnSelection = defendSelector;
        c.AttackWeaponSelector = attackSelector;
        c.LevelBGM = Clip("LevelMusic");
        c.BossBGM = Clip("BossMusic");

        var ground = Obj("BackGround").AddComponent<BackGroundMover>();
        // A piece wraps over about 187 units (edge 53.3, margin 20, width 40): 5 pieces leave no hole.
        for (int i = 0; i < 5; i++)
        {
            var piece = Body(Obj("Ground" + i, ground.gameObject), 40, 6, false);
            piece.tag = "Ground";
            // The pieces sit at x = -40, 0, 40, 80 and 120, at y = -27, each 40 wide and touching
            // the next.
            piece.transform.localPosition = new Vector3(-40 + 40 * i, -27, 0);
            piece.AddComponent<SpriteRenderer>().sprite = new Sprite("Ground", 40, 6);
        }
        // This is an exact type match, so a subclass of Level1 would not get the help.
        if (typeof(T) == typeof(Level1)) Help(c);
        return c;
    }

    static void Help(LevelContorl level)
    {
        var help = Obj("GameHelp").AddComponent<GameHelp>();
        var canvas = Obj("HelpCanvas", help.gameObject);
        help.HelpCanvas = canvas.AddComponent<Canvas>();
        help.MsgText = Text("MsgText", canvas, "Welcome, pilot. Submit for the tips, Cancel to skip them.");
        help.MsgText.gameObject.AddComponent<AnimationText>();
        help.NextButton = Text("NextButton", canvas, "Show me");
        help.SkipButton = Text("SkipButton", canvas, "Skip");
        // Seventeen placeholder steps, from "Tip 0." to "Tip 16.".
        help.StepsText = Enumerable.Range(0, 17).Select(i => "Tip " + i + ".").ToArray();
        help.TheLevelContorl = level;
        help.DefensiveWeaponSelectorBall = defendSelector;
        help.AttackWeaponBall = attackSelector;
    }
}
