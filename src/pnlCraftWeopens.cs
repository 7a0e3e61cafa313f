using UnityEngine;

/// <summary>
/// Holds references to the main canvas and the item panel, set in the inspector.
/// </summary>
public class pnlCraftWeopens : MonoBehaviour
{

    public GameObject theMainCanvaes;
    public GameObject pnlAbilableItems;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
