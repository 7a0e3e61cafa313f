/*
 * Controls a boss that tracks the player with an eye, fires lasers from it, and launches homing
 * rockets from a holder of three slots. Update turns the player's angle into the eye's offset and
 * tries a rocket launch whenever health is a multiple of 100. FixedUpdate runs the laser cooldown,
 * low-health launches, the two-phase rocket launch, and rocket refills. Only one rocket flies at a
 * time, because RocketLunched stays true until the launched object is destroyed. Bullets that
 * strike the brain collider have their DamageDoing tripled.
 */
using UnityEngine;

public class TheShipBoss : BossContorl
{
    //===========================================================
    public GameObject BioGun;
    public GameObject BackBioGun;
    public GameObject SecondyGun;
    public GameObject CircleBioGun;
    public GameObject EyeBlack;
    public GameObject RocketsHolders;
    public GameObject MyLaser;
    public GameObject newRocketRef;
    CircleCollider2D myBrain;

    /// <summary>
    /// laserFiringCDCounter starts at 50, so the first laser fires on the 51st qualifying step;
    /// later lasers fire every 81 qualifying steps.
    /// </summary>
    int laserFiringCoolDown = 80;
    int laserFiringCDCounter = 50;

    public float PlayerLocation;
    GameObject thePlayer;
    //==================================
    public AudioClip BrainTakingDamage;
    public AudioClip RocketLunch;
    public AudioClip BiogunFiring;

    public AudioSource myMouth2;
    int missileLunchCD_LowHealthCounter = 0;
    //properties for delaying rocket lunching
    short missleLuchCounter = 0;

    short CreateingMissleCounter = 0;



    public GameObject LunchingMissle;
    /// <summary>
    /// Local positions of the holder's three starting rockets; Start needs at least three children
    /// in RocketsHolders.
    /// </summary>
    Vector3[] RocetsLocation;
    Quaternion RocketStartDir;
    bool RocketLunched = false;
    bool BrainHit = false;

    //===========================================================
    // Use this for initialization
    void Start()
    {
        base.Start();
        myBrain = GetComponent<CircleCollider2D>();

        RocketStartDir = RocketsHolders.transform.GetChild(0).rotation;
        RocetsLocation = new Vector3[3];
        // Tracks the first MainChara found, even in two-player games.
        thePlayer = FindObjectOfType<MainChara>().gameObject;
        for (int i = 0; i < 3; i++)
        {
            RocetsLocation[i] = RocketsHolders.transform.GetChild(i).localPosition;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Angle of the boss as seen from the player, in -180..180. Example: a player straight to
        // the left gives 0 and eye x 0; straight to the right gives 180 and eye x -1.
        Vector3 dif = -thePlayer.transform.position + transform.position;
        PlayerLocation = Mathf.Atan2(dif.y, dif.x) * Mathf.Rad2Deg;
        EyeBlack.transform.localPosition = new Vector3((-PlayerLocation / 180), .2f, 0);

        // True on every frame while health sits on a multiple of 100, including 0; lunchMissle
        // returns early while a rocket is out.
        if (HelthPoints % 100 == 0)
        {
            lunchMissle();
        }
    }

    private void FixedUpdate()
    {
        // The laser cooldown counts only while the angle is above -10 degrees.
        if (PlayerLocation > -10)
        {
            if (laserFiringCDCounter == 0)
            {
                FireLaser();
                laserFiringCDCounter = laserFiringCoolDown;
            }
            else
            {
                laserFiringCDCounter--;
            }
        }

        CreateingMissleCounter++;
        // Below 150 health, a launch is tried after 30 counting steps, then on every step until
        // one succeeds.
        if (HelthPoints < 150)
        {
            if (missileLunchCD_LowHealthCounter >= 30) {
                if (lunchMissle()) {
                    missileLunchCD_LowHealthCounter = 0;
                }
            }else{
                missileLunchCD_LowHealthCounter++;
            }
        }

        // In phase 1 the rocket moves under aBehaviour for 100 steps. Phase 2 then hands it to
        // FallowObject with the prefab's speed, re-applied every step. Once the rocket is
        // destroyed, the field compares equal to null and RocketLunched clears.
        if (LunchingMissle != null && missleLuchCounter > 0)
        {
            missleLuchCounter--;
        }
        else if(LunchingMissle != null){
            LunchingMissle.GetComponent<aBehaviour>().travalSpeed = 0;
            LunchingMissle.GetComponent<FallowObject>().LookAtTarget = true;
            LunchingMissle.GetComponent<FallowObject>().MoveToTarget = true;
            LunchingMissle.GetComponent<FallowObject>().travalSpeed = newRocketRef.GetComponent<FallowObject>().travalSpeed;
        }else{
            RocketLunched = false;
        }

        // Every 200 steps a rocket is added if the holder has fewer than three.
        if (CreateingMissleCounter == 200)
        {
            Debug.Log("CREATE NEW ROCKET");
            if (RocketsHolders.transform.childCount < 3)
            {
                Debug.Log(" --- new rocket created");
                GameObject newMissle = Instantiate(newRocketRef, Vector3.zero, RocketStartDir, RocketsHolders.transform);
                // The new rocket takes the first slot that no other rocket in the holder stands on,
                // e.g. slot 0 after the first launch.
                for (int i = 0; i < 3; i++)
                {
                    bool SlotTaken = false;
                    foreach (Transform rocket in RocketsHolders.transform)
                        if (rocket != newMissle.transform && rocket.localPosition == RocetsLocation[i]) SlotTaken = true;
                    if (!SlotTaken) { newMissle.transform.localPosition = RocetsLocation[i]; break; }
                }
                newMissle.transform.rotation = RocketStartDir;
                CreateingMissleCounter = 0;
            }else{
                Debug.Log(" --- we have " + RocketsHolders.transform.childCount);
                CreateingMissleCounter = 0;
            }
            Debug.Log("----------------");
        }
    }

    void FireLaser()
    {
        // The laser is a child of the eye, so it follows the eye's offset.
        GameObject laser = Instantiate(MyLaser, EyeBlack.transform);
        laser.transform.localPosition = Vector3.zero;
        laser.GetComponent<SpriteRenderer>().sortingLayerID = 5;
        laser.transform.localScale = new Vector3(.5f, .5f, .5f);
    }

    bool lunchMissle()
    {
        if (RocketLunched) return false;
        // Needs at least two rockets, so the last one is never launched. The first child is
        // detached and moves under aBehaviour until FixedUpdate's delay runs out.
        if(RocketsHolders.transform.childCount > 1){
            missleLuchCounter = 100;
            LunchingMissle = RocketsHolders.transform.GetChild(0).gameObject;
            LunchingMissle.GetComponent<aBehaviour>().travalSpeed = 1;
            LunchingMissle.GetComponent<FallowObject>().travalSpeed = 0;
            LunchingMissle.transform.parent = null;
            myMouth2.clip = RocketLunch;
            myMouth2.Play();
            RocketLunched = true;
            return true;
        }
        return false;
    }
    protected override  void OnCollisionEnter2D(Collision2D col)
    {
        // otherCollider is this boss's own collider, so only hits on the brain circle qualify. The
        // damage is tripled before the base handler runs, so any damage it reads from this bullet
        // is already tripled.
        if (col.gameObject.layer == 6 && col.gameObject.tag == "Bult" && col.otherCollider == myBrain)
        {
            col.gameObject.GetComponentInParent<classBult>().DamageDoing = (col.gameObject.GetComponentInParent<classBult>()).DamageDoing * 3;
            myMouth2.clip = BrainTakingDamage;
            myMouth2.Play();
            GetComponent<Animator>().SetTrigger("BrainHit");
        }
        base.OnCollisionEnter2D(col);
    }
}
