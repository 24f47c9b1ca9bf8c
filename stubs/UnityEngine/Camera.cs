// Stand-in for Unity's Camera (plain stand-in, renders nothing): an orthographic camera whose view is
// 9.6 units high above and below its position over the screen height, centred on the camera.
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        private const float HalfHeight = 9.6f;

        // The camera tagged MainCamera, else the first camera in the scene.
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (Camera c in (Camera[])FindObjectsOfType(typeof(Camera)))
                {
                    if (c.gameObject.tag == "MainCamera") return c;
                    if (first == null) first = c;
                }
                return first;
            }
        }

        private float UnitsPerPixel { get { return 2 * HalfHeight / Screen.height; } }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 p = transform.position;
            return new Vector3(p.x + (position.x - Screen.width / 2f) * UnitsPerPixel,
                p.y + (position.y - Screen.height / 2f) * UnitsPerPixel, p.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = transform.position;
            return new Vector3((position.x - p.x) / UnitsPerPixel + Screen.width / 2f,
                (position.y - p.y) / UnitsPerPixel + Screen.height / 2f, position.z - p.z);
        }
    }
}
