/*
 * Turns any object into a hex string of its BinaryFormatter bytes inside a length-prefixed header,
 * and turns that string back into an object. The header "typeNameLength|hexLength|typeName|hex|"
 * lets the reader cut each field by length. After deserializing, the reader compares the object's
 * type name with the one in the header. The generic overload also checks that the result is of the
 * requested type.
 */
using System.Runtime.CompilerServices;

namespace TorsaRen.Extend
{
    /// <summary>
    /// 与Object操作有关的扩展类
    /// </summary>
    public static class ExConvertObj
    {
        /// <summary>
        /// 将任意对象实例序列化为Hex字节流字符串，以便用于SOAP传输
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ObjectToHexStr(object obj)
        {
            if (obj == null)
            {
                // Null has no runtime type, so the header names System.Object and leaves the hex
                // length and hex fields empty.
                return typeof(object).FullName.Length + "|||" + typeof(object).FullName + "|||";
            }
            byte[] buf;
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter
                    = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                formatter.Serialize(ms, obj);

                buf = ms.GetBuffer();
            }
            var hexString = ExConvertHex.ByteArrToHexStr(buf);

            string typeFullName = obj.GetType().FullName;

            // For type System.Int32 and hex "0A1B" this yields "12|4|System.Int32|0A1B|".
            return typeFullName.Length + "|" + hexString.Length + "|" + typeFullName + "|" + hexString + "|";
        }

        /// <summary>
        /// 将Hex字节流字符串转换为任意对象实例，用于远程传输时的完整性检测
        /// </summary>
        /// <param name="hexStr"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static KeyText<object> HexStrToObject(string hexStr)
        {
            string l1Str = ExString.SafeCut(ref hexStr, "|");
            string l2Str = ExString.SafeCut(ref hexStr, "|");
            int l1 = ExConvert.TryToInt32(l1Str, 0);//类型名称长度
            int l2 = ExConvert.TryToInt32(l2Str, 0);//十六进制字符串长度

            // The type name and the hex are cut by their stated lengths rather than by separators,
            // so a "|" inside either field does not split it.
            string typeFullName = ExString.SafeCut(ref hexStr, l1);
            // Drops the single separator between the type name and the hex.
            ExString.SafeCut(ref hexStr, 1);
            string buf = ExString.SafeCut(ref hexStr, l2);

            // Anything other than exactly the trailing "|" left over means the string was cut
            // short or had extra text, so it is rejected.
            if ((string.IsNullOrEmpty(typeFullName) || string.IsNullOrEmpty(buf))
                || typeFullName.Length != l1
                || buf.Length != l2
                || hexStr != "|")
            {
                return new KeyText<object>(null, "未找到对象");
            }
            var ms = ExConvertHex.HexStrToByteArr(buf);

            using (System.IO.MemoryStream ms2 = new System.IO.MemoryStream(ms))
            {
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter
                    = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                object obj = formatter.Deserialize(ms2);

                // Rejects a payload whose deserialized type differs from the type named in the
                // header.
                if (obj != null && obj.GetType().FullName != typeFullName)
                {
                    return new KeyText<object>(null, "未找到对象");
                }

                return new KeyText<object>(obj);
            }
        }

        /// <summary>
        /// 将Hex字节流字符串转换为任意对象实例，用于远程传输时的完整性检测（长度相等判定）
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="hexStr"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static KeyText<T> HexStrToObject<T>(string hexStr) where T : class
        {
            var buf = HexStrToObject(hexStr);
            // A null Key passes through as null; a non-null object that is not T gets the failure
            // message instead.
            if (buf.Key != null && !(buf.Key is T))
            {
                return new KeyText<T>(null, "未找到对象");
            }
            return new KeyText<T>(buf.Key as T);
        }
    }
}
