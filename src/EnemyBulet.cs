/*
 * Enemy projectile that resolves its collisions in priority order. A hit on anything under a
 * FrontShild parent damages the shield and ends the bullet at once. A layer-6 FireArch bullet and
 * this one cancel each other, and a layer-6 character takes DamageDoing. Each consuming hit
 * removes all of this bullet's HP through reduceLifeBy.
 */
using UnityEngine;

public class EnemyBulet : classBult
{
    // Start is called before the first frame update
    void Start()
    {
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.transform.parent != null && collision.gameObject.transform.parent.name.Contains("FrontShild"))
        {
            collision.gameObject.transform.GetComponentInParent<FrontShild>().getHit(DamageDoing);
            reduceLifeBy(HP);
            return;
        }
        
        if (collision.gameObject.tag == "Bult" && collision.gameObject.layer == 6 && (collision.gameObject.name.Contains("FireArch")))
        {
            collision.gameObject.GetComponent<classBult>().reduceLifeBy(HP);
            reduceLifeBy(HP);
        }

        if (collision.gameObject.tag == "Chara" && collision.gameObject.layer == 6 )
        {
            collision.gameObject.GetComponentInParent<MainChara>().TakeHit(DamageDoing);
            reduceLifeBy(HP);
        }
    }
}
