/*
 * A shield with 100 hit points that sits 3 units along x from OwnerHugeGun and copies its
 * rotation. Each getHit subtracts damage and plays the hit animation and sound. The Die trigger
 * fires once HP is zero or below. ShildDie destroys the object.
 */
using UnityEngine;

public class FrontShild : MonoBehaviour
{
    public GameObject[] FrontShildPartsRef;

    private const int MAX_HP = 100;
    private int CurrentHP = MAX_HP;
    public Transform OwnerHugeGun;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // If OwnerHugeGun is unassigned or destroyed, the shield stops following and stays where
        // it is.
        if(OwnerHugeGun)
        {
            transform.position = new Vector3(OwnerHugeGun.position.x + 3, OwnerHugeGun.position.y, OwnerHugeGun.position.z);
            transform.rotation = OwnerHugeGun.rotation;
        }
    }

    public void getHit(int DamageDone)
    {
        CurrentHP -= DamageDone;
        GetComponent<Animator>().SetTrigger("Hit");
        GetComponent<AudioSource>().Play();

        // HP is not clamped and keeps dropping with each hit, so Die is triggered again on every
        // hit after the first one that reaches zero.
        if(CurrentHP <= 0)
        {
            GetComponent<Animator>().SetTrigger("Die");
        }
    }

    public void ShildDie()
    {
        Destroy(this.gameObject);
    }

    private void ChangeColors()
    {
        float hpPercentge = ((float)CurrentHP / (float)MAX_HP) * 100;

        Color newColor = new Color(1, 1, 1, 1);

        if(hpPercentge < 30)
        {
            newColor = new Color(1f, 0, 0, 1);
        }else if(hpPercentge < 50)
        {
            newColor = new Color(1f, 0, 0, 1);
        }

        for(int i=0; i < transform.childCount; i++)
        {
            transform.GetChild(i).GetComponent<SpriteRenderer>().color = newColor;
        }
    }

    /// <summary>
    /// Recolours each part in FrontShildPartsRef, and every entry must carry a SpriteRenderer.
    /// </summary>
    public void ForntShildColorChange(Color newColor)
    {
        foreach(GameObject x in FrontShildPartsRef)
        {
            x.GetComponent<SpriteRenderer>().color = newColor;
        }
    }

    public void OnCollisionEnter2D(Collision2D collision)
    {
        Debug.Log("FrontSheild Class: " + collision.gameObject.name);
    }
}
