/*
 * Runs one item slot's bonus timer and its eight-part clock display. StartWeopenEffect queues
 * another activation period, makes the new bonus current and activates it. FixedUpdate counts
 * seconds; when a period ends, it decrements the slot's item count chosen by ClockID, deactivates
 * the current bonus and refreshes the UI. Shield bonuses instead show the player's remaining
 * shield fraction and never count down here.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeponActivetionTime : MonoBehaviour
{
    public Transform ClockParts;
    public GameObject PlayerHandler;
    public int ClockID;
    BunsWeapon CurrentBunsWeopnObject;
    int PeriodCounter = 0;
    int PartsCounts = 8;
    int NumberOfActivationPeriodCollected = 0;
    int oneSecond = 0;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void StartWeopenEffect( BunsWeapon inBunsWeopnObject)
    {
        CurrentBunsWeopnObject = inBunsWeopnObject;
        NumberOfActivationPeriodCollected++;
        CurrentBunsWeopnObject.ActiveWepon();
       
        // The clock is refilled only when the queue goes from empty to one; later stacked periods
        // leave the current display alone.
        if(NumberOfActivationPeriodCollected == 1)
        {
            FillUpTheClockParts();
        }
      
    }

    private void FixedUpdate()
    {
        if (NumberOfActivationPeriodCollected > 0)
        {

            if(CurrentBunsWeopnObject.Type == BunsWeapon.SHIELD_ON)
            {
                MainChara ThePlayer = PlayerHandler.GetComponent<MainChara>();
                float partsPersentage = (float)ThePlayer.ShildHitPoints / ThePlayer.ShildMaxHP;

                // Hides the parts the shield has lost: at 5 of 10 hit points, 4 parts stay and the
                // first 4 are hidden.
                int numberOfPartsToShow = (int)Mathf.Floor(partsPersentage * PartsCounts);
                for (int i = 0; i < PartsCounts - numberOfPartsToShow; i++)
                {
                    ClockParts.GetChild(i).GetComponent<Image>().color = new Color(1, 1, 1, 0f);
                }
                return;
            }
            

            // Counts 50 fixed ticks, one second at the default 0.02 s step, before advancing the
            // period counter: 49 counted here, and the 50th resets the count.
            if (oneSecond < 49)
            {
                oneSecond++;
                return;
            }
            else
            {
                oneSecond = 0;
            }


            PeriodCounter++;
            if (PeriodCounter == CurrentBunsWeopnObject.StanderActivationPeriod)
            {
                PeriodCounter = 0;
                // Deactivation applies to the bonus object last passed to StartWeopenEffect.
                NumberOfActivationPeriodCollected --;
                // get the Weopen out
                MainChara ThePlayer = PlayerHandler.GetComponent<MainChara>();
               
                // ClockID selects which of the player's three item counts drops; other values
                // change none.
                switch (ClockID)
                {
                    case 0:
                        ThePlayer.Item0Count--;
                        break;
                    case 1:
                        ThePlayer.Item1Count --;
                        break;
                    case 2:
                        ThePlayer.Item2Count--;
                        break;
                }

                CurrentBunsWeopnObject.deActiveWeopn();
                ThePlayer.UpdateUI();
                // If more periods are queued the clock refills for the next one; otherwise the last
                // part is hidden.
                if (NumberOfActivationPeriodCollected > 0) FillUpTheClockParts();
                else ClockParts.GetChild(PartsCounts - 1).GetComponent<Image>().color = new Color(1, 1, 1, 0f);

                return; 
            }

            // Hides parts in proportion to elapsed seconds: with a 4-second period, after 1 second
            // floor(0.25 × 8) = 2 parts are hidden. Hidden parts come back only through
            // FillUpTheClockParts.
            float partsPers = (float)PeriodCounter / (float)CurrentBunsWeopnObject.StanderActivationPeriod;
            int numToShow = (int)Mathf.Floor(partsPers * PartsCounts);
            for(int i = 0; i < numToShow ; i ++)
            {
                ClockParts.GetChild(i).GetComponent<Image>().color = new Color(1, 1, 1, 0f);
            }
        }
      
    }

    void FillUpTheClockParts()
    {
        for(int i = 0; i < PartsCounts; i++)
        {
            ClockParts.GetChild(i).GetComponent<Image>().color = new Color(1, 1, 1, 1);
        }
    }
}
