/*
 * Checks that Encrypter turns text with umlauts into a different string that decrypts back with
 * the standard password, and that decrypting with a wrong password yields empty text.
 */
using Encrypter = com.mivenia.framework.common.Encrypter;
using Xunit;

namespace com.mivenia.tests.framework
{
    public class EncrypterTests
    {
        [Fact]
        public void EncryptedTextDecryptsWithTheSamePassword()
        {
            var encrypted = Encrypter.EncryptString("Passwort: Grüße 123", Encrypter.StandardCryptPass);

            Assert.NotEqual("Passwort: Grüße 123", encrypted);
            Assert.Equal("Passwort: Grüße 123", Encrypter.DecryptString(encrypted, Encrypter.StandardCryptPass));
        }

        [Fact]
        public void WrongPasswordGivesEmptyText()
        {
            var encrypted = Encrypter.EncryptString("Passwort: Grüße 123", Encrypter.StandardCryptPass);

            Assert.Equal("", Encrypter.DecryptString(encrypted, "falsch"));
        }
    }
}
