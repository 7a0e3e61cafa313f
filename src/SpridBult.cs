/*
 * Spread-shot bullet that, on Start, fans out small pellets around its own heading and sets each
 * pellet's shooter, damage, life, speed and tint. Equipping it sets the fire cooldown limit to 5.
 */
using UnityEngine;

public class SpridBult : classBult
{
    public GameObject TheBullet;
    public float FireAnge = 45f;
    // Start is called before the first frame update
    void Start()
    {
        base.Start();

        Vector3 rotation = transform.rotation.eulerAngles;
        float Counter = 0;

        // The bound is re-rolled on every check, so at least two pellets spawn and at most five.
        for (; Counter < Random.Range(2f, 5f); Counter++)
        {
            Quaternion quat = UnityEngine.Quaternion.Euler(0, 0, UnityEngine.Random.Range(-FireAnge, FireAnge));

            GameObject singleBult = Instantiate(TheBullet, transform.position, quat);
            // Overwrites the spawn rotation so the random offset of up to ±FireAnge is relative to
            // this bullet's heading.
            singleBult.transform.rotation = transform.rotation * quat;
            singleBult.GetComponent<classBult>().GunnerRef = GunnerRef;
            singleBult.GetComponent<classBult>().DamageDoing = 1;
            singleBult.GetComponent<classBult>().HP = 1;
            singleBult.GetComponent<classBult>().lifeTime = 0.7f;
            singleBult.GetComponent<BultMove>().travalSpeed = 80;
            singleBult.GetComponent<SpriteRenderer>().color = new Color(1, UnityEngine.Random.Range(0.25f, 1f), 0.25f);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public override void WeopenEquipRequirment()
    {
        GunnerRef.GetComponent<MainChara>().FireCoolDownLimt = 5;
    }
}
