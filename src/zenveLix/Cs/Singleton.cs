namespace zenveLix.Cs
{
    /// <summary>
    /// A plain C# singleton: the first read of Instance creates the one T.
    /// </summary>
    public class Singleton<T> where T : class, new()
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                    instance = new T();
                return instance;
            }
        }
    }
}
