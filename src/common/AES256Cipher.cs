using System;
using System.Security.Cryptography;
using System.Text;

namespace DalmeRex.common
{
    /// <summary>
    /// AES-256-CBC with PKCS7 padding. The key is the UTF-8 bytes of a 32-character key and the IV
    /// its first 16 bytes; the result is Base64 text.
    /// </summary>
    public class AES256Cipher
    {
        public string AES_encrypt(string plain, string key)
        {
            byte[] keyBytes = Encoding.UTF8.GetBytes(key);
            byte[] ivBytes = new byte[16];
            Array.Copy(keyBytes, ivBytes, 16);

            using (RijndaelManaged aes = new RijndaelManaged())
            {
                aes.KeySize = 256;
                aes.BlockSize = 128;
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;
                aes.Key = keyBytes;
                aes.IV = ivBytes;

                byte[] plainBytes = Encoding.UTF8.GetBytes(plain);
                using (ICryptoTransform encryptor = aes.CreateEncryptor())
                {
                    return Convert.ToBase64String(encryptor.TransformFinalBlock(plainBytes, 0, plainBytes.Length));
                }
            }
        }
    }
}
