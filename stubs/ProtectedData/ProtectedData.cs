// Stand-in for Windows DPAPI (System.Security.Cryptography.ProtectedData and DataProtectionScope),
// which this machine lacks. Only the members that 010/013 Encryption calls.
// This machine has no machine or user master key, so the key is derived from the scope and the
// caller's entropy alone: data protected here can be unprotected on any machine with this stand-in.
using System.Linq;

namespace System.Security.Cryptography
{
    public enum DataProtectionScope
    {
        CurrentUser,
        LocalMachine
    }

    public static class ProtectedData
    {
        public static byte[] Protect(byte[] userData, byte[] optionalEntropy, DataProtectionScope scope)
        {
            if (userData == null) throw new ArgumentNullException(nameof(userData));
            using (var aes = CreateAes(optionalEntropy, scope))
            {
                aes.GenerateIV();
                using (var encryptor = aes.CreateEncryptor())
                {
                    return aes.IV.Concat(encryptor.TransformFinalBlock(userData, 0, userData.Length)).ToArray();
                }
            }
        }

        public static byte[] Unprotect(byte[] encryptedData, byte[] optionalEntropy, DataProtectionScope scope)
        {
            if (encryptedData == null) throw new ArgumentNullException(nameof(encryptedData));
            if (encryptedData.Length < 32) throw new CryptographicException("The data is not protected data.");
            using (var aes = CreateAes(optionalEntropy, scope))
            {
                aes.IV = encryptedData.Take(16).ToArray();
                using (var decryptor = aes.CreateDecryptor())
                {
                    return decryptor.TransformFinalBlock(encryptedData, 16, encryptedData.Length - 16);
                }
            }
        }

        private static Aes CreateAes(byte[] optionalEntropy, DataProtectionScope scope)
        {
            var aes = Aes.Create();
            aes.Key = SHA256.HashData(new[] { (byte)scope }.Concat(optionalEntropy ?? new byte[0]).ToArray());
            return aes;
        }
    }
}
