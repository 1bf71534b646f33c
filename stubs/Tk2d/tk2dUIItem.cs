// Stands in for 2D Toolkit's UI item: the event the scripts unsubscribe from.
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
