/*
 * Drives a boss that spends a growing pool of points on actions. FixedUpdate waits IntervalLong
 * physics steps and adds points scaled by remaining health. It then either runs a raised guard
 * (heal, then lower it and fire) or picks one action in priority order: heal, guard, death fire,
 * big laser, line fire, or gathering more points. Most actions only set Animator triggers, while
 * the public methods are entry points for other objects. Shield loss comes in through
 * LoseUperSheild and LoseBottomShild, which add health and points.
 */
using UnityEngine;

public class LasirBall : BossContorl
{

    public AudioSource MySecondMouth;

    public AudioClip LasirFireClip;
    public AudioClip RapidFire;
    public AudioClip SheildUp;
    public AudioClip DeathFireClip;
    public AudioClip HealUpClip;

    public GameObject UpperShild, BottomShild;
    public Transform MainFireLocator;

    /// <summary>
    /// ActionTime counts FixedUpdate steps toward the next action tick and resets to 0 each time a
    /// tick runs.
    /// </summary>
    int ActionTime = 0, GearFirePeriod = 0;
    int IntervalLong = 200;
    /// <summary>
    /// Pool of action points: it rises every action tick and when both shields are gone, and falls
    /// by each action's cost below.
    /// </summary>
    public int PointsToSpend = 0;
    bool GardIsUp = false;
    /// <summary>
    /// Guard length counted in action ticks: with 2, the first tick after GardON heals and the
    /// second lowers the guard.
    /// </summary>
    int GardPeriodLength = 2;
    int GardPeriodLengthCounter = 0;
    int HealthBeforeLastAction;

    /// <summary>
    /// Point costs per action; FixedUpdate compares PointsToSpend against these in a fixed priority
    /// order.
    /// </summary>
    const int LINE_FIRE = 6;
    const int GARD_ON = 10;
    const int BIG_LASER_FIRE = 14;
    const int DEATH_FIRE = 18;
    const int HEALLING = 25;

    bool UpperShildON = true;
    bool LowerShildON = true;

    public GameObject EasyBullete, MidBullete, StrongBullete;

    public CapsuleCollider2D LaserCollider;
    // Use this for initialization
    void Start()
    {
        base.Start();
        HealthBeforeLastAction = HelthPoints;
    }

    // Update is called once per frame
    void Update()
    {
        // Triggers every frame while a shield sits at 0 health or below; the animation is expected
        // to call LoseUperSheild/LoseBottomShild, which clear the flags.
        if(UpperShildON && UpperShild.GetComponent<EnamyContorl>().HelthPoints <= 0){
            GetComponent<Animator>().SetTrigger("UpperShildDwn");
        }else if(LowerShildON && BottomShild.GetComponent<EnamyContorl>().HelthPoints <= 0){
            GetComponent<Animator>().SetTrigger("LowerShildDwn");
        }
    }

    private void FixedUpdate()
    {
        // One action tick every IntervalLong + 1 steps: with 200, the steps that find ActionTime
        // at 0..199 only count up, and the next step acts.
        if (ActionTime < IntervalLong)
        {
            ActionTime++;
            return;
        }
        ActionTime = 0;
        // Income grows as health falls. From 80 down the interval shortens to 150, and at 60 or
        // below to 100 with the animator slowed to 0.8. No branch restores 200, so healing back
        // above 80 keeps the shorter interval.
        if (HelthPoints > 90)
        {
            PointsToSpend += Random.Range(7, 10);
        }
        else if (HelthPoints > 80)
        {
            PointsToSpend += Random.Range(8, 15);
        }
        else if (HelthPoints > 60)
        {
            PointsToSpend += Random.Range(9, 18);
            IntervalLong = 150;
            Debug.LogWarning("INTERVAL 150");
        }
        else
        {
            PointsToSpend += Random.Range(10, 20);
            GetComponent<Animator>().speed = .8f;
            IntervalLong = 100;
            Debug.LogWarning("INTERVAL 100");
        }

        // While guarded, points still accrue but no other action runs: the first tick heals 5, and
        // the tick that reaches GardPeriodLength lowers the guard through GardOFF.
        if (GardIsUp)
        {
            GardPeriodLengthCounter++;//2 Second of GardOn
            if (GardPeriodLengthCounter >= GardPeriodLength)
            {
                GardPeriodLengthCounter = 0;
                GardOFF();
            }
            else
            {
                HelthPoints += 5;
                GetComponent<Animator>().SetTrigger("Heal");
                MyMouth.clip = HealUpClip;
                MyMouth.Play();
            }
            return;
        }

        // Roll 0..99, used only by the guard branch, which gives it a 10% chance per tick.
        int ActionEchiv = Random.Range(0, 100);

        // Branches are checked in order, so healing always wins once 25 points are banked.
        // Example: at 95 health with 0 points, a tick adds 7..9, say 8; 8 passes none of the first
        // four checks but exceeds 6, so a line fire usually follows and leaves 2.
        if (PointsToSpend >= HEALLING)
        {
            HelthPoints += HEALLING;
            PointsToSpend -= HEALLING;
            GetComponent<Animator>().SetTrigger("Heal");
            Debug.LogWarning("Action spend: HEALLING +25" + PointsToSpend);
        }else if (ActionEchiv < 10 && PointsToSpend >= GARD_ON && !GardIsUp && (LowerShildON || UpperShildON))
        {
            GardON();
            PointsToSpend -= GARD_ON;
            Debug.LogWarning("Action spend: GARD_ON" + PointsToSpend);
        }else if (PointsToSpend >= DEATH_FIRE)
        {
            PointsToSpend -= DEATH_FIRE;
            FireDeathBullet();
        }else if (PointsToSpend >= BIG_LASER_FIRE)
        {
            PointsToSpend -= BIG_LASER_FIRE;
            BigLaserFire();
            Debug.LogWarning("Action spend: BIG LASER" + PointsToSpend);
        }else if (PointsToSpend > LINE_FIRE)
        {
            // Random.Range(1,10) yields 1..9, so 8 or 9 (2 in 9) banks 3 extra points instead of
            // firing.
            if(Random.Range(1,10) > 7)
            {
                PointsToSpend += 3;
                Debug.LogWarning("Action SAVE points" + PointsToSpend);
            }
            else
            {
                FireLine();
                PointsToSpend -= LINE_FIRE;
                Debug.LogWarning("Action spend: LINE FIRE" + PointsToSpend);
            }
        }else
        {
            // With 6 points or fewer the boss gathers more, faster as shields are lost: 2 with
            // both, 4 with one, 6 with none.
            if(UpperShildON && LowerShildON)
            {
                PointsToSpend += 2;
            }else if(UpperShildON || LowerShildON)
            {
                PointsToSpend += 4;
            }
            else if(!UpperShildON && !LowerShildON)
            {
                PointsToSpend += 6;
            }
            Debug.LogWarning("Action GET" + PointsToSpend);
        }
    }

    /// <summary>
    /// Turns the laser capsule horizontal; BigLaserOFF turns it back to vertical.
    /// </summary>
    void BigLaserFire()
    {
        LaserCollider.direction = CapsuleDirection2D.Horizontal;
        GetComponent<Animator>().SetTrigger("LaserFire");
    }
    public void BigLaserOFF()
    {
        LaserCollider.direction = CapsuleDirection2D.Vertical;
    }
    /// <summary>
    /// Resets the guard counter so GardPeriodLength is counted from this tick; the GardIsUp check
    /// keeps a repeat call from replaying the sound.
    /// </summary>
    void GardON()
    {
        if (!GardIsUp)
        {
            GetComponent<Animator>().SetBool("ShildUp", true);
            GardPeriodLengthCounter = 0;
            GardIsUp = true;
            MySecondMouth.clip = SheildUp;
            MySecondMouth.Play();
        }
    }
    /// <summary>
    /// Ending the guard fires a line without spending points.
    /// </summary>
    void GardOFF()
    {
        GetComponent<Animator>().SetBool("ShildUp", false);
        GardIsUp = false;
        FireLine();
    }

    /// <summary>
    /// Below 75 health the idle fire component switches to the MidBullete bullet; nothing here
    /// switches it back if health rises again.
    /// </summary>
    void FireLine(int FireCount = 1)
    {
        if(HelthPoints < 75){
            GetComponent<aFireEnamy>().FireBult = MidBullete.GetComponent<EnemyBulet>();
        }
        MyMouth.clip = RapidFire;
        MyMouth.Play();
        GetComponent<Animator>().SetTrigger("BultsLine");
    }
    void FireDeathBullet()
    {
        GetComponent<Animator>().SetTrigger("DeathFire");
    }
    /// <summary>
    /// Update only sets the animator trigger; this clears the flag. Losing the second shield earns
    /// 10 points, and each loss also adds 20 health before the shield object is told to die.
    /// </summary>
    public void LoseUperSheild()
    {
        Debug.Log("LoseUperSheild");
        UpperShildON = false;
        if(!LowerShildON)
        {
            PointsToSpend += 10;
        }
        HelthPoints += 20;
        UpperShild.GetComponent<EnamyContorl>().Die();
    }
    /// <summary>
    /// Same as LoseUperSheild for the lower shield, plus an immediate big laser that costs no
    /// points.
    /// </summary>
    public void LoseBottomShild()
    {
        Debug.Log("LoseBottomShild");
        LowerShildON = false;
        if (!UpperShildON)
        {
            PointsToSpend += 10;
        }
        HelthPoints += 20;
        BigLaserFire();
        BottomShild.GetComponent<EnamyContorl>().Die();
    }
    /// <summary>
    /// Creates the death bullet at MainFireLocator; FireDeathBullet only sets the animation
    /// trigger.
    /// </summary>
    void FireDeath()
    {
        Instantiate(StrongBullete, MainFireLocator.position, Quaternion.identity);
        MySecondMouth.clip = DeathFireClip;
        MySecondMouth.Play();
    }
    /// <summary>
    /// Enables the aFireEnamy component whose bullet FireLine swaps.
    /// </summary>
    public void StartIdleFire() { 
        GetComponent<aFireEnamy>().enabled = true;
    }
    public void PlayLaserFireClip()
    {
        MySecondMouth.clip = LasirFireClip;
        MySecondMouth.Play();
    }
}
