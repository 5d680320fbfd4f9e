/*
 * Holds one instance per derived type, made on first use of Instance and returned on every read.
 */
namespace Torrozo.Core.Util
{
    public abstract class Singleton<T> where T : new()
    {
        private static readonly T instance = new T();

        public static T Instance
        {
            get { return instance; }
        }
    }
}
