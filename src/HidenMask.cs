using UnityEngine;

/// <summary>
/// Empty MonoBehaviour with no logic.
/// </summary>
public class HidenMask : MonoBehaviour
{
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
