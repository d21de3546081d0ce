using System;
using System.Security.Cryptography;
using System.Text;

namespace TestAutomation.Utilities
{
    /// <summary>
    /// Reversible encryption of passwords with TripleDES in ECB mode, so the same text always gives
    /// the same cipher text and a stored password can be compared inside SQL.
    /// </summary>
    public class CryptorEngine
    {
        private const string _securityKey = "TestAutomation.CryptorEngine.Key";

        /// <summary>
        /// With useHashing the key is the MD5 hash of the key text; otherwise its first 24 bytes.
        /// The result is Base64 text.
        /// </summary>
        public string Encrypt(string text, bool useHashing)
        {
            byte[] input = Encoding.UTF8.GetBytes(text);
            using (ICryptoTransform transform = createAlgorithm(useHashing).CreateEncryptor())
            {
                return Convert.ToBase64String(transform.TransformFinalBlock(input, 0, input.Length));
            }
        }

        public string Decrypt(string cipherText, bool useHashing)
        {
            byte[] input = Convert.FromBase64String(cipherText);
            using (ICryptoTransform transform = createAlgorithm(useHashing).CreateDecryptor())
            {
                return Encoding.UTF8.GetString(transform.TransformFinalBlock(input, 0, input.Length));
            }
        }

        private TripleDESCryptoServiceProvider createAlgorithm(bool useHashing)
        {
            byte[] key;
            if (useHashing)
            {
                using (MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider())
                {
                    key = md5.ComputeHash(Encoding.UTF8.GetBytes(_securityKey));
                }
            }
            else
            {
                key = new byte[24];
                Array.Copy(Encoding.UTF8.GetBytes(_securityKey), key, 24);
            }
            TripleDESCryptoServiceProvider algorithm = new TripleDESCryptoServiceProvider();
            algorithm.Key = key;
            algorithm.Mode = CipherMode.ECB;
            algorithm.Padding = PaddingMode.PKCS7;
            return algorithm;
        }
    }
}
