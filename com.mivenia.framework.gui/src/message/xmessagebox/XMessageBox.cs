/*
 * Holds a process-wide registry of suppressed message boxes and offers static Show and Create
 * overloads that forward to XMessageBoxForm. A suppressed message is keyed by its compressed
 * caption and its compressed, trimmed first line, joined with MapSeparator. Four dictionaries
 * share that key and hold the stored result, the buttons, the icon name and the compressed full
 * text. SuppressMessage, ReSuppressMessage, UnSuppressMessage, UnSuppressAllMessages and
 * LoadSuppressedMessages change the registry and raise CountChanged with the new entry count, and
 * StoreSuppressedMessages writes it back as one '~'-separated line per entry. Static size limits,
 * font, help URL and two event hooks make up the rest of the shared state.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using com.mivenia.framework.common;
using com.mivenia.framework.common.compression;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.services.interfaces;

namespace com.mivenia.framework.gui.message.xmessagebox
{
    public class XMessageBox
    {
        /// <summary>
        /// Shared logger; the registry operations each open a tracer scope on it.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(typeof (XMessageBox));
        /// <summary>
        /// Handler signature for CountChanged; the argument is the number of entries in the
        /// return-value map after the change.
        /// </summary>
        public delegate void CountSuppressedMessagesChangedEvent(int count);

        /// <summary>
        /// Backing delegate for CountChanged; it is null until a handler subscribes.
        /// </summary>
        private static event CountSuppressedMessagesChangedEvent _countChanged;

        public static event CountSuppressedMessagesChangedEvent CountChanged
        {
            // Removing the handler before adding it means a handler subscribed twice is still
            // called only once; removing a delegate that is not in the list leaves the list
            // unchanged.
            add
            {
                if (_countChanged != null)
                {
                    _countChanged -= value;
                }
                _countChanged += value;
            }
            // Unsubscribing a handler that was never added does nothing.
            remove
            {
                if (_countChanged != null)
                {
                    _countChanged -= value;
                }
            }
        }

        /// <summary>
        /// Raises CountChanged only when a handler is present; handlers run synchronously on the
        /// calling thread.
        /// </summary>
        private static void OnCountChanged(int count)
        {
            if (_countChanged != null)
            {
                _countChanged.Invoke(count);
            }
        }

        /// <summary>
        /// Passed to LinkClicked handlers so a handler can report back through AbortMessage, which
        /// starts as false.
        /// </summary>
        public class MessageBoxLinkClickedEventArgs
        {
            public MessageBoxLinkClickedEventArgs()
            {
                AbortMessage = false;
            }

            public bool AbortMessage { get; set; }
            
        }

        /// <summary>
        /// Pair of decompressed caption and decompressed first message line, as built by
        /// SuppressedMessages.
        /// </summary>
        public struct MessageTopic
        {
            public string Topic;
            public string Message;

            public MessageTopic(string topic, string message)
            {
                Topic = topic;
                Message = message;
            }
        }

        /// <summary>
        /// Handler signature for LinkClicked: the link address and an args object that the handler
        /// may change.
        /// </summary>
        public delegate void MessageBoxLinkCLickedEvent(string address, MessageBoxLinkClickedEventArgs eventArgs);
        
        private static event MessageBoxLinkCLickedEvent _messageBoxLinkClicked;

        /// <summary>
        /// Uses the same remove-then-add pattern as CountChanged, so each handler is registered at
        /// most once.
        /// </summary>
        public static event MessageBoxLinkCLickedEvent LinkClicked
        {
            add
            {
                if (_messageBoxLinkClicked != null)
                {
                    _messageBoxLinkClicked -= value;
                }
                _messageBoxLinkClicked += value;
            }
            remove
            {
                if (_messageBoxLinkClicked != null)
                {
                    _messageBoxLinkClicked -= value;
                }
            }
        }
        /// <summary>
        /// All handlers receive the same args object, so a later handler sees AbortMessage as an
        /// earlier one set it; with no handlers the call does nothing.
        /// </summary>
        public static void OnLinkClicked(string address, MessageBoxLinkClickedEventArgs messageBoxLinkCLickedEventArgs)
        {
            if (_messageBoxLinkClicked != null)
            {
                _messageBoxLinkClicked.Invoke(address, messageBoxLinkCLickedEventArgs);
            }
        }
        

        /// <summary>
        /// Joins the compressed caption and the compressed first line into one registry key.
        /// </summary>
        public static readonly char MapSeparator = '|';
        /// <summary>
        /// Separates the five fields of each line in the suppressed-messages file;
        /// LoadSuppressedMessages splits on it before splitting the key on MapSeparator.
        /// </summary>
        public static readonly char FileSeparator = '~';
        /// <summary>
        /// Stays null when running in the designer, because the static constructor then skips the
        /// lookup.
        /// </summary>
        private static readonly IResourceManager ResourceManager;

        /// <summary>
        /// Stored as a fraction; MaxWidth reads and writes it as a whole percentage.
        /// </summary>
        private static double _maxWidthFactor = 0.6;
        private static double _maxHeightFactor = 0.8;
        /// <summary>
        /// Returned by the Font property as the same reference, without a copy.
        /// </summary>
        private static Font _font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        private static string _helpUrl = string.Empty;

        /// <summary>
        /// Primary map from key to stored result. Its key set decides what SuppressedMessages
        /// lists, what StoreSuppressedMessages writes, what GetDialogResultOfSuppressedMessage
        /// finds and the count sent through CountChanged.
        /// </summary>
        private static readonly Dictionary<string, MessageResult> SuppressedMessageBoxesToReturnValue = new Dictionary<string, MessageResult>();
        /// <summary>
        /// Side map filled by SuppressMessage and LoadSuppressedMessages, but not by
        /// ReSuppressMessage.
        /// </summary>
        private static readonly Dictionary<string, MessageBoxButtons> SuppressedMessageBoxesToMessageBoxButtons = new Dictionary<string, MessageBoxButtons>();
        /// <summary>
        /// Holds the full message text in compressed form; GetMessageText decompresses it.
        /// </summary>
        private static readonly Dictionary<string, string> SuppressedMessageBoxesToMessage = new Dictionary<string, string>();
        /// <summary>
        /// Holds the icon as a name string; GetMessageIcon maps it back to a MessageBoxIcon.
        /// </summary>
        private static readonly Dictionary<string, string> SuppressedMessageBoxesToIcon = new Dictionary<string, string>();
        protected static bool IsRunningInDesigner
        {
            get
            {
                return DesignerEnvironment.IsRunningInDesigner;
            }
        }

        /// <summary>
        /// Runs once before the type is first used; outside the designer it fetches the resource
        /// manager from the application's root services.
        /// </summary>
        static XMessageBox()
        {
            if (!IsRunningInDesigner)
            {
                ResourceManager = com.mivenia.framework.common.Application.Instanz.GetRootService<IResourceManager>();
            }
        }

        /// <summary>
        /// Builds a new list on each call by splitting every key at MapSeparator and decompressing
        /// both halves. The second half is only the trimmed first line, not the full text, and the
        /// order follows dictionary enumeration.
        /// </summary>
        public static List<MessageTopic> SuppressedMessages
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    var result = new List<MessageTopic>();
                    foreach (var key in SuppressedMessageBoxesToReturnValue.Keys)
                    {
                        var messageKeys = key.Split(MapSeparator);
                        var messageTopic = new MessageTopic(Compressor.DecompressString(messageKeys[0]), Compressor.DecompressString(messageKeys[1]));
                        result.Add(messageTopic);
                    }
                    return result;
                }
            }
        }

        /// <summary>
        /// Merges entries from the file into the registry: an entry with an existing key overwrites
        /// it, other entries are kept and nothing is cleared. A missing file is only logged.
        /// </summary>
        public static void LoadSuppressedMessages(string filename)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (File.Exists(filename))
                {
                    Logger.Info("Reading suppressed messageFirstLine file: '" + filename + "'");
                    using (TextReader text = new StreamReader(filename))
                    {
                        string line;
                        // Each line reads key~result~buttons~icon~text, as StoreSuppressedMessages
                        // writes it. A line with fewer than five fields, or a key without
                        // MapSeparator, throws IndexOutOfRangeException out of the method, and
                        // entries read before that line stay in place.
                        while ((line = text.ReadLine()) != null)
                        {
                            var parts = line.Split(FileSeparator);
                            var buttonParts = parts[0].Split(MapSeparator);
                            // Decompressing and recompressing each half rebuilds the key in the
                            // form CompressString produces now, so keys built at runtime by
                            // SuppressMessage match it.
                            parts[0] = Compressor.CompressString(Compressor.DecompressString(buttonParts[0])) + MapSeparator + Compressor.CompressString(Compressor.DecompressString(buttonParts[1]));
                            SuppressedMessageBoxesToReturnValue[parts[0]] = Converter.ConvertFrom<MessageResult>(parts[1]);
                            SuppressedMessageBoxesToMessageBoxButtons[parts[0]] = Converter.ConvertFrom<MessageBoxButtons>(parts[2]);
                            // The icon name and the compressed text are stored exactly as read,
                            // with no conversion.
                            SuppressedMessageBoxesToIcon[parts[0]] = parts[3];
                            SuppressedMessageBoxesToMessage[parts[0]] = parts[4];
                        }
                    }
                }
                else
                {
                    Logger.Info("Tried to read suppressed messageFirstLine file: " + filename + " but it does not exist");
                }
                // Reports the count even when the file was missing.
                OnCountChanged(SuppressedMessageBoxesToReturnValue.Count);
            }
        }

        /// <summary>
        /// Overwrites the file. It iterates the return-value keys and reads the same key from the
        /// other three maps, so each such key must be present there too, or the indexer throws
        /// KeyNotFoundException and only the lines written before it end up in the file.
        /// </summary>
        public static void StoreSuppressedMessages(string filename)
        {
            using (LogManager.GetTracer(Logger))
            {
                Logger.Info("Storing suppressed messageFirstLine file: '" + filename + "'");
                using (TextWriter text = new StreamWriter(filename))
                {
                    foreach (string key in SuppressedMessageBoxesToReturnValue.Keys)
                    {
                        // Result and buttons are written with ToString and read back with
                        // Converter.ConvertFrom; the message field is already compressed, so it is
                        // written as is.
                        text.WriteLine(key + FileSeparator + SuppressedMessageBoxesToReturnValue[key].ToString() + FileSeparator + SuppressedMessageBoxesToMessageBoxButtons[key].ToString() + FileSeparator + SuppressedMessageBoxesToIcon[key] + FileSeparator + SuppressedMessageBoxesToMessage[key]);
                    }
                }
            }
        }

        /// <summary>
        /// Only the trimmed first line of message goes into the key, so two messages with the same
        /// caption and first line share one entry and the later call overwrites it. For example,
        /// "Save failed\nDisk full" and "Save failed \nAccess denied" map to the same key.
        /// </summary>
        public static void SuppressMessage(string caption, string message, MessageResult storedResult, MessageBoxButtons availableButtons, string msgBoxIcon)
        {
            using (LogManager.GetTracer(Logger))
            {
                Logger.Info("Message: '" + message + "' with topic '" + caption + "' was suppressed with returnvalue: '" + storedResult.ToString());
                // Splits on '\n' only; a '\r' ending the first line is then removed by Trim.
                var msgParts = message.Split('\n');
                var captionKey = Compressor.CompressString(caption);
                var cleanMessage = Compressor.CompressString(msgParts[0].Trim());
                // The full, untrimmed message is stored for GetMessageText.
                var compressedMessage = Compressor.CompressString(message);
                var key = captionKey + MapSeparator + cleanMessage;
                SuppressedMessageBoxesToReturnValue[key] = storedResult;
                SuppressedMessageBoxesToMessageBoxButtons[key] = availableButtons;
                SuppressedMessageBoxesToMessage[key] = compressedMessage;
                SuppressedMessageBoxesToIcon[key] = msgBoxIcon;
                OnCountChanged(SuppressedMessageBoxesToReturnValue.Count);
            }
        }

        /// <summary>
        /// Changes only the stored result. No splitting or trimming happens here, so
        /// messageFirstLine must already be the trimmed first line to hit an existing key. A new
        /// key gains an entry only in the return-value map.
        /// </summary>
        public static void ReSuppressMessage(string caption, string messageFirstLine, MessageResult storedResult)
        {
            using (LogManager.GetTracer(Logger))
            {
                Logger.Info("Message: '" + messageFirstLine + "' with topic '" + caption + "' was suppressed with returnvalue: '" + storedResult.ToString());
                var cleanMessage = Compressor.CompressString(caption);
                var captionKey = Compressor.CompressString(messageFirstLine);
                // Despite the local names, the key is the compressed caption followed by the
                // compressed first line, the same order that SuppressMessage uses.
                var key = cleanMessage + MapSeparator + captionKey;
                SuppressedMessageBoxesToReturnValue[key] = storedResult;
                OnCountChanged(SuppressedMessageBoxesToReturnValue.Count);
            }
        }

        /// <summary>
        /// Builds the key the same way as SuppressMessage, so any message with the same caption and
        /// first line matches. On a hit it returns true with the stored result converted to
        /// DialogResult. On a miss it returns false with DialogResult.OK, so callers must check the
        /// return value before using result.
        /// </summary>
        public static bool GetDialogResultOfSuppressedMessage(string caption, string message, out DialogResult result)
        {
            using (LogManager.GetTracer(Logger))
            {
                var msgParts = message.Split('\n');
                var captionKey = Compressor.CompressString(caption);
                var cleanMessage = Compressor.CompressString(msgParts[0].Trim());
                var key = captionKey + MapSeparator + cleanMessage;

                if (SuppressedMessageBoxesToReturnValue.ContainsKey(key))
                {
                    var buttontext = SuppressedMessageBoxesToReturnValue[key];
                    result = Converter.ConvertTo<DialogResult>(buttontext);
                    return true;
                }
                result = DialogResult.OK;
                return false;
            }
        }

        /// <summary>
        /// Expects the first line exactly as it went into the key, for instance from a
        /// SuppressedMessages pair; an unknown key throws KeyNotFoundException. The following
        /// getters behave the same way.
        /// </summary>
        public static MessageResult GetMessageResult(string caption, string messageFirstLine)
        {
            using (LogManager.GetTracer(Logger))
            {
                var captionKey = Compressor.CompressString(caption);
                var cleanMessage = Compressor.CompressString(messageFirstLine);
                return SuppressedMessageBoxesToReturnValue[captionKey + MapSeparator + cleanMessage];
            }
        }

        /// <summary>
        /// Reads the buttons side map, so it also throws for a key that exists only in the
        /// return-value map, such as one that ReSuppressMessage added alone.
        /// </summary>
        public static MessageBoxButtons GetMessageButtons(string caption, string messageFirstLine)
        {
            using (LogManager.GetTracer(Logger))
            {
                var captionKey = Compressor.CompressString(caption);
                var cleanMessage = Compressor.CompressString(messageFirstLine);
                return SuppressedMessageBoxesToMessageBoxButtons[captionKey + MapSeparator + cleanMessage];
            }
        }

        /// <summary>
        /// Null or empty stored text is returned unchanged instead of being decompressed.
        /// </summary>
        public static string GetMessageText(string caption, string messageFirstLine)
        {
            using (LogManager.GetTracer(Logger))
            {
                var captionKey = Compressor.CompressString(caption);
                var cleanMessage = Compressor.CompressString(messageFirstLine);
                var text = SuppressedMessageBoxesToMessage[captionKey + MapSeparator + cleanMessage];
                if (!string.IsNullOrEmpty(text))
                {
                    text = Compressor.DecompressString(text);
                }
                return text;
            }
        }

        /// <summary>
        /// Folds the icon name aliases: "Error", "Stop" and "Hand" give Hand; "Information" and
        /// "Asterisk" give Asterisk; "Warning" and "Exclamation" give Exclamation. Matching is
        /// case-sensitive, so "warning" falls through, and a missing key throws
        /// KeyNotFoundException.
        /// </summary>
        public static MessageBoxIcon GetMessageIcon(string caption, string messageFirstLine)
        {
            using (LogManager.GetTracer(Logger))
            {
                var captionKey = Compressor.CompressString(caption);
                var cleanMessage = Compressor.CompressString(messageFirstLine);
                var icon = SuppressedMessageBoxesToIcon[captionKey + MapSeparator + cleanMessage];
                if (icon != null)
                {
                    switch (icon)
                    {
                        case "Asterisk":
                            return MessageBoxIcon.Asterisk;
                        case "Error":
                            return MessageBoxIcon.Hand;
                        case "Exclamation":
                            return MessageBoxIcon.Exclamation;
                        case "Hand":
                            return MessageBoxIcon.Hand;
                        case "Information":
                            return MessageBoxIcon.Asterisk;
                        case "None":
                            return MessageBoxIcon.None;
                        case "Question":
                            return MessageBoxIcon.Question;
                        case "Stop":
                            return MessageBoxIcon.Hand;
                        case "Warning":
                            return MessageBoxIcon.Exclamation;
                    }
                }

                // Reached only for a null or unmatched name, because each matched name returns
                // from inside the switch; the result falls back to None.
                Logger.Error("Unbekanntes Icon: " + icon);
                return MessageBoxIcon.None;
            }
        }

        /// <summary>
        /// Clears only the return-value map, so SuppressedMessages, StoreSuppressedMessages and
        /// GetDialogResultOfSuppressedMessage treat every message as unsuppressed. The side maps
        /// keep their entries until a later SuppressMessage or load with the same key overwrites
        /// them.
        /// </summary>
        public static void UnSuppressAllMessages()
        {
            using (LogManager.GetTracer(Logger))
            {
                // The count is logged before the map is cleared.
                Logger.Info("All " + SuppressedMessageBoxesToReturnValue.Count + " Messages have been activated successfully.");
                SuppressedMessageBoxesToReturnValue.Clear();
                OnCountChanged(0);
            }
        }

        /// <summary>
        /// Builds the key as SuppressMessage does and removes it from all four maps. An unknown key
        /// only logs a warning, and CountChanged fires in both cases.
        /// </summary>
        public static void UnSuppressMessage(string caption, string message)
        {
            using (LogManager.GetTracer(Logger))
            {
                var msgParts = message.Split('\n');
                var captionKey = Compressor.CompressString(caption);
                var msg = Compressor.CompressString(msgParts[0].Trim());
                var key = captionKey + MapSeparator + msg;
                if (SuppressedMessageBoxesToReturnValue.ContainsKey(key))
                {
                    Logger.Info("Message: '" + message + "' with topic '" + caption + "' was unsuppressed.");
                    SuppressedMessageBoxesToReturnValue.Remove(key);
                    SuppressedMessageBoxesToIcon.Remove(key);
                    SuppressedMessageBoxesToMessage.Remove(key);
                    SuppressedMessageBoxesToMessageBoxButtons.Remove(key);
                }
                else
                {
                    Logger.Warn("Message: '" + message + "' with topic '" + caption + "' is currently not suppressed!");
                }
                OnCountChanged(SuppressedMessageBoxesToReturnValue.Count);
            }
        }

        /// <summary>
        /// Casts the enum to an int index into XMessageBoxForm.ButtonCaptionResourceIds. It needs
        /// ResourceManager, which stays null in the designer.
        /// </summary>
        public static string TranslateButtonText(ButtonText buttonTextIndex)
        {
            return ResourceManager.GetLabel(XMessageBoxForm.ButtonCaptionResourceIds[Convert.ToInt32(buttonTextIndex)]);
        }

        /// <summary>
        /// Takes a percentage from 20 to 100 inclusive, and values outside that range are ignored
        /// without an exception. Setting 75 stores 0.75 and reads back as 75; setting 10 keeps the
        /// previous value. The default reads as 60.
        /// </summary>
        public static int MaxWidth
        {
            get { return (int)Math.Round(_maxWidthFactor * 100);}
            set
            {
                if (value >= 20 && value <= 100)
                {
                    _maxWidthFactor = value / 100.0;
                }
            }
        }

        /// <summary>
        /// Same range and rounding as MaxWidth; the default 0.8 reads as 80.
        /// </summary>
        public static int MaxHeight
        {
            get { return (int)Math.Round(_maxHeightFactor * 100);}
            set
            {
                if (value >= 20 && value <= 100)
                {
                    _maxHeightFactor = value / 100.0;
                }
            }
        }

        /// <summary>
        /// The setter stores whatever it is given, including null.
        /// </summary>
        public static Font Font
        {
            get { return _font;}
            set { _font = value;}
        }

        /// <summary>
        /// A plain pass-through with no validation; it defaults to an empty string.
        /// </summary>
        public static string HelpUrl
        {
            get { return _helpUrl;}
            set { _helpUrl = value;}
        }

        /// <summary>
        /// Wraps the path in a link marker, so FileLink("report.txt") gives
        /// "file:&lt;report.txt&gt;".
        /// </summary>
        public static string FileLink(string file)
        {
            return "file:<" + file + ">";
        }

        #region Default-Testmethoden

        /// <summary>
        /// Overloads without an owner that take only text pass true for showMessageManager and an
        /// empty help link, while Show(owner, text) calls the six-argument ShowForm instead.
        /// </summary>
        public static DialogResult Show(string text)
        {
            return XMessageBoxForm.ShowForm(null, text, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, true, string.Empty);
        }

        /// <summary>
        /// The caller's flag replaces the default true; the help link stays empty.
        /// </summary>
        public static DialogResult Show(string text, bool showMessageManager)
        {
            return XMessageBoxForm.ShowForm(null, text, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, showMessageManager, string.Empty);
        }

        public static DialogResult Show(string text, bool showMessageManager, string helpLink)
        {
            return XMessageBoxForm.ShowForm(null, text, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, showMessageManager, helpLink);
        }

        /// <summary>
        /// Forwards to XMessageBoxForm.Create with the same defaults as Show and returns the form.
        /// </summary>
        public static XMessageBoxForm Create(string text)
        {
            return XMessageBoxForm.Create(null, text, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        }
        
        /// <summary>
        /// Passes no showMessageManager or help link, so those are left to the six-argument
        /// ShowForm overload.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, string text)
        {
            return XMessageBoxForm.ShowForm(owner, text, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(IWin32Window owner, string text, bool showMessageManager)
        {
            return XMessageBoxForm.ShowForm(owner, text, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, showMessageManager, string.Empty);
        }

        public static DialogResult Show(IWin32Window owner, string text, bool showMessageManager, string helpLink)
        {
            return XMessageBoxForm.ShowForm(owner, text, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, showMessageManager, helpLink);
        }

        public static XMessageBoxForm Create(IWin32Window owner, string text)
        {
            return XMessageBoxForm.Create(owner, text, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        }
        
        /// <summary>
        /// Text comes before caption, as in MessageBox.Show; buttons, icon and default button keep
        /// their defaults.
        /// </summary>
        public static DialogResult Show(string text, string caption)
        {
            return XMessageBoxForm.ShowForm(null, text, caption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(string text, string caption, bool showMessageManager)
        {
            return XMessageBoxForm.ShowForm(null, text, caption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, showMessageManager, string.Empty);
        }

        public static DialogResult Show(string text, string caption, bool showMessageManager, string helpLink)
        {
            return XMessageBoxForm.ShowForm(null, text, caption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, showMessageManager, helpLink);
        }

        public static XMessageBoxForm Create(string text, string caption)
        {
            return XMessageBoxForm.Create(null, text, caption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        }
        
        /// <summary>
        /// Same defaults as the caption-only overload, with the owner passed through.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, string text, string caption)
        {
            return XMessageBoxForm.ShowForm(owner, text, caption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, bool showMessageManager)
        {
            return XMessageBoxForm.ShowForm(owner, text, caption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, showMessageManager, string.Empty);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, bool showMessageManager, string helpLink)
        {
            return XMessageBoxForm.ShowForm(owner, text, caption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, showMessageManager, helpLink);
        }

        public static XMessageBoxForm Create(IWin32Window owner, string text, string caption)
        {
            return XMessageBoxForm.Create(owner, text, caption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        }
        
        /// <summary>
        /// The caller now chooses the buttons; the icon stays None and Button1 stays the default
        /// button.
        /// </summary>
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
        {
            return XMessageBoxForm.ShowForm(null, text, caption, buttons, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, bool showMessageManager)
        {
            return XMessageBoxForm.ShowForm(null, text, caption, buttons, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, showMessageManager, string.Empty);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, bool showMessageManager, string helpLink)
        {
            return XMessageBoxForm.ShowForm(null, text, caption, buttons, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, showMessageManager, helpLink);
        }

        public static XMessageBoxForm Create(string text, string caption, MessageBoxButtons buttons)
        {
            return XMessageBoxForm.Create(null, text, caption, buttons, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        }
        
        /// <summary>
        /// Owner variant of the buttons overload; a null owner behaves like the ownerless
        /// overloads.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons)
        {
            return XMessageBoxForm.ShowForm(owner, text, caption, buttons, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, bool showMessageManager)
        {
            return XMessageBoxForm.ShowForm(owner, text, caption, buttons, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, showMessageManager, string.Empty);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, bool showMessageManager, string helpLink)
        {
            return XMessageBoxForm.ShowForm(owner, text, caption, buttons, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, showMessageManager, helpLink);
        }

        public static XMessageBoxForm Create(IWin32Window owner, string text, string caption, MessageBoxButtons buttons)
        {
            return XMessageBoxForm.Create(owner, text, caption, buttons, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        }
        
        /// <summary>
        /// The icon is passed through, and the default button is still Button1.
        /// </summary>
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return XMessageBoxForm.ShowForm(null, text, caption, buttons, icon, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, bool showMessageManager)
        {
            return XMessageBoxForm.ShowForm(null, text, caption, buttons, icon, MessageBoxDefaultButton.Button1, showMessageManager, string.Empty);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, bool showMessageManager, string helpLink)
        {
            return XMessageBoxForm.ShowForm(null, text, caption, buttons, icon, MessageBoxDefaultButton.Button1, showMessageManager, helpLink);
        }

        public static XMessageBoxForm Create(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return XMessageBoxForm.Create(null, text, caption, buttons, icon, MessageBoxDefaultButton.Button1);
        }
        
        /// <summary>
        /// Owner, buttons and icon come from the caller; only the default button is fixed.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return XMessageBoxForm.ShowForm(owner, text, caption, buttons, icon, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, bool showMessageManager)
        {
            return XMessageBoxForm.ShowForm(owner, text, caption, buttons, icon, MessageBoxDefaultButton.Button1, showMessageManager, string.Empty);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, bool showMessageManager, string helpLink)
        {
            return XMessageBoxForm.ShowForm(owner, text, caption, buttons, icon, MessageBoxDefaultButton.Button1, showMessageManager, helpLink);
        }

        public static XMessageBoxForm Create(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return XMessageBoxForm.Create(owner, text, caption, buttons, icon, MessageBoxDefaultButton.Button1);
        }
        
        /// <summary>
        /// From here on, every MessageBox-style parameter comes from the caller.
        /// </summary>
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            return XMessageBoxForm.ShowForm(null, text, caption, buttons, icon, defaultButton);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, bool showMessageManager)
        {
            return XMessageBoxForm.ShowForm(null, text, caption, buttons, icon, defaultButton, showMessageManager, string.Empty);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, bool showMessageManager, string helpLink)
        {
            return XMessageBoxForm.ShowForm(null, text, caption, buttons, icon, defaultButton, showMessageManager, helpLink);
        }

        public static XMessageBoxForm Create(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            return XMessageBoxForm.Create(null, text, caption, buttons, icon, defaultButton);
        }
        
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            return XMessageBoxForm.ShowForm(owner, text, caption, buttons, icon, defaultButton);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, bool showMessageManager)
        {
            return XMessageBoxForm.ShowForm(owner, text, caption, buttons, icon, defaultButton, showMessageManager, string.Empty);
        }

        /// <summary>
        /// The fullest overload; each Show above is this call with fixed values for some arguments.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, bool showMessageManager, string helpLink)
        {
            return XMessageBoxForm.ShowForm(owner, text, caption, buttons, icon, defaultButton, showMessageManager, helpLink);
        }

        /// <summary>
        /// The Create overloads never take showMessageManager or a help link, unlike the matching
        /// Show overloads.
        /// </summary>
        public static XMessageBoxForm Create(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            return XMessageBoxForm.Create(owner, text, caption, buttons, icon, defaultButton);
        }
        #endregion
    }
}
