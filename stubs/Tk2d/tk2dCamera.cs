// Stands in for 2D Toolkit's camera: holds its settings and passes the orthographic size to the
// engine Camera beside it.
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class tk2dCamera : MonoBehaviour
{
    [SerializeField]
    private tk2dCameraSettings _cameraSettings = new tk2dCameraSettings();

    public tk2dCameraSettings CameraSettings
    {
        get { return _cameraSettings; }
    }

    private void Awake()
    {
        ApplySettings();
    }

    private void Update()
    {
        ApplySettings();
    }

    private void ApplySettings()
    {
        var cam = GetComponent<Camera>();
        if (cam != null)
        {
            cam.orthographicSize = _cameraSettings.orthographicSize;
        }
    }
}
