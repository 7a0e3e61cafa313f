/*
 * Enemy whose FalconColor string is both an animator bool name set at Start and a behaviour
 * switch. Only a Purpule falcon uses its collider named TheSenser: a layer-6 bullet touching it
 * turns the Avoider on, and any other contact on it turns it off. For every colour, contacts on
 * other colliders go to the base enemy handling; non-purple falcons ignore the sensor entirely.
 */
using UnityEngine;

public class FalconContorler : EnamyContorl
{
    public string FalconColor = "Green";

    // Start is called before the first frame update
    void Start()
    {
        base.Start();
        GetComponent<Animator>().SetBool(FalconColor, true);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {

        if (FalconColor == "Purpule")
        {
            Debug.Log("Collision Tage=" + collision.gameObject.tag + "  Layer=" + collision.gameObject.layer + " Other=" + collision.otherCollider.name);
            if (collision.otherCollider.name == "TheSenser")
            {

                if (collision.gameObject.tag == "Bult" && collision.gameObject.layer == 6)
                    GetComponent<Avoider>().inAvoiding = true;
                else
                    GetComponent<Avoider>().inAvoiding = false;
            }
            else
            {
                base.OnCollisionEnter2D(collision);

            }

        }
        else
        {
            if (collision.otherCollider.name != "TheSenser")
            {
                base.OnCollisionEnter2D(collision);

            }
        }

    }

}
