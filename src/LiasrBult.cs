/*
 * Bullet that pins itself each frame to whoever fired it. BulletFromPet 0 follows the main
 * character's huge gun, and 1 and 2 follow the fourth child of the first child of the matching
 * pet; any other value leaves it where it is. KillMe removes it, and equipping it sets the
 * character's fire cooldown limit to 15.
 */
using UnityEngine;

public class LiasrBult : classBult
{
    // Start is called before the first frame update
    void Start()
    {
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {
        if(GunnerRef != null)
        {
            switch(BulletFromPet)
            {
                default:
                    break;
                case 0:
                    transform.position = GunnerRef.GetComponent<MainChara>().theHugeGun.transform.position;
                    break;
                case 1:
                    transform.position = GunnerRef.GetComponent<MainChara>().MyPet1.transform.GetChild(0).GetChild(3).position;
                    break;
                case 2:
                    transform.position = GunnerRef.GetComponent<MainChara>().MyPet2.transform.GetChild(0).GetChild(3).position;
                    break;
            }
        }
       
    }

    private void LateUpdate()
    {
        
    }


    public void KillMe()
    {
        Destroy(this.gameObject);
    }

    public override void WeopenEquipRequirment()
    {
        GunnerRef.GetComponent<MainChara>().FireCoolDownLimt = 15;
    }
}
