// Stands in for 2D Toolkit's camera settings: only the orthographic size the scripts set.
[System.Serializable]
public class tk2dCameraSettings
{
    public float orthographicSize;
}
