/*
 * Turns an object graph into a gzip-compressed byte array and back. To compress, BinaryFormatter
 * first writes the object to memory, and those bytes are then compressed through a second stream.
 * To restore, the object is deserialized straight from a decompressing stream. A null input gives
 * null in both directions.
 */
using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.CompilerServices;

namespace TorsaRen.Extend
{
    /// <summary>
    /// 类型扩展类
    /// </summary>
    public class ExGZip
    {
        #region --方法-----------------------------------------------------

        /// <summary>
        /// 序列化对象并压缩
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] SerializerObject(object obj)
        {
            if (obj == null) return null;
            byte[] buffer = null;
            using (MemoryStream stream = new MemoryStream())
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(stream, obj);
                buffer = stream.ToArray();
            }

            byte[] buffer2 = null;
            using (MemoryStream ms = new MemoryStream())
            {
                using (GZipStream gs = new GZipStream(ms, CompressionMode.Compress))
                {
                    gs.Write(buffer, 0, buffer.Length);
                }
                // ToArray runs only after the GZipStream has been disposed, because disposing
                // flushes the last compressed block and the gzip footer into ms.
                buffer2 = ms.ToArray();
            }

            return buffer2;
        }

        /// <summary>
        /// 序列化为对象
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static object DeserializeObject(byte[] bytes)
        {
            if (bytes == null) return null;
            object obj = null;

            using (MemoryStream ms = new MemoryStream(bytes))
            {
                BinaryFormatter formatter = new BinaryFormatter();
                using (GZipStream gs = new GZipStream(ms, CompressionMode.Decompress))
                {
                    // The formatter pulls bytes through the GZipStream as it decompresses, so no
                    // full uncompressed copy of the data is built first.
                    obj = formatter.Deserialize(gs);
                }
            }
            return obj;
        }
        #endregion
    }
}
