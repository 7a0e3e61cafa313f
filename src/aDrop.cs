/*
 * Collectable item dropped by enemies that disappears after 10 seconds unless ShouldDie is
 * cleared. On contact with Ground it attaches to it so it rides along. On contact with the
 * character it hands itself over through DropCollected and is destroyed. When caught by ToungeHead
 * it loses gravity and velocity, attaches to the tongue and tells its ToungeContorler.
 */
using UnityEngine;




public class aDrop : MonoBehaviour
{
    public string dropName ;
    public string DescriptionEng;
    public string ArabicDesc;
    public float RarityPers;
    public int PlayerPref_ID;
    public int count = 1;

    public bool ShouldDie = true;
    /// <summary>
    /// Only the name and English description are set; RarityPers keeps its inspector value.
    /// </summary>
    public aDrop(string TheName, string theDescriptoinEN, float Rarity = 0.5f)
    {
        dropName = TheName;
        DescriptionEng = theDescriptoinEN;

    }



    // Start is called before the first frame update
    void Start()
    {
        if (ShouldDie)
            Destroy(this.gameObject, 10);
    }

    // Update is called once per frame
    void Update()
    {
    
    }

    public void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.transform.tag == "Ground")
        {
            gameObject.transform.SetParent(collision.transform);
        }

        if (collision.gameObject.tag == "Chara")
        {
            collision.gameObject.GetComponentInParent<MainChara>().DropCollected(this.GetComponent<aDrop>());

            Destroy(this.gameObject);
            
        }
        
        if( collision.gameObject.name == "ToungeHead")
        {
            GetComponent<Rigidbody2D>().gravityScale = 0;
           
            GetComponent<Rigidbody2D>().velocity = Vector3.zero;
            transform.parent = collision.gameObject.transform;
            collision.gameObject.GetComponentInParent<ToungeContorler>().Catched();

        }
    }
}
