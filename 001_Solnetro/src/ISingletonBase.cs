/*
 * The contract of a class that Singleton<T> manages: Initialize runs once, right after the
 * instance is created.
 */
namespace Solnetro
{
    public interface ISingletonBase
    {
        void Initialize();
    }
}
