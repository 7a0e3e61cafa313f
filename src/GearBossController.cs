/*
 * Boss that acts on a fixed-step clock. Every 100 steps it fires one small gear, and at each
 * action interval it earns random points by health band and spends them on the most expensive move
 * it can afford. Moves costing 10, 5 and 2 points are the huge-gear fire, the charge, and the
 * guard with a small gear; the huge gear and the charge only set animator triggers. The remaining
 * private methods fire the main bullet, switch contact damage and play sounds, and nothing in this
 * class calls them.
 */
using System.Collections.Generic;
using UnityEngine;

public class GearBossController : BossContorl
{
    public GameObject MainFireBult;
    public GameObject[] SecondryGearAttack;
    public AudioClip AssampleSound;
    public AudioClip ArmedHit;

    public AudioClip AttackSound;
    public AudioClip ChargeStartUPClip;
    public AudioSource MySecondMouth;
    List<int> ActionPerformed = new List<int>();
    Animator TheBoss;
    int ActionTime = 0;

    int GearFirePeriod = 0;
    int IntervalLong = 300;
    public int PointsToSpend = 0;


    
    const int FIRE_NORMAL_GEAR = 1;
    const int FIRE_HUGE_GEAR = 10;
    const int GARD_ON = 2;
    const int CHARGE_ATTACK = 5;
    private void Start()
    {
        base.Start();
        TheBoss = GetComponent<Animator>();
    }

    private void FixedUpdate()
    {
        if (BossDead)
            return;
        // The periodic gear always uses index 2 (the GARD_ON value), so SecondryGearAttack needs
        // at least three entries.
        GearFirePeriod++;
        if( GearFirePeriod == 100)
        {
            GearFirePeriod = 0;
            FireSmallGears( GARD_ON);
        }
        // ActionTime climbs to IntervalLong and the next step acts, so an action happens every
        // IntervalLong + 1 fixed steps (301 at the start).
        if (ActionTime < IntervalLong)
        {

            ActionTime++;
            return;
        }

        ActionTime = 0;

        {
            if( HelthPoints > 90)                       // from  100 to 90 
            {
                // Integer Random.Range excludes the upper bound, so this band always gives 2, the
                // next gives 3 or 4, then 4 to 6, then 6 to 8. The two lower bands also shorten
                // the interval and the lowest slows the animator; these changes are never undone.
                PointsToSpend += UnityEngine.Random.Range(2, 3);
            }
            else
            {
                
                if( HelthPoints > 70)                 // from  til 90 to 70
                {
                    PointsToSpend += UnityEngine.Random.Range(3, 5);
                   
                }
                else                                  // from 70 to less
                {
                    if( HelthPoints > 50)             // from 70 to 50   
                    {
                        PointsToSpend += UnityEngine.Random.Range(4, 7);
                        IntervalLong = 250;
                    }
                    else                             // Less that 50 from 50 to 0
                    {
                        PointsToSpend += UnityEngine.Random.Range(6, 9);
                        GetComponent<Animator>().speed = 0.8f;
                        IntervalLong = 180;
                    }
                }
            }
        }
        // Only one move is bought per action, and the remaining points carry over. Example in the
        // 70 to 90 band: 3 points buys a guard and leaves 1, then +4 makes 5 and buys a charge.
        if (PointsToSpend >= FIRE_HUGE_GEAR)
        {
            PointsToSpend -= FIRE_HUGE_GEAR;
            FireHugeGear();
        }
        else
        {
            if (PointsToSpend >= CHARGE_ATTACK)
            {
                PointsToSpend -= CHARGE_ATTACK;

                CharageAttack();
            }
            else
            {
                if (PointsToSpend >= GARD_ON)
                {
                    FireSmallGears(-1);
                    GardON();
                    PointsToSpend -= GARD_ON;
                }
                else
                {
                    if (PointsToSpend > FIRE_NORMAL_GEAR)
                    {
                        FireSmallGears(-1);
                        FireSmallGears(-1);
                        FireSmallGears(-1);
                        PointsToSpend -= FIRE_NORMAL_GEAR;
                    }
                }
            }
        }

        
    }

    void FireSmallGears(int GearID = -1)
    {
        if (GearID == -1)
        {
            GearID = UnityEngine.Random.Range(0, SecondryGearAttack.Length);
        }
        Vector3 FirePoint = transform.GetChild(3).transform.position;
        Instantiate(SecondryGearAttack[GearID], FirePoint, UnityEngine.Quaternion.identity);
    }

    void FireHugeGear()
    {
        GetComponent<Animator>().SetTrigger("Fire");
    }

    void GardON()
    {
        GetComponent<Animator>().SetTrigger("Gard");
    }

    void CharageAttack()
    {
        GetComponent<Animator>().SetTrigger("Charage");
    }

    void MainFire()
    {
        Instantiate(MainFireBult, transform.position, transform.rotation);
    }

    void PlayAssambleSound()
    {
        MyMouth.clip = AssampleSound;
        MyMouth.Play();
    }

    void CharageUP()
    {
        // Contact damage is 4 while charging and 1 afterwards, replacing the inherited
        // HittingDamage.
        HittingDamage = 4;
    }

    void ChargeDown()
    {
        HittingDamage = 1 ;
    }

    void PlayCharageSound()
    {
        MySecondMouth.clip = AttackSound;
        MySecondMouth.Play();
    }

    void PlayStartCharage()
    {
        MySecondMouth.clip = ChargeStartUPClip;
        MySecondMouth.Play();
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
       // A layer-6 hit on this boss's collider named Armed only plays a sound, so that part takes
       // no damage.
       if( (collision.otherCollider.name == "Armed" ) && collision.gameObject.layer == 6)
        {
            MyMouth.clip = ArmedHit;
            MyMouth.Play();
            return;
        }
        else
        {
            base.OnCollisionEnter2D(collision);
        }
    }

}
