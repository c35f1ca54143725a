/*
 * Owns a block of unmanaged memory as long as a byte array, optionally filled with the array's
 * bytes, and frees it on Dispose. It converts implicitly to the IntPtr of that block.
 */
using System;
using System.Runtime.InteropServices;

namespace Solnetro
{
    public sealed class AutoIntPtr : IDisposable
    {
        private IntPtr _ptr;

        public AutoIntPtr(byte[] array, bool copy)
        {
            _ptr = Marshal.AllocHGlobal(array.Length);
            if (copy)
                Marshal.Copy(array, 0, _ptr, array.Length);
        }

        public void Dispose()
        {
            if (_ptr != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(_ptr);
                _ptr = IntPtr.Zero;
            }
        }

        public static implicit operator IntPtr(AutoIntPtr p)
        {
            return p._ptr;
        }
    }
}
