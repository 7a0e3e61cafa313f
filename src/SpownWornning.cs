using UnityEngine;

/// <summary>
/// Enemy whose animator plays a warning state before it can take hits; the warning is raised in
/// Awake so it shows from the first frame.
/// </summary>
public class SpownWornning : EnamyContorl
{
    // Start is called before the first frame update
    void Start()
    {
        base.Start();
    }

    void Awake()
    {
        WorningBeforeSponning();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    

    public void WorningBeforeSponning()
    {
        GetComponent<Animator>().SetBool("Worning", true);
    }

    public void StartWorning()
    {
        // Kept unhittable while the warning plays, until EndWorning runs.
        Hitable = false;
    }

    /// <summary>
    /// Restores hits and clears the animator flag so the warning state is left.
    /// </summary>
    public void EndWorning()
    {
        Hitable = true;
        GetComponent<Animator>().SetBool("Worning", false);
    }
}
