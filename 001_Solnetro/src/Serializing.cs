/*
 * Turns a struct into its raw bytes, Marshal.SizeOf<T>() long, and such bytes back into the
 * struct, through unmanaged memory.
 */
using System.Runtime.InteropServices;

namespace Solnetro
{
    public class Serializing
    {
        public static byte[] Serialize<T>(T t) where T : struct
        {
            byte[] buffer = new byte[Marshal.SizeOf<T>()];
            using var ptr = new AutoIntPtr(buffer, false);
            Marshal.StructureToPtr(t, ptr, false);
            Marshal.Copy(ptr, buffer, 0, buffer.Length);
            return buffer;
        }

        public static T Deserialize<T>(byte[] array) where T : struct
        {
            using var ptr = new AutoIntPtr(array, true);
            return Marshal.PtrToStructure<T>(ptr);
        }
    }
}
