namespace Framework
{
    /// <summary>
    /// Plain class singleton, created on first use. Dispose empties the slot, so the next access
    /// creates a new instance.
    /// </summary>
    public class Singleton<T> where T : Singleton<T>, new()
    {
        private static T _instance;

        public static T instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new T();
                }

                return _instance;
            }
        }

        public virtual void Dispose()
        {
            if (_instance == this)
            {
                _instance = null;
            }
        }
    }
}
