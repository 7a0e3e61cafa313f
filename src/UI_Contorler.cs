/*
 * Controller for the main menu. While the settings panel is not flagged as shown, input buttons
 * trigger the same commands as the menu buttons. Every scene change goes through the loading
 * screen's pnlLoadingController. The story entry uses the LevelCompleted value stored in
 * PlayerPrefs to choose between starting the story and opening the level panel.
 */
using UnityEngine.UI;
using UnityEngine;

public class UI_Contorler : MonoBehaviour
{
    public GameObject theLoadingScreen;
    public GameObject pnlSystemSetting;
    public GameObject pnlLevelSelection;
    public GameObject pnlMainButtons;
    /// <summary>
    /// cmdSettingOpen sets this flag, and nothing in this class sets it back to false, so menu
    /// input stays ignored after settings open.
    /// </summary>
    public bool pnlSettingIsShown;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (!pnlSettingIsShown)
        {
            if (Input.GetButtonDown("PauseGame"))
            {
                cmdSettingOpen();
                // The return gives the pause button priority over any other button pressed in the
                // same frame.
                return;
            }
            // The remaining buttons are checked independently, so two of them pressed in one frame
            // both run.
            if (Input.GetButtonDown("ScondrayFire"))
            {
                cmdStoryModeStart();
            }
            if(Input.GetButtonDown("GunControl"))
            {
                cmdUpgradesPage();
            }
            if(Input.GetButtonDown("Submit"))
            {
                cmdLoveOpen();
            }
            if(Input.GetButtonDown("PassaiveON"))
            {
                cmdInfoOpen();
            }
        }
    }

    public void cmdArcadeModeStart()
    {
        PlayerPrefs.SetString("GameMode", "ARC");
        LoadingScreenStart("Level1");
    }


    public void cmdStoryModeStart()
    {
        PlayerPrefs.SetString("GameMode", "Story");
        if(PlayerPrefs.HasKey("LevelCompleted"))
        {
            // A LevelCompleted value of 0 loads the Story scene. A value of 1 or more opens the
            // level selection panel, whose buttons lead to cmdLevel1_Load and its siblings.
            if(PlayerPrefs.GetInt("LevelCompleted") < 1)
            {
                LoadingScreenStart("Story");
            }
            else
            {
                pnlLevelSelection.SetActive(true);
                pnlLevelSelection.GetComponent<Animator>().SetTrigger("Open");
            }
        }
        else
        {
            // If there is no saved progress, the key is created with 0 before the story loads, so
            // later reads find a value.
            PlayerPrefs.SetInt("LevelCompleted", 0);
            LoadingScreenStart("Story");
        }
    }

    public void cmdUpgradesPage()
    {
        LoadingScreenStart("Upgrade");
    }

    public void LoadingScreenStart(string SceneName)
    {
        // theLoadingScreen must carry a pnlLoadingController.
        theLoadingScreen.GetComponent<pnlLoadingController>().LoadingNewScene(SceneName);
    }

    public void cmdSettingOpen()
    {
        pnlSystemSetting.SetActive(true);
        pnlSettingIsShown = true;
    }

    public void cmdInfoOpen()
    {
        Application.OpenURL("https://studio-site.example/index");
    }

    public void cmdLoveOpen()
    {
    }

    public void cmdUpgradeTreeOpen()
    {
        
    }

    public void cmdExitTheGame()
    {
        Application.Quit();
    }

    /// <summary>
    /// The level buttons just set LevelSelected and load the story scene, which turns 0, 1 and 2
    /// into Level1, Level2 and Level3; the progress in LevelCompleted is kept.
    /// </summary>
    public void cmdLevel1_Load()
    {
        PlayerPrefs.SetInt("LevelSelected", 0);
        LoadingScreenStart("Story");


    }
    public void cmdLevel2_Load()
    {
        PlayerPrefs.SetInt("LevelSelected", 1);
        LoadingScreenStart("Story");


    }
    public void cmdLevel3_Load()
    {
        PlayerPrefs.SetInt("LevelSelected", 2);
        LoadingScreenStart("Story");


    }

    /// <summary>
    /// Triggering Close does not hide the panel. animationLevelSelectionClose is what deactivates
    /// it.
    /// </summary>
    public void cmdLevelSectionClose()
    {
        pnlLevelSelection.GetComponent<Animator>().SetTrigger("Close");
    }
    public void animationLevelSelectionClose()
    {
        pnlLevelSelection.SetActive(false);
    }

}
