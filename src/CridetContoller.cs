/*
 * Drives the credits screen. After startAnimation, each physics step scrolls TheMovingPanl up by 3
 * units until it passes y = 8920. Along the way BioGearIcon's animator gets "CornerMove" at the
 * start and "CenterMove" once the panel reaches 7826. When the scroll ends, a 300-step countdown
 * shows ExitButton, whose handler loads "MainMun" through the loading panel; openWebsite opens an
 * external page.
 */
using UnityEngine;

public class CridetContoller : MonoBehaviour
{
	private bool GreedingEnd;

	public GameObject TheMovingPanl;

    // Start is called before the first frame update
    private void Start()
	{
    }

	// Update is called once per frame
	private void Update()
	{
	}

	/// <summary>
	/// -1 means idle, and a positive value counts physics steps down to showing the exit button.
	/// </summary>
	private int ExitButtonApperCounter = -1;

	public GameObject ExitButton;

	public GameObject pnlLoading;

    public GameObject BioGearIcon;

    private bool BioGearIconMoved;

    private bool LastAction;

	private void FixedUpdate()
	{
		if (GreedingEnd)
		{
            if (BioGearIconMoved == false)
            {
                BioGearIcon.GetComponent<Animator>().SetTrigger("CornerMove");
                BioGearIconMoved = true;
            }
			if (TheMovingPanl.transform.position.y <= 8920f)
			{
				TheMovingPanl.transform.position = new Vector3(TheMovingPanl.transform.position.x, TheMovingPanl.transform.position.y + 3, TheMovingPanl.transform.position.z);
			}
            else if (ExitButtonApperCounter == -1) {
				// This branch runs whenever the counter is -1 after the scroll ends, including
				// after the button has appeared, so the countdown repeats.
				ExitButtonApperCounter = 300;
			}
            // LastAction limits "CenterMove" to one trigger, as BioGearIconMoved does for
            // "CornerMove".
            if (LastAction == false)
            {
                if (TheMovingPanl.transform.position.y >= 7826)
                {
                    BioGearIcon.GetComponent<Animator>().SetTrigger("CenterMove");
                    LastAction = true;
                }
            }
        }
		if (ExitButtonApperCounter > 0)
		{
			ExitButtonApperCounter -= 1;
			if (ExitButtonApperCounter == 0)
			{
				ExitButton.SetActive(true);
				ExitButtonApperCounter = -1;
			}
		}
    }

	public void startAnimation()
	{
		GreedingEnd = true;
	}

	public void butExitClick()
	{
		pnlLoading.GetComponent<pnlLoadingController>().LoadingNewScene("MainMun");
	}

	public void openWebsite()
	{
		Application.OpenURL("https://gamestudio.example/index");
	}
}
