/*
 * Component holding a private first-in, first-out queue of GameObjects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MainGame
{
    public class QueueSpirit :MonoBehaviour
    {
        

        Queue<GameObject> queue = new Queue<GameObject>();
    }
}
