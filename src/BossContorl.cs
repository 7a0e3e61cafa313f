/*
 * Boss version of the enemy base that plays a LowLife animation once health falls below a fifth of
 * its starting value. It splits death into two steps: Die only flags BossDead and starts the death
 * animation, while AfterAnimationDie completes the stage when StageBoos is set and then runs the
 * base removal.
 */
using UnityEngine;

public class BossContorl : EnamyContorl
{
    public bool StageBoos = true;
    protected int MaxLifePoint;

    protected bool BossDead;
    // Start is called before the first frame update
    protected void Start()
    {
        // Read before base.Start so the ratio uses the inspector starting value; with 100 the
        // LowLife trigger fires on every hit from 19 down.
        MaxLifePoint = HelthPoints;
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    protected override void BultHitMe(classBult theBult)
    {
        base.BultHitMe(theBult);

        if ( ((float)HelthPoints / (float)MaxLifePoint) <0.2f)
        {
            GetComponent<Animator>().SetTrigger("LowLife");
        }
    }

    public override void Die()
    {
        BossDead = true; 
        GetComponent<Animator>().SetTrigger("Die");
    }

    public void AfterAnimationDie()
    {
        if (StageBoos)
            FindObjectOfType<MainChara>().StageCompletedTrigger();
        base.Die();
    }
}
