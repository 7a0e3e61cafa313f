/*
 * Extends a tongue toward the first object found with the Drop tag, then retracts it along the
 * same path. During extension, each fixed step pushes a snapshot of body scale, body position and
 * head position onto a stack. Catched switches to retraction, which pops one snapshot per step, so
 * the tongue rewinds through the exact shapes it grew through. GetLonger holds the mode (0 extend,
 * 1 retract, -1 stopped) and is public, so ToungHead can also set it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ToungeContorler : MonoBehaviour
{
    public Transform theBody;
    public Transform theHead;
    public int GetLonger = -1;
    private Stack<oneSave> longLongSave = new Stack<oneSave>();
    public GameObject theTarget;
    private const int LONG_LONG = 0;
    private const int SHORT_SHORT = 1;
    private const int STOP_STOP = -1;
    public GameObject Owner;
    /// <summary>
    /// Snapshot of the resting shape. It stays at the bottom of the stack, so a full retraction
    /// ends exactly where the tongue started.
    /// </summary>
    private oneSave FirstPostion;
    private Vector3 startBodyScale;
    private Vector3 startHeadPostion;
    // Start is called before the first frame update
    void Start()
    {
        startBodyScale = theBody.localScale;
        startHeadPostion = theHead.position;

        FirstPostion = new oneSave(theBody.localScale, theBody.localPosition, theHead.localPosition);
        longLongSave.Push(FirstPostion);
    }



    // Update is called once per frame
    void Update()
    {
        transform.position = Owner.transform.position;
        // On every frame the tongue's origin is placed 3 units left of the owner on x.
        transform.position = new Vector3(transform.position.x - 3, transform.position.y, transform.position.z);

        if (theTarget == null)
        {
            // A new target is searched for only while none is held. Once one is found, extension
            // starts at once.
            GameObject newFindTarget = GameObject.FindWithTag("Drop");
            if (newFindTarget != null)
            {
                theTarget = newFindTarget;
                GetLonger = LONG_LONG; //Start firing
            }
        }
        else if (theTarget != null)
        {
            // While stopped, the held target is pinned to the tongue origin on every frame, so it
            // moves along with the owner.
            if (GetLonger == STOP_STOP)
            {
                theTarget.transform.position = transform.position;
            }
        }
    }

    private void FixedUpdate()
    {
        if (theTarget != null && GetLonger == LONG_LONG)
        {
            Vector3 direction = theTarget.transform.position - transform.position;
            direction.Normalize();
            float Angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
            transform.rotation = Quaternion.AngleAxis(Angle, Vector3.forward);

            // Each step adds 1 to the body's y scale and 1 to its x position, and moves the head
            // by twice the sprite width. After 10 steps the stack holds 11 snapshots.
            theBody.localScale = theBody.localScale + new Vector3(0, 1, 0);
            theBody.localPosition = theBody.localPosition + new Vector3(1, 0, 0);
            theHead.localPosition = theHead.localPosition + new Vector3(theBody.GetComponent<SpriteRenderer>().size.x * 2, 0, 0);

            longLongSave.Push(new oneSave(theBody.localScale, theBody.localPosition, theHead.localPosition));
        }
        else if (GetLonger == SHORT_SHORT)
        {
            // The last pop restores FirstPostion. On the next step the stack is empty, so the
            // tongue stops, puts FirstPostion back for the next extension and clears the rotation.
            if (longLongSave.Count > 0)
            {
                oneSave LastSave = longLongSave.Pop();

                theBody.localScale = LastSave.bodyScale;
                theBody.localPosition = LastSave.bodyLocation;
                theHead.localPosition = LastSave.HeadLocation;
            }
            else
            {
                GetLonger = STOP_STOP;
                longLongSave.Push(FirstPostion);
                transform.rotation = Quaternion.identity;
            }
        }
    }

    public void Catched()
    {
        GetLonger = SHORT_SHORT;
    }
}


/// <summary>
/// Holds one tongue shape. The Vector3 fields are structs, so each snapshot keeps its own values.
/// </summary>
public class oneSave
{
    public Vector3 bodyScale;
    public Vector3 bodyLocation;
    public Vector3 HeadLocation;

    public oneSave(Vector3 bodyS, Vector3 bodyL, Vector3 HeadL)
    {
        bodyScale = bodyS;
        bodyLocation = bodyL;
        HeadLocation = HeadL;
    }
}
