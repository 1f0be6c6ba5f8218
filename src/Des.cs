/*
 * Encrypts and decrypts strings with DES using one fixed class-level key, turning text into Base64
 * ciphertext and back. The public Encode and Decode wrap the private Encrypt and Decrypt. Both
 * work the same way: UTF-8 text, a CryptoStream writing into a MemoryStream, and Base64 at the
 * outer edge. Decode only recovers text that Encode produced with the same key.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace BuildSQL
{
    class Des
    {
        /// <summary>
        /// Used as both the DES key and the IV. Its ASCII bytes must number exactly 8, since DES
        /// takes a 64-bit key and a 64-bit block.
        /// </summary>
        private static string key = "CHANGEME";//加密密钥

        /// <summary>
        /// DES加密字符串
        /// </summary>
        /// <param name="pToEncrypt">待加密的字符串</param>
        /// <param name="sKey">加密密钥,要求为8位</param>
        /// <returns>加密后的字符串</returns>
        private static string Encrypt(string pToEncrypt, string sKey)
        {
            using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
            {
                byte[] inputByteArray = Encoding.UTF8.GetBytes(pToEncrypt);
                des.Key = ASCIIEncoding.ASCII.GetBytes(sKey);
                // The IV is the same 8 bytes as the key, so Encrypt and Decrypt must both derive
                // it this way for decryption to succeed.
                des.IV = ASCIIEncoding.ASCII.GetBytes(sKey);
                System.IO.MemoryStream ms = new System.IO.MemoryStream();
                using (CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(), System.Security.Cryptography.CryptoStreamMode.Write))
                {
                    cs.Write(inputByteArray, 0, inputByteArray.Length);
                    // Writes the padded last block into ms before ms.ToArray is read below.
                    cs.FlushFinalBlock();
                    cs.Close();
                }
                // MemoryStream.ToArray still works after closing the CryptoStream has also closed
                // ms, so the ciphertext can be read here.
                string str = Convert.ToBase64String(ms.ToArray());
                ms.Close();
                return str;
            }
        }

        /// <summary>
        /// DES解密字符串
        /// </summary>
        /// <param name="pToDecrypt">待解密的字符串</param>
        /// <param name="sKey">解密密钥,要求为8位,和加密密钥相同</param>
        /// <returns>解密后的字符串</returns>
        private static string Decrypt(string pToDecrypt, string sKey)
        {
            // Throws FormatException before any decryption when the input is not valid Base64.
            byte[] inputByteArray = Convert.FromBase64String(pToDecrypt);

            using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
            {

                des.Key = ASCIIEncoding.ASCII.GetBytes(sKey);
                des.IV = ASCIIEncoding.ASCII.GetBytes(sKey);
                System.IO.MemoryStream ms = new System.IO.MemoryStream();
                using (CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(), System.Security.Cryptography.CryptoStreamMode.Write))
                {
                    cs.Write(inputByteArray, 0, inputByteArray.Length);
                    // A wrong key or damaged ciphertext usually fails here with a padding
                    // CryptographicException.
                    cs.FlushFinalBlock();
                    cs.Close();
                }
                string str = Encoding.UTF8.GetString(ms.ToArray());
                ms.Close();
                return str;
            }
        }

        /// <summary>
        /// 明文加密
        /// </summary>
        /// <param name="plainStr">明文字符串</param>
        /// <returns>加密后字符串</returns>
        public static string Encode(string plainStr)
        {
            string cryptStr = Encrypt(plainStr, key);
            return cryptStr;
        }

        /// <summary>
        /// 密文解密
        /// </summary>
        public static string Decode(string encryptStr)
        {
            string srcStr = Decrypt(encryptStr, key);
            return srcStr;
        }
    }
}
