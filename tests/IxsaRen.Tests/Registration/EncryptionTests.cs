/*
 * Checks the Encryption classes from the two namespaces aliased PC and RS against each other. They
 * cover reversible string encryption for connection secrets, a repeatable one-way value from
 * DecryptPassword, and salted password validation. Text encrypted by one class is expected to
 * decrypt in the other. The stored password layout is built by hand, so both ValidatePassword
 * methods are checked against the same known bytes.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Xunit;
using PC = IxsaRen.ProjectCost.WebSuite.Reporting.Shared;
using RS = IxsaRen.Reporting.WebSuite.Shared;

namespace IxsaRen.Tests.CommonRegistration
{
    public class EncryptionTests
    {
        [Fact]
        public void ConnectionSecretRoundTripsInBothLibraries()
        {
            var pc = PC.Encryption.EncryptString("Server=.;Password=secret");
            // Encrypting the same text twice gives different results, so ciphertexts cannot be
            // compared with each other; only decryption shows that they hold the same text.
            Assert.NotEqual(pc, PC.Encryption.EncryptString("Server=.;Password=secret"));
            Assert.Equal("Server=.;Password=secret", PC.Encryption.DecryptString(pc));

            var rs = RS.Encryption.EncryptString("Server=.;Password=secret");
            Assert.Equal("Server=.;Password=secret", RS.Encryption.DecryptString(rs));
            // The two libraries share one format.
            Assert.Equal("Server=.;Password=secret", PC.Encryption.DecryptString(rs));
        }

        [Fact]
        public void DecryptAnswersNullForMissingOrDamagedText()
        {
            // Decryption answers null rather than throwing in three cases: null input, text that
            // is not Base64, and Base64 bytes that EncryptString did not produce.
            Assert.Null(PC.Encryption.DecryptString(null));
            Assert.Null(RS.Encryption.DecryptString("not base64"));
            Assert.Null(RS.Encryption.DecryptString(Convert.ToBase64String(new byte[40])));
        }

        [Fact]
        public void SqlPasswordIsAFixedHash()
        {
            // The same input gives the same value in both classes, and a change of case changes
            // it; for this input the value is 88 characters long.
            Assert.Equal(PC.Encryption.DecryptPassword("secret"), RS.Encryption.DecryptPassword("secret"));
            Assert.NotEqual(PC.Encryption.DecryptPassword("secret"), PC.Encryption.DecryptPassword("Secret"));
            Assert.Equal(88, PC.Encryption.DecryptPassword("secret").Length);
        }

        [Fact]
        public void PasswordValidatesOnlyAgainstItsOwnHash()
        {
            // A stored hash is a 28-byte salt, then SHA-256 over 40 zero bytes, the UTF-16 password and the salt.
            var salt = new byte[28];
            salt[0] = 7;
            var input = new byte[40].Concat(Encoding.Unicode.GetBytes("secret")).Concat(salt).ToArray();
            // The stored text is the Base64 of the salt followed by the 32-byte SHA-256 digest, 60
            // bytes in all.
            var good = Convert.ToBase64String(salt.Concat(SHA256.Create().ComputeHash(input)).ToArray());
            Assert.True(PC.Encryption.ValidatePassword("secret", good));
            Assert.True(RS.Encryption.ValidatePassword("secret", good));
            Assert.False(PC.Encryption.ValidatePassword("Secret", good));

            // This value has the same 60-byte size as the one built above, so these asserts do not
            // reach a size check.
            var stored = Convert.ToBase64String(new byte[60]);
            Assert.False(PC.Encryption.ValidatePassword("secret", stored));
            Assert.False(RS.Encryption.ValidatePassword("secret", stored));
            Assert.Throws<ArgumentNullException>(() => RS.Encryption.ValidatePassword(" ", stored));
            // A stored value that is not Base64 throws FormatException rather than answering
            // false.
            Assert.Throws<FormatException>(() => PC.Encryption.ValidatePassword("secret", "not base64"));
        }
    }
}
