using UnityEngine;

public class ToungHead : MonoBehaviour
{
    public GameObject theBase;
    ToungeContorler myOwner;
    // Start is called before the first frame update
    void Start()
    {
        myOwner = GetComponentInParent<ToungeContorler>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    private void OnCollisionEnter2D(Collision2D collision)
    {
        Debug.Log(collision.gameObject == theBase);
        // Touching the base sets the state to -1, the stop value in the tongue controller.
        if(collision.gameObject == theBase)
        {
            myOwner.GetLonger = -1;
        }
    }
}
