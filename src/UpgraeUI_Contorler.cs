using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.PlayerLoop;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UpgraeUI_Contorler : MonoBehaviour
{
    //when want to equiep something never forget the mathf.Abs() on iprove  variantion
    //[ WARNING 1 ] this script also handel the Looking for reciepies
    //[ WARNING 2 ] this script will destory some of its children objects when closed must prepear for new OwnItemsPortion object
    //[ WARNING 3 ] Object DropsHolder must be on before klicking on finding Reciepes
    //[ WARNING 4 ] set override "UpgradeDone" for done sound it can be serfed

    public GameObject pnlHaveItems;//the Under PanL when ckliking on Own DropsPanle must be Active
    public GameObject pnlNeedMats;//the Under PanL when ckliking on Own Recepy must be Active
    public GameObject pnlCreatedWeapons;//the Under PanL when ckliking on Inventory must be Active
    public GameObject pnlDisable;//this Panel must be active all the time, during selerstions others must be off
    public pnlLoadingController LoadingScreen;//the under pan for looding that can connected to the Mun diractory(Read WARNING 3)
    public GameObject butSelectItemButton;//select buttons that will hide when one of question marktogles clicked
    public TMP_Text txtStartButton; //the text of btnCombin becas it is one button to combine and find recipes at the same time
    public GameObject aDropObjectForCombine;//the crief to copy and paste the drops to under selections (read WARNING 2).
    public Transform SelectedDropsContianer;//The parent of selected Drops
    public AudioSource SFX_SoundPlayer;//The sound player
    public AudioClip openPanl;//The sound of openig Under panels 
    public AudioClip UpgradeDone;// the sound of done upgrade or starting Read (WARANING 4 )
    //the under panel text zone for weapen info 
    public TMP_Text txtResultName;
    public TMP_Text txtResultDescripation;
    public TMP_Text txtProfessorHelp;
    ////the panel upgrade icons zone for showing info and controling 
    public TMP_Text txtMessageing;
    public TMP_Text txtMessageingDetiles;
    public TMP_Text txtBarrlLevel;
    public TMP_Text txtHartLevel;
    public TMP_Text txtBaseLevel;
    public TMP_Text txtBrainLevel;
    public TMP_Text txtEnginLevel;
    public TMP_Text txtShellLevel;
    public TMP_Text txtBaseSpeed;
    public TMP_Text txtEngineSpeed;
    public TMP_Text txtAvilableAP;//AP or Arch Point to equip weapons on player BoiGun
    //the icon to show unknown weapons and unnown info zone
    public GameObject imgComingImage;
    public Sprite nullImage;
    public GameObject aHandlerRef;//should be an object so when its CountChanged/See SetCount and incraseCeont function forom WeaponRecipy class it will save immediately
    //the upgrade panle equped zone 
    public UnityEngine.UI.Image imgMainWeapon;
    public UnityEngine.UI.Image imgSecondryWeapon;
    public UnityEngine.UI.Image imgPassaiveWeapon;


    List<aDrop> selectedDrops = new List<aDrop>();//the selected Drops list here
    public List<WeoponRecipy> AllRecipies = new List<WeoponRecipy>();//overid the weapens recipe list or replace this script with a false on cuncion an gamemenger deciution

    public List<Sprite> theWeaponSprites = new List<Sprite>();//assign the sprites here replace the content if change the AllRecipie variable
    int WantToCreateWeaponID;//Give the name base on recipe list id and recipe mash value when look upint for reciepies alosg resuld ogain the match ind at AllRecipie

    /// <summary>
    /// Recipes must be built before ShowData runs, because the level display reads names from
    /// AllRecipies at indices 9 to 13. All parts of this method rely on list position as the recipe
    /// ID.
    /// </summary>
    void Start()//staring Section or from fast assumption (from Gemanger)
    {
        //close unnrcary panels
        pnlHaveItems.SetActive(false);
        pnlNeedMats.SetActive(false);
        pnlDisable.SetActive(false);

        // Drop IDs used by the recipes below are indices into DropPictures, so reordering that
        // array changes every recipe's ingredients.
        GameObject[] dropsList = pnlHaveItems.GetComponent<OwnDropsPanlContorl>().DropPictures;//drops photo list
        aDrop[] FullListOfDrops = new aDrop[dropsList.Length];//Converting to aDrop because saving on its layes is more coveniant
        for (int i = 0; i < dropsList.Length; i++)
        {
            FullListOfDrops[i] = dropsList[i].GetComponent<aDrop>();
        }
        // This counter only matches the list index if AllRecipies is empty when Start runs. Any
        // entries assigned in the Inspector would shift every ID by their count.
        int recepyID = 0;//temporary ID to get the ID per added recipy

        //--basic recepies if new set count
        AllRecipies.Add(new WeoponRecipy("Laser Beam", "High condensed light can kill almost everything in its way. 40 AP to be equipped as the main weapon.", createListOfDrops(new int[] { 5, 6, 7, 10 }, new int[] { 4, 2, 2, 2 }, FullListOfDrops), theWeaponSprites[0], aHandlerRef));
        // EqupedWith and EqupedAPNeeded are indexed 0 main, 1 secondary, 2 passive, matching
        // OpenedForWeaponSelectionID.
        AllRecipies[AllRecipies.Count - 1].EqupedWith[0] = true;
        AllRecipies[AllRecipies.Count - 1].wPrefabName = "Liser";
        AllRecipies[AllRecipies.Count - 1].EqupedAPNeeded = new int[] { 40, 0, 0 };
        AfterCreatingBasicRecipe(recepyID);recepyID++;

        AllRecipies.Add(new WeoponRecipy("Thunder shock", "Surround the Biogun with vital electricity for 1 sec. 20 AP to be equipped as a secondary and 120 AP as a passive weapon.", createListOfDrops( new int[] { 4, 5, 7, 10 }, new int[] { 2, 4, 2, 2 }, FullListOfDrops), theWeaponSprites[1], aHandlerRef));
        AllRecipies[AllRecipies.Count - 1].EqupedWith[1] = true;
        AllRecipies[AllRecipies.Count - 1].EqupedWith[2] = true;
        AllRecipies[AllRecipies.Count - 1].wPrefabName = "ElectroBult";
        AllRecipies[AllRecipies.Count - 1].EqupedAPNeeded = new int[] { 0, 20, 120 };
        AfterCreatingBasicRecipe(recepyID);recepyID++;

        AllRecipies.Add(new WeoponRecipy("Collector Tongue", "Biogun will start to collect the drops automatically using a tongue! 15 AP to equip as secondary and 25 AP as passive.", createListOfDrops(new int[] { 3, 8, 9, 11 }, new int[] { 5, 1, 3, 1 }, FullListOfDrops), theWeaponSprites[2], aHandlerRef));
        AllRecipies[AllRecipies.Count - 1].EqupedWith[1] = true;
        AllRecipies[AllRecipies.Count - 1].EqupedWith[2] = true;
        AllRecipies[AllRecipies.Count - 1].wPrefabName = "Tounge";
        AllRecipies[AllRecipies.Count - 1].EqupedAPNeeded = new int[] { 0, 15, 25 };
        AfterCreatingBasicRecipe(recepyID); recepyID++;

        AllRecipies.Add(new WeoponRecipy("Sidekick", "A small Robo that will follow you and fight with you. 50 AP to be equipped as a passive weapon.", createListOfDrops(new int[] { 1, 2, 8, 10 }, new int[] { 4, 2, 3, 1 }, FullListOfDrops), theWeaponSprites[3], aHandlerRef));
        AllRecipies[AllRecipies.Count - 1].EqupedWith[2] = true;
        AllRecipies[AllRecipies.Count - 1].wPrefabName = "Sidkick";
        AllRecipies[AllRecipies.Count - 1].EqupedAPNeeded = new int[] { 0, 0, 50 };
        AfterCreatingBasicRecipe(recepyID); recepyID++;

        AllRecipies.Add(new WeoponRecipy("Shield", "Improve the health Point of the shield occurred from the bonus weapon selector 12 AP to equipped to any.", createListOfDrops(new int[] { 0, 1, 5, 7 }, new int[] { 4, 2, 2, 2 }, FullListOfDrops), theWeaponSprites[4], aHandlerRef));
        AllRecipies[AllRecipies.Count - 1].EqupedWith[1] = true;
        AllRecipies[AllRecipies.Count - 1].EqupedWith[2] = true;
        AllRecipies[AllRecipies.Count - 1].wPrefabName = "Sheild";
        AllRecipies[AllRecipies.Count - 1].EqupedAPNeeded = new int[] { 12, 12, 12 };
        AfterCreatingBasicRecipe(recepyID); recepyID++;

        AllRecipies.Add(new WeoponRecipy("Spry Bullets", "Fire a bunch of spherical bullets which increase the vertical range of hitting. 45 AP to be equipped as Main Weapon.", createListOfDrops(new int[] { 4, 6, 9, 10 }, new int[] { 3, 1, 4, 2 }, FullListOfDrops), theWeaponSprites[5], aHandlerRef));
        AllRecipies[AllRecipies.Count - 1].EqupedWith[0] = true;
        AllRecipies[AllRecipies.Count - 1].wPrefabName = "SpridBult";
        AllRecipies[AllRecipies.Count - 1].EqupedAPNeeded = new int[] { 45, 0, 0 };
        AfterCreatingBasicRecipe(recepyID); recepyID++;

        AllRecipies.Add(new WeoponRecipy("Auto Aim", "The Biogun gun will aim at the nearest enemy automatically. 22 AP to be equipped as a secondary weapon.", createListOfDrops(new int[] { 2, 3, 9, 11 }, new int[] { 1, 4, 4, 1 }, FullListOfDrops), theWeaponSprites[6], aHandlerRef));
        AllRecipies[AllRecipies.Count - 1].EqupedWith[1] = true;
        AllRecipies[AllRecipies.Count - 1].EqupedAPNeeded = new int[] { 0, 22, 0 };
        AfterCreatingBasicRecipe(recepyID); recepyID++;

        AllRecipies.Add(new WeoponRecipy("Front Shild", "A small shield will stay in front of the Biogun to protect it from enemy bullets only. 30 AP to be equipped as a passive weapon.", createListOfDrops(new int[] { 1, 7, 8 }, new int[] { 4, 2, 4 }, FullListOfDrops), theWeaponSprites[7], aHandlerRef));
        AllRecipies[AllRecipies.Count - 1].EqupedWith[1] = true;
        AllRecipies[AllRecipies.Count - 1].EqupedWith[2] = true;
        AllRecipies[AllRecipies.Count - 1].wPrefabName = "FrontShild";
        AllRecipies[AllRecipies.Count - 1].EqupedAPNeeded = new int[] { 0, 0, 30 };
        AfterCreatingBasicRecipe(recepyID); recepyID++;

        AllRecipies.Add(new WeoponRecipy("Backword Bullet", "The Biogun head will fire small bullets toward the back. 5 AP to be equipped as secondary and 12 AP as passive. ", createListOfDrops(new int[] { 4, 9, 11 }, new int[] { 2, 6, 2 }, FullListOfDrops), theWeaponSprites[8], aHandlerRef));
        AllRecipies[AllRecipies.Count - 1].EqupedWith[1] = true;
        AllRecipies[AllRecipies.Count - 1].EqupedWith[2] = true;
        AllRecipies[AllRecipies.Count - 1].wPrefabName = "Backwoard";
        AllRecipies[AllRecipies.Count - 1].EqupedAPNeeded = new int[] { 0, 5, 12 };
        AfterCreatingBasicRecipe(recepyID); recepyID++;

        AllRecipies.Add(new WeoponRecipy("Improve Barrel", "New Barrel that can increase the Biogun firing damage. Upgrade cost 10 AP more for each level.", createListOfDrops(new int[] { 0, 1, 3 }, new int[] { 2, 1, 2 }, FullListOfDrops), theWeaponSprites[9], aHandlerRef));
        AllRecipies[AllRecipies.Count - 1].EqupedAPNeeded = new int[] { 10, 0, 0 };
        AfterCreatingBasicRecipe(recepyID); recepyID++;

        AllRecipies.Add(new WeoponRecipy("Improve Hart", "Improve the heart of the Biogun gun to increase the firing rate. Upgrade cast 12 AP more for each level up.", createListOfDrops(new int[] { 5, 6, 7 }, new int[] { 1, 2, 2 }, FullListOfDrops), theWeaponSprites[10], aHandlerRef));
        AllRecipies[AllRecipies.Count - 1].EqupedAPNeeded = new int[] { 12, 0, 0 };
        AfterCreatingBasicRecipe(recepyID); recepyID++;

        AllRecipies.Add(new WeoponRecipy("Improve Base", "Improve the Biogun gun move speed. Coast 8 AP more for each level up.", createListOfDrops(new int[] { 3, 9 }, new int[] { 2, 3 }, FullListOfDrops), theWeaponSprites[11], aHandlerRef));
        AllRecipies[AllRecipies.Count - 1].EqupedAPNeeded = new int[] { 8, 0, 0 };
        AfterCreatingBasicRecipe(recepyID); recepyID++;

        AllRecipies.Add(new WeoponRecipy("Improve Brain", "Improve the intelligence of the Biogun which will increase the firing rate of the passive weapon. Cost18 AP more for each level up.", createListOfDrops(new int[] { 0, 2 }, new int[] { 4, 1 }, FullListOfDrops), theWeaponSprites[12], aHandlerRef));
        AllRecipies[AllRecipies.Count - 1].EqupedAPNeeded = new int[] { 18, 0, 0 };
        AfterCreatingBasicRecipe(recepyID); recepyID++;

        AllRecipies.Add(new WeoponRecipy("Improve Engine", "Improve the Biogun jets so that Biogun can move faster in the air. Cost 5 AP more for each level up.", createListOfDrops(new int[] { 3, 4, 9 }, new int[] { 2, 1, 2 }, FullListOfDrops), theWeaponSprites[13], aHandlerRef));
        AllRecipies[AllRecipies.Count - 1].EqupedAPNeeded = new int[] { 5, 0, 0 };
        AfterCreatingBasicRecipe(recepyID); recepyID++;

        AllRecipies.Add(new WeoponRecipy("Big Boom", "Create a Bio Bomb that can destroy almost everything on the screen. Cost 50 AP to be equipped as a secondary weapon.", createListOfDrops(new int[] { 0, 5, 7, 10 }, new int[] { 2, 3, 1, 1 }, FullListOfDrops), theWeaponSprites[14], aHandlerRef));
        AllRecipies[AllRecipies.Count - 1].EqupedWith[1] = true;
        AllRecipies[AllRecipies.Count - 1].wPrefabName = "BigBoom";
        AllRecipies[AllRecipies.Count - 1].EqupedAPNeeded = new int[] { 0, 50, 0 };
        AfterCreatingBasicRecipe(recepyID); recepyID++;

        // Unlike the others, this recipe starts with one extra count before any saved count is
        // restored below.
        AllRecipies.Add(new WeoponRecipy("Basic Bullet", "The most simple bullet that your Biogun can fire. Can be equipped as any weapon and cost no AP.", createListOfDrops(new int[] { 5, 6, 9 }, new int[] { 1, 2, 2 }, FullListOfDrops), theWeaponSprites[8], aHandlerRef));
        AllRecipies[AllRecipies.Count - 1].IncreseCount(1);
        AllRecipies[AllRecipies.Count - 1].EqupedWith[0] = true;
        AllRecipies[AllRecipies.Count - 1].EqupedWith[1] = true;
        AllRecipies[AllRecipies.Count - 1].EqupedWith[2] = true;
        AllRecipies[AllRecipies.Count - 1].wPrefabName = "BasicBult";
        // An all-zero cost array lets it be equipped in any slot without spending AP.
        AllRecipies[AllRecipies.Count - 1].EqupedAPNeeded = new int[3];
        AfterCreatingBasicRecipe(recepyID); recepyID++;

        AllRecipies.Add(new WeoponRecipy("Laser Arach", "A wave of light that increase in size while travelling to destroy your enemy. 60 AP to be equipped as the main weapon.", createListOfDrops(new int[] { 2, 5, 6, 10 }, new int[] { 2, 4, 2, 4 }, FullListOfDrops), theWeaponSprites[16], aHandlerRef));
        AllRecipies[AllRecipies.Count - 1].EqupedWith[0] = true;
        AllRecipies[AllRecipies.Count - 1].wPrefabName = "FireArch";
        AllRecipies[AllRecipies.Count - 1].EqupedAPNeeded = new int[] { 60, 0, 0 };
        AfterCreatingBasicRecipe(recepyID); recepyID++;


        //End of creatiing basic wiapons

        //look for Ap
        Debug.Log(PlayerPrefs.HasKey("AP"));
        // If no AP is saved, the label keeps whatever text it has in the scene.
        // CloseCreatedWeapons later parses that text as the AP amount.
        if (PlayerPrefs.HasKey("AP")) { txtAvilableAP.text = PlayerPrefs.GetInt("AP").ToString(); }//if have Ap on saved

        ShowData();//checking if the player had previous lvls

        // This guarantees the main slot always has a key, so ChangeEqupiedWeaponImages finds a
        // name for it on the first run.
        if (!PlayerPrefs.HasKey("MainWeapon")) { PlayerPrefs.SetString("MainWeapon", "BasicBult"); }//for first time this will save the basic bult as evyerday has micro gun ;)

        imgMainWeapon.sprite = ChangeEqupiedWeaponImages("MainWeapon");
        imgSecondryWeapon.sprite = ChangeEqupiedWeaponImages("SecondryWeaopn");
        imgPassaiveWeapon.sprite = ChangeEqupiedWeaponImages("PassaiveWeaopn");
        // GetInt returns 0 when the key is missing, so a new save shows speed 0 until
        // cmdUpdatePart stores a value.
        txtBaseSpeed.text = PlayerPrefs.GetInt("BaseSpeed").ToString();
        txtEngineSpeed.text = PlayerPrefs.GetInt("EngineSpeed").ToString();

        //closing unnecesary panels
        pnlCreatedWeapons.SetActive(false);
        pnlDisable.SetActive(false);
        pnlHaveItems.SetActive(false);
        pnlCreatedWeapons.SetActive(false);
        pnlNeedMats.SetActive(false);
    }
    /// <summary>
    /// Give this the id of the craeted Wopens to restore the count (if any saved count)
    /// </summary>
    private void AfterCreatingBasicRecipe(int RecipeID)
    {
        //get the saved count and assign 
        if (PlayerPrefs.HasKey(AllRecipies[RecipeID].wName))
        {
            // SetCount is given the raw saved value, which can be -1 for a recipe that has never
            // been discovered.
            AllRecipies[RecipeID].SetCount(PlayerPrefs.GetInt(AllRecipies[RecipeID].wName));
        }
    }
    /// <summary>
    /// Builds a recipe's ingredient list from parallel arrays. For example, IDs {5,6,7,10} with
    /// counts {4,2,2,2} means four of drop 5, two of drop 6, and so on. Both arrays must be the
    /// same length, and every ID must exist in FullList.
    /// </summary>
    aDrop[] createListOfDrops(int[] dorpsIDs, int[] dropsCount, aDrop[] FullList)
    {
        aDrop[] newList = new aDrop[dorpsIDs.Length];
        //generating lists
        for (int i = 0; i < dorpsIDs.Length; i++)
        {
            // The entry is the same aDrop component taken from FullList, not a new one. The count
            // written next is therefore set on that shared component, and a later recipe that uses
            // the same drop overwrites it.
            newList[i] = FullList[dorpsIDs[i]];
            newList[i].count = dropsCount[i];
        }
        return newList;
    }
    /// <summary>
    /// Returns the sprite for the weapon name saved under the given key, or nullImage if the key is
    /// missing or no sprite exists at Arts/&lt;name&gt;.
    /// </summary>
    Sprite ChangeEqupiedWeaponImages(string PlayerPrefsKeyName)
    {
        if (PlayerPrefs.HasKey(PlayerPrefsKeyName))
        {
            if (PlayerPrefs.GetString(PlayerPrefsKeyName) == "BasicBult" || PlayerPrefs.GetString(PlayerPrefsKeyName) == "Backword Bullet" )
            {
                // These names use element 1 of the sliced sprite set loaded from Arts/BasicBult,
                // rather than a single sprite.
                return Resources.LoadAll<Sprite>("Arts/BasicBult")[1];
            }
            else
            {
                Sprite s = Resources.Load<Sprite>("Arts/" + PlayerPrefs.GetString(PlayerPrefsKeyName));
                // Resources.Load returns null when no asset matches the name, so the slot falls
                // back to the placeholder image.
                if (s is null) { return nullImage; }
                return s;
            }
            
        }
        return nullImage;
    }
    //show levels on upgrade panel
    void ShowData()
    {
        //Show lvs
        ReadLevels(txtBarrlLevel, 9);
        ReadLevels(txtHartLevel, 10);
        ReadLevels(txtBrainLevel, 12);
        ReadLevels(txtBaseLevel, 11);
        ReadLevels(txtEnginLevel, 13);
    }
    //a simple function to read the lvls more specificly adjusted for the upgrade secion
    private void ReadLevels(TMP_Text theDisplayText, int PartID)
    {
        // Levels are saved under the recipe name plus "Lv". A part that has never been upgraded
        // has no key and is shown as 0, so the first upgrade shows 1.
        if (PlayerPrefs.HasKey(AllRecipies[PartID].wName + "Lv"))
        {
            theDisplayText.text = PlayerPrefs.GetInt(AllRecipies[PartID].wName + "Lv").ToString();
        }
        else
        {
            theDisplayText.text = "0";
        }
    }
    
    //some sort of extra to show info on upgrade screen.
    public void DisplayMassage(string MainMassage, bool GoodMessage, string DetilesMessage="") {
        if (GoodMessage) { 
            txtMessageing.color = new Color(0, 1, 0);
        }else
        { txtMessageing.color = new Color(1, 0, 0); }
        txtMessageing.text = MainMassage;
        txtMessageing.GetComponent<AnimationText>().Start();
        txtMessageingDetiles.text = DetilesMessage;
        txtMessageingDetiles.GetComponent<AnimationText>().Start();
    }

    /// <summary>
    /// if btnStartButton->"Check Recipe" Do the Check Recipe stuff if btnStartButton->"Combine"Do the combin stuff
    /// </summary>
    public void cmdCombinDrops()//start to look for a recipe
    {
        // The button's own label acts as the mode switch, so the strings compared here must match
        // exactly what cmdSelectItem and the line above it write.
        if (txtStartButton.text == "Check Recipe")
        { //likking on "ceck recipe"
            // The temporary recipe is built only to read its HashValue from the selected drops.
            // Name, description and sprite are left empty.
            WeoponRecipy TempHold = new WeoponRecipy("","",selectedDrops.ToArray(),null);//the number of selected drops is forwended to int array this is only for setting up a weapon hash value so no need to save all other stuff
            bool IsFound = false;
            for(int i = 0; i < AllRecipies.Count; i++)
            {//range over all recipies
                // The first recipe whose hash matches wins, so two recipes with equal hashes could
                // never both be found.
                if (AllRecipies[i].HashValue == TempHold.HashValue)
                {//when genereted hash value matches any recipt hast value that mean a recipe found
                    txtStartButton.text = "Combine";//change command button to combine the objects instead of look up for the recipe
                    for (int e = 0; e < AllRecipies[i].dropsNeeded.Length; e++)
                    {
                        for(int h = 0; h < selectedDrops.Count; h++)
                        {
                            if (selectedDrops[h].dropName == AllRecipies[i].dropsNeeded[e].DropName)
                            {
                                // Child 1 of each selected slot shows the required count. It is
                                // matched by drop name, so a selected drop that the recipe does
                                // not need keeps its previous text.
                                SelectedDropsContianer.GetChild(h).GetChild(1).GetComponent<TMP_Text>().text = AllRecipies[i].dropsNeeded[e].DropsCountNeeded.ToString();
                            }
                        }
                    }//reveals the nscessery parts to combine
                    //shwo recipe info
                    txtResultName.text= AllRecipies[i].wName;
                    txtResultDescripation.text = AllRecipies[i].wDescription;
                    imgComingImage.GetComponent<UnityEngine.UI.Image>().sprite = theWeaponSprites[i];
                    imgComingImage.GetComponentInParent<Animator>().SetTrigger("Grate");
                    txtResultDescripation.GetComponent<AnimationText>().Start();
                    //end of reveal recipe info

                    if (AllRecipies[i].getCount() == -1)
                    {
                       AllRecipies[i].IncreseCount(1);
                    }// this is only if the recipe is found for the first time no need to to combine

                    txtProfessorHelp.text = "Great, We now know this recipe. I will add it to our known weapon recipes. You can create as many of them as you wish as long as you have enough of the required parts. Be careful, you must have enough AP to equip them. AP can be gathered from your score collected on each stage.";
                    txtProfessorHelp.GetComponent<AnimationText>().Start();// end of proffesor help
                    // This index is kept so that the "Combine" branch knows which recipe to craft
                    // on the next press.
                    WantToCreateWeaponID = i;//save the current ID since the AllRecipie List would be change if found into inventory
                    IsFound = true;//close the loop
                    break;
                }
            }
            if(!IsFound)
            {//when the weapen recipe NOT FOUND (not executed if FOUND)
                imgComingImage.GetComponentInParent<UnityEngine.Animator>().SetTrigger("Notify");
                txtResultName.text = "NOTHING";
                txtResultDescripation.text = "Your drops generate nothing, try again.";
                txtProfessorHelp.text = "Hmmm, seems I can't produce anything from those parts combinations. Try something else.";
                txtProfessorHelp.GetComponent<AnimationText>().Start();
                return;
            }
        }else if (txtStartButton.text == "Combine")
        { //likking on combind the recipe has been found and we want to combine it
            // The check compares selection slot i with ingredient i, so it depends on the slots
            // being in the same order and number as dropsNeeded.
            int CountOfOwn = 0;
            bool isEnoughCount = true;
            for(int i = 0; i < AllRecipies[WantToCreateWeaponID].dropsNeeded.Length; i++)
            {
                // Child 2 holds the player's owned count for that drop, written by CloseHaveItem.
                // int.Parse throws if that text is not a plain integer.
                CountOfOwn = int.Parse(SelectedDropsContianer.GetChild(i).GetChild(2).GetComponent<TMP_Text>().text);
                if(CountOfOwn < AllRecipies[WantToCreateWeaponID].dropsNeeded[i].DropsCountNeeded)
                {//if under panel sellerction has not enoguth of the parts
                    isEnoughCount = false;
                    break;
                }
            }
            // Nothing is consumed unless every ingredient passes, so a failed check leaves both
            // counts and save data untouched.
            if (isEnoughCount)
            {
                
                AllRecipies[WantToCreateWeaponID].IncreseCount(1);//incrising by one which will save in Hanel(!)
                //End of increse count
                PlayerPrefs.SetInt(AllRecipies[WantToCreateWeaponID].wName, AllRecipies[WantToCreateWeaponID].getCount());//produse thre weapen save it to playerPrps
                //countrol the Drops
                for (int i = 0; i < AllRecipies[WantToCreateWeaponID].dropsNeeded.Length; i++)
                {
                    CountOfOwn = int.Parse(SelectedDropsContianer.GetChild(i).GetChild(2).GetComponent<TMP_Text>().text);//now we read the drop result count 
                    // For example, owning 5 with 4 needed leaves 1. The result is both displayed
                    // and saved under the drop name.
                    CountOfOwn -= AllRecipies[WantToCreateWeaponID].dropsNeeded[i].DropsCountNeeded;//now the drop result is decreasted till the supstancing of used drops count
                    SelectedDropsContianer.GetChild(i).GetChild(2).GetComponent<TMP_Text>().text = CountOfOwn.ToString();//upsate ui
                    PlayerPrefs.SetInt(AllRecipies[WantToCreateWeaponID].dropsNeeded[i].DropName, CountOfOwn);//Save the count back to Droes list(inventory)
                    // The owned drops panel reloads its counts from PlayerPrefs, so the save on
                    // the line above must happen first.
                    pnlHaveItems.GetComponent<OwnDropsPanlContorl>().UpdateDrosCounts();//update uit data read data from Prefps
                }
            }
        }
    }
    /// <summary>
    /// This only rebuilds the machine slots when the panel was opened for selection. When it was
    /// only viewing, it just closes.
    /// </summary>
    public void CloseHaveItem(){

        OwnDropsPanlContorl OwnDropsPanlScript = pnlHaveItems.GetComponent<OwnDropsPanlContorl>();
        if (OwnDropsPanlScript.OpenForSelection)
        {

            // Old slot objects are destroyed and the list cleared first, so that selectedDrops and
            // the container children stay in step.
            if (SelectedDropsContianer.childCount > 0)
            {//if there was any drops selected then :
                foreach (Transform child in SelectedDropsContianer) //hide prevos see are them from Rendering
                {
                    Destroy(child.gameObject);
                }
                selectedDrops.Clear();//empty the list
            }
            int SelecCountOnplqyer = 0;//for checking that is over 4 or not
            // Items are taken in panel order, not click order. The recipe check does not depend on
            // order.
            for (int i = 0; i < OwnDropsPanlScript.AllItems.Count; i++)
            {
                if (OwnDropsPanlScript.AllItems[i].transform.GetChild(2).GetComponent<UnityEngine.UI.Toggle>().isOn)
                {
                    selectedDrops.Add(OwnDropsPanlScript.DropPictures[i].GetComponent<aDrop>());//add to listdx

                    GameObject DropSlot = Instantiate(aDropObjectForCombine, SelectedDropsContianer.transform);// will bw added to


                    DropSlot.transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().sprite = OwnDropsPanlScript.DropPictures[i].GetComponent<SpriteRenderer>().sprite;
                    DropSlot.transform.GetChild(2).GetComponent<TMP_Text>().text = OwnDropsPanlScript.AllItems[i].GetComponent<aDrop>().count.ToString();
                    // Slots sit 353 units apart starting at x 123, so four slots land at 123, 476,
                    // 829 and 1182.
                    DropSlot.transform.localPosition = new Vector3(123 + (SelecCountOnplqyer * 353), -72, 0);
                    SelecCountOnplqyer += 1;
                    // The count is raised before this test, so the loop stops once four drops are
                    // taken. Any further toggled items are ignored.
                    if (SelecCountOnplqyer > 3)
                    {//stop after the 4th selected item
                        break;
                    }
                }
            }
            // The select button is hidden only if at least one drop was placed. An empty selection
            // leaves it available.
            if (SelecCountOnplqyer > 0) { butSelectItemButton.SetActive(false); }// not knowing wich recipe is only time to hide the "start" button as search button
        }
        pnlHaveItems.SetActive(false);
         pnlDisable.SetActive(false);
        SFX_SoundPlayer.clip = openPanl;
       }
    /// <summary>
    /// This puts the panel in selection mode and sets the button to "Check Recipe" so that the next
    /// combine press runs the lookup.
    /// </summary>
    public void cmdSelectItem()
    {
        txtStartButton.text = "Check Recipe";//change the command of the button
        pnlHaveItems.GetComponent<OwnDropsPanlContorl>().OpenForSelection = true;//sellection mod on
        pnlHaveItems.GetComponent<OwnDropsPanlContorl>().TogggleShow();//Hide or show button
        pnlHaveItems.SetActive(true);//this is the " fuco" own drops panel 
        pnlDisable.SetActive(true);//disable other features
        SFX_SoundPlayer.clip = openPanl; //set open sound
    }
    /// <summary>
    /// Clears the previous result and selection before reopening selection. cmdSelectItem then
    /// overwrites the button text set here.
    /// </summary>
    public void cmdNewRecipy()
    {
        txtStartButton.text = "Check Recipyrecipe";//Reset cmd text
        //reset the previous see or fix it in posdTion
        imgComingImage.GetComponentInParent<UnityEngine.UI.Image>().sprite = nullImage;
        txtResultDescripation.GetComponent<TMP_Text>().text = "Unknown";
        txtResultName.GetComponent<TMP_Text>().text = "Unknown";
        //Destroy selected items with their parent object
        foreach (Transform child in SelectedDropsContianer)
        {
            Destroy(child.gameObject);
        }
        selectedDrops.Clear();//this is for a new recipe and new selection
        //Professor Help this will show up and played bu animastion smalater to dialog
        txtProfessorHelp.text = "Trying a new recipe? Good luck. Remember, the number of parts or their arrangement in the machine has no effect on finding new recipes.";
        txtProfessorHelp.GetComponent<AnimationText>().Start();// end of proffesor help
        cmdSelectItem();//start the selesction but after reset the text for btn
    }
    public void CloseNeedMats() {//this is for closing the needmatsUnderpan3l
        pnlNeedMats.SetActive(false);
        pnlDisable.SetActive(false);
    }
    public void ShowNeededMats() {//opening the needmats panel and continue from there if needed
        pnlNeedMats.SetActive(true);
        pnlDisable.SetActive(true);
        SFX_SoundPlayer.clip = openPanl; SFX_SoundPlayer.Play(); 
    }
    public void showHaveItem() {//this opent the underPanel for represnt what the player currently have not for selection
        pnlHaveItems.GetComponent<OwnDropsPanlContorl>().OpenForSelection = false;//OPEN FOR  NOTSELECTED
        
        pnlHaveItems.GetComponent<OwnDropsPanlContorl>().TogggleShow();//Trigger Hiding
        pnlHaveItems.SetActive(true);
        pnlDisable.SetActive(true);
        SFX_SoundPlayer.clip = openPanl;
        SFX_SoundPlayer.Play(); 
    }
    public void ShowCreatedWeapons() {//the createdWeaponsPanl
        pnlCreatedWeapons.SetActive(true);
        // An ID of -1 lists every crafted weapon instead of filtering by slot.
        pnlCreatedWeapons.GetComponent<WeopenInventory>().showByWeopenEqupmed(-1);//generate the weapons inventory with id -1 for all
        pnlDisable.SetActive(true);
        SFX_SoundPlayer.clip = openPanl; 
        SFX_SoundPlayer.Play();
        }
    public void CloseUpgrade() {
        LoadingScreen.LoadingNewScene("MainMun");
    }
    public void cmdSelectMain() {ShowWeopnCanEquped(0); }
    public void cmdSelectSecondry() { ShowWeopnCanEquped(1); }
    public void cmdSelectPassavie() { ShowWeopnCanEquped(2); }
    //display the weepons that can be equpped method many can be called from others buttons
    private void ShowWeopnCanEquped(int WeaponTypeID) { 
        OpenedForWeaponSelectionID = WeaponTypeID;
        pnlCreatedWeapons.GetComponent<WeopenInventory>().showByWeopenEqupmed(WeaponTypeID);
        pnlCreatedWeapons.SetActive(true);
        pnlDisable.SetActive(true);
        
    }
    /// <summary>
    /// -1 means the inventory was opened only for viewing, so closing it equips nothing.
    /// </summary>
    private int OpenedForWeaponSelectionID = -1; // for changign equp weapon
    /// <summary>
    /// set this to theID to for equper a weopn to gun
    /// </summary>
    public void CloseCreatedWeapons() {// the Weaopnpanel without combining parts
        //checking if selected something for equipping   else we jast want to close!
        if (OpenedForWeaponSelectionID > -1)
        {
            List<WeaponInfo> compents = pnlCreatedWeapons.GetComponent<WeopenInventory>().theWeaponsInventory;//getting the weapen list
            foreach (WeaponInfo SelectPotion in compents)
            {//scan the list
                // Child 2 of each inventory row is its toggle. The first row found switched on is
                // the one equipped.
                if (SelectPotion.InfoHoderReal.transform.GetChild(2).GetComponent<UnityEngine.UI.Toggle>().isOn)
                {//the only toggle on will be sellected

                    if(SelectPotion.getCount() > 0)//if the count is over 0 tne proceed
                    {
                        int AP = System.Convert.ToInt32(txtAvilableAP.text);//read the current player apint
                        // The cost is read for the chosen slot. A weapon with cost 0 in that slot
                        // passes this check even when it is not flagged for that slot here.
                        if (SelectPotion.EqupedAPNeeded[OpenedForWeaponSelectionID] > AP)
                        {
                            DisplayMassage("CANNOT BE EQUIPED", false, "You do not have enoght AP points.");
                            // This leaves the loop without resetting OpenedForWeaponSelectionID or
                            // the toggles, so the selection stays for another try.
                            break;//not enough Ap point
                        }
                        // AP is spent and saved before the weapon count is reduced. The label,
                        // PlayerPrefs "AP" and this value stay equal.
                        AP -= SelectPotion.EqupedAPNeeded[OpenedForWeaponSelectionID];//substract the weaopen ap to the strgeth
                        txtAvilableAP.text = AP.ToString();//display SHOW AP update
                        PlayerPrefs.SetInt("AP", AP);//savet to the player preper


                        
                        // Equipping uses up one crafted copy of the weapon.
                        SelectPotion.SetCount(SelectPotion.getCount() - 1);
                        SelectPotion.ShowInfo();//update the count
                        //*********
                        switch (OpenedForWeaponSelectionID)//the id is assigned on sellers questionmarks then this will save to the right prefab on player prefprs
                        {
                            case 0:
                                 // The slot image is copied from the row's icon, child 0 of child
                                 // 0, instead of being loaded from Resources.
                                 imgMainWeapon.sprite = SelectPotion.InfoHoderReal.transform.GetChild(0).GetChild(0).GetComponent<UnityEngine.UI.Image>().sprite;
                                PlayerPrefs.SetString("MainWeapon", SelectPotion.wPrefabName);
                                break;
                            case 1:
                                imgSecondryWeapon.sprite = SelectPotion.InfoHoderReal.transform.GetChild(0).GetChild(0).GetComponent<UnityEngine.UI.Image>().sprite;
                                PlayerPrefs.SetString("SecondryWeaopn", SelectPotion.wPrefabName);
                                break;
                            case 2:
                                imgPassaiveWeapon.sprite = SelectPotion.InfoHoderReal.transform.GetChild(0).GetChild(0).GetComponent<UnityEngine.UI.Image>().sprite;
                                PlayerPrefs.SetString("PassaiveWeaopn", SelectPotion.wPrefabName);
                                break;
                        }

                        DisplayMassage("EQUIPED SUCCESS.", true, "You lost your old weapon");
                        //*********
                    }
                    else
                    {
                        DisplayMassage("CANNOT BE EQUIPED", false, "You do not have enoug of the weapon crafted.");
                    }
                    // Resetting here means a second close does not equip again, and clearing all
                    // toggles starts the next selection fresh.
                    OpenedForWeaponSelectionID = -1;//reset conditions
                    foreach (WeaponInfo SelectPotion2 in compents)
                    {//Set all Toggles to OFF/FALSE
                        SelectPotion2.InfoHoderReal.transform.GetChild(2).GetComponent<UnityEngine.UI.Toggle>().isOn=false;
                    }
                    break;
                }
            }//end of changing slector part
            //destroy all widges
           foreach (Transform child in this.transform)
            {
                // Only children whose name contains "OneItem" are removed from this object, along
                // with their own children.
                if (child.gameObject.name.Contains("OneItem"))
                {
                    foreach (Transform c2 in child)
                    {
                        Destroy(c2.gameObject);
                    }
                    Destroy(child.gameObject);
                }
                
            }
        }
  
        //***********************
        pnlCreatedWeapons.SetActive(false);
        pnlDisable.SetActive(false);
    }
    /// <summary>
    /// A positive ID raises and a negative ID lowers. The absolute value is the recipe index, so
    /// -11 and 11 both refer to Improve Base at 11.
    /// </summary>
    public void cmdUpdatePart(int PartID)
    {
       int IDNew=PartID;
        PartID = (int)System.MathF.Abs(PartID);
        // The labels are refreshed from saved values first, so the bounds checks below compare
        // against stored speeds.
        txtBaseSpeed.text = PlayerPrefs.GetInt("BaseSpeed").ToString();
        txtEngineSpeed.text = PlayerPrefs.GetInt("EngineSpeed").ToString();
        bool After = false;
        switch (IDNew)
        {
            // Base speed can rise only up to the current Base level shown in its label.
            case 11: if (System.Convert.ToInt32(txtBaseSpeed.text) < System.Convert.ToInt32(txtBaseLevel.text))
                {
                    txtBaseSpeed.text = (System.Convert.ToInt32(txtBaseSpeed.text) + 1).ToString();
                    After = true;
                }break;
            // Speeds never drop below 1.
            case -11: if (System.Convert.ToInt32(txtBaseSpeed.text) > 1)
                {
                        txtBaseSpeed.text = (System.Convert.ToInt32(txtBaseSpeed.text) - 1).ToString();
                        After = true;
                    }
                break;
            case 13:
                if (System.Convert.ToInt32(txtEngineSpeed.text) < System.Convert.ToInt32(txtEnginLevel.text))
                {
                    txtEngineSpeed.text = (System.Convert.ToInt32(txtEngineSpeed.text) + 1).ToString();
                    After = true;
                }
                break;
            case -13:
                if (System.Convert.ToInt32(txtEngineSpeed.text) > 1)
                {
                    txtEngineSpeed.text = (System.Convert.ToInt32(txtEngineSpeed.text) - 1).ToString();
                    After = true;
                }
                break;
        }
        // Lowering a speed that is already 1 changes nothing and upgrades nothing.
        if (IDNew < 0 && !After) return;
        // Both speeds are saved together even when only one of them changed.
        if (After) {
            PlayerPrefs.SetInt("BaseSpeed", System.Convert.ToInt32(txtBaseSpeed.text));
            PlayerPrefs.SetInt("EngineSpeed", System.Convert.ToInt32(txtEngineSpeed.text)); 
        }
        else
        if (AllRecipies[PartID].getCount() > 0) 
        {
            AllRecipies[PartID].SetCount(AllRecipies[PartID].getCount() - 1);
            // GetInt returns 0 for a missing key, so the first upgrade stores level 1.
            int theLV = PlayerPrefs.GetInt(AllRecipies[PartID].wName + "Lv");
            theLV++;
            PlayerPrefs.SetInt(AllRecipies[PartID].wName+"Lv", theLV);
            DisplayMassage("UPGRADE DONE",true,"You used One Improver to do the upgrade.");
            //update interface
            ShowData();
        }
        else
        {
            DisplayMassage("UPGRADE NOT POSSIBLE", false, "You dont have enoguth AP or you dont have the correct item.");
        }
    }
}
