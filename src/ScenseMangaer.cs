using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Empty scene behaviour that holds no state yet.
/// </summary>
public class ScenseMangaer : MonoBehaviour
{
    // Unity method that is called by an active GameObject on the first frame after the GameObject becomes active.
    void Start()
    {
        
    }

    // Unity method is called once per frame, after other MonoBehaviours have processed their Update methods.
    void Update()
    {
        
    }
}
