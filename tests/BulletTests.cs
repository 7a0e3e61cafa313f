/*
 * Loads Level1, equips or places each kind of bullet, and checks what that bullet does as frames
 * run. The checks cover cool downs set by equipping, pellet count and spread, shots held at a gun
 * part, FireArch growing and cancelling enemy bullets, BigBoom's flight and blast, and the three
 * ways a bullet ends. One frame of the level runs before any test touches the player, and the
 * frame counts below start after it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Every bullet type as written.</summary>
public class BulletTests : LevelTest
{
    /// <summary>
    /// Each row names a resource and gives the cool downs expected for the main, secondary and
    /// passive slots. The same prefab goes into all three slots, and the passive slot, equipped
    /// last, leaves its WeaponEquipedToID at 2.
    /// </summary>
    [Theory]
    [InlineData("BasicBult", 5, 1, 40)]
    [InlineData("FireArch", 50, 600, 600)]
    [InlineData("ElectroBult", 10, 3, 90)]
    [InlineData("BigBoom", 600, 20, 600)]
    public void EquippingSetsTheCoolDownOfItsSlot(string bullet, int main, int secondary, int passive)
    {
        Level("Level1");
        Run("frames 1");
        Player.ChangeMainWeopen(Res(bullet));
        Player.ChangeSecondryWeopen(Res(bullet), Player.SecondryWeopnPart);
        Player.ChangePassiveWeopen(Res(bullet), Player.PassiveFireingPart);
        Assert.Equal((main, secondary, passive), (Player.FireCoolDownLimt, Player.SecondryFireCoolDownLimt, Player.PassiveFiringRate));
        Assert.Equal(2, Res(bullet).GetComponent<classBult>().WeaponEquipedToID);
    }

    [Fact]
    public void SpreadFiresTwoToFivePelletsInAConeOfNinetyDegrees()
    {
        Level("Level1");
        Run("frames 1");
        Player.ChangeMainWeopen(Res("SpridBult"));
        Assert.Equal(5, Player.FireCoolDownLimt);
        // There are six shots, 40 frames apart. Each shot's count must be 2 to 5, so the pellets
        // of the previous shot are expected to be gone within those 42 frames.
        for (int shot = 0; shot < 6; shot++)
        {
            Run("press MainFire\nframes 2");
            var pellets = All<classBult>().Where(b => b.name == "SpridPellet(Clone)").ToArray();
            Assert.InRange(pellets.Length, 2, 5);
            // eulerAngles.z lies in 0..360, so a 45 degree cone either side of zero reads as up to
            // 45 or from 315. The 0.01 allows for float rounding.
            Assert.All(pellets, p => Assert.True(p.transform.rotation.eulerAngles.z <= 45.01f || p.transform.rotation.eulerAngles.z >= 314.99f));
            Assert.All(pellets, p => Assert.Same(Player.gameObject, p.GunnerRef));
            Run("frames 40");
        }
    }

    [Fact]
    public void LaserStaysPinnedToTheGunUntilItsBeamEnds()
    {
        Level("Level1");
        Run("frames 1");
        Player.ChangeMainWeopen(Res("Liser"));
        Assert.Equal(15, Player.FireCoolDownLimt);
        // The vertical axis moves the player for 10 frames after the shot, so equal positions show
        // that the laser follows the gun.
        Run("press MainFire\nframes 1\naxis Vertical 1\nframes 10");
        var laser = All<LiasrBult>().Single();
        Assert.Equal(Player.theHugeGun.transform.position, laser.transform.position);
        Run("frames 20");
        Assert.True(laser == null);
    }

    [Fact]
    public void ElectroShockIsPinnedAndMakesThePlayerUnhittableForItsWindow()
    {
        Level("Level1");
        Run("frames 1");
        Player.ChangeSecondryWeopen(Res("ElectroBult"), Player.SecondryWeopnPart);
        Run("press ScondrayFire\nframes 3\naxis Horizontal 1\nframes 5");
        var shock = All<ElectroBult>().Single();
        Assert.Equal(Player.SecondryWeopnPart.transform.position, shock.transform.position);
        Assert.False(Player.Hitable);
        Player.TakeHit(3);
        Assert.Equal(10, Player.CurrentHealthPoints);
        Run("frames 45");
        Assert.True(Player.Hitable);
        Assert.True(shock == null);

        Player.ChangePassiveWeopen(Res("ElectroBult"), Player.PassiveFireingPart);
        Run("axis Horizontal 0\nframes 92");
        // The 92 frames pass ElectroBult's passive rate of 90 from the theory above, so one
        // passive shock exists and sits on PassiveFireingPart.
        Assert.Equal(Player.PassiveFireingPart.transform.position, All<ElectroBult>().Single().transform.position);
    }

    [Fact]
    public void FireArchGrowsEachStepAndCancelsEnemyBullets()
    {
        Level("Level1");
        Run("frames 1");
        Player.ChangeMainWeopen(Res("FireArch"));
        Player.transform.position = new Vector3(-50, 0, 0);
        Run("press MainFire\nframes 1");
        var arch = All<FireArch>().Single();
        Run("frames 10");
        // Scale is multiplied every frame. After 10 frames y is 1.02^10 ≈ 1.219 and x is 1.01^10 ≈
        // 1.105, checked to 3 decimals.
        Assert.Equal(System.Math.Pow(1.02, 10), arch.transform.localScale.y, 3);
        Assert.Equal(System.Math.Pow(1.01, 10), arch.transform.localScale.x, 3);
        // An enemy bullet from EnamySpritsList[1]'s aFireEnamy is placed 4 units ahead of the
        // arch. Cancelling it must cost the arch one HP, from 10 to 9.
        var shot = Spawn(LevelCtl.EnamySpritsList[1].GetComponent<aFireEnamy>().FireBult.gameObject, arch.transform.position.x + 4, 0);
        Run("frames 3");
        Assert.True(shot == null);
        Assert.Equal(9, arch.HP);
    }

    [Fact]
    public void BigBoomFliesToTheCentreAndExplodes()
    {
        Level("Level1");
        Run("frames 1");
        Player.ChangeSecondryWeopen(Res("BigBoom"), Player.SecondryWeopnPart);
        Run("press ScondrayFire\nframes 2");
        var boom = All<BigBoom>().Single();
        // After 2 frames the bomb has moved one step of at most 1.6 from (-37, 16) toward the
        // origin, which it reaches within 30 more frames.
        Assert.Equal(Vector3.MoveTowards(new Vector3(-37, 16, 0), Vector3.zero, 1.6f), boom.transform.position);
        Run("frames 30");
        Assert.Equal(Vector3.zero, boom.transform.position);
        Run("frames 6");
        var blast = All<kill>().First();
        Assert.Equal(20f, blast.transform.localScale.x);
        Run("frames 50");
        Assert.True(boom == null);
    }

    [Fact]
    public void BulletsEndByLifetimeHitPointsOrTheScreenEdge()
    {
        Level("Level1");
        Run("frames 1");
        var slow = Spawn(Res("BasicBult"), 0, 0);
        slow.GetComponent<BultMove>().travalSpeed = 0;
        var edge = Spawn(Res("BasicBult"), 57, 0);
        var spent = Spawn(Res("BasicBult"), 0, 10);
        Run("frames 2");
        Assert.True(edge == null);
        Assert.Equal(0, spent.GetComponent<classBult>().reduceLifeBy(1));
        Run("frames 1");
        Assert.True(spent == null);
        // The still bullet outlives 98 frames from its spawn (2 + 1 + 95) but not 103, which
        // brackets its lifetime.
        Run("frames 95");
        Assert.False(slow == null);
        Run("frames 5");
        Assert.True(slow == null);
    }
}
