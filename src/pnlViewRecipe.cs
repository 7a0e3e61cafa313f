using UnityEngine;

/// <summary>
/// Panel that is spawned for a recipe and removes itself when closed.
/// </summary>
public class pnlViewRecipe : MonoBehaviour {
    // Unity method that is called by an active GameObject on the first frame after the GameObject becomes active.
    void Start() {

    }

    // Unity method is called once per frame, after other MonoBehaviours have processed their Update methods.
    void Update() {

    }
    /// <summary>
    /// Destroys the whole panel instance rather than hiding it.
    /// </summary>
    public void killMe() {
        Destroy(gameObject);
    }
}
