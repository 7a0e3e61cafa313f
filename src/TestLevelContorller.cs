/*
 * A level controller that checks scores every 100 fixed steps. Each player's current score is
 * compared with the score recorded at the previous check. One AttackWeopenSelector is spawned for
 * each player whose gain is at least 20. The base FixedUpdate runs on every step afterwards.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TestLevelContorller : LevelContorl
{
    const int PERIOD_LENGTH = 100;
    const int REQUIRED_SCORES = 20;

    public GameObject AttackWeopenSelector;
    /// <summary>
    /// Score refresh params.
    /// </summary>
    int PeriodCounter = 0;
    /// <summary>
    /// Both arrays have one slot per player and are sized in Start, so thePlayers must already be
    /// filled when Start runs.
    /// </summary>
    long[] collectedScore;
    long[] PastCollectedScore;
    

    // Start is called before the first frame update
    void Start()
    {
        collectedScore = new long[thePlayers.Length];
        PastCollectedScore = new long[thePlayers.Length];
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void FixedUpdate()
    {
        PeriodCounter++;

        if(PeriodCounter == PERIOD_LENGTH)
        {
            PeriodCounter = 0;

            for (int i = 0; i < thePlayers.Length; i++)
            {
                collectedScore[i] = thePlayers[i].GetComponent<MainChara>().PlayerScore;
                // For example, a score that goes from 35 to 58 over one period is a gain of 23 and
                // spawns one selector, while a gain of 19 spawns none. The first check compares
                // against 0.
                if (collectedScore[i] - PastCollectedScore[i] >= REQUIRED_SCORES)
                {
                    Instantiate(AttackWeopenSelector);
                }
                PastCollectedScore[i] = collectedScore[i];
                collectedScore[i] = 0;
            }
        }

        base.FixedUpdate();
    }
}
