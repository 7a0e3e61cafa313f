/*
 * Spawns Level1 enemies from EnamySpritsList and the gear boss from LevelBoss, then checks damage,
 * score, drops, movement, firing and the boss's point economy. Player bullets placed with Shot
 * stand still, so a hit comes from overlap alone.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Enemies and the gear boss.</summary>
public class EnemyTests : LevelTest
{
    GameObject Gear(int index, float x, float y) => Spawn(LevelCtl.EnamySpritsList[index], x, y);

    [Fact]
    public void PlayerBulletsDamageAndAKillScoresForTheOwnerWithExplosionDropAndSound()
    {
        Level("Level1");
        Run("seed 4\nframes 1");
        var gear = Gear(0, 0, 0).GetComponent<EnamyContorl>();
        gear.transform.localScale = new Vector3(2, 2, 1);
        var shot = Shot("BasicBult", 0, 0);
        Run("frames 1");
        Assert.Equal(4, gear.HelthPoints);
        Assert.True(shot == null);
        Assert.Equal("EnemyHit", gear.GetComponent<AudioSource>().clip.name);

        var arch = Shot("FireArch", 0, 0);
        Run("frames 1");
        // The gear falls from 4 to 1 while the arch loses 4 of its 10 HP, which is the gear's
        // health before this hit.
        Assert.Equal(10 - 4, arch.GetComponent<classBult>().HP);
        Assert.Equal(1, gear.HelthPoints);

        Shot("BasicBult", 0, 0);
        Run("frames 1");
        Assert.True(gear == null);
        // The third bullet kills the gear and is expected to score 10 for the player, its
        // GunnerRef, with one explosion of scale 8.
        Assert.Equal(10, Player.PlayerScore);
        Assert.Equal(8f, All<kill>().Single().transform.localScale.x);
        Assert.Equal("EnemyDie", Clip(LevelCtl.SFX_ExtraMouth));
    }

    [Fact]
    public void DropComesWhenTheRollIsUnderItsRarity()
    {
        Level("Level1");
        Run("frames 1");
        int drops = 0;
        for (int i = 0; i < 40; i++)
        {
            var gear = Gear(0, 0, -10).GetComponent<EnamyContorl>();
            // The first 20 gears get RarityPers 0 and none may drop. The last 20 get 5 and
            // together must give exactly 20 drops.
            foreach (var d in gear.DropsList) d.RarityPers = i < 20 ? 0 : 5;
            gear.Die();
            Run("frames 1");
            drops += All<aDrop>().Length;
            // Unity's Object.Destroy takes effect at the end of the frame, so the extra frame
            // clears these drops before the next count.
            foreach (var d in All<aDrop>()) Object.Destroy(d.gameObject);
            Run("frames 1");
            if (i == 19) { Assert.Equal(0, drops); }
        }
        Assert.Equal(20, drops);
    }

    [Fact]
    public void ContactHurtsThePlayerAndKillsADieOnHitEnemyButNotOthers()
    {
        Level("Level1");
        Run("frames 1");
        var gear = Gear(0, -40, 19);
        Run("frames 1");
        // Contact costs 2 health (10 to 8) and removes a DieOnHit gear without scoring.
        Assert.Equal(8, Player.CurrentHealthPoints);
        Assert.True(gear == null);
        Assert.Equal(0, Player.PlayerScore);

        var tough = Gear(0, -40, 19).GetComponent<EnamyContorl>();
        tough.DieOnHit = false;
        tough.GetComponent<StrightMove>().travalSpeed = 0;
        Run("frames 1");
        // With DieOnHit off and speed 0, the gear stays on the player, costs 2 more health and
        // survives.
        Assert.Equal(6, Player.CurrentHealthPoints);
        Assert.False(tough == null);
    }

    [Fact]
    public void LifeSpanRemovesAnEnemy()
    {
        Level("Level1");
        Run("frames 1");
        var gear = Gear(0, 0, -20);
        gear.GetComponent<EnamyContorl>().lifeSpan = 1;
        // A lifeSpan of 1 must remove the gear after more than 49 but at most 51 frames from its
        // spawn.
        Run("frames 49");
        Assert.False(gear == null);
        Run("frames 2");
        Assert.True(gear == null);
    }

    [Fact]
    public void MoversMoveAsWritten()
    {
        Level("Level1");
        Run("frames 1");
        var straight = Gear(0, 40, 20);
        var round = Gear(2, 40, 10);
        var circle = Gear(3, 0, 0);
        var wave = Gear(4, 40, -10);
        var flat = Gear(4, 40, 10);
        flat.GetComponent<WaveMove>().waveHight = 0;
        Run("frames 10");
        Assert.Equal(10f, flat.transform.position.y);
        // After 10 frames the straight mover is at 40 − 15 × 0.2 = 37 and the round one at 40 − 35
        // × 0.2 = 33.
        Assert.Equal(new Vector3(40 - 15 * 0.2f, 20, 0), straight.transform.position);
        Assert.Equal(new Vector3(40 - 35 * 0.2f, 10, 0), round.transform.position);
        float angle = 9 * 2f * Mathf.Deg2Rad;
        // The circle mover is expected at radius 8 after 9 steps of 2 degrees: 18 degrees, about
        // (7.61, 2.47).
        Assert.Equal(new Vector3(8 * Mathf.Cos(angle), 8 * Mathf.Sin(angle), 0), circle.transform.position);
        Assert.True(wave.transform.position.x < 40 && wave.transform.position.y != -10);
    }

    [Fact]
    public void EnemiesFireOnTheirRateAndTheBulletHurtsThePlayer()
    {
        Level("Level1");
        Run("frames 1");
        var red = Gear(1, -10, 14);
        red.GetComponent<StrightMove>().travalSpeed = 0;
        Run("frames 54");
        // Held still, the red enemy fires first on the 55th frame after spawning. The bullet is on
        // layer 3 with speed 30, and within 40 frames it costs the player 1 health.
        Assert.Equal(0, Count("EnemyBult(Clone)"));
        Run("frames 1");
        var shot = All<EnemyBulet>().Single();
        Assert.Equal(3, shot.gameObject.layer);
        Assert.Equal(30f, shot.GetComponent<BultMove>().travalSpeed);
        Run("frames 40");
        Assert.Equal(9, Player.CurrentHealthPoints);
        Assert.True(shot == null);
    }

    [Fact]
    public void FrontShieldBlocksEnemyBullets()
    {
        Level("Level1");
        Run("frames 1");
        Player.ChangePassiveWeopen(Res("FrontShild"), Player.PassiveFireingPart);
        Run("frames 2");
        var shield = All<FrontShild>().Single();
        // The shield sits 3 units ahead of the gun in x. It must stop an enemy bullet placed 2
        // units in front of it and set Hit.
        Assert.Equal(Player.theHugeGun.transform.position.x + 3, shield.transform.position.x);
        var shot = Spawn(LevelCtl.EnamySpritsList[1].GetComponent<aFireEnamy>().FireBult.gameObject, shield.transform.position.x + 2, shield.transform.position.y);
        Run("frames 3");
        Assert.True(shot == null);
        Assert.Equal(10, Player.CurrentHealthPoints);
        Assert.True(shield.GetComponent<Animator>().IsTriggerSet("Hit"));
    }

    /// <summary>
    /// Level1 with seed 2, the boss spawned at (38, 0) and one frame run; the boss tests count
    /// frames from here.
    /// </summary>
    GearBossController Boss()
    {
        Level("Level1");
        Run("seed 2\nframes 1");
        var boss = Spawn(LevelCtl.LevelBoss, 38, 0).GetComponent<GearBossController>();
        Run("frames 1");
        return boss;
    }

    /// <summary>
    /// Each row gives a health, the least and most points gained at once, and the frames between
    /// gains. PointsToSpend stays at -100 for 299 frames, then gains come on frame 300 and again
    /// interval + 1 frames later (for example 4 to 6 points at health 60, then 251 frames on).
    /// Below 50 health the animator speed is 0.8.
    /// </summary>
    [Theory]
    [InlineData(100, 2, 2, 300)]
    [InlineData(80, 3, 4, 300)]
    [InlineData(60, 4, 6, 250)]
    [InlineData(40, 6, 8, 180)]
    public void GearBossEarnsPointsByHealthBand(int health, int min, int max, int interval)
    {
        var boss = Boss();
        boss.HelthPoints = health;
        boss.PointsToSpend = -100;
        Run("frames 299");
        Assert.Equal(-100, boss.PointsToSpend);
        Run("frames 1");
        Assert.InRange(boss.PointsToSpend + 100, min, max);
        int after = boss.PointsToSpend;
        Run($"frames {interval}");
        Assert.Equal(after, boss.PointsToSpend);
        Run("frames 1");
        Assert.NotEqual(after, boss.PointsToSpend);
        Assert.Equal(health < 50 ? 0.8f : 1f, boss.GetComponent<Animator>().speed);
    }

    [Fact]
    public void GearBossSpendsOnHugeGearChargeAndGuard()
    {
        var boss = Boss();
        boss.PointsToSpend = 10;
        Run("frames 312");
        // With 10 points, 312 frames must leave 2 points, one HugeGear and three BossEgg objects.
        Assert.Equal(2, boss.PointsToSpend);
        Assert.Equal(1, Count("HugeGear(Clone)"));
        Assert.Equal(3, Count("BossEgg(Clone)"));

        boss.PointsToSpend = 0;
        Run("frames 300");
        Assert.True(boss.GetComponent<Animator>().IsTriggerSet("Gard"));
        Assert.Equal(0, boss.PointsToSpend);

        boss.PointsToSpend = 3;
        Run("frames 305");
        Assert.Equal(0, boss.PointsToSpend);
        // With 3 points the boss charges: HittingDamage goes up to 4, and it is back to 1 fifty
        // frames later.
        Assert.Equal(4, boss.HittingDamage);
        Run("frames 50");
        Assert.Equal(1, boss.HittingDamage);
    }

    [Fact]
    public void ArmedPartBlocksDamageAndLowLifeComesBelowTwentyPercent()
    {
        var boss = Boss();
        Shot("BasicBult", 31, 5);
        Run("frames 1");
        // A bullet at (31, 5) hits the armed part, so health stays 100 and ArmedHit plays.
        Assert.Equal(100, boss.HelthPoints);
        Assert.Equal("ArmedHit", boss.GetComponent<AudioSource>().clip.name);

        boss.HelthPoints = 21;
        var big = Shot("FireArch", 44, 0);
        big.GetComponent<classBult>().DamageDoing = 2;
        Run("frames 1");
        // A 2 damage hit takes 21 to 19, below 20 percent of the starting 100, so LowLife is set.
        Assert.Equal(19, boss.HelthPoints);
        Assert.True(boss.GetComponent<Animator>().IsTriggerSet("LowLife"));
    }

    [Fact]
    public void GearBossDeathCompletesTheStage()
    {
        // In Story mode with LevelCompleted 0, the boss's death must set Die, remove it within 30
        // frames, show lblStageCompleted and store LevelCompleted as 1.
        Level("Level1", ("GameMode", "Story"), ("LevelCompleted", 0));
        Run("frames 1");
        var boss = Spawn(LevelCtl.LevelBoss, 38, 0).GetComponent<GearBossController>();
        boss.HelthPoints = 1;
        Shot("BasicBult", 44, 0);
        Run("frames 2");
        Assert.True(boss.GetComponent<Animator>().IsTriggerSet("Die"));
        Run("frames 30");
        Assert.True(boss == null);
        Assert.True(Player.lblStageCompleted.gameObject.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("LevelCompleted"));
    }
}
