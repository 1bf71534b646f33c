// Stand-in for the engine (Unity 4 API, headless): an orthographic Camera and the Screen size.
using System.Linq;

namespace UnityEngine
{
    public static class Screen
    {
        static Screen()
        {
            width = 1024;
            height = 768;
        }

        // Set by the host.
        public static int width { get; set; }
        public static int height { get; set; }
    }

    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5f;

        // The enabled camera on an object tagged "MainCamera", else the first enabled camera.
        public static Camera main
        {
            get
            {
                var cameras = allCameras;
                // Unlike this fallback, Unity's Camera.main gives null when no enabled camera is
                // tagged MainCamera.
                return cameras.FirstOrDefault(c => c.CompareTag("MainCamera")) ?? cameras.FirstOrDefault();
            }
        }

        public static Camera[] allCameras
        {
            get
            {
                return EngineHost.SceneObjects()
                    .Where(go => go.activeInHierarchy)
                    .SelectMany(go => go.GetComponents<Camera>())
                    .Where(c => c.enabled)
                    .ToArray();
            }
        }

        public float aspect
        {
            get { return Screen.height == 0 ? 1f : (float)Screen.width / Screen.height; }
        }

        // position.z is the distance in front of the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            // orthographic is not read by this class: both conversions are orthographic, while
            // Unity projects in perspective when it is false.
            float halfHeight = orthographicSize;
            float halfWidth = orthographicSize * aspect;
            var local = new Vector3(
                (position.x / Screen.width - 0.5f) * 2f * halfWidth,
                (position.y / Screen.height - 0.5f) * 2f * halfHeight,
                position.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float halfHeight = orthographicSize;
            float halfWidth = orthographicSize * aspect;
            return new Vector3(
                (local.x / (2f * halfWidth) + 0.5f) * Screen.width,
                (local.y / (2f * halfHeight) + 0.5f) * Screen.height,
                local.z);
        }
    }
}
