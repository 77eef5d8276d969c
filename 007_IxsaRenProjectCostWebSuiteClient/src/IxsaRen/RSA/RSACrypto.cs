using System;
using System.Linq;
using System.Numerics;
using System.Security.Cryptography;

namespace IxsaRen.RSA
{
    /// <summary>
    /// RSA over a key in CryptoAPI blob form, as the server's session key is handed out (GetSessionKey).
    /// Encrypt/Decrypt use OAEP padding, matching the server's RSACryptoServiceProvider.Encrypt/Decrypt(…, true);
    /// EncryptPrivate/DecryptPublic are the reverse direction (private-key operation with PKCS#1 type 1 padding).
    /// </summary>
    public class RSACrypto
    {
        private readonly RSAParameters parameters;

        public RSACrypto(byte[] keyBlob)
        {
            KeyType = KeyType.Invalid;
            if (keyBlob == null || keyBlob.Length == 0)
            {
                return;
            }
            try
            {
                using (var provider = new RSACryptoServiceProvider())
                {
                    provider.ImportCspBlob(keyBlob);
                    KeyType = provider.PublicOnly ? KeyType.Public : KeyType.Private;
                    parameters = provider.ExportParameters(!provider.PublicOnly);
                }
            }
            catch (CryptographicException)
            {
                KeyType = KeyType.Invalid;
            }
        }

        public KeyType KeyType { get; private set; }

        /// <summary>Encrypts with the public key (OAEP).</summary>
        public byte[] Encrypt(byte[] data)
        {
            using (var provider = CreateProvider())
            {
                return provider.Encrypt(data, true);
            }
        }

        /// <summary>Decrypts with the private key (OAEP).</summary>
        public byte[] Decrypt(byte[] data)
        {
            RequirePrivate();
            using (var provider = CreateProvider())
            {
                return provider.Decrypt(data, true);
            }
        }

        /// <summary>Encrypts with the private key: PKCS#1 type 1 padding, then m^d mod n.</summary>
        public byte[] EncryptPrivate(byte[] data)
        {
            RequirePrivate();
            var k = parameters.Modulus.Length;
            if (data.Length > k - 11)
            {
                throw new CryptographicException("Data too long");
            }
            var block = new byte[k];
            block[1] = 1;
            for (var i = 2; i < k - data.Length - 1; i++)
            {
                block[i] = 0xFF;
            }
            Buffer.BlockCopy(data, 0, block, k - data.Length, data.Length);
            return ModPow(block, parameters.D, k);
        }

        /// <summary>Undoes <see cref="EncryptPrivate"/> with the public key: c^e mod n, then the padding is removed.</summary>
        public byte[] DecryptPublic(byte[] data)
        {
            var k = parameters.Modulus.Length;
            var block = ModPow(data, parameters.Exponent, k);
            if (block[0] != 0 || block[1] != 1)
            {
                throw new CryptographicException("Bad data");
            }
            var i = 2;
            while (i < k && block[i] == 0xFF)
            {
                i++;
            }
            if (i >= k || block[i] != 0)
            {
                throw new CryptographicException("Bad data");
            }
            return block.Skip(i + 1).ToArray();
        }

        private RSACryptoServiceProvider CreateProvider()
        {
            if (KeyType == KeyType.Invalid)
            {
                throw new InvalidOperationException("Key invalid");
            }
            var provider = new RSACryptoServiceProvider();
            provider.ImportParameters(parameters);
            return provider;
        }

        private void RequirePrivate()
        {
            if (KeyType != KeyType.Private)
            {
                throw new InvalidOperationException("Private key required");
            }
        }

        private byte[] ModPow(byte[] value, byte[] exponent, int length)
        {
            var result = BigInteger.ModPow(ToBigInteger(value), ToBigInteger(exponent), ToBigInteger(parameters.Modulus)).ToByteArray();
            // little-endian, possibly with a sign byte: back to big-endian of the modulus length
            var output = new byte[length];
            for (var i = 0; i < Math.Min(length, result.Length); i++)
            {
                output[length - 1 - i] = result[i];
            }
            return output;
        }

        private static BigInteger ToBigInteger(byte[] bigEndian)
        {
            var littleEndian = new byte[bigEndian.Length + 1];
            for (var i = 0; i < bigEndian.Length; i++)
            {
                littleEndian[i] = bigEndian[bigEndian.Length - 1 - i];
            }
            return new BigInteger(littleEndian);
        }
    }
}
