/*
 * Builds a form entirely in code that lists the messages XMessageBox currently suppresses. The
 * user can lift the suppression of the selected message or of all messages. After either action,
 * Fill reloads the list from XMessageBox.SuppressedMessages, so the form always shows the current
 * state.
 */
using System;
using System.Windows.Forms;

namespace com.mivenia.framework.gui.message.xmessagebox
{
    /// <summary>
    /// Listet die unterdrückten Meldungen; markierte oder alle können wieder angezeigt werden.
    /// </summary>
    public class XMessageBoxManager : Form
    {
        private readonly ListBox _messages = new ListBox { Dock = DockStyle.Fill };

        public XMessageBoxManager()
        {
            Text = "Unterdrückte Meldungen";
            Width = 560;
            Height = 360;
            StartPosition = FormStartPosition.CenterParent;
            // Right-to-left flow puts the first added button, close, at the right edge, followed
            // by the others to its left.
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            Button close = new Button { Text = "Schließen", DialogResult = DialogResult.OK };
            Button all = new Button { Text = "Alle wieder anzeigen", AutoSize = true };
            Button one = new Button { Text = "Wieder anzeigen", AutoSize = true };
            all.Click += (sender, e) => { XMessageBox.UnSuppressAllMessages(); Fill(); };
            one.Click += (sender, e) =>
            {
                // Nothing happens when no message is selected.
                if (_messages.SelectedItem is XMessageBox.MessageTopic topic)
                {
                    XMessageBox.UnSuppressMessage(topic.Topic, topic.Message);
                    Fill();
                }
            };
            buttons.Controls.AddRange(new Control[] { close, all, one });
            // The fill-docked list is added before the bottom-docked panel, so the panel claims
            // its strip first and the list does not reach under the buttons.
            Controls.Add(_messages);
            Controls.Add(buttons);
            AcceptButton = close;
            _messages.Format += (sender, e) =>
            {
                // Items stay MessageTopic objects, so SelectedItem can be cast back for
                // unsuppressing; only their display is formatted as "topic: message".
                XMessageBox.MessageTopic topic = (XMessageBox.MessageTopic)e.ListItem;
                e.Value = topic.Topic + ": " + topic.Message;
            };
            Fill();
        }

        private void Fill()
        {
            _messages.Items.Clear();
            foreach (XMessageBox.MessageTopic topic in XMessageBox.SuppressedMessages)
            {
                _messages.Items.Add(topic);
            }
        }
    }
}
