using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base class that lays items out in pages of six and shows one page at a time.
/// </summary>
public class PageChanger : MonoBehaviour {

    protected int CurrentPage;
    protected int pageCount = 1;
    public List<GameObject> AllItems = new List<GameObject>();

    public GameObject theLocator;

    // Start is called before the first frame update
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    public void cmdButtonNext() {
        CurrentPage++;
        // pageCount is ceil(count/6). With 12 items it is 2, so pages 0 and 1 can be reached.
        if (CurrentPage >= pageCount) {
            CurrentPage = pageCount - 1;
        }
        displayPage();
    }

    public void ArrangeItems() {
        // A last page that is not full still counts. For 7 items, 7/6 rounds up to 2.
        pageCount = (int)Mathf.Ceil(AllItems.Count / 6f);
        int column = 0;
        int row = 0;
        for (int w = 0; w < AllItems.Count; w++) {
            // Items go in a column of three, 220 units apart, then switch between two columns 720
            // units apart. Item 3 lands at x+720, y.
            AllItems[w].transform.position = new Vector3(theLocator.transform.position.x + (column * 720), theLocator.transform.position.y - (220 * row), 0);
            row++;
            if (row == 3) {
                row = 0;
                if (column == 1)
                    column = 0;
                else
                    column = 1;
            }
        }

    }

    public void cmdButtonPrevious() {
        CurrentPage--;
        if (CurrentPage < 0) {
            CurrentPage = 0;
        }
        displayPage();
    }
    public void displayPage() {
        // With fewer than six items, every item stays as it was and no paging happens.
        if (AllItems.Count < 6)
            return;

        //Desable all
        for (int w = 6; w < AllItems.Count + 6; w++) {
            transform.GetChild(w).gameObject.SetActive(false);
        }
        Debug.Log("0000000000000000000");
        for (int w = 6 + (CurrentPage * 6); w < 12 + (CurrentPage * 6); w++) {
            // The last page may hold fewer than six items, so indices past childCount are skipped.
            if (w < this.transform.childCount)
                transform.GetChild(w).gameObject.SetActive(true);
        }
    }
}
