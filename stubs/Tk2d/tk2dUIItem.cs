// Stands in for 2D Toolkit's UI item. The scripts only unsubscribe from OnDown, so the item
// keeps no handlers and raises no events.
using System;
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
    public event Action OnDown
    {
        add { }
        remove { }
    }
}
