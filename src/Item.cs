using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pickup that hides itself when grabbed and reappears beside the player when dropped.
/// </summary>
public class Item : MonoBehaviour
{
    private int id;
    [SerializeField] GameObject prefabs;
    [SerializeField] Sprite icone;
    [SerializeField] public GameObject player;
    
    

    public Sprite GetIcone()
    {
        return icone;
    }

    public void GrabItem()
    {
        gameObject.SetActive(false);
    }

    public void DropItem()
    {
        // Reappears 1.35 units to the player's right, found by name in Start.
        gameObject.transform.position = player.transform.position + new Vector3(1.35f, 0, 0);
        gameObject.SetActive(true);
            
    }

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.Find("Player");
    }

    // Update is called once per frame
    void Update()
    {
        
    }

}
