/*
 * Sends plain-text mail through EASendMail using one static configuration that the properties read
 * and write. Every send path ends in InternSendEmail, which builds a fresh SmtpServer and SmtpMail
 * from the current field values on each call. SendEmail overwrites the stored sender and
 * recipient, so later SendEmailAutoSenderAndReceipient calls reuse those addresses.
 * SendFilesByEmail lists attachment descriptions in the body and can split the files into numbered
 * mails through InternSendPortion. After sending, it deletes the attached files. IsEmail is a
 * separate syntax check that uses a regular expression.
 */
namespace com.mivenia.framework.common
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Net.Sockets;
    using EASendMail;
    using com.mivenia.framework.common.logging;
    using System.IO;

    public class Mailer
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(Mailer));

        /// <summary>
        /// String settings start empty. For the log file, proxy host, proxy user and proxy
        /// password, InternSendEmail treats a length of zero as "not configured" and skips them.
        /// The mail server name is passed to SmtpServer whatever its value.
        /// </summary>
        private static string _mailserver = "";
        private static string _mailserverUser = "";
        private static string _mailserverPass = "";
        private static string _smtpLogFileName = "";
        private static string _mailserverProxy = "";
        private static string _mailserverProxyUser = "";
        private static string _mailserverProxyPass = "";
        private static string _mailserverProxyProtocol = "";
        private static string _smtpAuthenticationType = "";
        private static string _smtpConnectionType = "";
        private static string _mailFromAddress = "";
        private static string _mailReceipientAddress = "";
        /// <summary>
        /// Both ports start at 25. InternSendEmail applies a port only when it is greater than
        /// zero. It applies the proxy port whenever that is positive, even when no proxy host is
        /// set.
        /// </summary>
        private static int _mailserverProxyPort = 25;
        private static int _mailserverPort = 25;

        /// <summary>
        /// Each accessor only stores or returns its field inside a tracer, with no validation.
        /// InternSendEmail calls Length or ToLower on the string fields, so none of them may be set
        /// to null before a send.
        /// </summary>
        public static string Mailserver
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    return _mailserver;
                }
            }

            set
            {
                using (LogManager.GetTracer(Logger))
                {
                    _mailserver = value;
                }
            }
        }

        public static string MailserverUser
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    return _mailserverUser;
                }
            }
            set
            {
                using (LogManager.GetTracer(Logger))
                {
                    _mailserverUser = value;
                }
            }
        }

        public static string MailserverPass
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    return _mailserverPass;
                }
            }
            set
            {
                using (LogManager.GetTracer(Logger))
                {
                    _mailserverPass = value;
                }
            }
        }

        public static string SmtpLogFileName
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    return _smtpLogFileName;
                }
            }
            set
            {
                using (LogManager.GetTracer(Logger))
                {
                    _smtpLogFileName = value;
                }
            }
        }

        public static string MailserverProxy
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    return _mailserverProxy;
                }
            }
            set
            {
                using (LogManager.GetTracer(Logger))
                {
                    _mailserverProxy = value;
                }
            }
        }

        public static string MailserverProxyUser
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    return _mailserverProxyUser;
                }
            }
            set
            {
                using (LogManager.GetTracer(Logger))
                {
                    _mailserverProxyUser = value;
                }
            }
        }

        public static string MailserverProxyPass
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    return _mailserverProxyPass;
                }
            }
            set
            {
                using (LogManager.GetTracer(Logger))
                {
                    _mailserverProxyPass = value;
                }
            }
        }

        /// <summary>
        /// Compared case-insensitively with socks4 and socks5. Any other value, including the empty
        /// default, selects the Http proxy protocol.
        /// </summary>
        public static string MailserverProxyProtocol
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    return _mailserverProxyProtocol;
                }
            }
            set
            {
                using (LogManager.GetTracer(Logger))
                {
                    _mailserverProxyProtocol = value;
                }
            }
        }

        /// <summary>
        /// Recognised values, compared case-insensitively, are authlogin, authplain, authcram5,
        /// authntlm and authmsn. Anything else, including empty, selects AuthAuto.
        /// </summary>
        public static string SmtpAuthenticationType
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    return _smtpAuthenticationType;
                }
            }
            set
            {
                using (LogManager.GetTracer(Logger))
                {
                    _smtpAuthenticationType = value;
                }
            }
        }

        /// <summary>
        /// Recognised values are connectdirectssl, connectsslauto and connectstarttls, compared
        /// case-insensitively. Anything else, including empty, gives ConnectNormal.
        /// </summary>
        public static string SmtpConnectionType
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    return _smtpConnectionType;
                }
            }
            set
            {
                using (LogManager.GetTracer(Logger))
                {
                    _smtpConnectionType = value;
                }
            }
        }

        /// <summary>
        /// The SendEmail overloads also overwrite this value with their sender argument.
        /// </summary>
        public static string MailFromAddress
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    return _mailFromAddress;
                }
            }
            set
            {
                using (LogManager.GetTracer(Logger))
                {
                    _mailFromAddress = value;
                }
            }
        }

        public static string MailReceipientAddress
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    return _mailReceipientAddress;
                }
            }
            set
            {
                using (LogManager.GetTracer(Logger))
                {
                    _mailReceipientAddress = value;
                }
            }
        }

        public static int MailserverProxyPort
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    return _mailserverProxyPort;
                }
            }
            set
            {
                using (LogManager.GetTracer(Logger))
                {
                    _mailserverProxyPort = value;
                }
            }
        }

        public static int MailserverPort
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    return _mailserverPort;
                }
            }
            set
            {
                using (LogManager.GetTracer(Logger))
                {
                    _mailserverPort = value;
                }
            }
        }

        /// <summary>
        /// Sends one numbered slice of the attachments and returns the index of the last key it
        /// included. Slices count from 1: the start is (nPortion-1)*nMaxCount and the end is capped
        /// at the dictionary size. With 7 files and nMaxCount 3, portion 1 covers indices 0–2 and
        /// returns 2, portion 2 covers 3–5 and returns 5, and portion 3 covers only 6 and returns
        /// 6. If the range is empty, the loop never runs and the method returns 0.
        /// </summary>
        private static int InternSendPortion(int nPortion, int nMaxCount, string subject, string messageBody, Dictionary<string, string> dictFileAttachment)
        {
            using (LogManager.GetTracer(Logger))
            {
                string strFilenameAttachment = "";
                int nLastIndex = 0;

                int nSize = dictFileAttachment.Count + 1;
                int nStart = (nPortion - 1) * nMaxCount;
                int nEnd = dictFileAttachment.Count;
                if ((nStart + nMaxCount) < nEnd)
                {
                    nEnd = nStart + nMaxCount;
                }

                string[] stringArray = new string[nSize];
                // Copies the keys into an array to get positional access, which Dictionary lacks.
                // Slices follow the dictionary's enumeration order, which stays stable only while
                // the dictionary is unchanged between portions.
                dictFileAttachment.Keys.CopyTo(stringArray, 0);
                for (int i = nStart; i < nEnd; i++)
                {
                    // Each attachment adds a line of two spaces, a dash and the dictionary value
                    // to the body. The key, a file path, goes into the semicolon-separated list
                    // that InternSendEmail splits again.
                    messageBody += Environment.NewLine + "  - " + dictFileAttachment[stringArray[i]];
                    if (strFilenameAttachment.Length > 0)
                    {
                        strFilenameAttachment += ";" + stringArray[i];
                    }
                    else
                    {
                        strFilenameAttachment = stringArray[i];
                    }
                    nLastIndex = i;
                }
                // "Teil " and the number are appended to the subject with no separator, so the
                // caller's subject must end with its own space or punctuation. An exception from
                // the send propagates and stops any further portions.
                InternSendEmail(subject + "Teil " + nPortion, messageBody, strFilenameAttachment);

                return nLastIndex;
            }
        }

        /// <summary>
        /// Reads all settings at call time, so changes between calls apply to the next mail.
        /// Passwords are masked in the log, but the user names and addresses are logged as given.
        /// </summary>
        private static void InternSendEmail(string subject, string messageBody, string filenameAttachment)
        {
            using (LogManager.GetTracer(Logger))
            {
                SmtpMail objMail = new SmtpMail("YOUR-EASENDMAIL-LICENSE-CODE");
                SmtpClient client = new SmtpClient();

                try
                {
                    SmtpServer objSmtpServer = new SmtpServer(_mailserver);
                    Logger.Info("Mailserver: " + _mailserver);

                    objSmtpServer.User = MailserverUser;
                    Logger.Info("Mailserver User " + _mailserverUser);
                    
                    objSmtpServer.Password = _mailserverPass;
                    Logger.Info("Mailserver Pass ********");

                    if (_mailserverPort > 0)
                    {
                        objSmtpServer.Port = _mailserverPort;
                        Logger.Info("Mailserver Port " + _mailserverPort);
                    }

                    if (_smtpLogFileName.Length > 0)
                    {
                        client.LogFileName = _smtpLogFileName;
                        Logger.Info("Smtp-Logfile " + _smtpLogFileName);
                    }

                    if (_mailserverProxy.Length > 0)
                    {
                        objSmtpServer.SocksProxyServer = _mailserverProxy;
                        Logger.Info("Mailserver Proxy " + _mailserverProxy);
                    }

                    if (_mailserverProxyPort > 0)
                    {
                        objSmtpServer.SocksProxyPort = _mailserverProxyPort;
                        Logger.Info("Mailserver ProxyPort " + _mailserverProxyPort);
                    }

                    if (_mailserverProxyUser.Length > 0)
                    {
                        objSmtpServer.SocksProxyUser = _mailserverProxyUser;
                        Logger.Info("Mailserver ProxyUser " + _mailserverProxyUser);
                    }

                    if (_mailserverProxyPass.Length > 0)
                    {
                        objSmtpServer.SocksProxyPassword = _mailserverProxyPass;
                        Logger.Info("Mailserver ProxyPass ********");
                    }

                    if (_mailserverProxyProtocol.ToLower().Equals("socks4"))
                    {
                        objSmtpServer.ProxyProtocol = SocksProxyProtocol.Socks4;
                        Logger.Info("Mailserver ProxyProtocol: SocksProxyProtocol.Socks4");
                    }
                    else if (_mailserverProxyProtocol.ToLower().Equals("socks5"))
                    {
                        objSmtpServer.ProxyProtocol = SocksProxyProtocol.Socks5;
                        Logger.Info("Mailserver ProxyProtocol: SocksProxyProtocol.Socks5");
                    }
                    else
                    {
                        objSmtpServer.ProxyProtocol = SocksProxyProtocol.Http;
                        Logger.Info("Mailserver ProxyProtocol: SocksProxyProtocol.Http");
                    }

                    if (_smtpAuthenticationType.ToLower().Equals("authlogin"))
                    {
                        objSmtpServer.AuthType = SmtpAuthType.AuthLogin;
                        Logger.Info("Mailserver authentication mechanism: AuthLogin");
                    }
                    else if (_smtpAuthenticationType.ToLower().Equals("authplain"))
                    {
                        objSmtpServer.AuthType = SmtpAuthType.AuthPlain;
                        Logger.Info("Mailserver authentication mechanism: AuthPlain");
                    }
                    else if (_smtpAuthenticationType.ToLower().Equals("authcram5"))
                    {
                        objSmtpServer.AuthType = SmtpAuthType.AuthCramMD5;
                        Logger.Info("Mailserver authentication mechanism: AuthCRAM5");
                    }
                    else if (_smtpAuthenticationType.ToLower().Equals("authntlm"))
                    {
                        objSmtpServer.AuthType = SmtpAuthType.AuthNTLM;
                        Logger.Info("Mailserver authentication mechanism: AuthNTLM");
                    }
                    else if (_smtpAuthenticationType.ToLower().Equals("authmsn"))
                    {
                        objSmtpServer.AuthType = SmtpAuthType.AuthMSN;
                        Logger.Info("Mailserver authentication mechanism: AuthMSN");
                    }
                    else
                    {
                        objSmtpServer.AuthType = SmtpAuthType.AuthAuto;
                        Logger.Info("Mailserver authentication mechanism: AuthAuto");
                    }

                    if (_smtpConnectionType.ToLower().Equals("connectdirectssl"))
                    {
                        objSmtpServer.ConnectType = SmtpConnectType.ConnectDirectSSL;
                        Logger.Info("Mailserver SmtpConnectType: SmtpConnectType.ConnectDirectSSL");
                    }
                    else if (_smtpConnectionType.ToLower().Equals("connectsslauto"))
                    {
                        objSmtpServer.ConnectType = SmtpConnectType.ConnectSSLAuto;
                        Logger.Info("Mailserver SmtpConnectType: SmtpConnectType.ConnectSSLAuto");
                    }
                    else if (_smtpConnectionType.ToLower().Equals("connectstarttls"))
                    {
                        objSmtpServer.ConnectType = SmtpConnectType.ConnectSTARTTLS;
                        Logger.Info("Mailserver SmtpConnectType: SmtpConnectType.ConnectSTARTTLS");
                    }
                    else
                    {
                        objSmtpServer.ConnectType = SmtpConnectType.ConnectNormal;
                        Logger.Info("Mailserver SmtpConnectType: SmtpConnectType.ConnectNormal");
                    }

                    // A null name means no attachment. A list containing a semicolon is split, and
                    // only parts naming an existing file are attached, so missing files and empty
                    // parts are skipped silently. A single name is passed on without an existence
                    // check, and any failure there ends in the general catch branch.
                    if (filenameAttachment != null)
                    {
                        if (filenameAttachment.Contains(";"))
                        {
                            foreach (string s in filenameAttachment.Split(';'))
                            {
                                if (File.Exists(s))
                                {
                                    objMail.AddAttachment(s);
                                }
                            }
                        }
                        else
                        {
                            objMail.AddAttachment(filenameAttachment);
                        }
                    }
                    objMail.From = new MailAddress(_mailFromAddress);
                    Logger.Info("MailFromAddress: " + _mailFromAddress);

                    // Exactly one To address is added, taken from the stored recipient field.
                    objMail.To.Add(new MailAddress(_mailReceipientAddress));
                    Logger.Info("MailToAddress " + _mailReceipientAddress);

                    objMail.AutoTextBody = true;
                    objMail.Subject = subject;
                    objMail.TextBody = messageBody;

                    client.SendMail(objSmtpServer, objMail);
                    Logger.Info("message sent successcfully.");
                }
                catch (SmtpTerminatedException ex)
                {
                    Logger.Error("Problem sending email: - " + ex.Message);
                    throw new Exception("Problem beim Mailversand - " + ex.Message);
                }
                catch (SmtpServerException ex)
                {
                    Logger.Error("Problem sending email", ex);
                    throw new Exception("Problem beim Mailversand - Serverantwort - " + ex.Message);
                }
                catch (SocketException ex)
                {
                    Logger.Error("Problem sending email (Networking Error)", ex);
                    throw new Exception("Problem beim Mailversand - Netzwerkfehler - " + ex.Message);
                }
                catch (Win32Exception ex)
                {
                    Logger.Error("Problem sending email (System Error)", ex);
                    throw new Exception("Problem beim Mailversand - Systemfehler - " + ex.Message);
                }
                catch (Exception ex)
                {
                    Logger.Error("Problem sending email (Common)", ex);
                    throw new Exception("Problem beim Mailversand - allgemeiner Fehler - " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Stores sender and recipient in the shared static fields before sending. The addresses
        /// therefore stay in place after the call and change MailFromAddress, MailReceipientAddress
        /// and later automatic sends.
        /// </summary>
        public static void SendEmail(string sender, string receipient, string subject, string messageBody, string filenameAttachment)
        {
            using (LogManager.GetTracer(Logger))
            {
                _mailReceipientAddress = receipient;
                _mailFromAddress = sender;
                InternSendEmail(subject, messageBody, filenameAttachment);
            }
        }

        public static void SendEmail(string sender, string receipient, string subject, string messageBody)
        {
            using (LogManager.GetTracer(Logger))
            {
                SendEmail(sender, receipient, subject, messageBody, null);
            }
        }

        /// <summary>
        /// Uses whatever sender and recipient are stored at the moment, whether they came from the
        /// properties or from the last SendEmail call.
        /// </summary>
        public static void SendEmailAutoSenderAndReceipient(string subject, string messageBody, string filenameAttachment)
        {
            using (LogManager.GetTracer(Logger))
            {
                InternSendEmail(subject, messageBody, filenameAttachment);
            }
        }

        public static void SendEmailAutoSenderAndReceipient(string subject, string messageBody)
        {
            using (LogManager.GetTracer(Logger))
            {
                InternSendEmail(subject, messageBody, null);
            }
        }

        /// <summary>
        /// Keys are file paths to attach and values are descriptions listed in the body. Portions
        /// are used only when nMaxElemente is positive and smaller than the number of files.
        /// Otherwise all files go out in one mail with the subject unchanged, and with no "Teil"
        /// suffix.
        /// </summary>
        public static void SendFilesByEmail(string subject, string messageBody, Dictionary<string, string> dictFileAttachment, int nMaxElemente)
        {
            using (LogManager.GetTracer(Logger))
            {
                if ((nMaxElemente > 0) && (nMaxElemente < dictFileAttachment.Count))
                {
                    // Stops once a portion reports the last index, Count-1. For 7 files and a
                    // limit of 3, the returned indices are 2, 5 and 6, so three mails are sent.
                    for(int i = 1; true; i++)
                    {
                        int nLastIndex = InternSendPortion(i, nMaxElemente, subject, messageBody, dictFileAttachment);
                        if (nLastIndex >= (dictFileAttachment.Count - 1))
                        {
                            break;
                        }
                    }
                }
                else
                {
                    string strFilenameAttachment = "";
                    foreach(string key in dictFileAttachment.Keys)
                    {
                        messageBody += Environment.NewLine + "  - " + dictFileAttachment[key];
                        if (strFilenameAttachment.Length > 0)
                        {
                            strFilenameAttachment += ";" + key;
                        }
                        else
                        {
                            strFilenameAttachment = key;
                        }
                    }
                    InternSendEmail(subject, messageBody, strFilenameAttachment);
                }

                //Löschung der Anhänge nach dem Mail-Versand
                foreach (string key in dictFileAttachment.Keys)
                {
                    // Only reached when every send succeeded, because a send exception leaves the
                    // method first. File.Delete ignores missing files. A file that cannot be
                    // deleted throws and leaves the remaining keys in place.
                    System.IO.File.Delete(key);
                }
            }
        }

        public static bool IsEmail(string inputEmail)
        {
            using (LogManager.GetTracer(Logger))
            {
                string strRegex = @"^([a-zA-Z0-9_\-\.]+)@((\[[0-9]{1,3}" +
                              @"\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\" +
                              @".)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$";
                System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex(strRegex);
                if (!string.IsNullOrEmpty(inputEmail) && re.IsMatch(inputEmail))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
    }
}
