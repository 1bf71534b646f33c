// Stands in for 2D Toolkit's camera settings: only the orthographic size the scripts set.
[System.Serializable]
public class tk2dCameraSettings
{
    // The scenes' camera size on tablets (RoomsPlatformController.GetOrthoSize reports 7.68).
    public float orthographicSize = 7.68f;
}
