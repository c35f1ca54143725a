/*
 * Wraps one value whose getter and setter each lock on an object shared with derived classes, so
 * single reads and writes never overlap across threads. A read followed by a write is still two
 * separate locked steps, not one atomic update.
 */
namespace Solnetro
{
    public class ThreadSafeVar<T>
    {
        protected readonly object _lock = new object();
        protected T _value;
        public T Value
        {
            get
            {
                lock (_lock)
                {
                    return _value;
                }
            }
            set
            {
                lock (_lock)
                {
                    _value = value;
                }
            }
        }
        public ThreadSafeVar()
        {
            _value = default(T);
        }
        public ThreadSafeVar(T value)
        {
            _value = value;
        }

        public static implicit operator T(ThreadSafeVar<T> obj)
        {
            return obj.Value;
        }
    }
}
