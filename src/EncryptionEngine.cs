using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace Keysight.AssetAdvisor.AssetDataWrapper
{
    // Note the class is declared as internal as not all variables used in this class are exported
    // All calls (static) to this class must be mandatory returning the exact exported symbols and not internal only symbols
    internal class EncryptionEngine
    {
        static string keyCode = "hyrax";

        /// <summary>
        /// Returns DES ciphertext of the UTF-8 text when encryption is enabled, otherwise the plain
        /// UTF-8 bytes. Callers must reject a null key first, because this method does not check
        /// it.
        /// </summary>
        internal static byte[] GetEncryptionData(string inputData)
        {
            if (CommonInfo.DATA_ENCRYPTION_ENABLE)
            {
                using (DESCryptoServiceProvider cryptoServiceProvider = new DESCryptoServiceProvider())
                {
                    SetEncryptionKey(cryptoServiceProvider, CommonInfo.ENCRYPTION_KEY);

                    ICryptoTransform transform = cryptoServiceProvider.CreateEncryptor(cryptoServiceProvider.Key, cryptoServiceProvider.IV);
                    using (MemoryStream memoryStream = new MemoryStream())
                    {
                        using (CryptoStream cryptoStream = new CryptoStream(memoryStream, transform, CryptoStreamMode.Write))
                        {
                            // No byte-order mark, so the encrypted bytes start with the payload
                            // itself.
                            using (StreamWriter streamWriter = new StreamWriter(cryptoStream, new UTF8Encoding(false)))
                            {
                                streamWriter.Write(inputData);
                            }

                        }
                        // Read only after the writer is disposed. Disposing it flushes and closes
                        // the CryptoStream, which writes the final padded block. Output is a
                        // multiple of 8 bytes; for example, 13 bytes of text give 16.
                        return memoryStream.ToArray();
                    }

                }
            }
            else
            {
                return Encoding.UTF8.GetBytes(inputData);
            }
            
        }
        /// <summary>
        /// Key and IV both come from one 16-byte MD5 hash of the ASCII key, XORed with keyCode.
        /// Non-ASCII key characters encode as '?'.
        /// </summary>
        private static void SetEncryptionKey(SymmetricAlgorithm cryptoServiceProvider, string key)
        {
            byte[] keyArray;
            //Calculate a hash from the key
            using (HashAlgorithm hashAlgorithm = new MD5CryptoServiceProvider())
            {
                keyArray = hashAlgorithm.ComputeHash(Encoding.ASCII.GetBytes(key));
            }
            //Influence the hash with the key code
            for (int i = 0; i < keyArray.Length; i++)
            {
                // keyCode repeats every 5 bytes; for example, byte 7 is XORed with keyCode[2],
                // since 7 % 5 = 2.
                keyArray[i] ^= (byte)keyCode[i % keyCode.Length];
            }

            //Copy the key and IV from the hash
            cryptoServiceProvider.Key = CopyArray(keyArray, 0, cryptoServiceProvider.Key.Length);
            // The IV starts where the key ends. For DES, bytes 0-7 become the key and bytes 8-15
            // the IV, so the two lengths together must not exceed the 16 hash bytes.
            cryptoServiceProvider.IV = CopyArray(keyArray, cryptoServiceProvider.Key.Length, cryptoServiceProvider.IV.Length);
        }
        private static byte[] CopyArray(byte[] source, int offset, int length)
        {
            byte[] copy = new byte[length];
            Array.Copy(source, offset, copy, 0, length);
            return copy;
        }
    }
}
