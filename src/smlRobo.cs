using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Helper that trails its owner by replaying positions recorded destnce frames ago.
/// </summary>
public class smlRobo : MonoBehaviour
{
    public GameObject Owner;
    public GameObject FireLocator;
    /// <summary>
    /// To cake the distance between the bullet and the Owner, we are going to use list.
    /// Each new detection of owner location will be added after one Update iteration of Update().
    /// So the list will save the Owner old positions. When the list reach a certin number it deletes
    /// the first item.
    /// </summary>
    List<Vector3> ownerMoveVector = new List<Vector3>();
    int destnce = 50;
    // Start is called before the first frame update
    void Start()
    {
        

    }

    // Update is called once per frame
    void Update()
    {
        ownerMoveVector.Add(Owner.transform.position);

        // Until 51 positions are stored the helper does not move; after that it sits where the
        // owner was 50 frames before.
        if(ownerMoveVector.Count > destnce)
        {
            ownerMoveVector.RemoveAt(0);
            transform.position = ownerMoveVector[0];
        }
    }
}
