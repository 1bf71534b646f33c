// Stands in for 2D Toolkit's camera anchor: nothing is moved.
using UnityEngine;

public class tk2dCameraAnchor : MonoBehaviour
{
    public Camera AnchorCamera
    {
        set { }
    }
}
