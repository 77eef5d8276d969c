/*
 * Public entry points for password policy, user flags, Windows user lookup and password hashing;
 * each catches every exception and returns it inside a response object instead of throwing. A
 * stored password is a 60-byte array: a 28-byte random salt followed by the 32-byte SHA-256 digest
 * of a fixed ASCII string, the UTF-16 password bytes and that salt. EncryptPassword creates the
 * salt, and ValidatePassword takes it back from the first 28 bytes and recomputes through the same
 * private overload.
 */
using System;
using System.Security.Cryptography;
using System.Linq;

namespace IxsaRen.ReportIntegration.DexAssembly.SystemUserSetup
{
    public class SystemUserSetup
    {
        /// <summary>
        /// ValidatePassword's length check of 60 assumes 28 salt bytes plus 32 digest bytes;
        /// changing this size alone makes every stored password fail that check.
        /// </summary>
        const int SaltSize = 28;

        public static Response AllUsersMustChangePassword()
        {
            try
            {
                Data.AllUsersMustChangePassword();
                return new Response();
            }
            catch (Exception e)
            {
                return new Response("Unexpected Exception", e);
            }
        }

        public static EncryptPasswordResponse EncryptPassword(string password)
        {
            try
            {
                var saltBytes = new byte[SaltSize];
                // A fresh random salt per call means hashing the same password twice gives
                // different results.
                using (RNGCryptoServiceProvider provider = new RNGCryptoServiceProvider())
                {
                    provider.GetBytes(saltBytes);
                }
                return EncryptPassword(password, saltBytes);
            }
            catch (Exception e)
            {
                return new EncryptPasswordResponse(e.Message, e);
            }
        }

        public static GetPasswordControlSettingsResponse GetPasswordControlSettings()
        {
            try
            {
                return Data.GetPasswordControlSettings();
            }
            catch (Exception e)
            {
                return new GetPasswordControlSettingsResponse("Unexpected Exception", e);
            }
        }

        public static GetWindowsUsersResponse GetWindowsUsers(string webSuiteDomain)
        {
            try
            {
                return new GetWindowsUsersResponse(new WindowsUsers(webSuiteDomain));
            }
            catch (Exception e)
            {
                return new GetWindowsUsersResponse(e.Message, e);
            }
        }

        public static Response SavePasswordControlSettings(short expireDays, short minimumLength, short minimumNumeric, short minimumPunctuation, bool requireMixedCase)
        {
            try
            {
                Data.SavePasswordControlSettings(expireDays, minimumLength, minimumNumeric, minimumPunctuation, requireMixedCase);
                return new Response();
            }
            catch (Exception e)
            {
                return new Response("Unexpected Exception", e);
            }
        }

        public static ValidatePasswordResponse ValidatePassword(string password, byte[] encryptedPassword)
        {
            try
            {
                byte[] saltBytes = new byte[SaltSize];
                // A 60-byte value splits into salt bytes 0..27 and digest bytes 28..59; a null
                // array throws here and is returned as a failure response.
                if (encryptedPassword.Length != 60)
                {
                    throw new ArgumentException("encryptedPassword is invalid: Incorrect Length");
                }
                System.Array.Copy(encryptedPassword, saltBytes, SaltSize);
                var result = EncryptPassword(password, saltBytes);
                if (result.Success)
                {
                    // The whole recomputed array, salt included, is compared; the salt part
                    // matches by construction, so the outcome rests on the digest.
                    return new ValidatePasswordResponse(result.EncryptedPassword.SequenceEqual(encryptedPassword));
                }
                else
                {
                    return new ValidatePasswordResponse(result.Message, result.Exception);
                }
            }
            catch (Exception e)
            {
                return new ValidatePasswordResponse(e.Message, e);
            }
        }

        private static EncryptPasswordResponse EncryptPassword(string password, byte[] saltBytes)
        {
            try
            {
                var systemBytes = System.Text.Encoding.ASCII.GetBytes("SYSTEM_PASSWORD_PEPPER_PLACEHOLDER_00000");

                // Encoding.Unicode is UTF-16 little-endian, so "ab" becomes 4 bytes; a null
                // password throws ArgumentNullException, returned as a failed response.
                var passwordBytes = System.Text.Encoding.Unicode.GetBytes(password);
                var hashBytes = new byte[0];
                using (SHA256CryptoServiceProvider provider = new SHA256CryptoServiceProvider())
                {
                    // Input order is fixed-string bytes, password bytes, then salt; changing order
                    // or encoding makes existing stored hashes fail validation.
                    hashBytes = provider.ComputeHash(systemBytes.Concat(passwordBytes).Concat(saltBytes).ToArray());
                }
                return new EncryptPasswordResponse(saltBytes.Concat(hashBytes).ToArray());
            }
            catch (Exception e)
            {
                return new EncryptPasswordResponse(e.Message, e);
            }
        }
    }
}
