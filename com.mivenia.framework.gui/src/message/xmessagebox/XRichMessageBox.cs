/*
 * Rich text box that records each inserted link as its start index and text. A mouse click is
 * mapped to a character index and raises LinkClicked for the first recorded link covering it.
 * Assigning Text forgets all links, because their positions no longer apply to the new text.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace com.mivenia.framework.gui.message.xmessagebox
{
    /// <summary>
    /// Nachrichtentext der XMessageBox: eingefügte Links werden blau unterstrichen dargestellt und
    /// lösen beim Anklicken LinkClicked mit ihrem Text aus.
    /// </summary>
    public class XRichMessageBox : RichTextBox
    {
        private readonly List<KeyValuePair<int, string>> _links = new List<KeyValuePair<int, string>>();

        public override string Text
        {
            get { return base.Text; }
            set
            {
                _links.Clear();
                base.Text = value;
            }
        }

        /// <summary>
        /// Fügt den Link an der Einfügemarke ein.
        /// </summary>
        public void InsertLink(string text)
        {
            int start = SelectionStart;
            // Inserts the text at the caret, replacing any current selection.
            SelectedText = text;
            Select(start, text.Length);
            SelectionColor = Color.Blue;
            SelectionFont = new Font(Font, FontStyle.Underline);
            // Moves the caret past the link and resets color and font, so text inserted afterwards
            // is not drawn as a link.
            Select(start + text.Length, 0);
            SelectionColor = ForeColor;
            SelectionFont = Font;
            _links.Add(new KeyValuePair<int, string>(start, text));
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            int index = GetCharIndexFromPosition(e.Location);
            foreach (KeyValuePair<int, string> link in _links)
            {
                // The range is half-open. For example, a four-character link starting at 10 covers
                // indices 10 to 13.
                if (index >= link.Key && index < link.Key + link.Value.Length)
                {
                    OnLinkClicked(new LinkClickedEventArgs(link.Value));
                    return;
                }
            }
        }
    }
}
