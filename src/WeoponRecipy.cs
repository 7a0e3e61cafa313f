/*
 * A craftable weapon recipe. It extends WeaponInfo with a list of needed drops, each copied from
 * an aDrop into a RecipySingleItem, and a hash computed from their IDs. It can report the
 * quantities needed and lay out up to four needed-drop slots on a panel.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;





public class RecipySingleItem
{
    public int DropPrefID;
    public string DropName;
    public int DropsCountNeeded;

    public RecipySingleItem(int DID, string dName, int dCount)
    {
        DropName = dName;
        DropPrefID = DID;
        DropsCountNeeded = dCount;
    }


}

public class WeoponRecipy : WeaponInfo
{
   


    public RecipySingleItem[] dropsNeeded  = new RecipySingleItem[4];

    public int HashValue;


    public GameObject NeededDropShowHandler;

    

    /// <summary>
    /// Unlike the base constructor, this one does not instantiate the info panel. A non-null
    /// neededDrops sizes dropsNeeded exactly; otherwise four empty entries remain.
    /// </summary>
    public WeoponRecipy(string theName, string Description, aDrop[] neededDrops = null, Sprite theImage = null, GameObject theHandller = null, int StartCount = -1)
    {
        wName = theName;
        wDescription = Description;
        wImage = theImage;

        if (neededDrops != null)
        {
            dropsNeeded = new RecipySingleItem[neededDrops.Length];
            AddDropsNeeded(neededDrops);
        }
        InfoHoderRef = theHandller;
        wCount = StartCount;

    }

    public void AddDropsNeeded(aDrop[] neededDrops)
    {
        for(int i = 0; i < neededDrops.Length; i++)
        {
            dropsNeeded[i] = new RecipySingleItem(neededDrops[i].PlayerPref_ID ,neededDrops[i].dropName, neededDrops[i].count);

        }
        HashValue = createHashValue();
    }


    /// <summary>
    /// Needs at least one entry, and every entry non-null. Both sums add up all drop IDs; with S as
    /// that sum, the result is (S(S+1)/2 + S) times (first ID + 1), reduced modulo HASH_MODULUS.
    /// Example: IDs 2 and 3 give S = 5 and (15 + 5) × 3 = 60.
    /// </summary>
    public int createHashValue()
    {
        int HASH_MODULUS = 538079;
        int thePowerOff = 0;
        int theMulpliCantIDs = 0;
        for (int i = 0; i < dropsNeeded.Length; i++)
        {
            thePowerOff += dropsNeeded[i].DropPrefID;
            if( i < dropsNeeded.Length + 2)
            theMulpliCantIDs += dropsNeeded[i].DropPrefID;

        }

       return ((thePowerOff * (thePowerOff + 1)/2 + theMulpliCantIDs) * (dropsNeeded[0].DropPrefID + 1)) % HASH_MODULUS;
    }

    public int[] getNeedMatsQuntity()
    {
        int[] theResalt = new int[dropsNeeded.Length];
        
        for (int i = 0; i < dropsNeeded.Length; i++)
        {
            theResalt[i] = dropsNeeded[i].DropsCountNeeded;
        }
        
        return theResalt;
    }
    
   public void ShowRecipecesNeededDrops(Transform PnalToShoOn)
    {
       
        // Each shown slot takes its image from InfoHoderReal's icon, so the info panel must exist
        // first. The handler has four slots: those beyond the needed drops are hidden, and drops
        // past the fourth are not shown.
        GameObject ShowObject = Instantiate(NeededDropShowHandler, PnalToShoOn);
        for(int i= 0; i < 4; i++)
        {
            if(i < dropsNeeded.Length)
            {
                ShowObject.transform.GetChild(i).GetChild(0).GetComponent<Image>().sprite = InfoHoderReal.transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite;
                ShowObject.transform.GetChild(i).GetChild(1).GetComponent<TMP_Text>().text = dropsNeeded[i].DropsCountNeeded.ToString();
                ShowObject.transform.GetChild(i).GetChild(2).gameObject.SetActive(false);
                ShowObject.transform.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                ShowObject.transform.GetChild(i).gameObject.SetActive(false);
            }
        }

    }



}
