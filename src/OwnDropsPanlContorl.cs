/*
 * Builds a panel of 12 drop entries from DropPictures, filling each one from the count saved in
 * PlayerPrefs under the drop's name. If the name has a saved key, the entry shows the picture,
 * name, description and count, and its toggle is enabled. Otherwise the picture is blacked out,
 * both texts read Unknown and the toggle is disabled. Each entry goes into the inherited AllItems
 * list, which TogggleShow and UpdateDrosCounts later walk.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class OwnDropsPanlContorl : PageChanger
{
    public GameObject[] DropPictures;
    public GameObject oneItemDetiles;
    public TMP_Text theButtonTitle;
    public bool OpenForSelection = false;

    private void Start()
    {
        LoadAllItems();
        displayPage();
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void LoadAllItems()
    {
        // The count is fixed at 12, so DropPictures needs at least 12 entries, each with a
        // SpriteRenderer and an aDrop.
        for (int i = 0; i < 12; i++)
        {
            GameObject OneItem = Instantiate(oneItemDetiles, Vector3.zero, Quaternion.identity, transform);
            // The item prefab must have this layout: child 0/0 is the picture, the children of
            // child 1 are name, description and count in that order, and child 2 holds the Toggle.
            OneItem.transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite = DropPictures[i].GetComponent<SpriteRenderer>().sprite;

            aDrop getDropData = DropPictures[i].GetComponent<aDrop>();

            //Check if the item is know before
            if (PlayerPrefs.HasKey(getDropData.dropName))
            {
                OneItem.transform.GetChild(1).GetChild(0).GetComponent<TMP_Text>().text = getDropData.dropName;
                OneItem.transform.GetChild(1).GetChild(1).GetComponent<TMP_Text>().text = getDropData.DescriptionEng;
                OneItem.transform.GetChild(1).GetChild(2).GetComponent<TMP_Text>().text = PlayerPrefs.GetInt(getDropData.dropName).ToString();
                // The saved count is written to the source aDrop on DropPictures as well as to the
                // new entry.
                getDropData.count = PlayerPrefs.GetInt(getDropData.dropName);
                OneItem.GetComponent<aDrop>().dropName = DropPictures[i].GetComponent<aDrop>().dropName;
                OneItem.GetComponent<aDrop>().count = PlayerPrefs.GetInt(getDropData.dropName);
                OneItem.GetComponent<aDrop>().PlayerPref_ID = DropPictures[i].GetComponent<aDrop>().PlayerPref_ID;
                OneItem.transform.GetChild(2).GetComponent<Toggle>().interactable = true;
            }
            else
            {
                OneItem.transform.GetChild(1).GetChild(2).GetComponent<TMP_Text>().text = "0";
                // The name is copied even for an unknown drop, so UpdateDrosCounts can look up its
                // key later. That refresh changes only the count, not the Unknown text or the
                // black picture.
                OneItem.GetComponent<aDrop>().dropName = getDropData.dropName;
                OneItem.transform.GetChild(0).GetChild(0).GetComponent<Image>().color = new Color(0, 0, 0);
                OneItem.transform.GetChild(1).GetChild(0).GetComponent<TMP_Text>().text = "Unknown";
                OneItem.transform.GetChild(1).GetChild(1).GetComponent<TMP_Text>().text = "Unknown";
                OneItem.transform.GetChild(2).GetComponent<Toggle>().interactable = false;
            }

            AllItems.Add(OneItem);
        }

        ArrangeItems();
    }

    /// <summary>
    /// Shows or hides the toggle of every entry according to OpenForSelection, so set the flag
    /// before calling this.
    /// </summary>
    public void TogggleShow()
    {
        for (int i = 0; i < AllItems.Count; i++)
            AllItems[i].transform.GetChild(2).gameObject.SetActive(OpenForSelection);
    }

    public void UpdateDrosCounts()
    {
        // Expects AllItems to hold at least the 12 entries LoadAllItems adds. Entries with no
        // saved key keep the count they already have.
        for(int i=0; i < 12; i++)
        {
            if(PlayerPrefs.HasKey(AllItems[i].GetComponent<aDrop>().dropName))
            {
                AllItems[i].GetComponent<aDrop>().count = PlayerPrefs.GetInt(AllItems[i].GetComponent<aDrop>().dropName);
                AllItems[i].transform.GetChild(1).GetChild(2).GetComponent<TMP_Text>().text = AllItems[i].GetComponent<aDrop>().count.ToString();
            }
        }
    }
    

    
}
