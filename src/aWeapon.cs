/*
 * Fires one bullet every FireCoolDownRate + 1 calls to FireWeapon. A call that finds the cooldown
 * above zero only decrements it. The call that finds zero spawns BultType and resets the cooldown.
 */
using UnityEngine;

public class aWeapon : MonoBehaviour
{
    public int FireCoolDownRate = 5;
    private int CoolDown;
    public classBult BultType;
    // Start is called before the first frame update
    void Start()
    {
        CoolDown = FireCoolDownRate;
    }

    public void FireWeapon(Vector2 BultLoc, Quaternion GunRotation, int weopenID = 0)
    {
        // With the default of 5, the first shot comes on the sixth call.
        if(CoolDown == 0)
        {
            Instantiate(BultType, BultLoc, GunRotation);
            CoolDown = FireCoolDownRate;
        }
        else
        {
            CoolDown--;
        }
        
    }
}
