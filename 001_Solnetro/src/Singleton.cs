/*
 * Lazily creates one instance of T per closed generic type with Activator and calls Initialize on
 * it right after creation. Destroy disposes the instance if it is IDisposable and clears it, so
 * the next access to Instance creates and initializes a fresh one. CheckInstance reports whether
 * one currently exists without creating it.
 */
using System;


namespace Solnetro
{
    public class Singleton<T> where T : ISingletonBase
    {
        protected static T Instance
        {
            get 
            {
                if (_instance is null)
                {
                    _instance = Activator.CreateInstance<T>();
                    _instance.Initialize();
                }
                return _instance;
            }
        }

        public static void Destroy()
        {
            if (_instance is not null)
            {
                if (_instance is IDisposable i)
                    i.Dispose();
                _instance = default(T);
            }
        }

        protected static bool CheckInstance()
        {
            return _instance is not null;
        }

        private static T _instance = default(T);
    }
}
