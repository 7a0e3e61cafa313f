/*
 * Drives an enemy that carries a detachable bomb. Sensor signals arriving through
 * DropBoomSignleResived either release the bomb or trigger a fire animation, and CreateNewBoom
 * later hangs a fresh bomb under this object. Dropping adds 3 to the parent's StrightMove speed
 * and CreateNewBoom subtracts 3, so each drop is meant to be paired with one re-creation. Contacts
 * on the collider named Gear hurt the character directly. All other contacts go to the shared
 * enemy handling, and destroying this enemy also destroys every object in ObjectsToDie.
 */
using UnityEngine;

public class BoomCarrior : EnamyContorl
{
    public CapsuleCollider2D BoomSenser;
    public CapsuleCollider2D AttackSenser;
    public GameObject theBoomCarriorRef;
    public GameObject theGear;
    private Vector2 boomOrginalLocion;
    public GameObject NewBoomPrefab;

    public GameObject[] ObjectsToDie;

    // Start is called before the first frame update
    void Start()
    {
        base.Start();
        // Captured once at Start and used as the spawn point for each new bomb before its local
        // position is set.
        boomOrginalLocion = theBoomCarriorRef.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void DropBoomSignleResived(GameObject theSender)
    {
        if(theSender.name == "BoomSensor")
        {
            GetComponentInParent<Animator>().SetTrigger("DropBoom");
            theBoomCarriorRef.transform.SetParent(null);
            theBoomCarriorRef.transform.GetChild(0).GetComponent<Animator>().SetTrigger("BOOM");
            GetComponentInParent<StrightMove>().travalSpeed += 3;
        }
        else
        {
            if(theSender.name == "FrontHit")
            {
                GetComponentInParent<Animator>().SetTrigger("Fire");
            }

        }
    }

    public void CreateNewBoom()
    {
       GameObject NewBoom = Instantiate(NewBoomPrefab, boomOrginalLocion, Quaternion.identity, transform);
        NewBoom.transform.localPosition = new Vector3(0, -0.4f, 0);
        NewBoom.transform.GetChild(0).GetComponent<theBoomScript>().MotherShip = this;
        GetComponentInParent<StrightMove>().travalSpeed -= 3;
        theBoomCarriorRef = NewBoom;
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if( collision.otherCollider.name == "Gear")
        {
            if(collision.gameObject.tag == "Chara")
            {
                collision.gameObject.GetComponentInParent<MainChara>().TakeHit(1);
            }
        }
        else
        base.OnCollisionEnter2D(collision);
    }

    public override void Die()
    {
        base.Die();
    }

    private void OnDestroy()
    {
        for(int i =0; i < ObjectsToDie.Length; i++)
        Destroy(ObjectsToDie[i]);
    }

}
