/*
 * Encrypts strings to Base64 and back using Rijndael. The key and IV are derived on every call
 * from the password field through PasswordDeriveBytes. Both directions use the same salt and
 * request 32 and then 16 bytes in the same order, so they derive the same key and IV. Encryption
 * lets errors propagate, while decryption returns "" on any failure. One shared instance comes
 * from Instance.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Retail.Util
{
    public class EncryptUtil
    {
        private static EncryptUtil m_EncryptUtil;

        /// <summary>
        /// The only secret. Changing it means every earlier ciphertext decrypts to "".
        /// </summary>
        private readonly string m_Password = "YOUR_ENCRYPTION_PASSWORD";

        private EncryptUtil()
        {
        }

        public static EncryptUtil Instance
        {
            get
            {
                if (m_EncryptUtil == null)
                {
                    m_EncryptUtil = new EncryptUtil();
                }

                return m_EncryptUtil;
            }
        }

        public string EncryptString(string InputText)
        {
            try
            {
                // A null input throws here. Empty input returns "" without encrypting.
                int length = InputText.Length;

                if (length.Equals(0))
                {
                    return "";
                }

                using (RijndaelManaged RijndaelCipher = new RijndaelManaged())
                {
                    // The plaintext is encoded as UTF-16, which DecryptString also uses to read it
                    // back.
                    byte[] PlainText = Encoding.Unicode.GetBytes(InputText);
                    // The salt is the ASCII digits of the password's length.
                    byte[] Salt = Encoding.ASCII.GetBytes(m_Password.Length.ToString());
                    PasswordDeriveBytes SecretKey = new PasswordDeriveBytes(m_Password, Salt);

                    // The first 32 derived bytes form the key and the next 16 the IV. Changing the
                    // order of requests would change both.
                    ICryptoTransform Encryptor = RijndaelCipher.CreateEncryptor(SecretKey.GetBytes(32), SecretKey.GetBytes(16));

                    using (MemoryStream memoryStream = new MemoryStream())
                    {
                        using (CryptoStream cryptoStream = new CryptoStream(memoryStream, Encryptor, CryptoStreamMode.Write))
                        {
                            cryptoStream.Write(PlainText, 0, PlainText.Length);
                            // Writes the final padded block, which must happen before the buffer
                            // is read.
                            cryptoStream.FlushFinalBlock();

                            byte[] CipherBytes = memoryStream.ToArray();

                            memoryStream.Close();
                            cryptoStream.Close();

                            return Convert.ToBase64String(CipherBytes);
                        }
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        public string DecryptString(string InputText)
        {
            try
            {
                int length = InputText.Length;
                if (length.Equals(0))
                {
                    return "";
                }

                using (RijndaelManaged RijndaelCipher = new RijndaelManaged())
                {
                    byte[] EncryptedData = Convert.FromBase64String(InputText);
                    byte[] Salt = Encoding.ASCII.GetBytes(m_Password.Length.ToString());
                    PasswordDeriveBytes RawKey = new PasswordDeriveBytes(m_Password, Salt);

                    ICryptoTransform Decryptor = RijndaelCipher.CreateDecryptor(RawKey.GetBytes(32), RawKey.GetBytes(16));

                    using (MemoryStream memoryStream = new MemoryStream(EncryptedData))
                    {
                        using (CryptoStream cryptoStream = new CryptoStream(memoryStream, Decryptor, CryptoStreamMode.Read))
                        {
                            // The ciphertext length is an upper bound on the plaintext, because
                            // decryption only removes padding.
                            byte[] PlainText = new byte[EncryptedData.Length];
                            int DecryptedCount = 0, ReadCount;
                            // Read may return fewer bytes than asked for, so the loop continues
                            // until it returns 0.
                            while ((ReadCount = cryptoStream.Read(PlainText, DecryptedCount, PlainText.Length - DecryptedCount)) > 0)
                                DecryptedCount += ReadCount;

                            memoryStream.Close();
                            cryptoStream.Close();

                            return Encoding.Unicode.GetString(PlainText, 0, DecryptedCount);
                        }
                    }
                }
            }
            catch 
            {
                // A wrong key, bad Base64, bad padding or null input all end here and give "".
                return "";
            }
        }
    }
}
