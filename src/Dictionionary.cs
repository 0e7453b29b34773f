/*
 * Stores one named float in a dictionary at Start and logs a separate float field; Update does
 * nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class Dictionionary : MonoBehaviour
{
    private float test;
    
    Dictionary<string, float> orin = new Dictionary<string, float>();
    void Start()
    {

        orin.Add("deley", 0.35f);

       

        Debug.Log("valeur orin est = " + test);
    }

    void Update()
    {
        
    }


    
}
