// Stand-in for the Unity engine (UnityEngine.Camera): an orthographic camera; Camera.main is the
// camera set by the host or the first enabled camera tagged "MainCamera"; WorldToScreenPoint and
// ScreenToWorldPoint map through the orthographic view around the camera's position.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum CameraClearFlags
    {
        Skybox = 1,
        Depth = 3
    }

    public sealed class Camera : Behaviour
    {
        private static Camera _main;

        public float orthographicSize = 5f;
        public bool orthographic = true;
        public float depth;
        public float farClipPlane = 1000f;
        public int cullingMask = -1;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public Color backgroundColor = Color.black;

        public static Camera main
        {
            get
            {
                if (_main != null)
                {
                    return _main;
                }
                foreach (GameObject go in GameObject.live)
                {
                    Camera cam = go.GetComponent<Camera>();
                    if (cam != null && cam.isActiveAndEnabled && go.tag == "MainCamera")
                    {
                        return cam;
                    }
                }
                return null;
            }
            // Unity's Camera.main can only be read; this setter exists only in this stub.
            set { _main = value; }
        }

        public float aspect
        {
            get { return (float)Screen.width / Screen.height; }
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            // The mapping is always orthographic and ignores rotation, even when orthographic is
            // false, unlike Unity, which uses the perspective projection then.
            float halfH = orthographicSize;
            float halfW = orthographicSize * aspect;
            return new Vector3(
                ((position.x - c.x) / halfW + 1f) * 0.5f * Screen.width,
                ((position.y - c.y) / halfH + 1f) * 0.5f * Screen.height,
                position.z - c.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            float halfH = orthographicSize;
            float halfW = orthographicSize * aspect;
            return new Vector3(
                c.x + (position.x / Screen.width * 2f - 1f) * halfW,
                c.y + (position.y / Screen.height * 2f - 1f) * halfH,
                c.z + position.z);
        }
    }
}
