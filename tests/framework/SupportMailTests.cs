/*
 * Tests how the support mail loads its configuration and sends a full message. A plain-text
 * configuration is refused and leaves no usable settings, so both tests end by loading the shipped
 * support.xml again, which later tests rely on. The send test starts the Python SMTP stub as a
 * child process and writes an encrypted configuration pointing at the stub's port. It then sends a
 * diagnosis with a zip attachment, trusting only the stub's certificate, and takes apart the .eml
 * file the stub stored.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;
using Encrypter = com.mivenia.framework.common.Encrypter;
using Compressor = com.mivenia.framework.common.compression.Compressor;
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
                // A plain XML file is refused, and the exception message names the refused path.
                var refused = Assert.Throws<InvalidOperationException>(() => SupportMail.LoadConfiguration(plain));
                Assert.Contains(plain, refused.Message);
                // Refusing the file also drops the earlier settings, so sending now fails with a
                // message pointing at support.xml.
                var unsent = Assert.Throws<InvalidOperationException>(() => SupportMail.SendFeatureRequest("Wunsch", "Karl", "karl@localhost", true));
                Assert.Contains("support.xml", unsent.Message);

                SupportMail.LoadConfiguration(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "support.xml"));
            }
            finally
            {
                File.Delete(plain);
            }
        }

        /// <summary>
        /// A diagnosis with the logs zipped as the diagnosis dialog does goes over STARTTLS to the SMTP
        /// stand-in (stubs/smtp, started here on a free port) and arrives whole.
        /// </summary>
        [Fact]
        public void ADiagnosisWithTheLogsReachesTheSmtpStandIn()
        {
            string folder = Path.Combine(Path.GetTempPath(), "supportmail-" + Guid.NewGuid().ToString("N"));
            // The script lies three directories above the test output folder, under stubs/smtp.
            string script = Path.Combine(new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory).Parent.Parent.Parent.FullName, "stubs", "smtp", "smtpserver.py");
            // Port 0 lets the stub pick a free port. The stub writes its mails and its own
            // certificate into folders below the temporary folder.
            var start = new ProcessStartInfo("python3", "\"" + script + "\" --port 0 --folder \"" + Path.Combine(folder, "mails") + "\" --certs \"" + Path.Combine(folder, "certs") + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            Process server = Process.Start(start);
            try
            {
                // "ready <port> <certificate>"
                string[] ready = server.StandardOutput.ReadLine().Split(new[] { ' ' }, 3);
                Assert.Equal("ready", ready[0]);
                string config = Path.Combine(folder, "support.xml");
                // The settings are encrypted with the standard pass because LoadConfiguration
                // refuses plain XML. The port is the one the stub reported.
                File.WriteAllText(config, Encrypter.EncryptString(
                    "<support><add key=\"SupportSmtpHost\" value=\"localhost\" /><add key=\"SupportSmtpPort\" value=\"" + ready[1] + "\" />" +
                    "<add key=\"SupportSmtpUser\" value=\"\" /><add key=\"SupportMailFrom\" value=\"family@localhost\" />" +
                    "<add key=\"SupportMailTo\" value=\"support@localhost\" /></support>", Encrypter.StandardCryptPass));
                SupportMail.LoadConfiguration(config);
                string zip = Path.Combine(folder, "diagnose.zip");
                Compressor.CompressContentToFile("Errorfile:\r\nFehler beim Speichern", null, zip);

                // the stand-in's own certificate is trusted for this send only (a user makes Mono trust it with cert-sync, see README)
                string stubCertificate = new X509Certificate2(ready[2]).GetCertHashString();
                // The callback is process-wide. Only a certificate whose hash equals the stub's
                // passes, and the callback is reset in finally so no later connection inherits it.
                ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, errors) => certificate.GetCertHashString() == stubCertificate;
                try
                {
                    SupportMail.Send("Diagnose-Bericht", "Beim Speichern erscheint ein Fehler", "Karl", "karl@localhost", true, false, zip);
                }
                finally
                {
                    ServicePointManager.ServerCertificateValidationCallback = null;
                }

                // 0001.eml is the first mail the stub stored in its fresh folder.
                string mail = File.ReadAllText(Path.Combine(folder, "mails", "0001.eml"));
                Assert.Contains("Subject: mivenia Family: Diagnose-Bericht", mail);
                Assert.Contains("To: support@localhost", mail);
                // Splitting at blank lines separates MIME headers from their bodies, so each
                // part's encoded content follows the part that holds its headers.
                string[] parts = Regex.Split(mail, "\r?\n\r?\n");
                // Only the base64 body that decodes to the typed description matches. Headers and
                // other undecodable parts become empty strings in DecodedPart.
                string body = parts.Select(DecodedPart).Single(p => p.Contains("Beim Speichern erscheint ein Fehler"));
                Assert.Contains("Absender: Karl", body);
                int attachment = Array.FindIndex(parts, p => p.Contains("filename=miveniaDiagnose.zip"));
                // The part after the attachment's headers is its base64 content. Everything from
                // the first '-' on is the next boundary line, which base64 text never contains, so
                // cutting there leaves exactly the zip's bytes.
                Assert.Equal(File.ReadAllBytes(zip), Convert.FromBase64String(parts[attachment + 1].Split('-')[0]));
            }
            finally
            {
                // Runs even after a failed assert. It stops the stub, restores the shipped
                // configuration for later tests, and removes the folder with mails and
                // certificates.
                server.Kill();
                server.WaitForExit();
                SupportMail.LoadConfiguration(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "support.xml"));
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// Decodes a MIME part as base64 UTF-8 text, ignoring everything from the first '-' on (a
        /// following boundary). Convert.FromBase64String skips the line breaks inside the content.
        /// A part that is not valid base64 throws FormatException and yields an empty string.
        /// </summary>
        private static string DecodedPart(string part)
        {
            try
            {
                return System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(part.Split('-')[0]));
            }
            catch (FormatException)
            {
                return "";
            }
        }
    }
}
