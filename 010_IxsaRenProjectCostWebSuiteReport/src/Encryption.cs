/*
 * Provides reversible string protection and one-way password hashing. EncryptString protects the
 * UTF-8 text with Windows DPAPI at machine scope, then AES-encrypts that blob under a random
 * 16-byte IV and returns Base64 of the IV followed by the ciphertext. DecryptString undoes the two
 * layers in reverse order, so the AES key and DPAPI entropy in both methods must stay identical.
 * HashPassword builds a salted SHA-256 value that ValidatePassword recomputes using the salt
 * stored at its front. DecryptPassword computes a separate unsalted SHA-512 hash.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Security.Cryptography;
using System.Text;

namespace IxsaRen.ProjectCost.WebSuite.Reporting.Shared
{
    public class Encryption
    {
        public static string EncryptString(string text)
        {
            try
            {
                List<byte> lstByteSalt = new List<byte>();
                // These random bytes are the AES IV and are also written to the front of the
                // output, where DecryptString reads them back.
                byte[] byteSalt = new byte[16];
                using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
                {
                    rng.GetBytes(byteSalt);
                }

                using(AesCryptoServiceProvider csp = new AesCryptoServiceProvider())
                {
                    csp.IV = byteSalt;
                    csp.Key = new byte[16];
                    lstByteSalt.AddRange(byteSalt);

                    using(MemoryStream ms = new MemoryStream())
                    {
                        using(CryptoStream cs = new CryptoStream(ms, csp.CreateEncryptor(), CryptoStreamMode.Write))
                        {
                            // Machine scope lets any process on the same computer unprotect the
                            // blob, and none elsewhere; the AES layer is then applied on top of
                            // the DPAPI output.
                            byte[] encryptedBytes = ProtectedData.Protect(Encoding.UTF8.GetBytes(text), new byte[16], DataProtectionScope.LocalMachine);
                            cs.Write(encryptedBytes, 0, encryptedBytes.Length);
                            cs.FlushFinalBlock();
                            cs.Close();
                            lstByteSalt.AddRange(ms.ToArray());
                        }
                    }
                }
                return (Convert.ToBase64String(lstByteSalt.ToArray()));
            }
            catch (Exception)
            {
                // Any failure, including a null text, makes the method return null instead of
                // throwing.
                return null;
            }
        }

        public static string DecryptString(string text)
        {
            try
            {
                if (text == null) return null;
                byte[] b = Convert.FromBase64String(text);
                List<byte> lstByteSalt = new List<byte>();
                List<byte> lstByteText = new List<byte>();
                for (int i = 0; i < b.Length; i++)
                {
                    // The first 16 bytes are the IV that EncryptString wrote. An input shorter
                    // than 16 bytes gives an IV of the wrong length, and the resulting exception
                    // returns null.
                    if (i < 16)
                        lstByteSalt.Add(b[i]);
                    else
                        lstByteText.Add(b[i]);
                }

                using (AesCryptoServiceProvider csp = new AesCryptoServiceProvider())
                {
                    csp.Key = new byte[16];
                    csp.IV = lstByteSalt.ToArray();

                    using (MemoryStream ms = new MemoryStream())
                    {
                        using (CryptoStream cs = new CryptoStream(ms, csp.CreateDecryptor(), CryptoStreamMode.Write))
                        {
                            byte[] encryptedString = lstByteText.ToArray();
                            cs.Write(encryptedString, 0, encryptedString.Length);
                            cs.FlushFinalBlock();
                            // The AES layer is removed first and DPAPI second, the reverse of
                            // EncryptString's order; a wrong machine or altered input ends in the
                            // catch and returns null.
                            return Encoding.UTF8.GetString(ProtectedData.Unprotect(ms.ToArray(), new byte[16], DataProtectionScope.LocalMachine));
                        }
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static string DecryptPassword(string s)
        {
            // The UTF-16 bytes of s plus a fixed 16-byte suffix are hashed with SHA-512, and the
            // 64-byte digest becomes an 88-character Base64 string.
            byte[] toHash = Encoding.Unicode.GetBytes(s)
                                            .Concat(new byte[16])
                                            .ToArray();

            byte[] retHash = null;

            //  Hash sha512
            try { using (var hash = new SHA512CryptoServiceProvider()) { retHash = hash.ComputeHash(toHash); } }
            catch (PlatformNotSupportedException) { using (var hash = new SHA512Managed()) { retHash = hash.ComputeHash(toHash); } }

            return Convert.ToBase64String(retHash);
        }

        public static bool ValidatePassword(string clearPassword, string encryptedPassword)
        {
            try
            {
                byte[] combinedHashSaltBytes = Convert.FromBase64String(encryptedPassword);

                // HashPassword output begins with its 28-byte salt, so the stored value's first 28
                // bytes are reused to recompute the hash. Invalid Base64 or a decoded value under
                // 28 bytes throws.
                byte[] saltBytes = new byte[28];

                Array.Copy(combinedHashSaltBytes, saltBytes, 28);

                string newHash = HashPassword(clearPassword, saltBytes);

                // The whole Base64 strings are compared, so the salt and the hash must both match.
                return newHash.Equals(encryptedPassword);
            }
            catch (Exception e) { throw e; }
        }

        private static string HashPassword(string password, byte[] salt = null)
        {
            // Null, empty and whitespace-only passwords are rejected.
            if ((string.IsNullOrWhiteSpace(password))) { throw new ArgumentNullException(nameof(password)); }

            if (salt == null)
            {
                salt = new byte[28];
                using (var saltGenerator = new RNGCryptoServiceProvider()) { saltGenerator.GetBytes(salt); }
            }
            else if (salt.Length != 28) { throw new ArgumentException("Invalid array length", nameof(salt)); }

            using (var sha256 = new SHA256CryptoServiceProvider())
            {
                // A fixed 40-byte prefix, the UTF-16 password and the salt are hashed with
                // SHA-256, and the salt is then prepended. That gives 28 + 32 = 60 bytes, which
                // Base64-encodes to 80 characters.
                return Convert.ToBase64String(salt.Concat(sha256.ComputeHash(new byte[40].Concat(Encoding.Unicode.GetBytes(password))
                                                                                                         .Concat(salt)
                                                                                                         .ToArray()))
                                                    .ToArray());
            }
        }
    }
}
