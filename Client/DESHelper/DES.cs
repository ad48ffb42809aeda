using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;

namespace DESHelper
{
    /// <summary>
    /// DES解密. Key and Iv are 8 ASCII characters; the cipher text is Base64.
    /// </summary>
    public class DES
    {
        public string Key { get; set; }

        public string Iv { get; set; }

        public string Decrypt(string cipherText)
        {
            byte[] input = Convert.FromBase64String(cipherText);
            using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
            using (MemoryStream ms = new MemoryStream())
            {
                des.Key = Encoding.ASCII.GetBytes(Key);
                des.IV = Encoding.ASCII.GetBytes(Iv);
                using (CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(), CryptoStreamMode.Write))
                {
                    cs.Write(input, 0, input.Length);
                    cs.FlushFinalBlock();
                }
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        /// <summary>
        /// 取主机名的IPv4地址
        /// </summary>
        public static string getIP(string hostName)
        {
            foreach (IPAddress address in Dns.GetHostAddresses(hostName))
            {
                if (address.AddressFamily == AddressFamily.InterNetwork)
                    return address.ToString();
            }
            throw new ArgumentException("无法解析地址：" + hostName);
        }
    }
}
