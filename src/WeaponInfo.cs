/*
 * Holds a weapon's name, description, image and owned count, shows them on an instantiated info
 * panel, and keeps the count in PlayerPrefs under the weapon name. The count stays at -1 until a
 * stored value, SetCount or IncreseCount supplies one.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class WeaponInfo : MonoBehaviour
{
    public GameObject InfoHoderRef;// prefab
    public GameObject InfoHoderReal;
    public string wName;
    public string wDescription;
    public Sprite wImage;
    protected int wCount = -1;

    public string wPrefabName;

    public bool[] EqupedWith = new bool[3];
    public int[] EqupedAPNeeded;


    public WeaponInfo() { }

    public WeaponInfo(string theName, string theDesc, Sprite theImage, GameObject theHandller, int StartCount = -1)
    {
        wName = theName;
        wDescription = theDesc;
        wImage = theImage;
        InfoHoderRef = theHandller;
        InfoHoderReal = Instantiate(InfoHoderRef, Vector3.zero, Quaternion.identity);
        wCount = StartCount;
    }

    public void ShowInfo()
    {
        // Panel layout: child 0 holds the image, child 1 holds the name, description and count
        // texts, and child 2 is hidden.
        InfoHoderReal.transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite = wImage;
        InfoHoderReal.transform.GetChild(1).GetChild(0).GetComponent<TMP_Text>().text = wName;
        InfoHoderReal.transform.GetChild(1).GetChild(1).GetComponent<TMP_Text>().text = wDescription;
        InfoHoderReal.transform.GetChild(1).GetChild(2).GetComponent<TMP_Text>().text = wCount.ToString();
        InfoHoderReal.transform.GetChild(2).gameObject.SetActive(false);
    }

    public bool canEqupedTo(int WeaponID)
    {
        // WeaponID indexes the three EqupedWith flags, so only 0 to 2 are valid.
        return EqupedWith[WeaponID];
    }


    public void IncreseCount(int IncreseBy = 1)
    {
        wCount += IncreseBy;
        PlayerPrefs.SetInt(wName, wCount);
    }

    public int getCount()
    {
        // A stored value overrides the in-memory count; with no key, the current value (-1 by
        // default) is returned.
        if (PlayerPrefs.HasKey(wName))
        {
            wCount = PlayerPrefs.GetInt(wName);
        }
        return wCount;
    }

    public void SetCount(int NewCount)
    {
        wCount = NewCount;
        PlayerPrefs.SetInt(wName, wCount);
    }

    public void ShowTheHandler(Transform AttachedTo)
    {
        // The panel is created under AttachedTo only once; later calls reactivate the existing one
        // and refresh its contents.
        if(InfoHoderReal == null)
        InfoHoderReal = Instantiate(InfoHoderRef, Vector3.zero, Quaternion.identity, AttachedTo);
        else
        {
            InfoHoderReal.SetActive(true);
        }
        ShowInfo();
    }

    


}
