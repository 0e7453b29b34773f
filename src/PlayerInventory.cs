/*
 * Stores a serialized list of Key objects, exposed through the Keys property.
 */
using System.Collections.Generic;
using MainGame;
using UnityEngine;

public class PlayerInventory : MonoBehaviour
{
    [SerializeField] List<Key> keys;
    public List<Key> Keys { get => keys; set => keys = value; }
}
