using UnityEngine;

namespace zenveLix.Unity
{
    /// <summary>
    /// A MonoBehaviour singleton: Instance is the T in the scene, or else a new GameObject carrying T.
    /// </summary>
    public class SingletonScript<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<T>();
                    if (instance == null)
                        instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
                return instance;
            }
        }

        protected virtual void Awake()
        {
            if (instance == null)
                instance = this as T;
        }
    }
}
