/*
 * Drives one playable gunner: it reads movement, aiming and fire input, spawns bullets from three
 * weapon slots (main, secondary and passive), takes damage on a shield before health, and runs the
 * pause, game-over and stage-complete panels. Start reads the settings stored in PlayerPrefs once:
 * game mode, control type, chosen weapons and upgrade levels. Progress, AP, the arcade high score
 * and collected drops are written back when a stage ends or the player dies. Update handles input,
 * menu keys and the UI each frame, FixedUpdate counts the fire, passive and environment timers in
 * fixed steps, and LateUpdate then clamps the position to the screen. Weapon swaps go through the
 * Change...Weopen methods, which keep the fire slots, the Magazines array and the equipped icons
 * in step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class MainChara : MonoBehaviour
{
    /// <summary>
    /// TakeHit ignores all damage while this is false. StageCompletedTrigger sets it to false in
    /// Story mode so nothing can hurt the player behind the stage-complete panel.
    /// </summary>
    public bool Hitable = true;
    /// <summary>
    /// Degrees per second for aiming the gun. At 100 and a 0.02 s frame the gun turns 2 degrees per
    /// frame.
    /// </summary>
    private float GunRotateSpeed = 100;

    public GameObject Robo;
    public GameObject Chara;
    public GameObject theHugeGun;
    public GameObject SheildRef;

    public Transform MaherHead;
    public Transform MaherFrontHand;
    public Transform MaherBackHand;

    public TMP_Text lblGameOver;
    public TMP_Text lblStageCompleted;
    public TMP_Text txtCollectedAP;


    public int FireCoolDownLimt = 5;
    public int FireSpeedUpsClamped = 0;              // fire speed-ups that found the limit at 0 and took nothing
    public int SecondryFireCoolDownLimt = 200;
    public int PassiveFiringRate = 50;
    private bool PassiveIsOn = true;
    /// <summary>
    /// A count above 0 is the number of shots left, 0 means empty, and -1 (or any negative value)
    /// means unlimited, because MagazinControl only decrements positive counts.
    /// </summary>
    public int[] Magazines = { -1, -1, -1 };          // 0 ==> Primary, 1 ==> Secondry, 2 ==> Pasiive
    public int CurrentHealthPoints = 10;
    public int MaxHealthPoints = 10;
    public ParticleSystem DamageSmoke;
    public int Item0Type = -1;
    public int Item1Type = -1;
    public int Item2Type = -1;

    /// <summary>
    /// Drop names collected during the stage. registerDrops empties this stack into PlayerPrefs
    /// counters.
    /// </summary>
    public Stack<string> CollectedDropsNames = new Stack<string>();

    private LevelContorl theLevelContorler;
    public bool Alive = true;

    ////// sound section
    private AudioSource FireSounder;
    public AudioSource MyMousthSounder;

    public AudioClip CollectDrop;
    public AudioClip TakingHit;
    public AudioClip NoWeaponSound;
    ////// sound section

    Rigidbody2D rb;
    public float MoveSpeed = 1.0f;
    Vector2 moveVelocity;
    Vector3 currentEulerAngles;
    Quaternion currentRotation;
    /// <summary>
    /// Integer values written to the "Direction" parameter of the Chara and Robo animators.
    /// </summary>
    public const int StopWORD = 0;
    public const int UpWORD = 1;
    public const int ForWORD = 2;
    public const int DownWORD = 3;
    public const int BackWORD = 4;

    // main weopnse
    public GameObject MainFire;
    /// <summary>
    /// Counts down once per FireMainWeapon call, and a shot is only allowed at 0.
    /// </summary>
    int MainFireCoolDown = 0;
    long FiredBulletCount = 0;
    public Slider barMainBulletCount;
    /// <summary>
    /// The BasicBult prefab. The main slot falls back to it with an unlimited magazine when a
    /// limited magazine runs out.
    /// </summary>
    private GameObject OrginalMainWeapon = null;
    /// <summary>
    /// The held state of the main fire button, set in Update and read by FixedUpdate for repeat
    /// fire.
    /// </summary>
    bool OpenFire = false;

    // secondry weopnse
    public GameObject SecondryFire;
    public GameObject SecondryWeopnPart;
    public TMP_Text txtBulletCount;
    int SecondryFireCoolDown = 0;
    long SecondryFiredBulletCount = 0;

    // Passive weopnse
    public GameObject PassiveFire;
    public GameObject PassiveFireingPart;
    /// <summary>
    /// Fixed steps since the last passive shot, compared against PassiveFiringRate.
    /// </summary>
    int PassiveFiringPeriodCount = 0;
    long PassiveFiredBulletCount = 0;

    /// <summary>
    /// Extra damage added to every main, secondary and passive bullet. It also picks the bullet
    /// tint and the number of lit PowerBar cells.
    /// </summary>
    int WeponBost = 0;
    public long PlayerScore = 0;

    // items
    public int Item0Count = 0;
    public int Item1Count = 0;
    public int Item2Count = 0;

    public TMP_Text txtHealthPoint;
    public TMP_Text txtBultDamage;
    public TMP_Text txtPlayerScore;
    public TMP_Text txtBultSpeed;

    public GameObject BunsHander01;
    public GameObject BunsHander02;
    public GameObject BunsHander03;

    public TMP_Text Item0CountText;
    public TMP_Text Item1CountText;
    public TMP_Text Item2CountText;
    public Image Item0Image;
    public Image Item1Image;
    public Image Item2Image;
    public Image Weopon1;
    public Image Weopon2;
    public Image Weopon3;
    public Slider sld2ndWeaponCoolDown;

    public Image LifeBar;
    public Image PowerBar;
    public GameObject pnlPuseMenu;
    public pnlLoadingController LoadingScreen;
    /// <summary>
    /// Panel state flags that decide what Cancel, Submit and PassaiveON do in Update.
    /// cmdResumePlaying clears all of them.
    /// </summary>
    bool pnlPauseIsOne = false;
    bool pnlGameOver = false;
    bool pnlStageOver = false;

    public GameObject MyPet1;
    public GameObject MyPet2;

    public int EnviormentType = 0;
    /// <summary>
    /// How far the vertical clamp in LateUpdate is pulled in from the bottom and top of the screen,
    /// set by EnviromentAdbatation.
    /// </summary>
    float BottomScreenLimit;
    float UpperScreenLimit;

    public GameObject FootEffectLocator;
    GameObject EnviromentEffect;
    int EnveromentEffectCoolDown = 0;
    bool PlayOnFeet = false;

    public int ShildMaxHP = 10;
    public int ShildHitPoints;           // this is sheild HitPoints

    Vector2 screenBoundry;         // Screen boundry for character move

    #region Enviroment type

        #region On BackGround
            /// <summary>
            /// Arms a repeating foot effect: FixedUpdate spawns theEffect every CoolDown fixed
            /// steps until StopEniromentEffect runs. With the default of 10, one effect spawns
            /// every 10 fixed steps.
            /// </summary>
            public void PlayEnviromentEffect_Init( GameObject theEffect, int CoolDown = 10, bool isPlayOnFeet = true )
            {
                EnveromentEffectCoolDown = CoolDown;
                EnviromentEffect = theEffect;
                PlayOnFeet = isPlayOnFeet;
            }

            /// <summary>
            /// Clearing the prefab stops the FixedUpdate spawning, and resetting the counter makes
            /// the next Init start a full period.
            /// </summary>
            public void StopEniromentEffect()
            {
                EnviromentEffect = null;
                enviromentCoolCounter = 0;
            }

            void PlayEffect()
            {
                
            // Each spawn is parented to FootEffectLocator, so it follows the locator that Update
            // moves to the left or right foot position.
            Instantiate(EnviromentEffect,FootEffectLocator.transform.position,Quaternion.identity, FootEffectLocator.transform );
            }
        #endregion

    #endregion

    //PS :  I used ID for each player and it means if Id muber is 0, 2Player is off and this player is primary and contorls bu keyboard. 
    //      If ID number is 0 it means that this player is primary and contorls by keybboard and also second Player is on. 
    //      If ID = 1 it means this player is secondry and contorls by joyesik and contorls are assigend by suffix order , for example
    //      instead of assigen "GunControl" to controler and then check fetch it, using "GunControl1".
    public int PlayerID;                // for two player controling the gun only by joystic
    public bool TwoPlayer = false;
    /// <summary>
    /// One of KEYBOARD, JOYSTICK or TWOPLAYS, read from PlayerPrefs in Start. It picks which input
    /// axes Update reads.
    /// </summary>
    int ContorlType = 0;

    const int KEYBOARD = 0;
    const int JOYSTICK = 1;
    const int TWOPLAYS = 2;

    // Use this for initialization
    void Start()
    {

        // The level controller is looked up so that Die and cmdPuseGame can check whether the
        // other player of a two-player game still exists.
        theLevelContorler = FindObjectOfType<LevelContorl>();
        lblGameOver.gameObject.SetActive(false);
        lblStageCompleted.gameObject.SetActive(false);
        pnlPuseMenu.SetActive(false);
        // Without a stored ContorlType the player keeps the keyboard default of 0.
        if (PlayerPrefs.HasKey("ContorlType"))
        {
            ContorlType = PlayerPrefs.GetInt("ContorlType");
        }


        // Loaded whatever the game mode is, because FireMainWeapon falls back to it in every mode.
        OrginalMainWeapon = Resources.Load("BasicBult") as GameObject;

        #region Frame rating
        rb = GetComponent<Rigidbody2D>();
        // The world position of the top-right screen corner. It is assigned to a Vector2, which
        // drops z, and LateUpdate clamps the position against it.
        screenBoundry = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, Camera.main.transform.position.z));
        #endregion

        FireSounder = GetComponent<AudioSource>();

        #region  Changing weoepns and status of player
        // Arcade mode always starts with the basic bullet and empty secondary and passive slots.
        // It skips ChangeMainWeopen, so Magazines[0] keeps its initial -1 (unlimited).
        if (PlayerPrefs.GetString("GameMode") == "ARC")
        {
            MainFire = Resources.Load("BasicBult") as GameObject;
            SecondryFire = null; //  
            PassiveFire = null;

        }
        else
        {
            if (PlayerPrefs.HasKey("MainWeapon")) MainFire = Resources.Load(PlayerPrefs.GetString("MainWeapon")) as GameObject;
            if (PlayerPrefs.HasKey("SecondryWeaopn")) SecondryFire = Resources.Load(PlayerPrefs.GetString("SecondryWeaopn")) as GameObject;//      
            if (PlayerPrefs.HasKey("PassaiveWeaopn")) PassiveFire = Resources.Load(PlayerPrefs.GetString("PassaiveWeaopn")) as GameObject;// 

            // Runs before the Change calls, so MainFire must already be set, from the inspector or
            // from PlayerPrefs, or reading its SpriteRenderer fails.
            UpdateEquipedImage();

            // Passing -1 equips the stored main weapon with an unlimited magazine.
            ChangeMainWeopen(MainFire, -1);
            if (SecondryFire != null) ChangeSecondryWeopen(SecondryFire, SecondryWeopnPart, -1);
            if (PassiveFire != null) ChangePassiveWeopen(PassiveFire, PassiveFireingPart);
            // The barrel upgrade level becomes the starting WeponBost, and this call also lights
            // that many PowerBar cells.
            if (PlayerPrefs.HasKey("Improve BarrelLv")) BostWeponFireBy(PlayerPrefs.GetInt("Improve BarrelLv"));
            if (PlayerPrefs.HasKey("Improve BaseLv")) GunRotateSpeed += PlayerPrefs.GetInt("BaseSpeed") * 50;
            // Each brain level shortens the passive period by 3 fixed steps. For example, level 2
            // turns 50 into 44.
            if (PlayerPrefs.HasKey("Improve BrainLv")) PassiveFiringRate -= PlayerPrefs.GetInt("Improve BrainLv") * 3;
            if (PlayerPrefs.HasKey("Improve EngineLv")) MoveSpeed += PlayerPrefs.GetInt("EngineSpeed") * 4;
        }


        #endregion

        // Filling the labels here means they show real values before the first Update.
        UpdateUI();

        // Sets the vertical limits before the first LateUpdate clamps against them.
        EnviromentAdbatation();
    }

    void EnviromentAdbatation()
    {
        // Type 2 and any other value leave both limits at their default of 0, which gives a
        // vertical range of -screenBoundry.y to screenBoundry.y.
        switch ( EnviormentType )
        {
            case 0:
                {
                    BottomScreenLimit = 10;
                    UpperScreenLimit = 0;
                    break;
                }

            case 1:
                {
                    BottomScreenLimit = 9;
                    UpperScreenLimit = 0;
                    break;
                }

            case 2:
                {
                    break;
                }
        }
    }

    // call at each frame and get user Control
    void Update()
    {
        // Update still runs while Time.timeScale is 0, so the labels keep refreshing while paused.
        UpdateUI();

        // puse game ---->
        if (Input.GetButtonDown("PauseGame"))
        { cmdPuseGame(); }

        // Go ==== restart
        if (Input.GetButtonDown("PassaiveON") && pnlPauseIsOne)
        {
            // While paused, PassaiveON restarts, Submit exits and Cancel resumes. The game-over
            // and stage-over blocks below map the same buttons to other commands.
            cmdRestartLevel();
        }
        // Space ===> exit game
        if (Input.GetButtonDown("Submit") && pnlPauseIsOne)
        {

            cmdExitToMainMun();
        }
        // Escape ===> Resuem
        if (Input.GetButtonDown("Cancel") && pnlPauseIsOne)
        {


            // cmdResumePlaying clears every panel flag, so the later Cancel checks in this frame
            // see false. One press cannot both resume and exit.
            cmdResumePlaying();
        }
        // Escape ===> exit game
        if (Input.GetButtonDown("Cancel") && pnlGameOver)
        { cmdExitToMainMun(); }

        // Go ==== restart
        if (Input.GetButtonDown("Submit") && pnlGameOver)
        { cmdRestartLevel(); }

        // Got upgrade page
        if (Input.GetButtonDown("PassaiveON") && pnlStageOver)
        { cmdUpgradeScreen(); }

        if (Input.GetButtonDown("Cancel") && pnlStageOver)
        { cmdExitToMainMun(); }

        if (Input.GetButtonDown("Submit") && pnlStageOver)
        { cmdNextLevel(); }
        // <---- puse game

        #region Debug
        if (!Chara)
        {
            // After Die destroys Chara, the reference compares as null, so movement and firing
            // stop here while the menu keys above keep working.
            return;
        }
        #endregion

        // Keyboard players read the plain axes. JOYSTICK mode switches to the "1"-suffixed axes,
        // and in TWOPLAYS mode only PlayerID 1 uses them while player 0 stays on the plain ones.
        float h = Input.GetAxis("Horizontal");
        float v = Input.GetAxis("Vertical");

        if (ContorlType == TWOPLAYS)
        {
            if (PlayerID == 1)
            {
                h = Input.GetAxis("Horizontal1");
                v = Input.GetAxis("Vertical1");
            }
        }
        else
            if (ContorlType == JOYSTICK )
        {
            h = Input.GetAxis("Horizontal1");
            v = Input.GetAxis("Vertical1");

        }

        Vector2 direction = new Vector2(h, v);
        // The magnitude is clamped and the vector normalized, so diagonals are not faster. For
        // example, (1, 1) has magnitude 1.414, is clamped to 1 and normalized to (0.707, 0.707),
        // while (0.5, 0) moves at half speed.
        float mag = Mathf.Clamp01(direction.magnitude);
        direction.Normalize();

        // Translate moves in the object's local space by default.
        transform.Translate(direction * MoveSpeed * mag * Time.deltaTime);

        // Only full deflection (exactly 1 or -1) picks a walking direction. Any value in between,
        // including while an axis is still ramping up, falls to the stop branch.
        if (h == 1)
        {
            Chara.GetComponent<Animator>().enabled = true;
            Chara.GetComponent<Animator>().SetInteger("Direction", ForWORD);
            Robo.GetComponent<Animator>().SetInteger("Direction", ForWORD);

            // Places the foot-effect spawn point at the side for this facing, and the effect is
            // mirrored on x to match.
            FootEffectLocator.transform.localPosition = new Vector3(-4.7f, -13, 0);
            if (EnviromentEffect)
            {
                EnviromentEffect.transform.localScale = new Vector3(1, 1, 1);
            }
        }
        else
            if (h == -1)
        {
            Chara.GetComponent<Animator>().enabled = true;
            Chara.GetComponent<Animator>().SetInteger("Direction", BackWORD);
            Robo.GetComponent<Animator>().SetInteger("Direction", BackWORD);
            FootEffectLocator.transform.localPosition = new Vector3(8.2f, -13, 0);
            if (EnviromentEffect)
            {
                EnviromentEffect.transform.localScale = new Vector3(-1, 1, 1);
            }
        }
        else
        {
            Chara.GetComponent<Animator>().enabled = true;
            Chara.GetComponent<Animator>().SetInteger("Direction", StopWORD);
            Robo.GetComponent<Animator>().SetInteger("Direction", StopWORD);

        }

        // Full vertical deflection then overrides only Robo's direction. Chara keeps the
        // horizontal value set above.
        if ( v == 1)
        {
            Robo.GetComponent<Animator>().SetInteger("Direction", UpWORD);
        }

        if (v == -1)
        {
            Robo.GetComponent<Animator>().SetInteger("Direction", DownWORD);
        }




        // While GunControl is held, v also aims the gun, and the body still moved by v above.
        if (AxiseForTwoPlayer("GunControl") == true)
        {
            if (v != 0)
            {
                // The angle grows by v times GunRotateSpeed degrees per second. currentEulerAngles
                // keeps the running total, and the rotation is rebuilt from it each time.
                currentEulerAngles += new Vector3(0, 0, v) * Time.deltaTime * GunRotateSpeed;
                currentRotation.eulerAngles = currentEulerAngles;
                theHugeGun.transform.localRotation = currentRotation;


                MoveMaherHandAndHead(currentRotation);
            }




            // Pressing right while aiming steps the angle back toward 0 by one rotation step per
            // frame.
            if (h == 1)
            {
                if ( currentEulerAngles.z > 0 )
                {
                    currentEulerAngles += new Vector3(0, 0, -1) * Time.deltaTime * GunRotateSpeed;
                    

                }
                else
                    if ( currentEulerAngles.z < 0)
                {
                    currentEulerAngles += new Vector3(0, 0, 1) * Time.deltaTime * GunRotateSpeed;
                }

                currentRotation.eulerAngles = currentEulerAngles;
                theHugeGun.transform.localRotation = currentRotation;
                
                MoveMaherHandAndHead(currentRotation);
            }
        }


        // The held state feeds FixedUpdate's repeat fire. The press frame resets the cooldown and
        // fires at once, so the first shot never waits on a cooldown left from earlier.
        OpenFire = AxiseForTwoPlayer("MainFire");   
        if ( AxiseForTwoPlayer("MainFire", true) == true)
        {
            MainFireCoolDown = 0;
            FireMainWeapon();
        }

        if ( AxiseForTwoPlayer("ScondrayFire") == true)
        {
            SeconderyWeopnFire();
        }
    }

    /// <summary>
    /// Maps a logical button name to the real input name. Player 1 of a two-player game always uses
    /// the "1" suffix, a JOYSTICK control type adds it too, and ButtonDown chooses between a press
    /// edge and a held state. This checks the TwoPlayer field, while Update's axis choice checks
    /// ContorlType.
    /// </summary>
    bool AxiseForTwoPlayer( string AxiesName, bool ButtonDown = false )
    {
        if (TwoPlayer && PlayerID  ==  1 )
        {

            if (ButtonDown) return Input.GetButtonDown(AxiesName + "1");
            else return Input.GetButton(AxiesName + "1");


        }
        if (ContorlType == JOYSTICK )
        {
            AxiesName = AxiesName + "1";
        }


        if (ButtonDown) return Input.GetButtonDown(AxiesName);
        else return Input.GetButton(AxiesName);
    }

    void MoveMaherHandAndHead(Quaternion currentRotation)
    {
        // For a pure z rotation the quaternion z component is sin(angle / 2), so this range covers
        // gun angles between -60 and 60 degrees. Outside it the head and hands keep their last
        // pose.
        if (currentRotation.z > -0.5f && currentRotation.z < 0.5f)
        {
            // The animator is turned off so it does not overwrite these rotations. Update turns it
            // back on every frame before aiming runs again.
            Chara.GetComponent<Animator>().enabled = false;
            MaherHead.localRotation = currentRotation;
            // The hands copy the gun rotation with the z component multiplied by 4 and 6.
            MaherFrontHand.localRotation = new Quaternion(currentRotation.x, currentRotation.y, currentRotation.z * 4, currentRotation.w);
            MaherBackHand.localRotation = new Quaternion(currentRotation.x, currentRotation.y, currentRotation.z * 6, currentRotation.w);
        }
    }

    // call default and static numbers
    int coolDownGeneralCounter = 0;
    int enviromentCoolCounter = 0;
    /// <summary>
    /// All counters here run in fixed steps, so they do not depend on frame rate, and they stop
    /// while Time.timeScale is 0.
    /// </summary>
    void FixedUpdate()
    {
        coolDownGeneralCounter++;

        // With FireCoolDownLimt at 5, a held button fires on one call, then counts 5 down to 0
        // over the next five calls and fires on the seventh: one shot every 6 fixed steps.
        if (OpenFire)
        { FireMainWeapon(); }

        // The special passive items set PassiveIsOn to false, so they never reach this periodic
        // spawn.
        if ( PassiveFire != null && PassiveIsOn )
        {
            PassiveFiringPeriodCount++;
            // With PassiveFiringRate 50 the passive weapon fires on every 50th fixed step.
            if ( PassiveFiringPeriodCount == PassiveFiringRate)
            {
                FirePasswiveWeopn();
                PassiveFiringPeriodCount = 0;
            }
        }

        // One unit of secondary cooldown drains every 50 fixed steps. With the default limit of
        // 200, a shot takes 10,000 fixed steps to become ready again.
        if ( coolDownGeneralCounter == 50)
        {
            if (SecondryFireCoolDown > 0) SecondryFireCoolDown--;
            coolDownGeneralCounter = 0;
        }

        // Spawns the foot effect once every EnveromentEffectCoolDown fixed steps while one is set.
        if (EnviromentEffect != null)
        {
            enviromentCoolCounter++;
            if (enviromentCoolCounter == EnveromentEffectCoolDown)
            {
                PlayEffect();
                enviromentCoolCounter = 0;
            }
        }
        
    }

    void LateUpdate()
    {
        #region Boundry Control
        Vector3 playerPos = transform.position;
        // The horizontal range is symmetric about world x = 0, from -screenBoundry.x to
        // screenBoundry.x.
        playerPos.x = Mathf.Clamp(playerPos.x, screenBoundry.x * -1, screenBoundry.x );
        // For example, with screenBoundry.y = 20 and BottomScreenLimit 10, y is kept between -10
        // and 20, so the bottom of the screen is closed off.
        playerPos.y = Mathf.Clamp(playerPos.y, (screenBoundry.y - BottomScreenLimit) * -1 , screenBoundry.y- UpperScreenLimit );
        transform.position = playerPos;
        #endregion
    }

    void FireMainWeapon()
    {
        // Keeps the counter from staying negative, because only exactly 0 allows a shot.
        if (MainFireCoolDown < 0) MainFireCoolDown = 0;
        if (MainFireCoolDown == 0)
        {
            MainFireCoolDown = FireCoolDownLimt;
            // When a limited magazine is empty, the slot reverts to the basic bullet with an
            // unlimited magazine and a full bar. This shot then still fires, using the reverted
            // MainFire.
            if (MagazinControl(0)==false)
            {
                ChangeMainWeopen(OrginalMainWeapon, -1);
                Magazines[0] = -1;
                barMainBulletCount.value = 1;
            } 
            // The gun's third child (index 2) is the spawn point, so theHugeGun needs at least
            // three children.
            GameObject FiredBult = Instantiate(MainFire, theHugeGun.transform.GetChild(2).position, theHugeGun.transform.rotation );
            
            FireingCommonFuncion(FiredBult.GetComponent<classBult>());

            FireSounder.Play();
            FiredBulletCount++;


            // Each pet fires a copy of the main bullet in the same shot, tagged 1 or 2. Pet
            // bullets skip FireingCommonFuncion, so they get no boost and no tint.
            if ( MyPet1 != null )
            {
                var BultFiredFromPet = Instantiate(MainFire, MyPet1.GetComponent<smlRobo>().FireLocator.transform.position, Quaternion.identity);
                BultFiredFromPet.GetComponent<classBult>().BulletFromPet = 1;
                BultFiredFromPet.GetComponent<classBult>().GunnerRef = this.gameObject;
            }

            if (MyPet2 != null)
            {
                var BultFiredFromPet = Instantiate(MainFire, MyPet2.GetComponent<smlRobo>().FireLocator.transform.position, Quaternion.identity);
                BultFiredFromPet.GetComponent<classBult>().BulletFromPet = 2;
                BultFiredFromPet.GetComponent<classBult>().GunnerRef = this.gameObject;
            }

        }
        else
        {
            MainFireCoolDown--;
        }
    }

    void SeconderyWeopnFire()
    {

        // Without a secondary weapon each call only plays the empty sound and starts no cooldown.
        if (SecondryFire == null )
        {
            MyMousthSounder.clip = NoWeaponSound;
            MyMousthSounder.Play();
            return;
        }

        if (SecondryFireCoolDown == 0)
        {
            // The cooldown starts before the magazine check, so a press on an empty magazine also
            // uses up the cooldown.
            SecondryFireCoolDown = SecondryFireCoolDownLimt;
            // An empty secondary magazine unequips the weapon and fires nothing. The firing part
            // stays assigned.
            if (MagazinControl(1) == false) {
                ChangeSecondryWeopen(null, SecondryWeopnPart, -1);
                return;
            }
            GameObject SFiredBult = Instantiate(SecondryFire, SecondryWeopnPart.transform.position,
                 Quaternion.identity);
            FireingCommonFuncion(SFiredBult.GetComponent<classBult>());
        }
    }

    void FirePasswiveWeopn()
    {
        if (null == PassiveFire) return;


            if (PassiveIsOn)
            {
                PassiveFiringPeriodCount = 0;

                // The passive slot runs out silently (PlaySound is false), then unequips itself
                // and turns passive firing off.
                if ( MagazinControl(2,false) == false)
                {
                    ChangePassiveWeopen(null, PassiveFireingPart);
                    return;
                }
            
            GameObject PFiredBult = Instantiate(PassiveFire, PassiveFireingPart.transform.position,
                 Quaternion.identity);
                FireingCommonFuncion(PFiredBult.GetComponent<classBult>());
            }
    }

    void FireingCommonFuncion(classBult theBult)
    {
        // The shared post-spawn step for the main, secondary and passive slots: it links the
        // bullet to this gunner and adds the current boost to its damage.
        theBult.GetComponent<classBult>().GunnerRef = this.gameObject;
        theBult.GetComponent<classBult>().DamageDoing += WeponBost;

        #region Bult Color changing
        // A boost above 4 tints the bullet red, 3 to 4 purple and 1 to 2 green. A boost of 0 keeps
        // the prefab's own color.
        if ( WeponBost > 4)
        {
            theBult.GetComponent<SpriteRenderer>().color = new Color(1, 0, 0);
        }
        else
            if ( WeponBost > 2)
        {
            theBult.GetComponent<SpriteRenderer>().color = new Color(0.515f, 0, 1);
        }
        else
            if (WeponBost > 0 )
        {
            theBult.GetComponent<SpriteRenderer>().color = new Color(0.0f, 1, 0.215816f);
        }
        #endregion
    }

    #region Manage Weopon controls
    bool MagazinControl(int weaponID, bool PlaySound = true)
    {


        // Uses one shot from a slot and refreshes its counter UI. For example, a 20-shot main
        // magazine at 19 sets the bar to 19 / 20 = 0.95. An empty magazine returns false, and the
        // sound can be muted.
        if ( Magazines[weaponID] > 0 )
        {
            Magazines[weaponID]--;
            if (weaponID == 0)
                barMainBulletCount.value = Magazines[0] / (float)MainWeaponMagazinOrginalSize;
            if (weaponID == 1) txtBulletCount.text = Magazines[1].ToString();
            return true;
        }
        else
            if ( Magazines[weaponID] == 0)
        {
            if (PlaySound)
            {
                MyMousthSounder.clip = NoWeaponSound;
                MyMousthSounder.Play();
            }

            return false;
        }

        // A negative count means unlimited: nothing is decremented and the shot is allowed.
        return true;
    }

    int MainWeaponMagazinOrginalSize;                    // size of number weopn can fireing befor magazin finish
    public void ChangeMainWeopen(GameObject NewBultClass, int MagazinSize = -1)
    {
        // The stored original size is the bar's denominator. The bar is only reset for a positive
        // size, because -1 means unlimited and MagazinControl never updates the bar then.
        Magazines[0] = MagazinSize;
        MainWeaponMagazinOrginalSize = MagazinSize;
        if ( MagazinSize > 0 ) barMainBulletCount.value = 1;
        NewBultClass.GetComponent<classBult>().WeaponEquipedToID = 0;
        MainFire = NewBultClass;

        EquipCommon(NewBultClass);
    }

    public void ChangeSecondryWeopen(GameObject NewBultClass, GameObject FiringPart, int MagazinSize = -1)
    {
        // A non-null object without a classBult changes nothing. A size of 0 or less leaves
        // Magazines[1] and its label as they were.
        if (NewBultClass != null && NewBultClass.GetComponent<classBult>())
        {

            NewBultClass.GetComponent<classBult>().WeaponEquipedToID = 1;
            SecondryFire = NewBultClass;
            SecondryWeopnPart = FiringPart;
            EquipCommon(NewBultClass);
            if (MagazinSize > 0)
            {
                Magazines[1] = MagazinSize;
                txtBulletCount.text = MagazinSize + "";
            }
        }
        else if (NewBultClass == null)
        {
            // A null weapon unequips the slot, and later presses only play the empty sound.
            SecondryFire = NewBultClass;
            SecondryWeopnPart = FiringPart;
        }


    }

    public void ChangePassiveWeopen(GameObject NewBultClass, GameObject FiringPart)
    {
        // Null empties the slot and stops periodic passive fire.
        if (NewBultClass == null)
        {
            PassiveFire = null;
            PassiveFireingPart = FiringPart;
            PassiveIsOn = false;
            return;
        }
        // These cases match the exact object name, so the passed object must carry one of these
        // names to get the special behavior. Every special case turns periodic fire off.
        if (NewBultClass.name == "Sidkick")
        {
            PassiveIsOn = false;
            var theSideKick = Instantiate(NewBultClass);
            PassiveFire = null;//  
            // The sidekick becomes MyPet1, so FireMainWeapon fires an extra bullet from its
            // FireLocator.
            MyPet1 = theSideKick;
            theSideKick.GetComponent<smlRobo>().Owner = this.gameObject;
            theSideKick.GetComponent<SpriteRenderer>().sprite = null;
            return;
        }
        else
            if (NewBultClass.name == "Tounge")
        {
            PassiveIsOn = false;
            // The spawned instance is kept in PassiveFire. Die finds it by the "(Clone)" suffix
            // Unity adds to instantiated names and destroys it.
            var theSideKick = PassiveFire = Instantiate(NewBultClass);
            theSideKick.GetComponent<ToungeContorler>().Owner = this.gameObject;
            return;
        }
        else
            if (NewBultClass.name == "FrontShild")
        {
            PassiveIsOn = false;
            var theSideKick = PassiveFire = Instantiate(NewBultClass);
            theSideKick.GetComponent<FrontShild>().OwnerHugeGun = theHugeGun.transform;
            return;
        }
        else
            if (NewBultClass.name == "Sheild")
        {
            // This only raises the shield's capacity, for example from 10 to 25. The points are
            // filled when StartShild runs.
            ShildMaxHP += 15;
            PassiveIsOn = false;
            PassiveFire = null;

            return;
        }

        // An ordinary passive bullet fires every PassiveFiringRate fixed steps once PassiveIsOn is
        // true.
        NewBultClass.GetComponent<classBult>().WeaponEquipedToID = 2;
        PassiveFire = NewBultClass;
        PassiveFireingPart = FiringPart;
        PassiveIsOn = true;
        EquipCommon(NewBultClass);
    }

    void EquipCommon(GameObject NewBultClass)
    {
        // Shared by the main, secondary and passive paths. It links the bullet to this gunner,
        // runs the bullet's equip hook and refreshes the weapon icons.
        NewBultClass.GetComponent<classBult>().GunnerRef = this.gameObject;
        NewBultClass.GetComponent<classBult>().WeopenEquipRequirment();
        UpdateEquipedImage();
    }

    public void BostWeponFireBy(int BostAmount)
    {
        // The boost never drops below 0. The six PowerBar cells are cleared and then the first
        // min(boost, 6) are lit, so a boost of 4 lights cells 0 to 3.
        WeponBost += BostAmount;
        if (WeponBost < 0) WeponBost = 0;
        for (int j = 0; j < 6; j++)
        {
            PowerBar.transform.GetChild(j).GetComponent<Image>().color = new Color(1, 1, 1, 0);
        }
        if (WeponBost < 6)
        {
            for (int j = 0; j < WeponBost; j++)
            {
                PowerBar.transform.GetChild(j).GetComponent<Image>().color = new Color(1, 1, 1, 1f);
            }
        }
        else
        {
            for (int j = 0; j < 6; j++)
            {
                PowerBar.transform.GetChild(j).GetComponent<Image>().color = new Color(1, 1, 1, 1f);
            }
        }

    }

    #endregion

    public void StartShild()
    {
        // Refills the shield to ShildMaxHP each time it starts. Until then ShildHitPoints is 0, so
        // TakeHit goes straight to health.
        SheildRef.gameObject.SetActive(true);
        SheildRef.GetComponent<Animator>().SetTrigger("Start");
        ShildHitPoints = ShildMaxHP;
    }

    public void ShildHit(int DamageTaken)
    {

        // At 0 or below the "Die" trigger plays. Otherwise the shield plays "Hit".
        ShildHitPoints -= DamageTaken;
        if (ShildHitPoints <= 0)
        {

            // ok we reach end of live; so disapear thiss shild
            SheildRef.GetComponent<Animator>().SetTrigger("Die");
            return;
        }

        SheildRef.GetComponent<Animator>().SetTrigger("Hit");
    }


    public void TakeHit(int DamageTaken)
    {
        if (!Hitable)
        {
            return;
        }

        // The shield takes the whole hit even when the hit is larger than its points. For example,
        // shield 3 and damage 5 leave the shield at -2 and health unchanged.
        if (ShildHitPoints > 0)
        {
            ShildHit(DamageTaken);
            return;
        }
        CurrentHealthPoints -= DamageTaken;
        Chara.GetComponent<Animator>().enabled = true;
        Chara.GetComponent<Animator>().SetTrigger("Hit");
        Robo.GetComponent<Animator>().SetTrigger("Hit");
        MyMousthSounder.clip = TakingHit;
        MyMousthSounder.Play();
        // Smoke starts once health falls below 4.
        if (CurrentHealthPoints < 4)
        {
            DamageSmoke.Play();
        }

        // The life bar only refreshes on hits the player survives.
        if (CurrentHealthPoints <= 0)
        {
            
            Die();
        }
        else
        {
            UpdateLifeBar();
        }

    }

    public void Die()
    {
        // Alive turns false before anything is destroyed. Pets and the spawned tongue or front
        // shield are removed with the player.
        Alive = false;
        // here we should clean up soe object
        if (MyPet1)
        {
            Destroy(MyPet1.gameObject);
        }

        if (MyPet2)
        {
            Destroy(MyPet2.gameObject);
        }
        

        if ( PassiveFire != null )
        {
            if (PassiveFire.name == "Tounge(Clone)" || PassiveFire.name == "FrontShild(Clone)")
            {
                Destroy(PassiveFire.gameObject);
                
            }
        }

        // ShildHitPoints never exceeds ShildMaxHP, so this drives it to 0 or below and fires the
        // shield's "Die" trigger.
        ShildHit(ShildMaxHP);


        // Once Chara is destroyed, Update returns early, which stops movement and firing.
        Destroy(Chara);
        Destroy(Robo);
        // Drops collected before death are still saved.
        registerDrops();

        // destroy and store the droped items

        if (TwoPlayer)
        {
            #region two player loseing control
            // In two-player mode a dead player leaves without a game over while the other one
            // still exists. The last player alive shows the game-over panel.
            if (PlayerID == 1)
            {
                if (theLevelContorler.thePlayers[0] != null)
                {
                    Destroy(this.gameObject);
                    return;
                }
                else
                {
                    GameOver();
                    return;
                }
            }
            else
            {
                if (theLevelContorler.thePlayers[1] != null)
                {
                    Destroy(this.gameObject);
                    return;
                }
                else
                {
                    GameOver();
                    return;
                }
            }
            #endregion
        }

        GameOver();
    }

    public void StageCompletedTrigger()
    {
        // Arcade mode saves drops and chains Level1, Level2, Level3 and then Cridets with no panel
        // and no AP.
        if (PlayerPrefs.GetString("GameMode") == "ARC")
        {
            registerDrops();          // we should first store collected items in arcad mode player destroyed
            string LevelName = SceneManager.GetActiveScene().name;

            switch (LevelName)
            {
                case "Level1":
                    {
                        LoadingScreen.LoadingNewScene("Level2");
                        
                        break;
                    }

                case "Level2":
                    {
                        LoadingScreen.LoadingNewScene("Level3");
                        
                        break;
                    }

                case "Level3":
                    {
                        // The high score is stored as an int and only replaced by a higher score.
                        if (PlayerPrefs.HasKey("ArcHighestScore"))
                        {
                            if (PlayerPrefs.GetInt("ArcHighestScore") < PlayerScore)
                            {
                                PlayerPrefs.SetInt("ArcHighestScore", (int)PlayerScore);
                            }
                        }
                        else
                        {
                            PlayerPrefs.SetInt("ArcHighestScore", (int)PlayerScore);
                        }

                        LoadingScreen.LoadingNewScene("Cridets");
                        // destroy the character so for following load it would ne null,
                        Destroy(this.gameObject);
                        
                        break;
                    }

                case "Cridets":
                    {
                    }
                    break;
            }
            return;
        }

        // Modes other than ARC and Story do nothing on stage completion.
        if (PlayerPrefs.GetString("GameMode") != "Story")
        {
            return;
        }


        // show game pnl puse and update player score
        Hitable = false;
        // Raising pnlStageOver makes Update map PassaiveON to upgrade, Cancel to the main menu and
        // Submit to the next level.
        lblStageCompleted.gameObject.SetActive(true);
        pnlStageOver = true;
        // The score is read back from the label that UpdateUI writes from PlayerScore every frame.
        PlayerScore = long.Parse(txtPlayerScore.text);
        // 
        if (PlayerScore > 1000)
        {
            int hardness = PlayerPrefs.GetInt("HardnessLevel");
            // AP is floor(score * 0.005) plus 3 per hardness level. For example, score 3000 and
            // hardness 2 give 15 + 6 = 21, which is shown and added to the stored AP.
            int ap = (int)Mathf.Floor(PlayerScore * 0.005f);
            ap += hardness * 3;
            txtCollectedAP.text = ap + "" ;
            if (PlayerPrefs.HasKey("AP"))
            {
                ap += PlayerPrefs.GetInt("AP");
            }

            PlayerPrefs.SetInt("AP", ap );
            Debug.Log("AP = " + PlayerPrefs.GetInt("AP") );
        }
        else
        {
            txtCollectedAP.text = "0";
        }
        registerDrops();
        // LevelCompleted is only raised, never lowered, so replaying an earlier level keeps later
        // progress. cmdNextLevel reads it to pick the next scene.
        if  ( PlayerPrefs.HasKey("LevelCompleted"))
        {
            string LevelName = SceneManager.GetActiveScene().name;
            switch (LevelName)
            {
                case "Level1":
                    {
                        if (PlayerPrefs.GetInt("LevelCompleted") == 0)
                            PlayerPrefs.SetInt("LevelCompleted", 1);
                        break;
                    }

                case "Level2":
                    {
                        if (PlayerPrefs.GetInt("LevelCompleted") < 2)
                            PlayerPrefs.SetInt("LevelCompleted", 2);
                        break;
                    }

                case "Level3":
                    {
                        if (PlayerPrefs.GetInt("LevelCompleted") < 3)
                            PlayerPrefs.SetInt("LevelCompleted", 3);
                        break;
                    }

                case "Cridets":
                    {
                        if (PlayerPrefs.GetInt("LevelCompleted") < 4)
                            PlayerPrefs.SetInt("LevelCompleted", 4);

                        break;
                    }
            }
        }
        else
        {
            // When no LevelCompleted key exists yet, this writes LevelReached as 1 and loads
            // Level3.
            PlayerPrefs.SetInt("LevelReached", 1);
            LoadingScreen.LoadingNewScene("Level3");

        }

    }

    public void GameOver()
    {
        lblGameOver.gameObject.SetActive(true);
        pnlGameOver = true;
    }

    public void DropCollected(aDrop theDrop)
    {
        // Drops are only counted here. They reach PlayerPrefs when registerDrops runs at stage end
        // or death.
        CollectedDropsNames.Push(theDrop.dropName);
        MyMousthSounder.clip = CollectDrop;
        MyMousthSounder.Play();
    }

    void registerDrops()
    {
        // Each popped name adds 1 to its PlayerPrefs counter, so two pushes of the same name add
        // 2. The stack ends empty, so a later call cannot count them again.
        while (CollectedDropsNames.Count > 0)
        {
            string theKey = CollectedDropsNames.Pop();
            if (PlayerPrefs.HasKey(theKey))
            {
                PlayerPrefs.SetInt(theKey, PlayerPrefs.GetInt(theKey) + 1);
            }
            else
            {
                PlayerPrefs.SetInt(theKey, 1);
            }
        }
    }

    public void UpdateUI()
    {
        // Called every frame and from Start. The last line shows secondary cooldown progress: 1
        // right after a shot and 0 when ready.
        txtHealthPoint.text = CurrentHealthPoints + "";
        txtPlayerScore.text = PlayerScore + "";
        Item0CountText.text = Item0Count + "";
        Item1CountText.text = Item1Count + "";
        Item2CountText.text = Item2Count + "";

        // bults status
        txtBultDamage.text = WeponBost + "";
        txtBultSpeed.text = FireCoolDownLimt + "";

        // secondry weopnse CoolDown
        sld2ndWeaponCoolDown.value = SecondryFireCoolDown / (float)SecondryFireCoolDownLimt;
    }

    /// <summary>
    /// TakeHit calls this after each hit the player survives.
    /// </summary>
    public void UpdateLifeBar()
    {
        // Each of the 9 cells stands for a ninth of max health, and a cell with any health missing
        // is cleared. Example with max 10 and current 6: ceil(4 * 9 / 10) = 4, so children 0 to 3
        // are cleared and 4 to 8 stay lit. LifeBar needs at least 9 children.
        int emptyCellCount = (int)Mathf.Ceil((MaxHealthPoints - CurrentHealthPoints) * 9f / MaxHealthPoints);
        for (int j = 0; j < emptyCellCount; j++)
        {
            LifeBar.transform.GetChild(j).GetComponent<Image>().color = new Color(1, 1, 1, 0);
        }
        for (int j = emptyCellCount; j < 9; j++)
        {
            LifeBar.transform.GetChild(j).GetComponent<Image>().color = new Color(1, 1, 1, 1);
        }
    }

    void UpdateEquipedImage()
    {
        // MainFire must be set. An empty secondary or passive slot keeps its previous icon.
        Weopon1.sprite = MainFire.GetComponent<SpriteRenderer>().sprite;

        if (SecondryFire != null) Weopon2.sprite = SecondryFire.GetComponent<SpriteRenderer>().sprite;
        if (PassiveFire != null) Weopon3.sprite = PassiveFire.GetComponent<SpriteRenderer>().sprite;
    }

    #region PanelControls
    public void cmdRestartLevel()
    {
        
        // Resetting Time.timeScale first keeps the reloaded scene from starting frozen, because
        // the time scale carries across scene loads.
        cmdResumePlaying();

        // Arcade mode destroys this player and restarts the run at Level1. Story mode reloads the
        // current scene.
        if (PlayerPrefs.GetString("GameMode") == "ARC")
        {
            Destroy(this.gameObject);
            LoadingScreen.LoadingNewScene("Level1");
        }
        else
        {
            LoadingScreen.LoadingNewScene(SceneManager.GetActiveScene().name);
        }
    }
    
    public void cmdExitToMainMun()
    {
        // Arcade mode destroys the player before returning to the menu.
        cmdResumePlaying();
        if (PlayerPrefs.GetString("GameMode") == "ARC")
        {
            Destroy(this.gameObject);
        }

        LoadingScreen.LoadingNewScene("MainMun");
    }

    public void cmdUpgradeScreen()
    {
        cmdResumePlaying();
        LoadingScreen.LoadingNewScene("Upgrade");
    }
    
    public void cmdNextLevel()
    {
       

        cmdResumePlaying();
        lblStageCompleted.gameObject.SetActive(false);
        pnlStageOver = false;
        if (PlayerPrefs.HasKey("LevelCompleted"))
        {
            // LevelCompleted 0 to 3 loads Level1, Level2, Level3 or Cridets. Finishing Level1
            // stores 1, so Level2 loads next. Any other value, or a missing key, loads nothing.
            switch (PlayerPrefs.GetInt("LevelCompleted"))
            {
                case 0:
                    {
                        LoadingScreen.LoadingNewScene("Level1");
                        break;
                    }

                case 1:
                    {
                        LoadingScreen.LoadingNewScene("Level2");

                        break;
                    }

                case 2:
                    {
                        LoadingScreen.LoadingNewScene("Level3");
                        break;
                    }

                case 3:
                    {
                        LoadingScreen.LoadingNewScene("Cridets");
                        break;
                    }
            }

        }

    }

    public void cmdResumePlaying()
    {
        pnlPuseMenu.SetActive(false);
        pnlGameOver = false;
        pnlPauseIsOne = false;
        pnlStageOver = false;
        // Restores normal time. cmdPuseGame set it to 0, and that also stopped FixedUpdate's fire
        // and cooldown counters.
        Time.timeScale = 1;
    }

    public void cmdPuseGame()
    {
        // While player 0 still exists, player 1 cannot pause.
        if (TwoPlayer)
        {
            if (PlayerID == 1)
            {
                if (theLevelContorler.thePlayers[0] != null)
                {
                    return;
                }
            }
        }

        // A time scale of 0 stops FixedUpdate and makes deltaTime 0, which freezes movement and
        // firing. Update keeps reading the menu keys.
        Time.timeScale = 0;
        pnlPuseMenu.SetActive(true);
        pnlPauseIsOne = true;
    }

    public void TESTING()
    {
        // Clears the panels and time scale first, then runs stage completion as if the stage had
        // ended.
        cmdResumePlaying();
        StageCompletedTrigger();
    }

    public void NewLevelStartPreperation()
    {
        // Reactivates the player and hides both result labels so their key mappings in Update are
        // off.
        this.gameObject.SetActive(true);
        lblStageCompleted.gameObject.SetActive(false);
        pnlStageOver = false;
        lblGameOver.gameObject.SetActive(false);
        pnlGameOver = false;
    }

    public void MovePanelToCenter()
    {
        // Moves the result labels, the pause menu and the loading screen to their parents' local
        // origin.
        lblGameOver.transform.localPosition = new Vector3(0, 0, 0);
        lblStageCompleted.transform.localPosition = new Vector3(0, 0, 0);
        pnlPuseMenu.transform.localPosition = new Vector3(0, 0, 0);
        LoadingScreen.transform.localPosition = new Vector3(0, 0, 0);

    }
    #endregion
}
