/*
 * MonoBehaviour whose Start and Update hooks are both empty.
 */
using UnityEngine;

public class LogListener : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }
}
