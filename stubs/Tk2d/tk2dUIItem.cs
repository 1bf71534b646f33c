// Stands in for 2D Toolkit's UI item: raises its events from the engine's mouse messages
// (these need an enabled Collider on the object).
using System;
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
    public event Action OnDown;
    public event Action OnUp;
    public event Action OnClick;

    private void OnMouseDown()
    {
        if (OnDown != null)
        {
            OnDown();
        }
    }

    private void OnMouseUp()
    {
        if (OnUp != null)
        {
            OnUp();
        }
    }

    private void OnMouseUpAsButton()
    {
        if (OnClick != null)
        {
            OnClick();
        }
    }
}
