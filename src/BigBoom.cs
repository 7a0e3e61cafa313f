/*
 * A classBult projectile that moves toward the world origin and triggers its Boom animation once
 * it gets there. Die spawns a 20x scaled effect at its spot and removes the object one second
 * later.
 */
using UnityEngine;

public class BigBoom : classBult
{
    public GameObject DieEffect;
    // Start is called before the first frame update
    void Start()
    {
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {
        // At 80 units per second scaled by Time.deltaTime, the speed does not depend on frame
        // rate. MoveTowards does not overshoot, so the comparison with zero below does become true
        // on arrival.
        float step = 80 * Time.deltaTime;
        transform.position = Vector2.MoveTowards(transform.position, Vector2.zero, step);

        // The Boom trigger is set again on every frame for as long as the object stays at the
        // origin.
        if(transform.position == Vector3.zero)
        {
            StartBOOM();
        }
    }

    public void StartBOOM()
    {
        GetComponent<Animator>().SetTrigger("Boom");
    }

    public void Die()
    {
        GameObject cloned = Instantiate(DieEffect, transform.position, transform.rotation);
        cloned.transform.localScale = transform.localScale * 20;
        Destroy(this.gameObject, 1);
    }

    /// <summary>
    /// Slot 0 sets the main fire cooldown limit, slot 1 the secondary one, and any other ID the
    /// passive firing rate.
    /// </summary>
    public override void WeopenEquipRequirment()
    {
        if(WeaponEquipedToID == 0)
        {
            GunnerRef.GetComponent<MainChara>().FireCoolDownLimt = 600;
        }
        else if(WeaponEquipedToID == 1)
        {
            GunnerRef.GetComponent<MainChara>().SecondryFireCoolDownLimt = 20;
        }
        else
        {
            GunnerRef.GetComponent<MainChara>().PassiveFiringRate = 600;
        }
    }
}
