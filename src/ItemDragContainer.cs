/*
 * Holds a public string-keyed map of GameObjects, starting empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemDragContainer : MonoBehaviour
{
    public Dictionary<string, GameObject> cells = new Dictionary<string, GameObject>();
}
