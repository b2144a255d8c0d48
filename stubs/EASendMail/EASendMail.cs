// Stand-in for the EASendMail mail library, handing the sending on to System.Net.Mail.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Mail = System.Net.Mail;

namespace EASendMail
{
    public enum SocksProxyProtocol { Socks4, Socks5, Http }

    public enum SmtpAuthType { AuthAuto, AuthLogin, AuthPlain, AuthCramMD5, AuthNTLM, AuthMSN }

    public enum SmtpConnectType { ConnectNormal, ConnectSSLAuto, ConnectSTARTTLS, ConnectDirectSSL }

    public class MailAddress : Mail.MailAddress
    {
        public MailAddress(string address) : base(address)
        {
        }
    }

    public class SmtpServer
    {
        public SmtpServer(string server)
        {
            Server = server;
        }

        public string Server { get; set; }
        public string User { get; set; } = "";
        public string Password { get; set; } = "";
        public int Port { get; set; } = 25;
        public SmtpConnectType ConnectType { get; set; }
        // System.Net.Mail picks the authentication itself and can't go through a socks or http proxy:
        // these settings are kept but have no effect.
        public SmtpAuthType AuthType { get; set; }
        public string SocksProxyServer { get; set; } = "";
        public int SocksProxyPort { get; set; }
        public string SocksProxyUser { get; set; } = "";
        public string SocksProxyPassword { get; set; } = "";
        public SocksProxyProtocol ProxyProtocol { get; set; }
    }

    public class SmtpMail
    {
        private readonly List<string> _attachments = new List<string>();

        /// <summary>The licence code is only kept.</summary>
        public SmtpMail(string licenseCode)
        {
            LicenseCode = licenseCode;
        }

        public string LicenseCode { get; }
        public MailAddress From { get; set; }
        public Mail.MailAddressCollection To { get; } = new Mail.MailAddressCollection();
        public string Subject { get; set; } = "";
        public string TextBody { get; set; } = "";
        public bool AutoTextBody { get; set; }

        /// <summary>The file is read when the mail is sent.</summary>
        public void AddAttachment(string fileName)
        {
            _attachments.Add(fileName);
        }

        internal Mail.MailMessage ToMessage()
        {
            var message = new Mail.MailMessage { From = From, Subject = Subject, Body = TextBody };
            foreach (var to in To)
                message.To.Add(to);
            foreach (string file in _attachments)
                message.Attachments.Add(new Mail.Attachment(file));
            return message;
        }
    }

    public class SmtpClient
    {
        /// <summary>When set, one line per mail sent or failed is appended to this file.</summary>
        public string LogFileName { get; set; } = "";

        public void SendMail(SmtpServer server, SmtpMail mail)
        {
            try
            {
                using (var message = mail.ToMessage())
                using (var client = new Mail.SmtpClient(server.Server, server.Port))
                {
                    // System.Net.Mail knows only STARTTLS, so every SSL connect type asks for it.
                    client.EnableSsl = server.ConnectType != SmtpConnectType.ConnectNormal;
                    if (!string.IsNullOrEmpty(server.User))
                        client.Credentials = new NetworkCredential(server.User, server.Password);
                    client.Send(message);
                }
                Log(server, mail, "sent");
            }
            catch (Mail.SmtpException e)
            {
                Log(server, mail, e.Message);
                for (Exception inner = e.InnerException; inner != null; inner = inner.InnerException)
                {
                    if (inner is SocketException socketError)
                        throw socketError;
                }
                if (e.StatusCode == Mail.SmtpStatusCode.GeneralFailure)
                    throw;
                throw new SmtpServerException(e.Message, e);
            }
        }

        private void Log(SmtpServer server, SmtpMail mail, string result)
        {
            if (!string.IsNullOrEmpty(LogFileName))
                File.AppendAllText(LogFileName, $"{DateTime.Now:s} {server.Server}:{server.Port} {mail.From} -> {mail.To}: {mail.Subject}: {result}{Environment.NewLine}");
        }
    }

    /// <summary>The server answered with an error.</summary>
    public class SmtpServerException : Exception
    {
        public SmtpServerException(string message, Exception inner) : base(message, inner)
        {
        }
    }

    /// <summary>A sending cut off by the caller; nothing here cuts one off, so it is never thrown.</summary>
    public class SmtpTerminatedException : Exception
    {
    }
}
