/*
 * Encrypt serializes an object to XML, encrypts it with a fresh AES key and IV, and seals that key
 * with a caller-supplied RSA CSP blob; Decrypt reverses this using the key from
 * DataAccess.GetSessionKey(true). Both use one byte layout: a 2-byte sealed-key length, a 2-byte
 * IV length, the sealed key, the IV, then the AES ciphertext.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Xml;
using IxsaRen.ProjectCost.WebSuite.Web;

namespace IxsaRen.ProjectCost.WebSuite.Shared
{
    internal static class Encryption
    {
        internal static T Decrypt<T>(object source)
        {
            var encryptedSource = source as byte[];
            // The type test runs before the byte[] check, so a value already of type T is returned
            // untouched, including when T is itself byte[].
            if (source is T variable)
            {
                return variable;
            }
            // Any other input that is not a byte array, null included, yields default(T) without
            // reading the key.
            if (encryptedSource == null)
            {
                return default(T);
            }

            var rsaKey = DataAccess.GetSessionKey(true);
            var aesKeyLength = BitConverter.ToInt16(encryptedSource, 0);
            var aesIvLength = BitConverter.ToInt16(encryptedSource, 2);
            // cipherIdx is the ciphertext length: the total minus both headers and the two length
            // prefixes. With a 2048-bit RSA key the sealed key is 256 bytes and the IV 16, so a
            // 300-byte envelope holds 300 - 256 - 16 - 4 = 24 cipher bytes.
            var cipherIdx = encryptedSource.Length - aesKeyLength - aesIvLength - (sizeof(short) * 2);
            var aesKey = new byte[aesKeyLength];
            var aesIv = new byte[aesIvLength];
            var cipher = new byte[cipherIdx];
            Array.Copy(encryptedSource, sizeof(short) * 2, aesKey, 0, aesKeyLength);
            Array.Copy(encryptedSource, aesKeyLength + (sizeof(short) * 2), aesIv, 0, aesIvLength);
            Array.Copy(encryptedSource, aesKeyLength + aesIvLength + (sizeof(short) * 2), cipher, 0, cipherIdx);
            using (var aesProvider = new AesCryptoServiceProvider())
            {
                using (var rsaProvider = new RSACryptoServiceProvider())
                {
                    rsaProvider.ImportCspBlob(rsaKey);
                    // The true argument selects OAEP padding, which must match the padding Encrypt
                    // used to seal the key.
                    aesProvider.Key = rsaProvider.Decrypt(aesKey, true);
                }
                aesProvider.IV = aesIv;
                using (var targetStream = new MemoryStream())
                {
                    using (var cryptoStream = new CryptoStream(targetStream, aesProvider.CreateDecryptor(), CryptoStreamMode.Write))
                    {

                        cryptoStream.Write(cipher, 0, cipher.Length);
                        cryptoStream.FlushFinalBlock();
                        return Deserialize<T>(targetStream);
                    }
                }
            }
        }

        internal static byte[] Encrypt(object source, byte[] rsaKey)
        {
            var encryptedData = new List<byte>();
            using (var aesProvider = new AesCryptoServiceProvider())
            {
                byte[] encryptedAesKey;
                using (var rsaProvider = new RSACryptoServiceProvider())
                {
                    rsaProvider.ImportCspBlob(rsaKey);
                    // A new AesCryptoServiceProvider generates its own random key and IV, so each
                    // call produces a different envelope even for the same object.
                    encryptedAesKey = rsaProvider.Encrypt(aesProvider.Key, true);
                }
                // Both lengths are written as 16-bit values in BitConverter's machine byte order,
                // which Decrypt reads back at offsets 0 and 2.
                encryptedData.AddRange(BitConverter.GetBytes((Int16)encryptedAesKey.Length));
                encryptedData.AddRange(BitConverter.GetBytes((Int16)aesProvider.IV.Length));
                encryptedData.AddRange(encryptedAesKey);
                encryptedData.AddRange(aesProvider.IV);


                using (var targetStream = new MemoryStream())
                {
                    using (var cryptoStream = new CryptoStream(targetStream, aesProvider.CreateEncryptor(),
                        CryptoStreamMode.Write))
                    {
                        using (var objectStream = new MemoryStream())
                        {
                            Serialize(objectStream, source);
                            cryptoStream.Write(objectStream.ToArray(), 0, (int) objectStream.Length);
                            cryptoStream.FlushFinalBlock();

                            cryptoStream.Close();
                            encryptedData.AddRange(targetStream.ToArray());
                        }
                    }

                }
            }
            return encryptedData.ToArray();
        }

        static void Serialize(Stream stream, object sourceObject)
        {
            var settings = new XmlWriterSettings
            {
                OmitXmlDeclaration = true,
                NamespaceHandling = NamespaceHandling.OmitDuplicates,
                Indent = false
            };
            // The serializer is built from the runtime type, while Deserialize uses typeof(T), so
            // the two must agree for a round trip.
            var serializer = new DataContractSerializer(sourceObject.GetType());
            using (var writer = System.Xml.XmlWriter.Create(stream, settings))
            {
                serializer.WriteObject(writer, sourceObject);
            }
        }

        static T Deserialize<T>(Stream stream)
        {
            var serializer = new DataContractSerializer(typeof(T));
            try
            {
                // The stream has just been written, so it is rewound first; any read failure is
                // swallowed and returned as default(T).
                stream.Position = 0;
                return (T)serializer.ReadObject(stream);
            }
            catch
            {
                return default(T);
            }
        }
    }
}
