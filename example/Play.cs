/*
 * Builds the prefabs every level shares and registers the player's weapons and their art with
 * Resources. MakeShared creates, in order: the explosion, the twelve drops, the player bullets and
 * passive specials, their art, the enemy bullet, the two selectors and finally the player. That
 * order matters because BigBoom reads explosion, and Player loads BasicBult back from Resources.
 * Body, Look, Bullet, EnemyShot and Selector are small builders that attach colliders, sprites and
 * components, and Player lays out the player's children in the fixed order its comments record.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The prefabs every level shares: drops, bullets and passive specials (also in Resources), the
/// explosion, the two selectors and the player. Made once, when the host starts.
/// </summary>
public static partial class Scenes
{
    /// <summary>
    /// Each name's index becomes its drop's PlayerPref_ID, so "Black Glass" is 0 and "Sensors" is
    /// 11; reordering the names changes the ids.
    /// </summary>
    static readonly string[] DropNames = { "Black Glass", "Meet", "Brain", "Cables", "Circite", "Condencer", "Cooler", "Fixer", "Eye", "Gears", "Power Source", "Sensors" };

    static GameObject[] drops;
    static GameObject explosion, player, defendSelector, attackSelector, enemyBullet;

    /// <summary>
    /// Every sprite made here is 2x2 and named after the art it stands for.
    /// </summary>
    static Sprite Art(string name) => new Sprite(name, 2, 2);
    static AudioClip Clip(string name) => new AudioClip(name);

    /// <summary>A collider of this size and, when asked, a rigidbody (gravity off unless given).</summary>
    static GameObject Body(GameObject g, float w, float h, bool rigid, float gravity = 0)
    {
        // Every body gets a box collider. The rigidbody is optional, and its gravity stays 0
        // unless passed in, as the drops do with 1.
        g.AddComponent<BoxCollider2D>().size = new Vector2(w, h);
        if (rigid) g.AddComponent<Rigidbody2D>().gravityScale = gravity;
        return g;
    }

    static SpriteRenderer Look(GameObject g, string sprite)
    {
        var r = g.AddComponent<SpriteRenderer>();
        r.sprite = Art(sprite);
        return r;
    }

    static void MakeShared()
    {
        explosion = Engine.Prefab("Explosion");
        explosion.AddComponent<kill>();
        // The same kill-and-killMe pairing that Effect uses for splashes.
        explosion.AddComponent<Animator>().On("entry", 20, "killMe");

        drops = DropNames.Select((name, id) =>
        {
            // Drops are 2x2 with gravity scale 1, the only prefab here given gravity.
            var g = Body(Engine.Prefab(name), 2, 2, true, 1);
            g.tag = "Drop";
            Look(g, name);
            var d = g.AddComponent<aDrop>();
            d.dropName = name;
            d.DescriptionEng = "A part of a machine: " + name + ".";
            // For example, "Brain" at index 2 gets PlayerPref_ID 2.
            d.PlayerPref_ID = id;
            d.RarityPers = 2.5f;
            d.count = 1;
            d.ShouldDie = true;
            return g;
        }).ToArray();

        // Bullet's arguments are speed, damage and health: BasicBult flies at 80, and Backwoard
        // also flies at 80 but with moveToRight false.
        Resources.Register("BasicBult", Bullet<BasicFire>("BasicBult", 80, 1, 1));
        Resources.Register("Backwoard", Bullet<BasicFire>("Backwoard", 80, 1, 1, false));
        // Liser and ElectroBult have speed 0, 50 health and lifeTime 0, and they get Animator
        // steps that call KillMe.
        var liser = Bullet<LiasrBult>("Liser", 0, 1, 50, lifeTime: 0);
        liser.AddComponent<Animator>().On("entry", 25, "KillMe");
        Resources.Register("Liser", liser);
        var electro = Bullet<ElectroBult>("ElectroBult", 0, 1, 50, lifeTime: 0);
        electro.AddComponent<Animator>().On("entry", 1, "HitableFalse").On("entry", 50, "ReturnHitable").On("entry", 51, "KillMe");
        Resources.Register("ElectroBult", electro);
        // The pellet is not registered with Resources; it is reachable only as SpridBult's
        // TheBullet.
        var pellet = Bullet<classBult>("SpridPellet", 80, 1, 1);
        // SpridBult itself does 0 damage and has lifeTime 0.04.
        var sprid = Bullet<SpridBult>("SpridBult", 0, 0, 1, lifeTime: 0.04f);
        sprid.GetComponent<SpridBult>().TheBullet = pellet;
        Resources.Register("SpridBult", sprid);
        Resources.Register("FireArch", Bullet<FireArch>("FireArch", 40, 3, 10));
        var boom = Bullet<BigBoom>("BigBoom", 0, 5, 100, lifeTime: 0);
        // BigBoom reuses the explosion made above, so the explosion must exist before this point.
        boom.GetComponent<BigBoom>().DieEffect = explosion;
        boom.AddComponent<Animator>().On("Boom", 5, "Die");
        Resources.Register("BigBoom", boom);

        var tounge = Engine.Prefab("Tounge");
        Look(tounge, "Tounge");
        var tongue = tounge.AddComponent<ToungeContorler>();
        // The tongue's children, in order: ToungeBody 0, ToungeBase 1, ToungeHead 2.
        tongue.theBody = Obj("ToungeBody", tounge).transform;
        tongue.theBody.gameObject.AddComponent<SpriteRenderer>().size = new Vector2(1, 1);
        var tongueBase = Body(Obj("ToungeBase", tounge), 1, 1, false);
        // Only the head gets a rigidbody; the base is a plain collider that the head's ToungHead
        // keeps as theBase.
        var head = Body(Obj("ToungeHead", tounge), 1.5f, 1.5f, true);
        head.AddComponent<ToungHead>().theBase = tongueBase;
        tongue.theHead = head.transform;
        Resources.Register("Tounge", tounge);

        var sidkick = Engine.Prefab("Sidkick");
        Look(sidkick, "Sidkick");
        var robo = sidkick.AddComponent<smlRobo>();
        var frame = Obj("SidkickBody", sidkick);
        // Part0 to Part2 come first, so FireLocator is the frame's fourth child, 2 units toward
        // +x.
        for (int i = 0; i < 3; i++) Obj("Part" + i, frame);
        robo.FireLocator = Obj("FireLocator", frame);
        robo.FireLocator.transform.localPosition = new Vector3(2, 0, 0);
        Resources.Register("Sidkick", sidkick);

        var front = Engine.Prefab("FrontShild");
        Look(front, "FrontShild");
        var shield = front.AddComponent<FrontShild>();
        front.AddComponent<Animator>().On("Die", 10, "ShildDie");
        front.AddComponent<AudioSource>().clip = Clip("ShieldHit");
        // Two 2x4 parts at y = 2 and y = -2, stacked to cover y from -4 to 4.
        shield.FrontShildPartsRef = new[] { "UpperPart", "LowerPart" }.Select((n, i) =>
        {
            var part = Body(Obj(n, front), 2, 4, false);
            part.transform.localPosition = new Vector3(0, i == 0 ? 2 : -2, 0);
            part.AddComponent<SpriteRenderer>();
            return part;
        }).ToArray();
        Resources.Register("FrontShild", front);

        var sheild = Engine.Prefab("Sheild");
        Look(sheild, "Sheild");
        Resources.Register("Sheild", sheild);

        // BasicBult's art has two sprites; every entry in the loop below gets one sprite named
        // after itself.
        Resources.Register("Arts/BasicBult", Art("BasicBult_0"), Art("BasicBult_1"));
        foreach (string n in new[] { "Backwoard", "Liser", "ElectroBult", "SpridBult", "FireArch", "BigBoom", "Tounge", "Sidkick", "FrontShild", "Sheild" })
            Resources.Register("Arts/" + n, Art(n));

        // The one enemy bullet prefab shared by every Gun user: damage 1, health 1, size 3.
        enemyBullet = EnemyShot("EnemyBult", 1, 1, 3);
        defendSelector = Selector<DefendWeaponSelection>("DefendSelector", 6);
        defendSelector.AddComponent<Animator>().On("UpperHit", 5, "ChangeWeponIcon");
        // The defend selector has 6 icons at (20, 0); the attack selector below has 11 icons at
        // (25, 10).
        defendSelector.transform.position = new Vector3(20, 0, 0);
        attackSelector = Selector<AttackWeaponSelector>("AttackSelector", 11);
        attackSelector.AddComponent<Animator>();
        attackSelector.transform.position = new Vector3(25, 10, 0);
        // Comes last because Player loads BasicBult from Resources, which is registered above.
        player = Player();
    }

    /// <summary>A player bullet: tag Bult, layer 6, its classBult, BultMove, sprite, collider, rigidbody without gravity.</summary>
    static GameObject Bullet<T>(string name, float speed, int damage, int hp, bool right = true, float lifeTime = 2) where T : classBult
    {
        var g = Body(Engine.Prefab(name), 1.5f, 1, true);
        g.tag = "Bult";
        // Layer 6 is also the layer of the player's Mahar and Robo colliders; enemy shots use
        // layer 3.
        g.layer = 6;
        var b = g.AddComponent<T>();
        b.DamageDoing = damage;
        b.HP = hp;
        b.lifeTime = lifeTime;
        b.WeaponEquipedToID = -1;
        var move = g.AddComponent<BultMove>();
        move.travalSpeed = speed;
        move.moveToRight = right;
        Look(g, name);
        return g;
    }

    /// <summary>An enemy's bullet flying left: EnemyBulet, BultMove, sprite, collider, rigidbody.</summary>
    static GameObject EnemyShot(string name, int damage, int hp, float size, float speed = 30)
    {
        var g = Body(Engine.Prefab(name), size, size, true);
        // No tag is set here, unlike player bullets, which are tagged Bult.
        g.layer = 3;
        var b = g.AddComponent<EnemyBulet>();
        b.DamageDoing = damage;
        b.HP = hp;
        // Every enemy shot starts with lifeTime 4; callers may override it afterwards.
        b.lifeTime = 4;
        var move = g.AddComponent<BultMove>();
        move.travalSpeed = speed;
        move.moveToRight = false;
        Look(g, name);
        return g;
    }

    static GameObject Selector<T>(string name, int icons) where T : WeaponSelector
    {
        var g = Body(Engine.Prefab(name), 4, 4, true);
        // Icon is child 0 and Tint is child 1.
        Obj("Icon", g).AddComponent<SpriteRenderer>();
        Obj("Tint", g).AddComponent<SpriteRenderer>();
        g.AddComponent<AudioSource>();
        var s = g.AddComponent<T>();
        // Icon sprites are named after the selector, for example DefendSelectorIcon0 to
        // DefendSelectorIcon5.
        s.IconList = Enumerable.Range(0, icons).Select(i => Art(name + "Icon" + i)).ToArray();
        s.onHitClip = Clip("SelectorHit");
        s.onDieClip = Clip("SelectorTaken");
        return g;
    }

    /// <summary>The attack selector's weapons, by the ids AttackWeaponSelector gives them; [8] is what a penalty spawns.</summary>
    static void ArmAttackSelector(GameObject penaltyEnemy)
    {
        // Eight loaded prefabs plus the penalty enemy give nine entries, at indices 0 to 8. Each
        // position is a weapon id, so the names must stay in this order and must already be
        // registered.
        attackSelector.GetComponent<AttackWeaponSelector>().theWeaponList = new[] { "SpridBult", "ElectroBult", "BigBoom", "Backwoard", "FireArch", "FrontShild", "Liser", "BasicBult" }
            .Select(n => (GameObject)Resources.Load(n)).Append(penaltyEnemy).ToArray();
    }

    static Image Img(string name, GameObject parent) => Obj(name, parent).AddComponent<Image>();

    /// <summary>The player prefab with the hierarchy MainChara and LevelContorl index.</summary>
    static GameObject Player()
    {
        var p = Engine.Prefab("MainChara");
        p.AddComponent<AudioSource>().clip = Clip("Fire");
        // The root carries the rigidbody but no collider; the colliders are on the Mahar and Robo
        // children.
        p.AddComponent<Rigidbody2D>().gravityScale = 0;
        var m = p.AddComponent<MainChara>();
        m.MoveSpeed = 60;

        var chara = Body(Obj("Mahar", p), 3, 5, false);                       // child 0
        chara.tag = "Chara";
        chara.layer = 6;
        chara.AddComponent<Animator>();
        m.Chara = chara;
        m.MaherHead = Obj("MaherHead", chara).transform;
        m.MaherFrontHand = Obj("MaherFrontHand", chara).transform;
        m.MaherBackHand = Obj("MaherBackHand", chara).transform;

        var robo = Body(Obj("Robo", p), 6, 3, false);                         // child 1
        robo.tag = "Chara";
        robo.layer = 6;
        // Robo sits 3 units below the root with a 6x3 box; Mahar is 3x5 at the origin.
        robo.transform.localPosition = new Vector3(0, -3, 0);
        robo.AddComponent<Animator>();
        for (int i = 0; i < 3; i++) Obj("EngineFire" + i, robo).AddComponent<ParticleSystem>();
        var roboBody = Obj("RoboBody", robo);
        roboBody.AddComponent<SpriteRenderer>();
        Obj("RoboArmor", roboBody).AddComponent<SpriteRenderer>();
        Obj("RoboWing", roboBody).AddComponent<SpriteRenderer>();
        m.Robo = robo;

        var hud = Obj("HUD", p);                                              // child 2
        m.txtHealthPoint = Text("txtHealthPoint", hud);
        m.txtBultDamage = Text("txtBultDamage", hud);
        m.txtPlayerScore = Text("txtPlayerScore", hud);
        m.txtBultSpeed = Text("txtBultSpeed", hud);
        m.txtBulletCount = Text("txtBulletCount", hud);
        m.txtCollectedAP = Text("txtCollectedAP", hud);
        m.Item0CountText = Text("Item0CountText", hud);
        m.Item1CountText = Text("Item1CountText", hud);
        m.Item2CountText = Text("Item2CountText", hud);
        m.lblGameOver = Text("lblGameOver", hud, "GAME OVER");
        m.lblStageCompleted = Text("lblStageCompleted", hud, "STAGE COMPLETED");
        m.Item0Image = Img("Item0Image", hud);
        m.Item1Image = Img("Item1Image", hud);
        m.Item2Image = Img("Item2Image", hud);
        m.Weopon1 = Img("Weopon1", hud);
        m.Weopon2 = Img("Weopon2", hud);
        m.Weopon3 = Img("Weopon3", hud);
        m.barMainBulletCount = Obj("barMainBulletCount", hud).AddComponent<Slider>();
        m.sld2ndWeaponCoolDown = Obj("sld2ndWeaponCoolDown", hud).AddComponent<Slider>();
        m.LifeBar = Img("LifeBar", hud);
        // Nine life segments sit under LifeBar and six power segments under PowerBar; the power
        // segments start fully transparent.
        for (int i = 0; i < 9; i++) Img("Life" + i, m.LifeBar.gameObject);
        m.PowerBar = Img("PowerBar", hud);
        for (int i = 0; i < 6; i++) Img("Power" + i, m.PowerBar.gameObject).color = new Color(1, 1, 1, 0);
        var clocks = new GameObject[3];
        for (int id = 0; id < 3; id++)
        {
            // For id 0 to 2 this makes BunsHander01 to BunsHander03, each with ClockID set to id
            // and eight Part images under ClockParts.
            var clock = Obj("BunsHander0" + (id + 1), hud).AddComponent<WeponActivetionTime>();
            clock.PlayerHandler = p;
            clock.ClockID = id;
            clock.ClockParts = Obj("ClockParts", clock.gameObject).transform;
            for (int i = 0; i < 8; i++) Img("Part" + i, clock.ClockParts.gameObject);
            clocks[id] = clock.gameObject;
        }
        m.BunsHander01 = clocks[0];
        m.BunsHander02 = clocks[1];
        m.BunsHander03 = clocks[2];
        // Its name starts with pnl, so the show command lists it as a panel while it is active.
        m.pnlPuseMenu = Obj("pnlPuseMenu", hud);
        m.LoadingScreen = Loading("LoadingScreen", hud);

        var gun = Obj("theHugeGun", p);                                       // child 3
        gun.transform.localPosition = new Vector3(4, 0, 0);
        Obj("GunBase", gun);
        Obj("GunBarrel", gun);
        // The muzzle sits 3 units further along +x inside the gun, which itself sits 4 units along
        // +x from the root.
        Obj("GunMuzzle", gun).transform.localPosition = new Vector3(3, 0, 0);
        m.theHugeGun = gun;
        Obj("PlayerOneMark", p);                                              // child 4: the second player loses it
        // The children after the marked ones continue in order: SecondryWeopnPart 5,
        // PassiveFireingPart 6, FootEffectLocator 7, SheildRef 8, DamageSmoke 9, MyMousthSounder
        // 10.
        m.SecondryWeopnPart = Obj("SecondryWeopnPart", p);
        m.SecondryWeopnPart.transform.localPosition = new Vector3(3, 2, 0);
        m.PassiveFireingPart = Obj("PassiveFireingPart", p);
        m.PassiveFireingPart.transform.localPosition = new Vector3(-2, 2, 0);
        m.FootEffectLocator = Obj("FootEffectLocator", p);
        m.SheildRef = Obj("SheildRef", p, false);
        m.SheildRef.AddComponent<Animator>();
        m.DamageSmoke = Obj("DamageSmoke", p).AddComponent<ParticleSystem>();
        m.MyMousthSounder = Obj("MyMousthSounder", p).AddComponent<AudioSource>();
        m.CollectDrop = Clip("CollectDrop");
        m.TakingHit = Clip("TakingHit");
        m.NoWeaponSound = Clip("NoWeapon");
        // Loads BasicBult by name; MakeShared registers it before calling Player.
        m.MainFire = (GameObject)Resources.Load("BasicBult");
        return p;
    }
}
