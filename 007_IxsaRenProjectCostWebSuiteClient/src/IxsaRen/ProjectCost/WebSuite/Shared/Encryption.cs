/*
 * Serializes objects with DataContractSerializer, encrypts the XML with a fresh AES key and IV,
 * and protects that AES key with RSA; Decrypt reverses these steps. Encrypt writes a 16-bit
 * encrypted-key length, then a 16-bit IV length, then the RSA-protected key, the IV and the AES
 * ciphertext, and Decrypt reads back that same layout. Both methods choose the RSA operation from
 * the key's KeyType. So the key passed to Encrypt, and Data.PublicKey used by Decrypt, decide
 * which branch runs.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Xml;
using System.Collections.Generic;
using static IxsaRen.ProjectCost.WebSuite.Client.App;
using IxsaRen.RSA;

namespace IxsaRen.ProjectCost.WebSuite.Shared
{
    internal static class Encryption
    {
        /// <summary>
        /// Returns source unchanged when it is already a T, so a T of byte[] skips decryption. Any
        /// other input that is not a byte array, a buffer that is too short, or inconsistent
        /// lengths yield default(T).
        /// </summary>
        internal static T Decrypt<T>(object source)
        {
            // check object is byte array
            var sourceData = source as byte[];
            if (source is T)
            {
                // object is data contract so return it
                return (T)source;
            }
			else if (sourceData != null)
			{
                var key = Data.PublicKey;
			    // Four bytes is the minimum because the two Int16 length prefixes occupy offsets 0
			    // to 3.
			    if (sourceData.Length < 4)
			    {
			        return default(T);
			    }

			    var aesKeyDataLength = BitConverter.ToInt16(sourceData, 0);
			    var aesKeyIVLength = BitConverter.ToInt16(sourceData, 2);

			    // The lengths are signed 16-bit values, so a prefix above 32767 reads as negative.
			    // The sum check keeps the copies below within the buffer. Example: lengths 128 and
			    // 16 need at least 148 bytes, and the ciphertext then starts at offset 148.
			    if (aesKeyDataLength < 0 || aesKeyIVLength < 0 ||
			        aesKeyDataLength + aesKeyIVLength + 4 > sourceData.Length)
			    {
			        return default(T);
			    }
    			
			    // object is byte array - so decrypt
			    var aesKeyData = new byte[aesKeyDataLength];
			    var aesKeyIV = new byte[aesKeyIVLength];
			    var decryptData = new byte[sourceData.Length - aesKeyDataLength - aesKeyIVLength - 4];
    			
			    //move bytes through
			    Array.Copy(sourceData, 4, aesKeyData, 0, aesKeyDataLength);
			    Array.Copy(sourceData, aesKeyDataLength + 4, aesKeyIV, 0, aesKeyIVLength);
			    Array.Copy(sourceData, aesKeyDataLength + aesKeyIVLength + 4, decryptData, 0, decryptData.Length);
				    
			    //create and use our decryptor
			    using (var aesManaged = new AesManaged())
			    {
                    var rsaCrypto = new RSACrypto(key);
                    
                    // Mirrors Encrypt. A public key uses DecryptPublic where Encrypt used Encrypt,
                    // and a private key uses Decrypt where Encrypt used EncryptPrivate. Any other
                    // key type throws.
                    if (rsaCrypto.KeyType == KeyType.Public)
                        aesManaged.Key = rsaCrypto.DecryptPublic(aesKeyData);
                    else if (rsaCrypto.KeyType == KeyType.Private)
                        aesManaged.Key = rsaCrypto.Decrypt(aesKeyData);
                    else
                        throw new InvalidOperationException("Key invalid");
                    
				    aesManaged.IV = aesKeyIV;
    			    
				    using (var dataStream = new MemoryStream())
				    {
					    using (var aesCryptoStream = new CryptoStream(dataStream, aesManaged.CreateDecryptor(), CryptoStreamMode.Write))
					    {
						    aesCryptoStream.Write(decryptData, 0, decryptData.Length);
						    // Without FlushFinalBlock the last padded block would stay inside the
						    // decryptor, and the XML in dataStream would be incomplete.
						    aesCryptoStream.FlushFinalBlock();

                            return Deserialize<T>(dataStream);
					    }
				    }
			    }
			}

		    // null class so just return anyway
			return default(T);
        }

		/// <summary>
		/// Each call creates a new AesManaged, so every payload gets its own key and IV. The prefix
		/// bytes come from BitConverter, which uses the machine's byte order, the same order
		/// Decrypt reads them in.
		/// </summary>
		internal static byte[] Encrypt(object source, byte[] rsaKey)
		{
            var encryptedData = new List<byte>();
			// create our managed headers		
			// create a protected AES key
            using (var aesManaged = new AesManaged())
		    {
                var rsaCrypto = new RSACrypto(rsaKey);

                byte[] aesEncryptedKey;

                if (rsaCrypto.KeyType == KeyType.Public)
                    aesEncryptedKey = rsaCrypto.Encrypt(aesManaged.Key);
                else if (rsaCrypto.KeyType == KeyType.Private)
                    aesEncryptedKey = rsaCrypto.EncryptPrivate(aesManaged.Key);
                else
                    throw new InvalidOperationException("Key invalid");

                encryptedData.AddRange(BitConverter.GetBytes((short)aesEncryptedKey.Length));
                encryptedData.AddRange(BitConverter.GetBytes((short)aesManaged.IV.Length));
                encryptedData.AddRange(aesEncryptedKey);
                encryptedData.AddRange(aesManaged.IV);

                using (var dataStream = new MemoryStream())
                {
                    using (var aesCryptoStream = new CryptoStream(dataStream, aesManaged.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        using (var data = new MemoryStream())
                        {
                            // serialize source object
                            Serialize(data, source);

                            // write encrypted source object
                            aesCryptoStream.Write(data.ToArray(), 0, (int)data.Length);
                            // FlushFinalBlock writes the padded last block into dataStream before
                            // its bytes are taken.
                            aesCryptoStream.FlushFinalBlock();

                            // Closing the CryptoStream also closes dataStream, but
                            // MemoryStream.ToArray still returns its bytes after it is closed.
                            aesCryptoStream.Close();
                            encryptedData.AddRange(dataStream.ToArray());
                        }
                    }
                }
		    }

			// add whole thing together

			return encryptedData.ToArray();
		}

        /// <summary>
        /// Serializes by the runtime type of sourceObject, while Deserialize reads by typeof(T), so
        /// the two must match for Decrypt to succeed. CloseOutput stays at its default of false, so
        /// disposing the writer flushes the XML without closing the stream that Encrypt reads next.
        /// </summary>
        private static void Serialize(Stream stream, object sourceObject)
		{
			var xws = new XmlWriterSettings
			          {
			          	OmitXmlDeclaration = true,
			          	NamespaceHandling = NamespaceHandling.OmitDuplicates,
			          	Indent = false,
			          };
			var dcs = new DataContractSerializer(sourceObject.GetType());
			using (var xw = XmlWriter.Create(stream, xws))
			{
				dcs.WriteObject(xw, sourceObject);
			}			
		}
        
        private static T Deserialize<T>(Stream stream)
		{
			var dcs = new DataContractSerializer(typeof(T)); 
			try
			{
                // Rewinds because the decryptor left the position at the end of the written
                // plaintext.
                stream.Position = 0;
				return (T)dcs.ReadObject(stream);
			}
			catch
			{
				// Any read failure, such as XML for a different type, becomes default(T) instead
				// of an exception.
				return default(T);
			}
		}
    }
}
