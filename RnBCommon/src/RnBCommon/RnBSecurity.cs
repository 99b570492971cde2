/*
 * Encrypts and decrypts strings with Rijndael using the class's key; ciphertext travels as Base64.
 * Both methods get their algorithm from CreateCrypto and push bytes through Read. Null or empty
 * input gives null.
 */
using System;
using System.Security.Cryptography;
using System.IO;

namespace RnBCommon
{
    public class RnBSecurity
    {
        static readonly byte[] CRYPTOKEY = new byte[32]; // KEY_PLACEHOLDER: 32-byte sleutel invullen

        public static string Encrypt(String plain)
        {
            if (plain == null || plain.Length == 0)
                return null;
            using (SymmetricAlgorithm sa = CreateCrypto())
            {
                return Convert.ToBase64String(Read(sa.CreateEncryptor(), System.Text.Encoding.ASCII.GetBytes(plain)));
            }
        }

        public static string Decrypt(string cipher)
        {
            if (cipher == null || cipher.Length == 0)
                return null;
            using (SymmetricAlgorithm sa = CreateCrypto())
            {
                // Encoding.ASCII turns characters outside ASCII into '?', so they do not come back
                // after a round trip.
                return System.Text.Encoding.ASCII.GetString(Read(sa.CreateDecryptor(), Convert.FromBase64String(cipher)));
            }
        }

        static SymmetricAlgorithm CreateCrypto()
        {
            SymmetricAlgorithm sa = new RijndaelManaged();
            sa.Key = CRYPTOKEY;
            // Both directions build the same IV, which lets Decrypt reverse any earlier Encrypt.
            sa.IV = new byte[sa.IV.Length];
            return sa;
        }

        static byte[] Read(ICryptoTransform transformer, byte[] data)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (CryptoStream cs = new CryptoStream(ms, transformer, CryptoStreamMode.Write))
                {
                    cs.Write(data, 0, data.Length);
                    // Writes the padded final block so that ms holds the complete output.
                    cs.FlushFinalBlock();
                    return ms.ToArray();
                }
            }
        }
    }
}
