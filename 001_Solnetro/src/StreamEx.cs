/*
 * Extension methods that move structs to and from streams as raw bytes through Serializing, plus
 * small helpers for stream position. ReadStruct reads exactly Marshal.SizeOf<T>() bytes from the
 * current position, so the caller must place the stream at the start of the struct. Failures are
 * logged at debug level and returned as default(T). WriteStruct writes the serialized bytes at the
 * current position and advances it.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

using log4net;

namespace Solnetro
{
    public static class StreamEx
    {
        private static readonly ILog _log = LogManager.GetLogger(typeof(StreamEx));

        /// <summary>
        /// The Obsolete attribute has its error flag set, so any call to this method fails to
        /// compile. An array shorter than the struct size returns default(T).
        /// </summary>
        [Obsolete("Use Serializing.Deserialize instead.", true)]
        public static T ReadStruct<T>(this byte[] array) where T : struct
        {
            T structure = default(T);

            try
            {
                if (array.Length >= Marshal.SizeOf<T>())
                {
                    using var ptr = new AutoIntPtr(array, true);
                    structure = (T)Marshal.PtrToStructure(ptr, typeof(T));
                }
            }
            catch (Exception e)
            {
                _log.Debug(e.ToString());
            }
            return structure;
        }

        /// <summary>
        /// Any exception from reading or from deserializing is logged and becomes default(T), so
        /// the result alone does not separate a failure from an all-default struct.
        /// </summary>
        public static T ReadStruct<T>(this Stream stream) where T : struct
        {
            try
            {
                int len = Marshal.SizeOf<T>();
                byte[] buffer = new byte[len];
                stream.ReadExactly(buffer, 0, len);
                return Serializing.Deserialize<T>(buffer);
            }
            catch (Exception e)
            {
                _log.Debug(e.ToString());
            }
            return default(T);
        }

        /// <summary>
        /// Returns the number of bytes between the position and the end of a stream.
        /// </summary>
        public static long Remain(this Stream s)
        {
            // Uses Length and Position, so the stream must support seeking.
            return (s.Length - s.Position);
        }

        /// <summary>
        /// Resets the position and length of a stream.
        /// </summary>
        public static void Reset(this Stream s)
        {
            // Seeking before truncating leaves the stream empty with its position at 0.
            s.Seek(0, SeekOrigin.Begin);
            s.SetLength(0);
        }

        /// <summary>
        /// Rewinds the position of a stream and returns where it originally was.
        /// </summary>
        public static long Rewind(this Stream s)
        {
            // The caller can return to the old place by seeking to the returned value.
            long p = s.Position;
            s.Seek(0, SeekOrigin.Begin);
            return p;
        }

        public static void WriteStruct<T>(this Stream stream, T t) where T : struct
        {
            byte[] buffer = Serializing.Serialize(t);
            stream.Write(buffer, 0, buffer.Length);
        }
    }
}
