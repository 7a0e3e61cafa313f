using TMPro;
using UnityEngine;
using UnityEngine.Playables;

public class Story_UI_Contorl : MonoBehaviour
{
    public int DialogID;
    public string[] StoryText;
    public TMP_Text StoryTellerTextBox;
    public GameObject TheBiogunUpgradePicture;
    public pnlLoadingController pnlLoading;
    public AnimationText[] BioGunPartsExplination;
    private bool WaitingForUserInput = false;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (WaitingForUserInput)
        {
            // Buttons are read as held, not just pressed, and this only runs while the dialog is
            // paused for input.
            if (Input.GetButton("MainFire") || Input.GetButton("ScondrayFire"))
            {
                WaitingForUserInput = false; //Stop listening
                // The timeline is resumed before the next line is shown.
                GetComponent<PlayableDirector>().Play(); //keep animation going,
                DisplayNextText();
            }

            if(Input.GetButton("Cancel"))
            {
                WaitingForUserInput = false; //Stop listening
                SkipStory();
            }
        }
    }

    private void FixedUpdate()
    {
    
    }

    /// <summary>
    /// After text appearance finishrd, we need to pause for Dialogue reader.
    /// </summary>
    public void PuseForUserInput()
    {
        WaitingForUserInput = true;
    }

    /// <summary>
    /// A level picked on the menu's level panel (LevelSelected 0 to 2) is played once. Otherwise
    /// LevelCompleted chooses the scene: 0 to 2 go to Levels 1 to 3, 3 goes to Level3 again, and
    /// any other value resets to 0 and shows the credits.
    /// </summary>
    public void SkipStory()
    {
        if (PlayerPrefs.HasKey("LevelSelected"))
        {
            pnlLoading.LoadingNewScene("Level" + (PlayerPrefs.GetInt("LevelSelected") + 1));
            PlayerPrefs.DeleteKey("LevelSelected");
        }
        else
        if (PlayerPrefs.HasKey("LevelCompleted"))
        {
            switch (PlayerPrefs.GetInt("LevelCompleted"))
            {
                case 0: pnlLoading.LoadingNewScene("Level1"); break;
                case 1: pnlLoading.LoadingNewScene("Level2"); break;
                case 2: pnlLoading.LoadingNewScene("Level3"); break;
                case 3: pnlLoading.LoadingNewScene("Level3"); break; //The last level is 3, f(x) must return something
                default:
                    PlayerPrefs.SetInt("LevelCompleted", 0);
                    pnlLoading.LoadingNewScene("Cridets");
                    break;
            }
        }
        else
        {
            PlayerPrefs.SetInt("LevelCompleted", 0);
            pnlLoading.LoadingNewScene("Level1");
        }
    }

    public void DisplayNextText()
    {
        // DialogID must be below StoryText.Length; reaching the end hands over to SkipStory.
        StoryTellerTextBox.text = StoryText[DialogID];
        StoryTellerTextBox.GetComponent<AnimationText>().Start();
        DialogID++;

        if(DialogID == StoryText.Length)
        {
            SkipStory();
        }
    }
}
