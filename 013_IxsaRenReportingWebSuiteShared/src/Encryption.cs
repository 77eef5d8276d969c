/*
 * EncryptString protects UTF-8 text with DPAPI at machine scope, AES-encrypts that blob under a
 * fresh random 16-byte IV, and returns Base64 of the IV followed by the ciphertext. DecryptString
 * undoes those steps in reverse order, so a value only decrypts on the machine that produced it.
 * Both return null instead of throwing. HashPassword stores a 28-byte salt followed by a 32-byte
 * SHA-256 digest, which is 60 bytes or 80 Base64 characters. ValidatePassword takes that salt back
 * out of the stored value and hashes again.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace IxsaRen.Reporting.WebSuite.Shared {
    public class Encryption {

        /// <summary>
        /// Output layout is IV (16 bytes) then the AES ciphertext padded to whole 16-byte blocks,
        /// so a 200-byte DPAPI blob gives 16 + 208 = 224 bytes before Base64.
        /// </summary>
        public static string EncryptString(string text) {
            try {
                var rval = new List<byte>();
                var initVectorBytes = new byte[16];
                using (var rng = new RNGCryptoServiceProvider()) {
                    // A new IV is drawn on every call, so the same text encrypts differently each
                    // time; decryption reads it back from the output.
                    rng.GetBytes(initVectorBytes);
                }

                using (AesCryptoServiceProvider provider = new AesCryptoServiceProvider()) {
                    provider.IV = initVectorBytes;
                    provider.Key = new byte[16]; //key

                    rval.AddRange(initVectorBytes);

                    using (var memoryStream = new MemoryStream()) {
                        using (var cryptoStream = new CryptoStream(memoryStream, provider.CreateEncryptor(), CryptoStreamMode.Write)) {
                            var passphrase = new byte[16]; //entropy | optional entropy
                            // DPAPI runs first and AES second, which is why DecryptString decrypts
                            // with AES before it calls Unprotect.
                            var protectedData = ProtectedData.Protect(Encoding.UTF8.GetBytes(text), passphrase, DataProtectionScope.LocalMachine);
                            cryptoStream.Write(protectedData, 0, protectedData.Length);
                            // Writes the last padded block; without this the final partial block
                            // would be missing from the memory stream.
                            cryptoStream.FlushFinalBlock();
                            cryptoStream.Close();
                            // MemoryStream.ToArray still works after the wrapping stream is
                            // closed, so the ciphertext is appended after the IV.
                            rval.AddRange(memoryStream.ToArray());
                        }
                    }
                }
                return System.Convert.ToBase64String(rval.ToArray());
            } catch(Exception e) {
                return null;
            }
        }

        public static string DecryptString(string text) {
            try {
                if(text == null) {
                    return null;
                }

                var rval = new List<byte>();
                var textBytes = Convert.FromBase64String(text);
                var initVectorBytes = new List<byte>();
                var encryptedTextBytes = new List<byte>();
                // The first 16 bytes become the IV and the rest the ciphertext; input shorter than
                // 16 bytes makes the IV invalid and leads to the null return.
                for(var i = 0; i < textBytes.Length; i++) {
                    if(i < 16) {
                        initVectorBytes.Add(textBytes[i]);
                    } else {
                        encryptedTextBytes.Add(textBytes[i]);
                    }
                }

                using (AesCryptoServiceProvider provider = new AesCryptoServiceProvider()) {
                    provider.Key = new byte[16]; //key
                    provider.IV = initVectorBytes.ToArray();

                    using (var memoryStream = new MemoryStream()) {
                        using (var cryptoStream = new CryptoStream(memoryStream, provider.CreateDecryptor(), CryptoStreamMode.Write)) {
                            var passphrase = new byte[16]; //entropy | optional entropy
                            var encryptedBytes = encryptedTextBytes.ToArray();
                            cryptoStream.Write(encryptedBytes, 0, encryptedBytes.Length);
                            // Decrypts the final block and strips its padding; a wrong IV or
                            // damaged data throws here and ends in null.
                            cryptoStream.FlushFinalBlock();
                            return Encoding.UTF8.GetString(ProtectedData.Unprotect(memoryStream.ToArray(), passphrase, DataProtectionScope.LocalMachine));
                        }
                    }
                }

            } catch (Exception e) {
                return null; 
            }
        }

        /// <summary>
        /// Returns a one-way SHA-512 digest of the UTF-16 text followed by 16 extra bytes, 64 bytes
        /// or 88 Base64 characters, and nothing is recovered.
        /// </summary>
        public static string DecryptPassword(string s) {
            byte[] arr = Encoding.Unicode.GetBytes(s).Concat(new byte[16]).ToArray();
            byte[] hash = null;
            try {
                using (var shaM = new SHA512CryptoServiceProvider()) {
                    hash = shaM.ComputeHash(arr);
                }
            } catch (PlatformNotSupportedException e) {
                using (var shaM = new SHA512Managed()) {
                    hash = shaM.ComputeHash(arr);
                }
            }

            return Convert.ToBase64String(hash);
        }

        public static bool ValidatePassword(string clearPassword, string encryptedPassword) {
            try {
                byte[] passwordBytes = Convert.FromBase64String(encryptedPassword);
                byte[] salt = new byte[28];
                // The salt is the first 28 decoded bytes; a stored value shorter than that makes
                // Array.Copy throw.
                Array.Copy(passwordBytes, salt, 28);
                // Matching needs the exact same salt, password bytes and byte order as when the
                // value was stored.
                return Encryption.HashPassword(clearPassword, salt).Equals(encryptedPassword);
            } catch (Exception e) {
                throw e;
            }

        }

        private static string HashPassword(string password, byte[] salt = null) {
            // Null, empty or whitespace passwords are rejected before any hashing.
            if(string.IsNullOrWhiteSpace(password)) {
                throw new ArgumentNullException("password");
            }

            if(salt == null) {
                salt = new byte[28];
                using (var rng = new RNGCryptoServiceProvider()) {
                    rng.GetBytes(salt);
                }
            } else {
                // A given salt must be exactly 28 bytes, so it lines up with how ValidatePassword
                // slices the stored value.
                if(salt.Length != 28) { throw new ArgumentException("Invalid array length", "salt"); }
            }

            using (var sha256 = new SHA256CryptoServiceProvider()) {
                byte[] malarkey = new byte[40];

                // Hash input is 40 bytes, then the UTF-16 password, then the salt; "ab" gives 40 +
                // 4 + 28 = 72 bytes.
                byte[] arr = malarkey.Concat(Encoding.Unicode.GetBytes(password)).ToArray().Concat(salt).ToArray();

                byte[] hash = sha256.ComputeHash(arr);
                return Convert.ToBase64String(salt.Concat(hash).ToArray());
            }
        }
    }
}
