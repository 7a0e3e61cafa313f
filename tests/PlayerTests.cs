/*
 * Covers the pilot in Level1. The tests check axis movement bounded by the screen with direction
 * animations and gun aiming under GunControl. They also check main, secondary and passive fire
 * with cool-downs and magazines, barrel boost damage and tint, health, the shield and death, the
 * pause menu, and two players. Tests pass prefs such as GameMode, equipped weapons, barrel level
 * or ContorlType when loading. They call MainChara methods such as TakeHit, StartShild and the
 * Change*Weopen methods directly to reach a state quickly. The movement figures assume 0.02
 * seconds a frame, so fifty frames make a second.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Move and aim, fire, damage and game over, pause, two players.</summary>
public class PlayerTests : LevelTest
{
    /// <summary>
    /// At speed 60, ten frames of right input move the player 12 units from -40 and set Direction
    /// 2. Long right and then down input stops it near x 53.33 and y -20, with Direction 3.
    /// </summary>
    [Fact]
    public void AxesMoveThePlayerInsideTheScreenWithDirectionAnimations()
    {
        Level("Level1");
        Run("frames 1\naxis Horizontal 1\nframes 10");
        Assert.Equal(-40 + 60 * 0.02f * 10, Player.transform.position.x, 2);
        Assert.Equal(2, Player.Robo.GetComponent<Animator>().GetInteger("Direction"));
        Run("frames 200\naxis Horizontal 0\naxis Vertical -1\nframes 200");
        Assert.Equal(53.33f, Player.transform.position.x, 1);
        Assert.Equal(-20f, Player.transform.position.y, 1);
        Assert.Equal(3, Player.Robo.GetComponent<Animator>().GetInteger("Direction"));
    }

    /// <summary>
    /// Holding GunControl with up input turns the gun and the head 20 degrees in ten frames,
    /// disables the Chara animator and keeps the player at x -40. Right input then eases the gun
    /// back to 10 degrees in five frames.
    /// </summary>
    [Fact]
    public void GunControlTurnsTheGunAndPilotAndRightEasesItBack()
    {
        Level("Level1");
        Run("frames 1\nhold GunControl\naxis Vertical 1\nframes 10");
        Assert.Equal(20f, Player.theHugeGun.transform.localRotation.eulerAngles.z, 1);
        Assert.Equal(20f, Player.MaherHead.localRotation.eulerAngles.z, 1);
        Assert.False(Player.Chara.GetComponent<Animator>().enabled);
        Assert.Equal(-40f, Player.transform.position.x, 2);
        Run("axis Vertical 0\naxis Horizontal 1\nframes 5");
        Assert.Equal(10f, Player.theHugeGun.transform.localRotation.eulerAngles.z, 1);
    }

    /// <summary>
    /// A tap fires one BasicBult whose GunnerRef is the player; holding MainFire for thirteen
    /// frames adds three more.
    /// </summary>
    [Fact]
    public void TapFiresAtOnceAndHoldingFiresAtTheCoolDown()
    {
        Level("Level1");
        Run("frames 1\npress MainFire\nframes 3");
        Assert.Equal(1, Count("BasicBult(Clone)"));
        Assert.Same(Player.gameObject, All<classBult>()[0].GunnerRef);
        Run("frames 20\nhold MainFire\nframes 13");
        Assert.Equal(4, Count("BasicBult(Clone)"));
    }

    /// <summary>
    /// With no secondary weapon, ScondrayFire plays NoWeapon.
    /// </summary>
    [Fact]
    public void SecondaryWithoutWeaponPlaysTheNoWeaponSound()
    {
        Level("Level1");
        Run("frames 1\npress ScondrayFire\nframes 1");
        Assert.Equal("NoWeapon", Clip(Player.MyMousthSounder));
    }

    /// <summary>
    /// A Backwoard press 22 frames after the first is refused, and one 53 frames after fires. The
    /// shot starts behind the secondary part.
    /// </summary>
    [Fact]
    public void SecondaryCoolDownCountsDownOneASecond()
    {
        Level("Level1", ("GameMode", "Story"), ("SecondryWeaopn", "Backwoard"));
        Run("frames 1");
        Player.transform.position = new Vector3(40, 0, 0);
        Run("press ScondrayFire\nframes 1\nframes 20\npress ScondrayFire\nframes 1");
        Assert.Equal(1, Count("Backwoard(Clone)"));
        Run("frames 30\npress ScondrayFire\nframes 1");
        Assert.Equal(2, Count("Backwoard(Clone)"));
        Assert.True(All<BultMove>().First(b => b.name == "Backwoard(Clone)").transform.position.x < Player.SecondryWeopnPart.transform.position.x);
    }

    /// <summary>
    /// The Backwoard passive has fired nothing 39 frames after loading, fires on frame 40 and fires
    /// again forty frames later. After 120 more frames the secondary cool-down slider is at 0.
    /// </summary>
    [Fact]
    public void PassiveFiresOnItsRate()
    {
        Level("Level1", ("GameMode", "Story"), ("PassaiveWeaopn", "Backwoard"), ("SecondryWeaopn", "ElectroBult"));
        Run("frames 1");
        Player.transform.position = new Vector3(40, 0, 0);
        Run("press ScondrayFire\nframes 38");
        Assert.Equal(0, Count("Backwoard(Clone)"));
        Run("frames 1");
        Assert.Equal(1, Count("Backwoard(Clone)"));
        Run("frames 40");
        Assert.Equal(2, Count("Backwoard(Clone)"));
        Run("frames 120");
        Assert.Equal(0f, Player.sld2ndWeaponCoolDown.value);
    }

    /// <summary>
    /// Barrel level n raises bullet damage from 1 to 1 + n and lights n of the six power-bar cells.
    /// The tint runs from white at level 0 through (0, 1, 0.215816) at level 2 to pure red at level
    /// 5.
    /// </summary>
    [Theory]
    [InlineData(0, 1f, 1f, 1f)]
    [InlineData(2, 0f, 1f, 0.215816f)]
    [InlineData(3, 0.515f, 0f, 1f)]
    [InlineData(5, 1f, 0f, 0f)]
    public void BoostAddsDamageAndTintsTheBullets(int barrelLevel, float r, float g, float b)
    {
        Level("Level1", ("GameMode", "Story"), ("Improve BarrelLv", barrelLevel));
        Run("frames 1\npress MainFire\nframes 1");
        var bullet = All<classBult>().Single();
        Assert.Equal(1 + barrelLevel, bullet.DamageDoing);
        var color = bullet.GetComponent<SpriteRenderer>().color;
        Assert.Equal((r, g, b), (color.r, color.g, color.b));
        Assert.Equal(System.Math.Min(barrelLevel, 6), Enumerable.Range(0, 6).Count(i => Player.PowerBar.transform.GetChild(i).GetComponent<Image>().color.a == 1));
    }

    /// <summary>
    /// A two-round FireArch sets the cool-down limit to 50, and two shots empty the bar. The third
    /// press fires BasicBult, with magazine -1 and limit 5.
    /// </summary>
    [Fact]
    public void LimitedMainMagazineFallsBackToTheBasicBullet()
    {
        Level("Level1");
        Run("frames 1");
        Player.ChangeMainWeopen(Res("FireArch"), 2);
        Assert.Equal(50, Player.FireCoolDownLimt);
        Run("press MainFire\nframes 2\npress MainFire\nframes 2");
        Assert.Equal(0.0f, Player.barMainBulletCount.value);
        Run("press MainFire\nframes 2");
        Assert.Equal(2, Count("FireArch(Clone)"));
        Assert.Equal(1, Count("BasicBult(Clone)"));
        Assert.Equal(-1, Player.Magazines[0]);
        Assert.Equal(5, Player.FireCoolDownLimt);
    }

    /// <summary>
    /// A one-round Backwoard secondary fires once, and on the next press it is removed instead of
    /// firing. After re-equipping, firing leaves a single BasicFire at the secondary part.
    /// </summary>
    [Fact]
    public void EmptySecondaryAndPassiveAreDropped()
    {
        Level("Level1");
        Run("frames 1");
        Player.transform.position = new Vector3(40, 0, 0);
        Player.ChangeSecondryWeopen(Res("Backwoard"), Player.SecondryWeopnPart, 1);
        Assert.Equal("1", Player.txtBulletCount.text);
        Run("press ScondrayFire\nframes 51\npress ScondrayFire\nframes 1");
        Assert.Equal(1, Count("Backwoard(Clone)"));
        Assert.Null(Player.SecondryFire);
        Player.ChangeSecondryWeopen(Res("Backwoard"), Player.SecondryWeopnPart, 1);
        Run("frames 50\npress ScondrayFire\nframes 1");
        Assert.Equal(Player.SecondryWeopnPart.transform.position, All<BasicFire>().Single().transform.position);

        // A passive magazine of 1 reaches 0 after one shot and the weapon is cleared forty frames
        // later. Re-equipped, it fires exactly one new Backwoard, and no engine errors are logged.
        Player.ChangePassiveWeopen(Res("Backwoard"), Player.PassiveFireingPart);
        Player.Magazines[2] = 1;
        Run("frames 40");
        Assert.Equal(0, Player.Magazines[2]);
        Run("frames 40");
        Assert.Null(Player.PassiveFire);
        Player.ChangePassiveWeopen(Res("Backwoard"), Player.PassiveFireingPart);
        Player.Magazines[2] = 1;
        var shots = All<classBult>().ToList();
        Run("frames 40");
        Assert.Single(All<classBult>(), b => b.name == "Backwoard(Clone)" && !shots.Contains(b));
        Assert.Equal(0, Engine.ErrorCount);
    }

    /// <summary>
    /// One MainFire shot with the sidekick gives two BasicBults; the pet's bullet has BulletFromPet
    /// 1 but is still credited to the player.
    /// </summary>
    [Fact]
    public void PetsFireWithTheMainGun()
    {
        Level("Level1", ("GameMode", "Story"), ("PassaiveWeaopn", "Sidkick"));
        Run("frames 2\npress MainFire\nframes 1");
        Assert.NotNull(Player.MyPet1);
        var fromPet = All<classBult>().Where(b => b.BulletFromPet == 1).ToArray();
        Assert.Single(fromPet);
        Assert.Same(Player.gameObject, fromPet[0].GunnerRef);
        Assert.Equal(2, Count("BasicBult(Clone)"));
    }

    /// <summary>
    /// Lit life-bar cells match current × 9 / max rounded down: 7 of 10 lights 6, 5 of 20 lights 2,
    /// and 3 of 5 lights 5. Smoke and TakingHit start once health falls to 3.
    /// </summary>
    [Fact]
    public void TakeHitLowersHealthAndLifeBarAndSmokesBelowFour()
    {
        Level("Level1");
        Run("frames 1");
        Player.TakeHit(3);
        Assert.Equal(7, Player.CurrentHealthPoints);
        Assert.Equal(3, Enumerable.Range(0, 9).Count(i => Player.LifeBar.transform.GetChild(i).GetComponent<Image>().color.a == 0));
        Assert.False(Player.DamageSmoke.isPlaying);
        Player.TakeHit(4);
        Assert.True(Player.DamageSmoke.isPlaying);
        Assert.Equal("TakingHit", Clip(Player.MyMousthSounder));

        Player.MaxHealthPoints = Player.CurrentHealthPoints = 20;
        Player.TakeHit(15);
        Assert.Equal(7, Enumerable.Range(0, 9).Count(i => Player.LifeBar.transform.GetChild(i).GetComponent<Image>().color.a == 0));
        Player.MaxHealthPoints = Player.CurrentHealthPoints = 5;
        Player.TakeHit(2);
        Assert.Equal(4, Enumerable.Range(0, 9).Count(i => Player.LifeBar.transform.GetChild(i).GetComponent<Image>().color.a == 0));
    }

    /// <summary>
    /// The shield takes the whole 25-point hit and triggers its Die animation; the next 2-point hit
    /// reaches health, and with Hitable false a 5-point hit does nothing.
    /// </summary>
    [Fact]
    public void ShieldAbsorbsAWholeHitAndUnhittableIgnoresIt()
    {
        Level("Level1");
        Run("frames 1");
        Player.StartShild();
        Player.TakeHit(25);
        Assert.Equal(10, Player.CurrentHealthPoints);
        Assert.True(Player.SheildRef.GetComponent<Animator>().IsTriggerSet("Die"));
        Player.TakeHit(2);
        Assert.Equal(8, Player.CurrentHealthPoints);
        Player.Hitable = false;
        Player.TakeHit(5);
        Assert.Equal(8, Player.CurrentHealthPoints);
    }

    /// <summary>
    /// A 10-point hit destroys the pet, saves the pushed Eye drop, shows game over and clears Alive
    /// within a frame. Submit reloads Level1, after which Player.Alive is true.
    /// </summary>
    [Fact]
    public void DeathRemovesPetsSavesDropsShowsGameOverAndSubmitRestarts()
    {
        Level("Level1", ("GameMode", "Story"), ("PassaiveWeaopn", "Sidkick"));
        Run("frames 2");
        var pet = Player.MyPet1;
        Player.CollectedDropsNames.Push("Eye");
        Player.TakeHit(10);
        Run("frames 1");
        Assert.True(pet == null);
        Assert.Equal(1, PlayerPrefs.GetInt("Eye"));
        Assert.True(Player.lblGameOver.gameObject.activeSelf);
        Assert.False(Player.Alive);
        Run("press Submit\nframes 6");
        Assert.Contains("Loading scene: Level1", Output.ToString());
        Assert.True(Player.Alive);
    }

    /// <summary>
    /// Each of these passives spawns one clone with no engine errors, and the clone is gone a frame
    /// after the pilot dies.
    /// </summary>
    [Theory]
    [InlineData("Tounge")]
    [InlineData("FrontShild")]
    public void TheTongueAndFrontShieldStartCleanAndGoWithThePilot(string passive)
    {
        Level("Level1", ("GameMode", "Story"), ("PassaiveWeaopn", passive));
        Run("frames 1");
        Assert.Equal(0, Engine.ErrorCount);
        Assert.Equal(1, Count(passive + "(Clone)"));
        Player.TakeHit(10);
        Run("frames 1");
        Assert.Equal(0, Count(passive + "(Clone)"));
    }

    [Fact]
    public void CancelAfterGameOverExitsToTheMenu()
    {
        Level("Level1");
        Run("frames 1");
        Player.TakeHit(10);
        Run("press Cancel\nframes 6");
        Assert.Equal("MainMun", Scene);
    }

    /// <summary>
    /// Pausing sets timeScale 0, shows the pause panel and holds an enemy still for twenty frames.
    /// Cancel resumes at 1 and the enemy moves left again; Submit while paused exits to MainMun
    /// with timeScale back at 1.
    /// </summary>
    [Fact]
    public void PauseFreezesPlayCancelResumesAndSubmitExits()
    {
        PlayLevel1();
        Run("frames 60\npress PauseGame\nframes 1");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Player.pnlPuseMenu.activeSelf);
        var enemy = All<EnamyContorl>().First();
        float x = enemy.transform.position.x;
        Run("frames 20");
        Assert.Equal(x, enemy.transform.position.x);
        Run("press Cancel\nframes 2");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Player.pnlPuseMenu.activeSelf);
        Assert.True(enemy.transform.position.x < x);
        Run("press PauseGame\nframes 1\npress Submit\nframes 6");
        Assert.Equal("MainMun", Scene);
        Assert.Equal(1f, Time.timeScale);
    }

    /// <summary>
    /// PassaiveON while paused reloads Level1.
    /// </summary>
    [Fact]
    public void PassiveOnInThePauseMenuRestartsTheLevel()
    {
        Level("Level1");
        Run("frames 1\npress PauseGame\nframes 1\npress PassaiveON\nframes 6");
        Assert.Contains("Loading scene: Level1", Output.ToString());
        Assert.Equal("Level1", Scene);
    }

    /// <summary>
    /// ContorlType 2 gives two players. The second has PlayerID 1, a cyan robo sprite and a health
    /// text 1350 units right of the first's. After a frame, only the first player's child at index
    /// 4 is PlayerOneMark. Horizontal1 and MainFire1 move and fire only the second player, leaving
    /// the first at -40 and one bullet in all.
    /// </summary>
    [Fact]
    public void TwoPlayersComeRecolouredWithShiftedHudReadingTheirOwnInputs()
    {
        Level("Level1", ("ContorlType", 2));
        var players = LevelCtl.thePlayers.Select(p => p.GetComponent<MainChara>()).ToArray();
        Assert.Equal(2, players.Length);
        Assert.Equal(1, players[1].PlayerID);
        Assert.Equal(new Color(0, 1, 1, 1).ToString(), players[1].Robo.transform.GetChild(3).GetComponent<SpriteRenderer>().color.ToString());
        Assert.Equal(1350f, players[1].txtHealthPoint.transform.localPosition.x - players[0].txtHealthPoint.transform.localPosition.x);
        Run("frames 1");
        Assert.Equal("PlayerOneMark", players[0].transform.GetChild(4).name);
        Assert.NotEqual("PlayerOneMark", players[1].transform.GetChild(4).name);
        Run("axis Horizontal1 1\npress MainFire1\nframes 5");
        Assert.Equal(-40f, players[0].transform.position.x, 2);
        Assert.True(players[1].transform.position.x > -40f);
        Assert.Single(All<classBult>());
    }

    /// <summary>
    /// Player one is destroyed a frame after dying and player two shows no game over; only when
    /// player two dies does its label appear.
    /// </summary>
    [Fact]
    public void WhenOneOfTwoPlayersDiesThePartnerPlaysOn()
    {
        Level("Level1", ("ContorlType", 2));
        var players = LevelCtl.thePlayers.Select(p => p.GetComponent<MainChara>()).ToArray();
        Run("frames 1");
        players[0].TakeHit(10);
        Run("frames 1");
        Assert.True(players[0] == null);
        Assert.False(players[1].lblGameOver.gameObject.activeSelf);
        players[1].TakeHit(10);
        Run("frames 1");
        Assert.True(players[1].lblGameOver.gameObject.activeSelf);
    }
}
