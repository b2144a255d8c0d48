/*
 * Sends support, feature-request and crash-report mails over SMTP using settings from an encrypted
 * XML file. LoadConfiguration must run first: it decrypts and parses the file, checks the required
 * keys, and stores the result in the shared static _settings or records why it failed in
 * _configurationError. The three public send methods all lead into SendRequest. SendRequest
 * refuses to send without settings, builds the message with an optional Reply-To and attachment,
 * and delivers it synchronously with SSL enabled.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Text;
using System.Xml;

namespace com.mivenia.framework.common
{
    /// <summary>
    /// Versendet Support- und Fehlermeldungen über den in support.xml angegebenen SMTP-Server.
    /// </summary>
    public static class SupportMail
    {
        /// <summary>
        /// Holds the values from the configuration file; an instance is created only after every
        /// check in LoadConfiguration has passed.
        /// </summary>
        private sealed class SmtpSettings
        {
            public string Host;
            public int Port;
            public string User;
            public string From;
            public string To;
        }

        private static SmtpSettings _settings;
        /// <summary>
        /// This is the reason SendRequest reports while _settings is null. It starts as a
        /// not-yet-loaded message, is cleared by a successful load, and is replaced after a failed
        /// one.
        /// </summary>
        private static string _configurationError = "support.xml wurde noch nicht eingelesen.";

        /// <summary>
        /// Liest den verschlüsselten Inhalt der support.xml.
        /// Ohne gültige Konfiguration wird keine Support-Mail versandt.
        /// </summary>
        public static void LoadConfiguration(string fileName)
        {
            // The settings are cleared first, so a failed reload keeps no settings from an earlier
            // successful load and SendRequest then refuses to send.
            _settings = null;
            try
            {
                string clearText = Encrypter.DecryptString(File.ReadAllText(fileName, Encoding.UTF8), Encrypter.StandardCryptPass);
                // An empty or whitespace-only decryption result is rejected like a malformed file.
                if (string.IsNullOrWhiteSpace(clearText))
                {
                    throw new FormatException("support.xml konnte nicht entschluesselt werden.");
                }

                XmlDocument document = new XmlDocument { XmlResolver = null };
                using (StringReader textReader = new StringReader(clearText))
                {
                    XmlReaderSettings readerSettings = new XmlReaderSettings();
                    // A document containing a DTD makes XmlReader throw instead of loading, and no
                    // external resources are resolved.
                    readerSettings.DtdProcessing = DtdProcessing.Prohibit;
                    readerSettings.XmlResolver = null;
                    using (XmlReader xmlReader = XmlReader.Create(textReader, readerSettings))
                    {
                        document.Load(xmlReader);
                    }
                }

                if (document.DocumentElement == null || document.DocumentElement.Name != "support")
                {
                    throw new FormatException("Das XML-Wurzelelement muss support heissen.");
                }

                // Each /support/add element needs both key and value attributes, and a repeated
                // key or a missing attribute rejects the whole file. Keys are compared
                // case-sensitively, and unknown keys are stored but never read.
                Dictionary<string, string> values = new Dictionary<string, string>();
                XmlNodeList entries = document.SelectNodes("/support/add");
                foreach (XmlNode node in entries)
                {
                    XmlAttribute key = node.Attributes["key"];
                    XmlAttribute value = node.Attributes["value"];
                    if (key == null || value == null || values.ContainsKey(key.Value))
                    {
                        throw new FormatException("Jeder Eintrag benoetigt einen eindeutigen key und einen value.");
                    }
                    values.Add(key.Value, value.Value);
                }

                string host;
                string portText;
                string user;
                string from;
                string to;
                int port;
                // Host, sender and recipient must be non-blank, and the port must parse to a
                // number from 1 to 65535, so "0" or "abc" fails. SupportSmtpUser must be present
                // but may be empty, which later means no credentials are set.
                if (!values.TryGetValue("SupportSmtpHost", out host) || string.IsNullOrWhiteSpace(host) ||
                    !values.TryGetValue("SupportSmtpPort", out portText) || !int.TryParse(portText, out port) || port < 1 || port > 65535 ||
                    !values.TryGetValue("SupportSmtpUser", out user) ||
                    !values.TryGetValue("SupportMailFrom", out from) || string.IsNullOrWhiteSpace(from) ||
                    !values.TryGetValue("SupportMailTo", out to) || string.IsNullOrWhiteSpace(to))
                {
                    throw new FormatException("SMTP-Server, gueltiger Port, Benutzer, Absender und Empfaenger muessen angegeben sein.");
                }

                // These objects are created only to validate the addresses: an invalid sender or
                // recipient throws FormatException here, so the failure happens at load time
                // rather than when sending.
                new MailAddress(from);
                new MailAddress(to);

                _settings = new SmtpSettings { Host = host, Port = port, User = user, From = from, To = to };
                _configurationError = null;
            }
            catch (Exception ex)
            {
                // Every failure, including file, decryption and XML errors, is rethrown as
                // InvalidOperationException with the file name. The same text is kept for later
                // SendRequest calls.
                _configurationError = "Die Support-Konfiguration konnte nicht geladen werden: " + fileName + "\r\n" + ex.Message;
                throw new InvalidOperationException(_configurationError, ex);
            }
        }

        public static void SendFeatureRequest(string description, string author, string authorMail, bool contactAllowed)
        {
            // Feature requests have no attachment and pass null for reproducible, so their body
            // has no reproducibility line.
            SendRequest("Feature-Wunsch", description, author, authorMail, contactAllowed, null, null);
        }

        public static void Send(string subject, string description, string author, string authorMail, bool contactAllowed, bool reproducible, string attachmentPath)
        {
            // Unlike the other two senders, this passes reproducible as a plain bool, so the body
            // always states whether the error is reproducible.
            SendRequest(subject, description, author, authorMail, contactAllowed, reproducible, attachmentPath);
        }

        /// <summary>
        /// Sendet einen Crash-Bericht an die in dieser Anwendung hart definierte Support-Adresse.
        /// </summary>
        public static void SendCrashReport(string attachmentPath)
        {
            // The crash log must exist before any mail is built; a missing or empty path throws
            // FileNotFoundException.
            if (string.IsNullOrEmpty(attachmentPath) || !File.Exists(attachmentPath))
            {
                throw new FileNotFoundException("Das Crash-Protokoll wurde nicht gefunden.", attachmentPath);
            }

            // The author fields are empty and contact is off, so no Reply-To is added. The fixed
            // recipient replaces the configured SupportMailTo, and crashReport makes the
            // attachment plain text under its own file name.
            SendRequest(
                "Crash-Bericht",
                "Ein schwerer Anwendungsfehler ist aufgetreten. Der Benutzer hat der Uebermittlung dieses Crash-Protokolls an mivenia GbR zugestimmt.",
                "",
                "",
                false,
                null,
                attachmentPath,
                "support@mivenia.example",
                true);
        }

        /// <summary>
        /// A non-null recipient overrides settings.To. A null reproducible omits the
        /// reproducibility line, and crashReport selects the attachment's media type and name.
        /// </summary>
        private static void SendRequest(string subject, string description, string author, string authorMail, bool contactAllowed, bool? reproducible, string attachmentPath, string recipient = null, bool crashReport = false)
        {
            // The field is read once into a local, so the whole message uses one settings object
            // even if LoadConfiguration replaces or clears the field meanwhile.
            SmtpSettings settings = _settings;
            if (settings == null)
            {
                throw new InvalidOperationException(_configurationError + "\r\nBitte support.xml pruefen und die Anwendung neu starten.");
            }
            string smtpUser = settings.User;

            using (MailMessage message = new MailMessage())
            using (SmtpClient smtpClient = new SmtpClient(settings.Host, settings.Port))
            {
                message.From = new MailAddress(settings.From);
                message.To.Add(new MailAddress(recipient ?? settings.To));
                // Reply-To is set only when the sender allowed contact and gave an address. An
                // invalid authorMail then throws FormatException, and nothing is sent.
                if (contactAllowed && !string.IsNullOrWhiteSpace(authorMail))
                {
                    message.ReplyToList.Add(new MailAddress(authorMail));
                }

                message.Subject = "mivenia Family: " + subject;
                message.SubjectEncoding = Encoding.UTF8;
                message.BodyEncoding = Encoding.UTF8;
                // The body lists the author, their address and the contact choice even when
                // contact is not allowed, followed by a blank line and the description.
                message.Body = "Absender: " + author +
                    "\r\nE-Mail: " + authorMail +
                    "\r\nRueckmeldung gewuenscht: " + (contactAllowed ? "Ja" : "Nein") +
                    (reproducible == null ? "" : "\r\nFehler reproduzierbar: " + (reproducible.Value ? "Ja" : "Nein")) +
                    "\r\n\r\n" + description;

                if (!string.IsNullOrEmpty(attachmentPath))
                {
                    // Non-crash attachments are always labelled as a zip named
                    // miveniaDiagnose.zip, whatever the real file is.
                    Attachment attachment = new Attachment(attachmentPath, crashReport ? "text/plain" : "application/zip");
                    attachment.Name = crashReport ? Path.GetFileName(attachmentPath) : "miveniaDiagnose.zip";
                    message.Attachments.Add(attachment);
                }

                smtpClient.DeliveryMethod = SmtpDeliveryMethod.Network;
                smtpClient.UseDefaultCredentials = false;
                // When there is no SMTP user the client sends without credentials, because default
                // credentials are switched off as well.
                if (!string.IsNullOrWhiteSpace(smtpUser))
                {
                    smtpClient.Credentials = new NetworkCredential(smtpUser, "<SMTP_PASSWORD>");
                }

                // Wird der Wert auf false gesetzt, so werden die Mails unverschlüsselt weitergegeben.
                smtpClient.EnableSsl = true;
                // The timeout is in milliseconds, so a synchronous send gives up with an exception
                // after 30 seconds.
                smtpClient.Timeout = 30000;
                // Sending is synchronous. When the using blocks end, the client is disposed, and
                // so is the message together with its attachment.
                smtpClient.Send(message);
            }
        }
    }
}
