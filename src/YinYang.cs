using UnityEngine;

public class YinYang : MonoBehaviour
{
    [SerializeField] GameObject player;
    [SerializeField] SpriteRenderer spriteRenderer;
    [SerializeField] bool yin;
    [SerializeField] Material whiteMaterial;
    [SerializeField] Material baseMaterial;

    [SerializeField] GameObject foundSR;
    [SerializeField] SpriteRenderer foundSRr;

    [SerializeField] bool remove;

    public bool Yin { get => yin; set => yin = value; }




    void Start()
    {
        player = GameObject.FindWithTag("Player");
        if(this.gameObject.GetComponent<Flyer>())
        {
            this.gameObject.GetComponent<Flyer>().ColActive = false;
        }
        foundSR = this.transform.gameObject;
        if(foundSR.GetComponent<SpriteRenderer>())
        {
            spriteRenderer = foundSR.GetComponent<SpriteRenderer>();
        }
        else if(foundSR.GetComponentInChildren<SpriteRenderer>())
        {
            spriteRenderer = foundSR.GetComponentInChildren<SpriteRenderer>();
        }
        else
        {
            Debug.Log("pas trouver");
        }
        // Captured before any switch, so the Yin state and RemoveYinYang can return to the
        // original material.
        baseMaterial = spriteRenderer.sharedMaterial;
        // Switching flips Yin first, so an inspector value of false starts the object black with
        // its base material.
        SwitchYinYanG();
    }

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.H)) { SwitchYinYanG(); }
        if(Input.GetKeyDown(KeyCode.I)) { this.RemoveYinYang(); }
        if(remove)
        {
            this.RemoveYinYang();
        }
    }

    public void SwitchYinYanG()
    {
        Yin = !Yin;
        
        if(Yin)
        {
            
            spriteRenderer.color = Color.black;
            spriteRenderer.material = baseMaterial;
        }
        if(!Yin) 
        {
            spriteRenderer.material = whiteMaterial;
            spriteRenderer.color = Color.white;
        }
    }



    private void OnDestroy()
    {
        Debug.Log("No more Yin Yang on " + this.gameObject.name + " !");
    }

    public void RemoveYinYang()
    {
        spriteRenderer.material = baseMaterial;
        spriteRenderer.color = UnityEngine.Color.white;
        if (this.gameObject.GetComponent<Flyer>())
        {
            this.gameObject.GetComponent<Flyer>().ColActive = true;
        }
        // Destroys the component, not the GameObject, which triggers the OnDestroy log.
        Destroy(this);
    }
}
