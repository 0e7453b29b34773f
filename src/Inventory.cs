/*
 * Keeps the items the player has picked up in a list and shows their icons in a row of UI slots.
 * Touching an Item adds it, E drops the selected one, and R, F or the scroll wheel change the
 * selected index, which Update clamps to the list. Scrolling also slides a cursor across the
 * slots, and Update limits the cursor's x to the range -150 to 150.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Inventory : MonoBehaviour
{
    public RectTransform curseur;
    public float curseurX;
    [SerializeField] private GameObject[] imageItemUI;
    Sprite caseVide;
    /// <summary>
    /// Index of the selected item in itemList. With 3 items, Update keeps it between 0 and 2. With
    /// none it becomes -1, which E ignores because of its Count check.
    /// </summary>
    [SerializeField] int ItemChoisi;
    
    
      
    [SerializeField] public List<Stack> stack;
    [SerializeField] List<Item> itemList;
    public void SetListItem(List<Item> listItem)
    {
        itemList = listItem;
    }

    public void AddItem(Item item)
    {
        item.GrabItem();
        itemList.Add(item);
        
        for (int a = 0; a < imageItemUI.Length; a++)
        {
            // Puts the icon in the first slot with no texture. If every slot is taken, the item is
            // still added to the list but shows no icon.
            if (imageItemUI[a].GetComponent<RawImage>().texture == null)
            {
                imageItemUI[a].GetComponent<RawImage>().texture = item.GetIcone().texture;
                return;
            }

        }
    }

    /// <summary>
    /// Clears the slot that shows this item's icon.
    /// </summary>
    public void RemoveItem(Item item)
    {
        item.DropItem();
        itemList.Remove(item);
        for (int a = 0; a < imageItemUI.Length; a++)
        {
            // Slots are matched by texture, so when two items share an icon the first matching
            // slot is cleared.
            if (imageItemUI[a].GetComponent<RawImage>().texture == item.GetIcone().texture)
            {
                imageItemUI[a].GetComponent<RawImage>().texture = null;
                return;
            }
        }
    }

    
    
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Any collider that carries an Item component is picked up.
        var item = collision.gameObject.GetComponent<Item>();
        if(item != null)
        {
            AddItem(item);
        }
    }
    void Start()
    {

        curseur = GameObject.Find("Curseur").GetComponent<RectTransform>();
        // -150 is the leftmost cursor position, the same bound Update clamps to.
        curseur.anchoredPosition = new Vector3(-150, curseur.anchoredPosition.y);
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.E) && itemList.Count!=0)
        {
            RemoveItem(itemList[ItemChoisi]);
        }
        
        if(Input.GetKeyDown(KeyCode.R))
        {
            
            ItemChoisi +=1;
        }
        if (Input.GetKeyDown(KeyCode.F))
        {

            ItemChoisi -= 1;
        }
        // Clamping to Count and then stepping back gives 0 to Count - 1: with 2 items, an index of
        // 2 becomes 1.
        ItemChoisi = Mathf.Clamp(ItemChoisi, 0, itemList.Count);
        if(ItemChoisi == itemList.Count)
        {
            ItemChoisi--;
        }

        curseurX = Mathf.Clamp(curseur.anchoredPosition.x, -150, 150);
        curseur.anchoredPosition = new Vector3(curseurX, curseur.anchoredPosition.y);
        

    }
    private void OnGUI()
    {
        Event e = Event.current;

        if (e.isScrollWheel)
        {
            
            // Scrolling moves the cursor right as the index rises; the index is clamped in Update
            // but the cursor only by x.
            if ( e.delta.y > 0)
            {
                ItemChoisi +=1;
               // Steps of 100 from -150 reach -50, 50 and 150; anything past 150 is pulled back by
               // the clamp in Update.
               curseur.anchoredPosition += new Vector2(100, 0);
            }

            if (e.delta.y < 0)
            {
                ItemChoisi -= 1;
                curseur.anchoredPosition -= new Vector2(100, 0);
            }
        }
        
    }
}
