/*
 * Checks two helpers. Crypto takes its salt and secret from static fields and must give a
 * different ciphertext on each call, yet decrypt back to the text. Crypto2 must match standard
 * AES-256-CBC output exactly.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using ValsaVik.Common.Helpers;
using Xunit;

namespace ValsaVik.Tests
{
    public class CryptoTests
    {
        [Fact]
        public void CryptoRoundTripsUnderItsSecretWithAFreshIvEachTime()
        {
            Crypto.Salt = Encoding.ASCII.GetBytes("test-salt-0001");
            Crypto.Secret = "kiosk secret";
            const string text = "<Jobs>élan ✓</Jobs>";

            var first = Crypto.EncryptStringAES(text);

            Assert.Equal(text, Crypto.DecryptStringAES(first));
            Assert.NotEqual(first, Crypto.EncryptStringAES(text));
            // Text that is not Base64 gives false here rather than an exception.
            Assert.False(Crypto.TryDecryptStringAES("not base64!", out _));
            Crypto.Secret = "another secret";
            Assert.False(Crypto.TryDecryptStringAES(first, out var wrong) && wrong == text);
        }

        [Fact]
        public void Crypto2ReadsWhatAes256CbcWithZeroIvAndZeroPaddedKeyWrites()
        {
            const string key = "shared key", text = "p@ssw0rd ü";
            string sent;
            using (var aes = Aes.Create())
            {
                // The key's UTF-8 bytes are copied into a 32-byte array with the rest left zero,
                // which makes it an AES-256 key.
                var keyBytes = new byte[32];
                Encoding.UTF8.GetBytes(key).CopyTo(keyBytes, 0);
                var data = Encoding.UTF8.GetBytes(text);
                sent = Convert.ToBase64String(aes.CreateEncryptor(keyBytes, new byte[16]).TransformFinalBlock(data, 0, data.Length));
            }

            Assert.Equal(text, Crypto2.Decrypt(sent, key));
            Assert.Equal(sent, Crypto2.Encrypt(text, key));
        }
    }
}
