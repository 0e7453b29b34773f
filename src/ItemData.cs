using UnityEngine;

/// <summary>
/// Empty MonoBehaviour with no fields or logic.
/// </summary>
public class ItemData : MonoBehaviour
{
    
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

}
