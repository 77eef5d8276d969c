/*
 * Exercises the system user setup helpers through their static entry points: storing and checking
 * a password, checking an e-mail address, and checking the formats of the credentials e-mail. Each
 * test calls the helpers directly with literal input and asserts on the returned response's flags,
 * lengths and messages. No state carries from one test to the next.
 */
using System.Linq;
using IxsaRen.ReportIntegration.DexAssembly;
using IxsaRen.ReportIntegration.DexAssembly.SystemUserSetup;
using Xunit;

namespace IxsaRen.Tests.Integration
{
    public class SystemUserSetupTests
    {
        [Fact]
        public void StoredPasswordIsSaltAndHashAndValidatesOnlyTheSamePassword()
        {
            var first = SystemUserSetup.EncryptPassword("Secret-1");
            var second = SystemUserSetup.EncryptPassword("Secret-1");

            Assert.True(first.Success);
            // The stored value is expected to be 60 bytes long; the next test shows that
            // ValidatePassword refuses a 59-byte value.
            Assert.Equal(60, first.EncryptedPassword.Length);
            // A new salt each time: the same password is never stored twice the same way.
            Assert.False(first.EncryptedPassword.SequenceEqual(second.EncryptedPassword));

            Assert.True(SystemUserSetup.ValidatePassword("Secret-1", first.EncryptedPassword).ValidPassword);
            // Only the case of the first letter differs here, so the password check is
            // case-sensitive.
            Assert.False(SystemUserSetup.ValidatePassword("secret-1", first.EncryptedPassword).ValidPassword);
        }

        [Fact]
        public void ValidatePasswordRefusesAStoredValueOfTheWrongLength()
        {
            var response = SystemUserSetup.ValidatePassword("Secret-1", new byte[59]);

            Assert.False(response.Success);
            Assert.False(response.ValidPassword);
            Assert.Contains("Incorrect Length", response.Message);
        }

        /// <summary>
        /// A plain address and one with a non-ASCII domain pass; a doubled dot, a missing domain
        /// and a lone space fail.
        /// </summary>
        [Theory]
        [InlineData("pat.smith@example.com", true)]
        [InlineData("pat@bücher.example", true)]
        [InlineData("pat..smith@example.com", false)]
        [InlineData("pat.smith@", false)]
        [InlineData(" ", false)]
        public void EmailAddressIsValid(string address, bool valid)
        {
            Assert.Equal(valid, EmailAddress.IsValid(address));
        }

        [Fact]
        public void CredentialsEmailFormatsAllowOnlyTheirPlaceholders()
        {
            // An empty string means the format was accepted. The subject may use {0} and {1} but
            // is refused when it uses {2}, while the message format accepts all three.
            Assert.Equal(string.Empty, UserCredentialsEmail.TestEmailSubjectFormat("Login {0} for {1}"));
            Assert.NotEqual(string.Empty, UserCredentialsEmail.TestEmailSubjectFormat("Password {2}"));
            Assert.Equal(string.Empty, UserCredentialsEmail.TestEmailMessageFormat("{1}\r\nUser {0}\r\nPassword {2}"));
            // 201 characters on one line is one more than the 200-character limit.
            Assert.Equal("One or more lines exceed 200 characters", UserCredentialsEmail.TestEmailMessageFormat(new string('x', 201)));
        }
    }
}
