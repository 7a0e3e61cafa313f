/*
 * A collectible that cycles through weapon icons and passes its effect to the player character it
 * touches. Subclasses fill in two hooks. HitByBullet runs on every collision. UpdatePlayerState
 * receives the touching MainChara, after which the pickup plays its clip on that character and
 * destroys itself.
 */
using UnityEngine;

public class WeaponSelector : MonoBehaviour
{
    /// <summary>
    /// Six icons by default. ChangeWeponIcon wraps its index at IconList.Length, so the length of
    /// this array sets how many weapon IDs exist.
    /// </summary>
    public Sprite[] IconList = new Sprite[6];
    protected bool IsChangingWeopnAllowed = true;
    public AudioClip onHitClip;
    public AudioClip onDieClip;

    private SpriteRenderer WeaponIcon;
    protected int currentWeoponID = 0;
    private void Awake()
    {
        // Child 0 must hold the icon SpriteRenderer, and ChangeWeponIcon tints the SpriteRenderer
        // on child 1.
        WeaponIcon = transform.GetChild(0).GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        Destroy(this.gameObject, 3600);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        HitByBullet(collision);
        // HitByBullet has already run for this collision. Only an object tagged Chara collects the
        // pickup.
        if (collision.gameObject.tag == "Chara")
        {



            // MainChara is looked up through the collider's parents, so the Chara tag can sit on a
            // child object.
            MainChara theDragonFly = collision.gameObject.GetComponentInParent<MainChara>();

            UpdatePlayerState(theDragonFly);
            theDragonFly.MyMousthSounder.clip = onDieClip;
            theDragonFly.MyMousthSounder.Play();
            Destroy(this.gameObject);
        }
    }

    protected virtual void UpdatePlayerState(MainChara thePlayer)
    {

    }

    protected virtual void HitByBullet(Collision2D collision)
    {

    }

    public void ChangeWeponIcon()
    {
        // Advances and wraps the index, so with six icons ID 5 goes back to 0. Case 6 is reached
        // only when IconList has more than six entries.
        currentWeoponID++;
        if(currentWeoponID >= IconList.Length)
        {
            currentWeoponID = 0;
        }

        WeaponIcon.sprite = IconList[currentWeoponID];

        switch(currentWeoponID)
        {
            case 0: transform.GetChild(1).GetComponent<SpriteRenderer>().color = Color.white; break;
            case 1: transform.GetChild(1).GetComponent<SpriteRenderer>().color = Color.blue; break;
            case 2: transform.GetChild(1).GetComponent<SpriteRenderer>().color = Color.red; break;
            case 3: transform.GetChild(1).GetComponent<SpriteRenderer>().color = Color.green; break;
            case 4: transform.GetChild(1).GetComponent<SpriteRenderer>().color = Color.yellow; break;
            case 5: transform.GetChild(1).GetComponent<SpriteRenderer>().color = Color.magenta; break;
            case 6: transform.GetChild(1).GetComponent<SpriteRenderer>().color = Color.grey; break;
        }
        IsChangingWeopnAllowed = true;
    }
}
