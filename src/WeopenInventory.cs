/*
 * Lists as paged inventory items the UpgraeUI_Contorler recipes whose getCount() is not negative,
 * reusing PageChanger's layout and paging. LoadData rebuilds both lists, tags each item's
 * OneItemScript with its recipe index, then arranges the items and shows page 0.
 * showByWeopenEqupmed reloads first, then shows or blacks out each item depending on the weapon.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class WeopenInventory : PageChanger {

    public UpgraeUI_Contorler theMainCanvaceContorler;
    /// <summary>
    /// Kept parallel to AllItems, so the same index refers to the same recipe; showByWeopenEqupmed
    /// relies on this.
    /// </summary>
    public List<WeaponInfo> theWeaponsInventory = new List<WeaponInfo>();
    // Start is called before the first frame update
    void Start() {

    }

    public void LoadData() {
        theWeaponsInventory.Clear();
        AllItems.Clear();
        for (int w = 0; w < theMainCanvaceContorler.AllRecipies.Count; w++) {
            if (theMainCanvaceContorler.AllRecipies[w].getCount() >= 0) {
                theMainCanvaceContorler.AllRecipies[w].ShowTheHandler(this.transform);
                // Stores the index into AllRecipies rather than into this list, because
                // OneItemScript looks recipes up in UpgraeUI_Contorler.AllRecipies.
                theMainCanvaceContorler.AllRecipies[w].InfoHoderReal.GetComponent<OneItemScript>().RecipyIamHoldingID = w;
                theWeaponsInventory.Add(theMainCanvaceContorler.AllRecipies[w]);
                AllItems.Add(theMainCanvaceContorler.AllRecipies[w].InfoHoderReal);
            }
        }
        ArrangeItems();
        CurrentPage = 0;
        displayPage();
    }

    // Update is called once per frame
    void Update() {

    }

    public void showByWeopenEqupmed(int WeaponID) {
        LoadData();
        for (int w = 0; w < AllItems.Count; w++) {
            // Every toggle (child 2) starts off. A WeaponID of -1 shows all items with their
            // toggles hidden. Otherwise only items that canEqupedTo accepts are shown with a
            // toggle, and the rest are blacked out.
            AllItems[w].gameObject.transform.GetChild(2).gameObject.GetComponent<Toggle>().isOn = false;
            if (WeaponID == -1) {
                AllItems[w].gameObject.transform.GetChild(2).gameObject.SetActive(false);
                ShowItemOne(AllItems[w].gameObject);
         
            } else {
                if (theWeaponsInventory[w].canEqupedTo(WeaponID)) {
                    AllItems[w].gameObject.transform.GetChild(2).gameObject.SetActive(true);
                    ShowItemOne(AllItems[w].gameObject);
                } else {
                    HidItemOne(AllItems[w].gameObject);
                }
            }
        }
    }
    void ShowItemOne(GameObject ItemOne) {
        ItemOne.transform.GetChild(0).GetChild(0).GetComponent<Image>().color = new Color(1, 1, 1);
        for (int w = 0; w < ItemOne.transform.GetChild(1).childCount; w++) {
            if (w == 0) {
                ItemOne.transform.GetChild(1).GetChild(w).GetComponent<TMP_Text>().color = new Color(1, 0, 1, 1);
            } else {
                ItemOne.transform.GetChild(1).GetChild(w).GetComponent<TMP_Text>().color = new Color(1, 1, 1, 1);
            }
        }
    }
    void HidItemOne(GameObject ItemOne) {
        // Blacks out the icon and makes every text fully transparent. ShowItemOne restores white,
        // with the first text in magenta.
        ItemOne.transform.GetChild(0).GetChild(0).GetComponent<Image>().color = new Color(0, 0, 0);
        for (int w = 0; w < ItemOne.transform.GetChild(1).childCount; w++) {
            ItemOne.transform.GetChild(1).GetChild(w).GetComponent<TMP_Text>().color = new Color(0, 0, 0, 0);
        }
    }
}
