// Stand-ins for Unity's UnityEngine.Time, Input, Gyroscope, KeyCode and Screen, written for this
// project; Host.Frame and the Host setters feed them.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public enum KeyCode { None = 0, Escape = 27 }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

        public static Vector3 acceleration { get; internal set; }
        public static Gyroscope gyro { get; } = new Gyroscope();
        public static Vector3 mousePosition { get; internal set; }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }
    }

    public class Gyroscope
    {
        internal Gyroscope()
        {
        }

        public bool enabled { get; set; }
        public Quaternion attitude { get; internal set; } = Quaternion.identity;
    }

    public static class Screen
    {
        /// <summary>
        /// Width and height start at a fixed 1080 by 1920 here, while Unity reports the size of the
        /// real screen.
        /// </summary>
        public static int width { get; internal set; } = 1080;
        public static int height { get; internal set; } = 1920;
    }
}
