// Stands in for 2D Toolkit's camera anchor: nothing is moved and nothing reads the camera back,
// so setting it keeps nothing.
using UnityEngine;

public class tk2dCameraAnchor : MonoBehaviour
{
    public Camera AnchorCamera
    {
        set { }
    }
}
