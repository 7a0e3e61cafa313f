/*
 * Runs the in-game tutorial. Submit or the Next button steps through StepsText, while Cancel or
 * Skip jumps to a farewell message. StepID -1 marks the end, and the next advance then hides the
 * help canvas and sets the level's SpownOn flag. Reaching steps 13 and 15 spawns the defensive and
 * attack weapon selector balls.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class GameHelp : MonoBehaviour
{
	public int StepID;

	public TMP_Text MsgText;

	public string[] StepsText;

	public Canvas HelpCanvas;

	public TMP_Text NextButton;

	public TMP_Text SkipButton;

	public LevelContorl TheLevelContorl;

	public GameObject DefensiveWeaponSelectorBall;

	public GameObject AttackWeaponBall;
	
	// Start is called before the first frame update
	private void Start()
	{

    }

	// Update is called once per frame
	private void Update()
	{
		if (Input.GetButtonDown("Submit"))
		{
			this.cmdNextTip();
		}
		if (Input.GetButtonDown("Cancel"))
		{
			this.cmdSkip();
		}
	}

	public void cmdNextTip()
	{
		// Only the first advance, from step 0, switches the button captions.
		if (this.StepID == 0)
		{
            NextButton.text = "Done, Next?";
			SkipButton.text = "I had enough, Thank you.";
		}
		else if (this.StepID == -1)
		{
            CloseTheHelpObject();
			return;
		}
		// The text shown comes from StepID before the increment, so the display trails StepID by
		// one. The first press shows StepsText[0] and moves StepID to 1.
		this.WriteMessage("");
		if (this.StepID < this.StepsText.Length - 1)
		{
			this.StepID++;
		}
		else
		{
			// With 20 texts, the press that shows StepsText[19] sets -1, and the following press
			// closes the help.
			this.StepID = -1;
		}
        switch (StepID)
        {
            // These fire when StepID becomes 13 or 15, that is, right after StepsText[12] or
            // StepsText[14] is shown.
            case 13:
                Instantiate(DefensiveWeaponSelectorBall);
                break;
            case 15:
                Instantiate(AttackWeaponBall);
                break;
        }
	}

	public void cmdSkip()
	{
		this.WriteMessage("No Problem, Good Luck my boy.");
		this.NextButton.text = "OK";
		this.SkipButton.text = "";
		this.SkipButton.gameObject.SetActive(value: false);
		// With StepID at -1, the next Next press closes the help without showing another step.
		this.StepID = -1;
	}

	private void WriteMessage(string MsgToShow = "")
	{
		if (MsgToShow == "")
		{
			this.MsgText.text = this.StepsText[this.StepID];
		}
		else
		{
			this.MsgText.text = MsgToShow;
		}
        this.MsgText.GetComponent<AnimationText>().Start();
	}

	private void CloseTheHelpObject()
	{
        this.TheLevelContorl.GetComponent<LevelContorl>().SpownOn = true;
        this.HelpCanvas.gameObject.SetActive(value: false);
	}
}
