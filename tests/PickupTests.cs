/*
 * Checks the pickups met in Level1 and TestLevel. The attack selector's icon cycles with time and
 * it equips by its current id; the defensive selector is cycled by player bullets and grants timed
 * power-ups. Drops fall, stick to the ground and vanish; the tongue fetches drops, and the
 * sidekick and front shield trail and protect the pilot. Selector, Defensive and Drop spawn these
 * from the level controller's prefabs, and Touch moves a pickup onto the pilot for one frame. A
 * selector id is reached by waiting fifty frames per id or by hitting the defensive selector with
 * that many bullets.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Attack selector, defensive selector and power-ups, drops and tongue, sidekick and front shield.</summary>
public class PickupTests : LevelTest
{
    /// <summary>
    /// Any name other than attack yields the defensive selector.
    /// </summary>
    GameObject Selector(string name, float x, float y) => Spawn(name == "attack" ? LevelCtl.AttackWeaponSelector : LevelCtl.TheBunusWeopnSelection, x, y);

    /// <summary>Touches only the pilot's collider, so the pickup is taken once.</summary>
    void Touch(GameObject pickup)
    {
        pickup.transform.position = Player.transform.position + new Vector3(0, 4, 0);
        Run("frames 1");
    }

    /// <summary>
    /// The icon is empty for 49 frames and becomes icon 1 with a blue frame on frame 50. Each
    /// further fifty frames advance one icon: icon 10 comes at frame 500 and icon 0 at frame 550,
    /// so the cycle is eleven icons long.
    /// </summary>
    [Fact]
    public void AttackSelectorCyclesItsIconEveryFiftySteps()
    {
        Level("Level1");
        Run("frames 1");
        var s = Selector("attack", 30, 0);
        var icons = s.GetComponent<AttackWeaponSelector>().IconList;
        Run("frames 49");
        Assert.Null(s.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite);
        Run("frames 1");
        Assert.Same(icons[1], s.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite);
        Assert.Equal(Color.blue, s.transform.GetChild(1).GetComponent<SpriteRenderer>().color);
        Run("frames 450");
        Assert.Same(icons[10], s.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite);
        Run("frames 50");
        Assert.Same(icons[0], s.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite);
    }

    /// <summary>
    /// Waiting 50 × id frames selects that id; for example, id 4 waits 200 frames and equips Liser
    /// as main fire with 80 rounds. The magazine index follows the slot: main 0, secondary 1,
    /// passive 2. FrontShild is checked as a spawned component rather than as PassiveFire. The
    /// selector is destroyed and the pilot plays SelectorTaken.
    /// </summary>
    [Theory]
    [InlineData(0, "main", "SpridBult", 150)]
    [InlineData(4, "main", "Liser", 80)]
    [InlineData(5, "main", "BasicBult", 300)]
    [InlineData(8, "main", "FireArch", 50)]
    [InlineData(1, "secondary", "Backwoard", 30)]
    [InlineData(6, "secondary", "BigBoom", 3)]
    [InlineData(3, "passive", "ElectroBult", 90)]
    [InlineData(10, "passive", "FrontShild", -1)]
    public void TouchingTheAttackSelectorEquipsByItsId(int id, string slot, string weapon, int magazine)
    {
        Level("Level1");
        Run("frames 1");
        var s = Selector("attack", 30, 0);
        Run($"frames {50 * id}");
        Touch(s);
        Run("frames 1");
        Assert.True(s == null);
        Assert.Equal("SelectorTaken", Clip(Player.MyMousthSounder));
        if (slot == "main") Assert.Same(Res(weapon), Player.MainFire);
        if (slot == "secondary") Assert.Same(Res(weapon), Player.SecondryFire);
        if (slot == "passive" && weapon != "FrontShild") Assert.Same(Res(weapon), Player.PassiveFire);
        if (weapon == "FrontShild") Assert.Single(All<FrontShild>());
        Assert.Equal(magazine, Player.Magazines[slot == "main" ? 0 : slot == "secondary" ? 1 : 2]);
    }

    /// <summary>
    /// Id 2 costs one health point, taking health from 10 to 9, and spawns one GreenGear while main
    /// fire stays BasicBult.
    /// </summary>
    [Theory]
    [InlineData(2)]
    public void PenaltyIdsHurtAndSpawnAnEnemy(int id)
    {
        Level("Level1");
        Run("frames 1");
        var s = Selector("attack", 30, 0);
        Run($"frames {50 * id}");
        Touch(s);
        Assert.Equal(9, Player.CurrentHealthPoints);
        Assert.Equal(1, Count("GreenGear(Clone)"));
        Assert.Same(Res("BasicBult"), Player.MainFire);
    }

    /// <summary>
    /// A score of 79 over the first hundred frames gives nothing. Gaining 80 more in the next
    /// hundred gives a selector in arcade mode but none in story mode.
    /// </summary>
    [Theory]
    [InlineData("ARC", 1)]
    [InlineData("Story", 0)]
    public void ArcadeGivesASelectorForEnoughScoreInAPeriod(string mode, int selectors)
    {
        PlayLevel1(("GameMode", mode));
        Player.PlayerScore = 79;
        Run("frames 100");
        Assert.Equal(0, Count("AttackSelector(Clone)"));
        Player.PlayerScore = 79 + 80;
        Run("frames 100");
        Assert.Equal(selectors, Count("AttackSelector(Clone)"));
    }

    /// <summary>
    /// In TestLevel a score of 20 is already enough for an attack selector within 99 frames.
    /// </summary>
    [Fact]
    public void TestLevelGivesItsOwnSelectorAtTwenty()
    {
        Level("TestLevel");
        Run("frames 1");
        Player.PlayerScore = 20;
        Run("frames 99");
        Assert.Equal(1, Count("AttackSelector(Clone)"));
    }

    /// <summary>
    /// Each stationary BasicBult hits the selector and is gone within seven frames, advancing it
    /// one id; an id of 0 returns the selector untouched.
    /// </summary>
    DefendWeaponSelection Defensive(int id)
    {
        var s = Selector("defend", 20, -10).GetComponent<DefendWeaponSelection>();
        for (int i = 0; i < id; i++)
        {
            var b = Spawn(Res("BasicBult"), 20, -10);
            b.GetComponent<BultMove>().travalSpeed = 0;
            Run("frames 7");
            Assert.True(b == null);
        }
        return s;
    }

    /// <summary>
    /// Two hits show icon 2 with a red frame, and each hit plays SelectorHit.
    /// </summary>
    [Fact]
    public void PlayerBulletsCycleTheDefensivePowerUp()
    {
        Level("Level1");
        Run("frames 1");
        var s = Defensive(2);
        Assert.Same(s.IconList[2], s.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite);
        Assert.Equal(Color.red, s.transform.GetChild(1).GetComponent<SpriteRenderer>().color);
        Assert.Equal("SelectorHit", Clip(s.GetComponent<AudioSource>()));
    }

    /// <summary>
    /// The sequence type 4, type 0, type 4 gives slot types 4, 0 and -1 with counts 2, 1 and 0, so
    /// a held type stacks in its own slot instead of taking the empty one. FireCoolDownLimt ends at
    /// 4, and the count text shows 2 one frame later.
    /// </summary>
    [Fact]
    public void PowerUpsGoToTheSlotOfTheirTypeOrTheFirstEmptyOne()
    {
        Level("Level1");
        Run("frames 1");
        Touch(Defensive(4).gameObject);
        Touch(Defensive(0).gameObject);
        Touch(Defensive(4).gameObject);
        Assert.Equal((4, 0, -1), (Player.Item0Type, Player.Item1Type, Player.Item2Type));
        Assert.Equal((2, 1, 0), (Player.Item0Count, Player.Item1Count, Player.Item2Count));
        Assert.Same(Defensive(4).IconList[4], Player.Item0Image.sprite);
        Assert.Equal(4, Player.FireCoolDownLimt);
        Run("frames 1");
        Assert.Equal("2", Player.Item0CountText.text);
    }

    /// <summary>
    /// Each type changes fire cool-down, move speed or lit power-bar cells. At fifty frames a
    /// second, type 0's 40 seconds are 2000 frames: at frame 1001, four of the eight clock parts
    /// are faded. At frame 2000 the slot is empty and all three values are back.
    /// </summary>
    [Theory]
    [InlineData(0, 40)]
    [InlineData(1, 60)]
    [InlineData(3, 60)]
    [InlineData(4, 50)]
    public void PowerUpLastsItsPeriodWhileTheClockFades(int type, int seconds)
    {
        Level("Level1");
        Run("frames 1");
        System.Func<(int, float, int)> state = () => (Player.FireCoolDownLimt, Player.MoveSpeed,
            Enumerable.Range(0, 6).Count(i => Player.PowerBar.transform.GetChild(i).GetComponent<Image>().color.a == 1));
        var before = state();
        Touch(Defensive(type).gameObject);
        Assert.NotEqual(before, state());
        var parts = Player.BunsHander01.GetComponent<WeponActivetionTime>().ClockParts;
        Run($"frames {50 * seconds / 2 + 1}");
        Assert.Equal(4, Enumerable.Range(0, 8).Count(i => parts.GetChild(i).GetComponent<Image>().color.a == 0));
        Run($"frames {50 * seconds - 50 * seconds / 2}");
        Assert.Equal(0, Player.Item0Count);
        Assert.Equal(before, state());
    }

    /// <summary>
    /// Starting from 1, two fire speed-ups clamp FireCoolDownLimt at 0. After both run out it
    /// returns only to 1, not 2, because the clamped step is never given back.
    /// </summary>
    [Fact]
    public void AFireSpeedUpTheClampAteGivesNothingBackWhenItEnds()
    {
        Level("Level1");
        Run("frames 1");
        Player.FireCoolDownLimt = 1;
        Touch(Defensive(0).gameObject);
        Touch(Defensive(0).gameObject);
        Assert.Equal(0, Player.FireCoolDownLimt);
        Run("frames 4010");
        Assert.Equal(0, Player.Item0Count);
        Assert.Equal(1, Player.FireCoolDownLimt);
    }

    /// <summary>
    /// Type 1 sets speed 70 and tints the Robo particle child at index 2 green. Two of type 3 bring
    /// speed to 50 and tint the child at index 0 red.
    /// </summary>
    [Fact]
    public void SpeedPowerUpsRecolourTheEngineFire()
    {
        Level("Level1");
        Run("frames 1");
        Touch(Defensive(1).gameObject);
        Assert.Equal(70f, Player.MoveSpeed);
        Assert.Equal(new Color(0.137255f, 1, 0, 1), Player.Robo.transform.GetChild(2).GetComponent<ParticleSystem>().startColor);
        Touch(Defensive(3).gameObject);
        Touch(Defensive(3).gameObject);
        Assert.Equal(50f, Player.MoveSpeed);
        Assert.Equal(new Color(1, 0, 0, 1), Player.Robo.transform.GetChild(0).GetComponent<ParticleSystem>().startColor);
    }

    /// <summary>
    /// After a 7-point hit, type 5 restores all 10 health and stops the damage smoke. Type 2 raises
    /// a shield with 10 hit points, and a 4-point hit on it fades four of the second handler's
    /// eight clock parts.
    /// </summary>
    [Fact]
    public void ShieldAndFullHealthPowerUps()
    {
        Level("Level1");
        Run("frames 1");
        Player.TakeHit(7);
        Touch(Defensive(5).gameObject);
        Assert.Equal(10, Player.CurrentHealthPoints);
        Assert.False(Player.DamageSmoke.isPlaying);
        Touch(Defensive(2).gameObject);
        Assert.True(Player.SheildRef.activeSelf);
        Assert.Equal(10, Player.ShildHitPoints);
        Player.TakeHit(4);
        Run("frames 1");
        var parts = Player.BunsHander02.GetComponent<WeponActivetionTime>().ClockParts;
        Assert.Equal(4, Enumerable.Range(0, 8).Count(i => parts.GetChild(i).GetComponent<Image>().color.a == 0));
    }

    /// <summary>
    /// Takes drop prefab number id from the first enemy's DropsList; a gravity of 0 keeps it
    /// floating where placed.
    /// </summary>
    GameObject Drop(int id, float x, float y, float gravity)
    {
        var d = Spawn(LevelCtl.EnamySpritsList[0].GetComponent<EnamyContorl>().DropsList[id].gameObject, x, y);
        d.GetComponent<Rigidbody2D>().gravityScale = gravity;
        return d;
    }

    /// <summary>
    /// The eye placed at the pilot is collected the next frame with CollectDrop. The falling gear
    /// is parented to a Ground-tagged object at y -23 by frame 40, then moves one unit left in ten
    /// frames along with it.
    /// </summary>
    [Fact]
    public void DropsAreCollectedOnTouchStickToTheGroundAndVanish()
    {
        Level("Level1");
        Run("frames 1");
        var eye = Drop(8, -40, 14.5f, 0);
        var gear = Drop(9, 0, -20, 1);
        var late = Drop(1, 20, 10, 0);
        Run("frames 1");
        Assert.True(eye == null);
        Assert.Equal("Eye", Player.CollectedDropsNames.Peek());
        Assert.Equal("CollectDrop", Clip(Player.MyMousthSounder));
        Run("frames 40");
        Assert.Equal("Ground", gear.transform.parent.tag);
        Assert.Equal(-23f, gear.transform.position.y, 2);
        float x = gear.transform.position.x;
        Run("frames 10");
        Assert.Equal(x - 1, gear.transform.position.x, 2);
        Assert.Equal(-23f, gear.transform.position.y, 2);
        string name = gear.GetComponent<aDrop>().dropName;
        Player.transform.position = new Vector3(x - 1, -20, 0);
        Run("frames 1");
        Assert.True(gear == null);
        Assert.Equal(name, Player.CollectedDropsNames.Peek());
        // Counting from its spawn, the floating drop still exists after 499 frames and is gone by
        // 501.
        Run("frames 447");
        Assert.False(late == null);
        Run("frames 2");
        Assert.True(late == null);
    }

    /// <summary>
    /// With Tounge, a floating drop becomes theTarget within five frames and the head moves out
    /// toward it. Ten frames later the drop is parented to the head with GetLonger at 1, and twenty
    /// more return the head to rest. Of the two later drops, the nearer one at -30 is taken first
    /// and the farther one is targeted next, ending at the tongue's position.
    /// </summary>
    [Fact]
    public void TongueReachesForADropAndPullsItBack()
    {
        Level("Level1", ("GameMode", "Story"), ("PassaiveWeaopn", "Tounge"));
        Run("frames 2");
        var tongue = All<ToungeContorler>().Single();
        var head = tongue.theHead.localPosition;
        var drop = Drop(3, -20, 14, 0);
        Run("frames 5");
        Assert.Same(drop, tongue.theTarget);
        Assert.True(tongue.theHead.localPosition.x > head.x);
        Run("frames 10");
        Assert.Same(tongue.theHead, drop.transform.parent);
        Assert.Equal(1, tongue.GetLonger);
        Run("frames 20");
        Assert.Equal(head, tongue.theHead.localPosition);

        var far = Drop(1, 0, 14, 0);
        var near = Drop(2, -30, 14, 0);
        Run("frames 40");
        Assert.True(near == null);
        Assert.Same(far, tongue.theTarget);
        Assert.Equal(tongue.transform.position, far.transform.position);
    }

    /// <summary>
    /// After sixty frames moving down, the sidekick sits where the player was 49 frames earlier.
    /// </summary>
    [Fact]
    public void SidekickTrailsThePlayerAndFrontShieldDiesAfterAHundredDamage()
    {
        Level("Level1", ("GameMode", "Story"), ("PassaiveWeaopn", "Sidkick"));
        Run("frames 1\naxis Vertical -1");
        var trail = new System.Collections.Generic.List<Vector3>();
        for (int i = 0; i < 60; i++) { Run("frames 1"); trail.Add(Player.transform.position); }
        Assert.Equal(trail[59 - 49], Player.MyPet1.transform.position);

        // The swapped-in front shield survives 60 damage and is gone within twelve frames of 40
        // more, a total of 100.
        Player.ChangePassiveWeopen(Res("FrontShild"), Player.PassiveFireingPart);
        Run("frames 1");
        var shield = All<FrontShild>().Single();
        shield.getHit(60);
        Run("frames 12");
        Assert.False(shield == null);
        shield.getHit(40);
        Run("frames 12");
        Assert.True(shield == null);
    }
}
