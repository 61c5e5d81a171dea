/*
 * Converts strings to and from Base64 Triple DES ciphertext under a fixed key and IV. Encrypt
 * takes the UTF-8 bytes, encrypts them and Base64-encodes the result, and Decrypt runs the same
 * steps backward; both go through Transform. The local ServiceSolid host and the tests use this
 * same class, so both ends share the key.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace ZenlaFen
{
    public static class TripleDES
    {
        private static readonly byte[] KEY = { 0x75, 0x15, 0x2B, 0x77, 0x7A, 0x03, 0x7F, 0x3F, 0x79, 0x51, 0x5E, 0x5F, 0x7E, 0x5A, 0xA1, 0x8F, 0xCF, 0xC7, 0x8C, 0xD0, 0x4B, 0x24, 0x20, 0x3A };
        private static readonly byte[] IV = { 0x53, 0x4F, 0x4C, 0x50, 0x52, 0x4F, 0x31, 0x30 };

        public static string Encrypt(string value)
        {
            return Convert.ToBase64String(Transform(Encoding.UTF8.GetBytes(value), true));
        }

        public static string Decrypt(string value)
        {
            return Encoding.UTF8.GetString(Transform(Convert.FromBase64String(value), false));
        }

        /// <summary>
        /// The platform default mode and padding apply (CBC, PKCS7), so output is padded to 8-byte
        /// blocks: 5 UTF-8 bytes encrypt to 8, which Base64 gives as 12 characters.
        /// </summary>
        private static byte[] Transform(byte[] data, bool encrypt)
        {
            using (System.Security.Cryptography.TripleDES tripleDES = System.Security.Cryptography.TripleDES.Create())
            using (ICryptoTransform transform = encrypt ? tripleDES.CreateEncryptor(KEY, IV) : tripleDES.CreateDecryptor(KEY, IV))
            {
                return transform.TransformFinalBlock(data, 0, data.Length);
            }
        }
    }
}
