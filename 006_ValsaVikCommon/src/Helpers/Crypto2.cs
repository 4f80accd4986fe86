/*
 * Encrypts and decrypts UTF-8 text with AES-256 in CBC mode with PKCS7 padding, with the
 * ciphertext carried as Base64. Both methods build the key the same way and use the same fixed IV,
 * and the output holds no IV or header, so only text from Encrypt with an equal key string
 * decrypts.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace ValsaVik.Common.Helpers
{
    public class Crypto2
    {
        public static string Decrypt(string encryptedString, string key)
        {
            // The key's UTF-8 bytes fill a 32-byte array: shorter keys are padded with zero bytes
            // and longer ones cut, so a 40-byte key keeps only its first 32 bytes and keys sharing
            // those 32 bytes behave alike.
            byte[] keyArray = new byte[32];
            byte[] secrectKeyBytes = Encoding.UTF8.GetBytes(key);
            Array.Copy(secrectKeyBytes, keyArray, Math.Min(secrectKeyBytes.Length, keyArray.Length));
            AesCryptoServiceProvider aes = new AesCryptoServiceProvider();
            aes.BlockSize = 128;
            aes.KeySize = 256;
            aes.IV = new byte[16];
            aes.Key = keyArray;
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            // Invalid Base64 throws FormatException here, and a wrong key usually ends in a
            // CryptographicException from a padding check in TransformFinalBlock.
            Byte[] b = Convert.FromBase64String(encryptedString);
            using (ICryptoTransform DeCrypto = aes.CreateDecryptor())
            {
                byte[] ret = DeCrypto.TransformFinalBlock(b, 0, b.Length);
                return Encoding.UTF8.GetString(ret);
            }
        }

        public static string Encrypt(string text, string key)
        {
            byte[] keyArray = new byte[32];
            byte[] secrectKeyBytes = Encoding.UTF8.GetBytes(key);
            Array.Copy(secrectKeyBytes, keyArray, Math.Min(secrectKeyBytes.Length, keyArray.Length));
            AesCryptoServiceProvider aes = new AesCryptoServiceProvider();
            aes.BlockSize = 128;
            aes.KeySize = 256;
            aes.IV = new byte[16];
            aes.Key = keyArray;
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            Byte[] b = Encoding.UTF8.GetBytes(text);
            using (ICryptoTransform enCrypto = aes.CreateEncryptor())
            {
                byte[] ret = enCrypto.TransformFinalBlock(b, 0, b.Length);
                return Convert.ToBase64String(ret);
            }
        }
    }
}
