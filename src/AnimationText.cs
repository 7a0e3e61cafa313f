/*
 * Reveals a TMP text one character at a time on the physics tick. Awake finds the text component.
 * Start moves the component's current text into a private buffer and blanks the display.
 * FixedUpdate then appends characters from that buffer until it runs out. Start is public, so a
 * caller can put new text in the component and call it again to replay the effect.
 */
using TMPro;
using UnityEngine;

public class AnimationText : MonoBehaviour
{
    /// <summary>
    /// Number of fixed steps skipped between writes. With the default of 1, a character appears on
    /// every second FixedUpdate.
    /// </summary>
    public int PeriodLong = 1;
    private bool TextAnimation = true;
    private string theTextToBePlayed;
    private int PeriodCount;
    private int CurrentLetterToWrite;
    private const int BEFORE_FADEOUT_TIME = 100;
    private bool StartFadeOut = false;

    TMP_Text theTextControl;
    private void Awake()
    {
        theTextControl = GetComponent<TMP_Text>();
    }
    // Start is called before the first frame update
    public void Start()
    {
        if (theTextControl != null)
        {
            theTextToBePlayed = theTextControl.text;
            theTextControl.text = "";
        }
        PeriodCount = 0;
        CurrentLetterToWrite = 0;
        TextAnimation = true;
        StartFadeOut = false;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void FixedUpdate()
    {
        if (TextAnimation)
        {
              // PeriodCount counts up to PeriodLong before a write is let through, so one write
              // happens per PeriodLong + 1 steps.
              if(PeriodCount < PeriodLong)
            {
                PeriodCount++;
                return;
            }

            PeriodCount = 0;

            if (theTextToBePlayed == null)
                return;

            string temp;
                // With an empty buffer the append is empty. The index then becomes 1, which is at
                // least the length 0, so typing stops on this same step.
                if(theTextToBePlayed.Length > 0)
                    temp = theTextToBePlayed.Substring(CurrentLetterToWrite, 1);
                else
                    temp = "";

            // A space is written together with the character after it. For example, "a b" takes
            // two writes, "a" and then " b", which leaves the index at 3.
            if (temp == " ") //To save a period of time
            {
                if (theTextToBePlayed.Length > 1)
                {
                    if (CurrentLetterToWrite < theTextToBePlayed.Length - 1)
                    {
                        temp = theTextToBePlayed.Substring(CurrentLetterToWrite, 2);
                    }
                }
                CurrentLetterToWrite++;
            } 
                
            theTextControl.text += temp;
            CurrentLetterToWrite++;

            // Once the index reaches the end, typing stops and FixedUpdate does nothing more until
            // Start is called again.
            if (CurrentLetterToWrite >= theTextToBePlayed.Length)
            {
                PeriodCount = 0;
                TextAnimation = false;
                StartFadeOut = false;
            }
        }
        else if (StartFadeOut)
        {
            if(PeriodCount < PeriodLong)
            {
                PeriodCount++;
                return;
            }

            GetComponent<Animator>().SetTrigger("StartFading"); //From NotActive to Idel

            StartFadeOut = false;
            PeriodCount = 1;
        }
        
    }
}
