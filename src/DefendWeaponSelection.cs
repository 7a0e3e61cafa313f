/*
 * Weapon selector that gives the player a timed bonus instead of a weapon, and reacts to player
 * bullets by locking the current choice. UpdatePlayerState puts the bonus into the first of three
 * item slots that already holds this type or is empty, and each slot has its own
 * WeponActivetionTime clock.
 */
using UnityEngine;
using UnityEngine.UI;

public class DefendWeaponSelection : WeaponSelector
{
    const int WEPON_SPEED_UP = 0;
    const int SPEED_UP = 1;
    const int SHIELD_ON = 2;
    const int SPEED_DW = 3;
    const int DAMAGE_UP = 4;
    const int HEALTH_FULL = 5;
 


    /// <summary>
    /// A slot matches when its type equals currentWeoponID or is -1 (empty). The count stacks, the
    /// icon and type are set, and the same BunsWeapon instance goes to that slot's clock. If all
    /// three slots hold other types, the pickup has no effect.
    /// </summary>
    protected override void UpdatePlayerState(MainChara thePlayer)
    {
        BunsWeapon theNewBuns = new BunsWeapon(currentWeoponID, IconList [currentWeoponID]);
        theNewBuns.PlayerClass = thePlayer;
        

        if (thePlayer.Item0Type == currentWeoponID || thePlayer.Item0Type == -1)
        {
            thePlayer.Item0Count++;
            thePlayer.Item0Image.GetComponent<Image>().sprite = IconList[currentWeoponID];
            thePlayer.BunsHander01.GetComponent<WeponActivetionTime>().StartWeopenEffect(theNewBuns);
            thePlayer.Item0Type = currentWeoponID;

            return;
        }
        else if (thePlayer.Item1Type == currentWeoponID || thePlayer.Item1Type == -1)
        {
            thePlayer.Item1Count++;
            thePlayer.Item1Image.GetComponent<Image>().sprite = IconList[currentWeoponID];
            thePlayer.BunsHander02.GetComponent<WeponActivetionTime>().StartWeopenEffect(theNewBuns);
            thePlayer.Item1Type = currentWeoponID;

        }
        else if (thePlayer.Item2Type == currentWeoponID || thePlayer.Item2Type == -1)
        {
            thePlayer.Item2Count++;
            thePlayer.Item2Image.GetComponent<Image>().sprite = IconList[currentWeoponID];
            thePlayer.BunsHander03.GetComponent<WeponActivetionTime>().StartWeopenEffect(theNewBuns);
            thePlayer.Item2Type = currentWeoponID;

        }

    }

    protected override void HitByBullet(Collision2D collision)
    {
        // Layer-6 bullets are spent in full. The hit animation and sound play only while changing
        // is allowed, and the flag is then cleared, so later hits only absorb bullets.
        if (collision.gameObject.tag == "Bult" && (collision.gameObject.layer == 6))
        {
            classBult theBult = collision.gameObject.GetComponent<classBult>();
            theBult.reduceLifeBy(theBult.HP);

            if (IsChangingWeopnAllowed)
            {
                transform.GetComponent<Animator>().SetTrigger("UpperHit");
                IsChangingWeopnAllowed = false;
                GetComponent<AudioSource>().clip = onHitClip;
                GetComponent<AudioSource>().Play();
            }
        }
    }

}
