/*
 * Covers Level2, Level3 and some Level1 cases. Enemies and bosses are spawned from the level
 * controller's lists and player bullets are placed with Shot. The tests then check positions,
 * health, animator flags, clips and counts after set numbers of frames. Many tests first fix a
 * speed, health, parent or PointsToSpend so that only one behaviour decides the result.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Level2 and Level3: waves and boss, movers, special enemies, bosses, arcade, water.</summary>
public class Level23Tests : LevelTest
{
    GameObject Enemy(int index, float x, float y) => Spawn(LevelCtl.EnamySpritsList[index], x, y);

    /// <summary>
    /// At HardnessLevel 2 the first wave enemy appears on exactly frame 50 or 350, with 5 more than
    /// the row's health. The boss is then awaited in up to 20 runs of 500 frames and must bring
    /// BossMusic.
    /// </summary>
    [Theory]
    [InlineData("Level2", "BlueFalcon(Clone)", 50, 4)]
    [InlineData("Level3", "BasicShip(Clone)", 350, 5)]
    public void WavesThenTheBossWithItsMusic(string level, string first, int frames, int health)
    {
        Level(level, ("HardnessLevel", 2));
        Run($"frames {frames - 1}");
        Assert.Equal(0, Count(first));
        Run("frames 1");
        Assert.Equal(health + 5, All<EnamyContorl>().Single(e => e.name == first).HelthPoints);
        string boss = LevelCtl.LevelBoss.name + "(Clone)";
        for (int i = 0; i < 20 && Count(boss) == 0; i++) Run("frames 500");
        Assert.Equal(1, Count(boss));
        Assert.Equal("BossMusic", Clip(LevelCtl.GetComponent<AudioSource>()));
    }

    [Fact]
    public void PurpleFalconAvoidsBulletsThroughItsSensorAndOtherColoursIgnoreIt()
    {
        Level("Level2");
        Run("frames 1");
        var purple = Enemy(2, 30, 10);
        var blue = Enemy(0, 30, -10);
        Run("frames 1");
        Assert.True(purple.GetComponent<Animator>().GetBool("Purpule"));
        // Bullets at x 22, 8 units in front of both enemies, touch neither body, so both keep 4
        // health. Only the purple one starts avoiding, moving 0.5 down in 2 frames.
        Shot("BasicBult", 22, 10);
        Shot("BasicBult", 22, -10);
        Run("frames 2");
        Assert.True(purple.GetComponent<Avoider>().inAvoiding);
        Assert.Equal(4, purple.GetComponent<EnamyContorl>().HelthPoints);
        Assert.Equal(4, blue.GetComponent<EnamyContorl>().HelthPoints);
        Assert.Equal(10 - 0.5f, purple.transform.position.y, 2);
        Shot("BasicBult", blue.transform.position.x, -10);
        Run("frames 1");
        Assert.Equal(3, blue.GetComponent<EnamyContorl>().HelthPoints);
    }

    [Fact]
    public void BombCarrierDropsItsBombOverThePlayerAndGetsANewOne()
    {
        Level("Level2");
        Run("frames 1");
        var carrier = Enemy(4, -44, 28).GetComponent<BoomCarrior>();
        var bomb = carrier.theBoomCarriorRef;
        var core = bomb.transform.GetChild(0).gameObject;
        Run("frames 2");
        // Two frames after spawning, the carrier has set DropBoom, unparented its bomb and sped up
        // to 13. Boom plays 6 frames later.
        Assert.True(carrier.GetComponent<Animator>().IsTriggerSet("DropBoom"));
        Assert.Null(bomb.transform.parent);
        Assert.Equal(13f, carrier.GetComponent<StrightMove>().travalSpeed);
        Run("frames 6");
        Assert.Equal("Boom", Clip(LevelCtl.SFX_ExtraMouth));
        Run("frames 25");
        Assert.True(core == null);
        // Within 25 more frames the old core is gone. A new bomb then hangs under the carrier, the
        // carrier's speed is back to 10, and the new core's MotherShip is the carrier.
        Assert.NotSame(bomb, carrier.theBoomCarriorRef);
        Assert.Same(carrier.transform, carrier.theBoomCarriorRef.transform.parent);
        Assert.Equal(10f, carrier.GetComponent<StrightMove>().travalSpeed);
        Assert.Same(carrier, carrier.theBoomCarriorRef.transform.GetChild(0).GetComponent<theBoomScript>().MotherShip);
    }

    [Theory]
    [InlineData(0, 50)]
    [InlineData(30, 0)]
    public void BombDamageFallsTwoPerUnitOfDistance(float distance, int damage)
    {
        Level("Level2");
        Run("frames 1");
        Player.CurrentHealthPoints = 100;
        var core = Enemy(4, 40, 25).GetComponent<BoomCarrior>().theBoomCarriorRef.transform.GetChild(0).gameObject;
        core.transform.SetParent(null);
        // The collider's half width is 2d + 0.5, so it just reaches a player 2d away. With d = 0
        // the full 50 damage lands; with d = 30 the core is 60 away and deals none.
        core.GetComponent<BoxCollider2D>().size = new Vector2(4 * distance + 1, 1);
        core.transform.position = Player.transform.position + new Vector3(distance * 2, 0, 0);
        Run("frames 1");
        Assert.Equal(100 - damage, Player.CurrentHealthPoints);
    }

    [Fact]
    public void BombCarrierGearOnlyScratchesAndItsObjectsDieWithIt()
    {
        Level("Level2");
        Run("frames 1");
        var carrier = Enemy(4, 40, 25).GetComponent<BoomCarrior>();
        Run("frames 1");
        // The carrier's Gear child alone, placed 4 units above the player, costs 1 health.
        // Destroying the carrier removes the detached bomb within 2 frames.
        Find("BoomCarrior(Clone)/Gear").transform.position = Player.transform.position + new Vector3(0, 4, 0);
        Run("frames 1");
        Assert.Equal(9, Player.CurrentHealthPoints);
        var bomb = carrier.theBoomCarriorRef;
        bomb.transform.SetParent(null);
        Object.Destroy(carrier.gameObject);
        Run("frames 2");
        Assert.True(bomb == null);
    }

    [Fact]
    public void LaserKillerBurnsThroughItsLaserAndLeavesABigCloud()
    {
        Level("Level3");
        Run("frames 1");
        var killer = Enemy(3, -20, -10);
        killer.GetComponent<StrightMove>().travalSpeed = 0;
        Run("frames 2");
        Assert.Equal(8, Player.CurrentHealthPoints);
        killer.GetComponent<LaserKiller>().Die();
        Run("frames 1");
        // Held still, the laser killer costs 2 health in 2 frames, and its death leaves a kill
        // object of scale 15.
        Assert.Equal(15f, All<kill>().Single().transform.localScale.x);
    }

    [Fact]
    public void WarningShipIsUnhittableWhileItWarns()
    {
        Level("Level3");
        Run("frames 1");
        var ship = Enemy(7, 30, 10);
        ship.GetComponent<StrightMove>().travalSpeed = 0;
        Assert.True(ship.GetComponent<Animator>().GetBool("Worning"));
        Run("frames 3");
        Shot("BasicBult", 30, 10);
        Run("frames 2");
        // While Worning is set a hit does nothing (health 5). Sixty frames later the flag is off
        // and the same shot takes the ship to 4.
        Assert.Equal(5, ship.GetComponent<EnamyContorl>().HelthPoints);
        Run("frames 60");
        Assert.False(ship.GetComponent<Animator>().GetBool("Worning"));
        Shot("BasicBult", 30, 10);
        Run("frames 2");
        Assert.Equal(4, ship.GetComponent<EnamyContorl>().HelthPoints);
    }

    [Theory]
    [InlineData(1, false)]
    [InlineData(3, true)]
    public void BossEggsSpawnAnEnemyAndTheMiniBossOnlyFromHardnessThree(int hardness, bool miniBoss)
    {
        Level("Level1", ("HardnessLevel", hardness));
        Run("seed 3\nframes 1");
        var egg = LevelCtl.LevelBoss.GetComponent<GearBossController>().SecondryGearAttack[2];
        int spawned = 0, minis = 0;
        // Sixty eggs are killed. The non-egg enemies they leave must total 5 to 35, and
        // MiniGearBoss may appear only at hardness 3, where that prefab must not be a StageBoos.
        for (int i = 0; i < 60; i++)
        {
            Spawn(egg, 20, 0).GetComponent<BossEggs>().Die();
            Run("frames 1");
            spawned += All<EnamyContorl>().Count(e => e.name != "BossEgg(Clone)");
            minis += Count("MiniGearBoss(Clone)");
            foreach (var e in All<EnamyContorl>()) Object.Destroy(e.gameObject);
            Run("frames 1");
        }
        Assert.InRange(spawned, 5, 35);
        Assert.Equal(miniBoss, minis > 0);
        if (miniBoss) Assert.False(egg.GetComponent<BossEggs>().PossibleSponEnamy[2].GetComponent<BossContorl>().StageBoos);
    }

    [Fact]
    public void MoversFollowTheTargetAndTheTurretAimsAndFires()
    {
        Level("Level3");
        Run("frames 1");
        var ship = Enemy(2, 20, 10);
        ship.GetComponent<StrightMove>().travalSpeed = 0;
        Run("frames 2");
        var turret = ship.transform.GetChild(ship.transform.childCount - 1);
        var gun = ship.GetComponent<GunFallow>() ?? turret.GetComponent<GunFallow>();
        Vector3 away = gun.transform.position - Player.transform.position;
        // The gun, on the ship or its last child, holds the angle in degrees of gun minus player,
        // checked to 2 decimals.
        Assert.Equal(Mathf.Atan2(away.y, away.x) * Mathf.Rad2Deg, gun.angle, 2);
        Run("frames 50");
        var shot = All<EnemyBulet>().Single();
        Vector3 before = shot.transform.position;
        Run("frames 5");
        Assert.True((shot.transform.position - Player.transform.position).magnitude < (before - Player.transform.position).magnitude);

        var rocket = Spawn(Object.FindObjectOfType<level3>().LevelBoss.GetComponent<TheShipBoss>().newRocketRef, 20, -10).GetComponent<FallowObject>();
        rocket.MoveToTarget = true;
        Run("frames 10");
        // With MoveToTarget set, 10 frames move the rocket 5 units straight toward the player.
        Assert.Equal(Vector3.MoveTowards(new Vector3(20, -10, 0), Player.transform.position, 5f), rocket.transform.position);

        Object.Destroy(rocket.gameObject);
        Object.Destroy(Player.gameObject);
        Run("frames 2");
        // After the player is destroyed, 2 more frames must log no engine error.
        Assert.Equal(0, Engine.ErrorCount);
    }

    LasirBall Ball()
    {
        Level("Level2");
        Run("seed 7\nframes 1");
        var ball = Spawn(LevelCtl.LevelBoss, 38, 0).GetComponent<LasirBall>();
        Run("frames 1");
        return ball;
    }

    [Fact]
    public void LasirBallHealsFirstThenSpendsOnDeathFireAndTheBigLaser()
    {
        var ball = Ball();
        ball.UpperShild.GetComponent<EnamyContorl>().HelthPoints = 0;
        ball.BottomShild.GetComponent<EnamyContorl>().HelthPoints = 0;
        Run("frames 100");
        ball.HelthPoints = 95;
        ball.PointsToSpend = 30;
        Run("frames 100");
        // With both shields down, health 95 and 30 points, 100 frames bring health to 120 with 12
        // to 14 points left, so healing is bought first.
        Assert.Equal(120, ball.HelthPoints);
        Assert.InRange(ball.PointsToSpend, 12, 14);

        ball.HelthPoints = 95;
        ball.PointsToSpend = 11;
        Run("frames 201");
        // Eleven points bring DeathFire within 201 frames and one StrongBullet 20 frames later.
        // Seven points then turn LaserCollider horizontal for the big laser and vertical again 60
        // frames on.
        Assert.True(ball.GetComponent<Animator>().IsTriggerSet("DeathFire"));
        Run("frames 20");
        Assert.Equal(1, Count("StrongBullet(Clone)"));

        ball.PointsToSpend = 7;
        Run("frames 181");
        Assert.Equal(CapsuleDirection2D.Horizontal, ball.LaserCollider.direction);
        Run("frames 60");
        Assert.Equal(CapsuleDirection2D.Vertical, ball.LaserCollider.direction);
    }

    [Fact]
    public void LasirBallGuardHealsFiveThenDropsWithALine()
    {
        var ball = Ball();
        Run("frames 49");
        Assert.True(ball.GetComponent<aFireEnamy>().enabled);
        // Gives 3 points per 201 frames, for at most 40 rounds, until ShildUp. The guard then
        // heals 5 in one round and drops in the next with BultsLine.
        for (int i = 0; i < 40 && !ball.GetComponent<Animator>().GetBool("ShildUp"); i++)
        {
            ball.PointsToSpend = 3;
            Run("frames 201");
        }
        Assert.True(ball.GetComponent<Animator>().GetBool("ShildUp"));
        int health = ball.HelthPoints;
        Run("frames 201");
        Assert.Equal(health + 5, ball.HelthPoints);
        Run("frames 201");
        Assert.False(ball.GetComponent<Animator>().GetBool("ShildUp"));
        Assert.True(ball.GetComponent<Animator>().IsTriggerSet("BultsLine"));
    }

    [Fact]
    public void LosingBothShieldsHealsAndTheSecondGivesPoints()
    {
        var ball = Ball();
        ball.UpperShild.GetComponent<EnamyContorl>().HelthPoints = 1;
        // Breaking the upper shield brings health to 120; losing the bottom one as well brings
        // 140, 10 points and a horizontal laser.
        Shot("BasicBult", 34, 8, 3);
        Run("frames 17");
        Assert.Equal(120, ball.HelthPoints);
        Assert.True(ball.UpperShild == null);
        ball.PointsToSpend = 0;
        ball.BottomShild.GetComponent<EnamyContorl>().HelthPoints = 0;
        Run("frames 17");
        Assert.Equal(140, ball.HelthPoints);
        Assert.Equal(10, ball.PointsToSpend);
        Assert.Equal(CapsuleDirection2D.Horizontal, ball.LaserCollider.direction);
    }

    TheShipBoss ShipBoss()
    {
        Level("Level3");
        Run("frames 1");
        var boss = Spawn(LevelCtl.LevelBoss, 38, 0).GetComponent<TheShipBoss>();
        Run("frames 1");
        return boss;
    }

    [Fact]
    public void ShipBossEyeTracksAndItsLaserFiresOnlyWhileThePlayerIsInFront()
    {
        var boss = ShipBoss();
        Run("frames 1");
        Vector3 d = boss.transform.position - Player.transform.position;
        // The eye's local x is the angle of boss minus player, in degrees, negated and divided by
        // 180.
        Assert.Equal(-Mathf.Atan2(d.y, d.x) * Mathf.Rad2Deg / 180, boss.EyeBlack.transform.localPosition.x, 3);
        Run("frames 50");
        var laser = All<EnemyBulet>().Single(b => b.name == "BossLaser(Clone)");
        Assert.Same(boss.EyeBlack.transform, laser.transform.parent);
        Assert.Equal(5, laser.GetComponent<SpriteRenderer>().sortingLayerID);

        Player.transform.position = new Vector3(30, 28, 0);
        Run("frames 200");
        // With the player at (30, 28), 200 frames take PlayerLocation under -10 and leave no
        // BossLaser.
        Assert.True(boss.PlayerLocation < -10);
        Assert.Equal(0, Count("BossLaser(Clone)"));
    }

    [Fact]
    public void ShipBossRocketsLaunchHomeAndRefill()
    {
        var boss = ShipBoss();
        var rocket = boss.LunchingMissle;
        // At spawn one rocket is already launched: unparented, speed 1, RocketLaunch playing, and
        // 2 left in RocketsHolders.
        Assert.Null(rocket.transform.parent);
        Assert.Equal(2, boss.RocketsHolders.transform.childCount);
        Assert.Equal("RocketLaunch", Clip(boss.myMouth2));
        Assert.Equal(1f, rocket.GetComponent<StrightMove>().travalSpeed);
        Run("frames 101");
        Assert.Equal(0f, rocket.GetComponent<StrightMove>().travalSpeed);
        Assert.True(rocket.GetComponent<FallowObject>().MoveToTarget && rocket.GetComponent<FallowObject>().LookAtTarget);
        float distance = (rocket.transform.position - Player.transform.position).magnitude;
        Run("frames 10");
        // After 101 frames the rocket stops flying straight and homes, closing 5 units in 10
        // frames.
        Assert.Equal(distance - 5, (rocket.transform.position - Player.transform.position).magnitude, 2);
        Run("frames 87");
        Assert.Equal(2, boss.RocketsHolders.transform.childCount);
        Run("frames 1");
        Assert.Equal(3, boss.RocketsHolders.transform.childCount);
        // The third holder returns 199 frames after spawn at local (0, 6, 0). Eighty frames later
        // the rocket is gone and a new one is launching.
        Assert.Equal(new Vector3(0, 6, 0), boss.RocketsHolders.transform.GetChild(2).localPosition);
        Run("frames 80");
        Assert.True(rocket == null);
        Assert.NotNull(boss.LunchingMissle);
        Assert.Equal(2, boss.RocketsHolders.transform.childCount);
    }

    [Fact]
    public void ShipBossBrainTakesTripleDamageAndLowLifeComesBelowTwentyPercent()
    {
        var boss = ShipBoss();
        boss.HelthPoints = 60;
        Shot("BasicBult", 29.5f, 4, 2);
        Run("frames 1");
        // Two damage on the brain costs 3 × 2 = 6, taking 60 to 54, and sets BrainHit and LowLife.
        Assert.Equal(54, boss.HelthPoints);
        Assert.True(boss.GetComponent<Animator>().IsTriggerSet("BrainHit"));
        Assert.True(boss.GetComponent<Animator>().IsTriggerSet("LowLife"));
        Assert.Equal("BrainHit", Clip(boss.myMouth2));
    }

    [Fact]
    public void ArcadeKeepsThePlayerThroughTheLevelsToTheHighScoreAndCredits()
    {
        Level("Level1", ("GameMode", "ARC"), ("ArcHighestScore", 100));
        Run("frames 1");
        var player = Player;
        // In ARC mode each StageCompletedTrigger loads the next level within 5 frames, keeping the
        // same MainChara. After Level3 the score of 250 replaces the high score of 100, and
        // Cridets has no player.
        player.StageCompletedTrigger();
        Run("frames 5");
        Assert.Equal("Level2", Scene);
        Assert.Same(player, Player);
        Assert.Same(player.gameObject, LevelCtl.thePlayers.Single());
        player.PlayerScore = 250;
        player.StageCompletedTrigger();
        Run("frames 5");
        Assert.Equal("Level3", Scene);
        Assert.Same(player, Player);
        player.StageCompletedTrigger();
        Run("frames 5");
        Assert.Equal(250, PlayerPrefs.GetInt("ArcHighestScore"));
        Assert.Equal("Cridets", Scene);
        Assert.Null(Player);
    }

    [Fact]
    public void GroundLeavesNoHoleOnScreenThroughAWholeCycle()
    {
        Level("Level1");
        var ground = Find("BackGround").transform;
        for (int step = 0; step < 20; step++)
        {
            Run("frames 100");
            float[] xs = Enumerable.Range(0, ground.childCount).Select(i => ground.GetChild(i).position.x).ToArray();
            // Every 100 frames over 2000, each whole x from -53 to 53 must lie within 20.01 of
            // some ground piece.
            for (int x = -53; x <= 53; x++) Assert.Contains(xs, p => System.Math.Abs(p - x) <= 20.01f);
        }
    }

    [Fact]
    public void GroundScrollsAndWrapsAndWaterPlaysTheFootEffectAndSplashesDrops()
    {
        Level("Level2");
        Run("frames 1");
        var piece = Find("BackGround/Ground0").transform;
        float x = piece.position.x;
        Run("frames 10");
        // The piece moves 5 × 0.02 × 10 = 1 unit in 10 frames. Placed at -114, it wraps to 73.33.
        Assert.Equal(x - 5 * 0.02f * 10, piece.position.x, 3);
        piece.position = new Vector3(-114, -27, 0);
        Run("frames 1");
        Assert.Equal(53.33f + 20, piece.position.x, 1);

        Run("axis Vertical -1\nframes 40");
        // Moving down makes WaterSlash clones, with a kill object under FootEffectLocator; moving
        // back up and waiting clears them.
        Assert.True(Count("WaterSlash(Clone)") > 0);
        Assert.Same(Player.FootEffectLocator.transform, All<kill>().First().transform.parent);
        Run("axis Vertical 1\nframes 30\naxis Vertical 0\nframes 25");
        Assert.Equal(0, Count("WaterSlash(Clone)"));

        var drop = Spawn(LevelCtl.EnamySpritsList[0].GetComponent<EnamyContorl>().DropsList[0].gameObject, 20, -21);
        Run("frames 2");
        Assert.True(Count("WaterSplash(Clone)") >= 1);
        Assert.Equal("Water", All<kill>().First(k => k.name == "WaterSplash(Clone)").transform.parent.name);
    }
}
