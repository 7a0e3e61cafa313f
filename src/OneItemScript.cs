/*
 * Handles a click on an inventory item. When both a recipe panel prefab and a recipe index are
 * set, it spawns that panel under a Canvas found in the scene. It fills the panel's sixth child
 * with the recipe name and its first four children with the needed drops. Otherwise it hides the
 * item's fourth child.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class OneItemScript : MonoBehaviour {
    public GameObject pnlShowNeededMats;
    public int RecipyIamHoldingID = -1;
    // Start is called before the first frame update
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    public void onClickMe() {
        if (pnlShowNeededMats && RecipyIamHoldingID > -1) {


            Transform placeAtIt = FindObjectOfType<Canvas>().transform;
            UpgraeUI_Contorler theMotherobj = FindObjectOfType<UpgraeUI_Contorler>();
            OwnDropsPanlContorl theOwnItemsPnl = theMotherobj.pnlHaveItems.GetComponent<OwnDropsPanlContorl>();
            GameObject newRecpie = Instantiate(pnlShowNeededMats, Vector3.zero, Quaternion.identity, placeAtIt);
            newRecpie.transform.localPosition = new Vector3(65, 131, 0);
            newRecpie.transform.GetChild(5).GetComponent<TMP_Text>().text = theMotherobj.AllRecipies[RecipyIamHoldingID].wName;
            // Only four slots exist. A recipe needing fewer drops leaves the remaining slots as
            // the prefab made them, and drops past the fourth are not shown.
            for (int w = 0; w < 4; w++) {
                if (theMotherobj.AllRecipies[RecipyIamHoldingID].dropsNeeded.Length > w) {
                    // DropPrefID indexes DropPictures, and that prefab's SpriteRenderer sprite is
                    // copied into the slot image.
                    newRecpie.transform.GetChild(w).GetChild(0).GetComponent<Image>().sprite = theOwnItemsPnl.DropPictures[theMotherobj.AllRecipies[RecipyIamHoldingID].dropsNeeded[w].DropPrefID].GetComponent<SpriteRenderer>().sprite;
                    newRecpie.transform.GetChild(w).GetChild(1).GetComponent<TMP_Text>().text = theMotherobj.AllRecipies[RecipyIamHoldingID].dropsNeeded[w].DropsCountNeeded.ToString();
                }
            }
        } else {
            transform.GetChild(3).gameObject.SetActive(false);
        }
    }
}
