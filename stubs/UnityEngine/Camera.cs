// Stand-in for Unity's UnityEngine.Camera: keeps its projection settings and turns screen points into
// rays with a pinhole model from its transform; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;

        public bool orthographic { get; set; }

        public float orthographicSize { get; set; } = 5f;

        public float nearClipPlane { get; set; } = 0.3f;

        /// <summary>The first enabled camera tagged "MainCamera" on an active object, or null (as in Unity).</summary>
        public static Camera main
        {
            get
            {
                IReadOnlyList<Component> cameras = EngineHost.FindAll(typeof(Camera));
                foreach (Component component in cameras)
                {
                    Camera camera = (Camera)component;
                    if (camera.enabled && camera.tag == "MainCamera")
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        public int pixelWidth
        {
            get { return Screen.width; }
        }

        public int pixelHeight
        {
            get { return Screen.height; }
        }

        /// <summary>
        /// Ray from the near plane through the screen point (pixels, origin bottom left), looking along the
        /// camera's forward (+z of its rotation); the screen spans fieldOfView vertically.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            float width = Mathf.Max(1f, pixelWidth);
            float height = Mathf.Max(1f, pixelHeight);
            float aspect = width / height;
            float ndcX = 2f * position.x / width - 1f;
            float ndcY = 2f * position.y / height - 1f;
            Quaternion rotation = transform.rotation;
            Vector3 origin = transform.position;
            if (orthographic)
            {
                Vector3 offset = new Vector3(ndcX * orthographicSize * aspect, ndcY * orthographicSize, nearClipPlane);
                return new Ray(origin + rotation * offset, rotation * Vector3.forward);
            }
            float tanHalf = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            Vector3 local = new Vector3(ndcX * tanHalf * aspect, ndcY * tanHalf, 1f);
            Vector3 direction = rotation * local;
            return new Ray(origin + direction * nearClipPlane, direction);
        }
    }
}
