using System;
using System.Collections;
using System.Security.Cryptography;
using System.Text;

namespace Crystal
{
    /// <summary>
    /// Reversible encoding of saved values into strings: AES with a fixed key and IV, as Base64.
    /// Only deters casual edits of PlayerPrefs.
    /// </summary>
    public static class Crypto
    {
        private static readonly byte[] Key = Encoding.ASCII.GetBytes("CrystalPrefsKey!");
        private static readonly byte[] Iv = Encoding.ASCII.GetBytes("CrystalPrefsIv!!");

        // Int32
        public static string EncryptInt32(int value)
        {
            return Encrypt(BitConverter.GetBytes(value));
        }

        public static int DecryptInt32(string text)
        {
            return BitConverter.ToInt32(Decrypt(text), 0);
        }

        // BitArray
        public static string EncryptBitArray(BitArray bits)
        {
            var bytes = new byte[(bits.Length + 7) / 8];
            bits.CopyTo(bytes, 0);
            return Encrypt(bytes);
        }

        /// <summary>
        /// The result always has length bits: cut short or padded with false.
        /// </summary>
        public static BitArray DecryptBitArray(string text, int length)
        {
            return new BitArray(Decrypt(text)) { Length = length };
        }

        // Helpers
        private static string Encrypt(byte[] data)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = Key;
                return Convert.ToBase64String(aes.EncryptCbc(data, Iv));
            }
        }

        private static byte[] Decrypt(string text)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = Key;
                return aes.DecryptCbc(Convert.FromBase64String(text), Iv);
            }
        }
    }
}
