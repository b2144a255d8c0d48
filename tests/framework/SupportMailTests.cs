using System;
using System.IO;
using SupportMail = com.mivenia.framework.common.SupportMail;
using Xunit;

namespace com.mivenia.tests.framework
{
    public class SupportMailTests
    {
        [Fact]
        public void ShippedSupportFileLoadsAndAnUnencryptedOneLeavesNoSettings()
        {
            string plain = Path.GetTempFileName();
            try
            {
                File.WriteAllText(plain, "<support><add key=\"SupportSmtpHost\" value=\"localhost\" /></support>");
                var refused = Assert.Throws<InvalidOperationException>(() => SupportMail.LoadConfiguration(plain));
                Assert.Contains(plain, refused.Message);
                var unsent = Assert.Throws<InvalidOperationException>(() => SupportMail.SendFeatureRequest("Wunsch", "Karl", "karl@localhost", true));
                Assert.Contains("support.xml", unsent.Message);

                SupportMail.LoadConfiguration(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "support.xml"));
            }
            finally
            {
                File.Delete(plain);
            }
        }
    }
}
