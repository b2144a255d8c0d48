using System;
using System.Windows.Forms;

namespace com.mivenia.framework.states.winforms{
    /// <summary>
    /// Watch a textbox for text changes.<br/>
    /// You can specify a 'content' to compare the actual text against.
    /// the trimming just trimus off the string prior to the comparison
    /// and has no effect on Begin and End
    /// </summary>
    public sealed class WinFormsTextState : AbstractWinFormsChangeState<string>{
        private readonly TextBoxBase _textBox;
        private Trimming _trim;

        /// <summary>
        /// Uses an empty text as the initial "Clean" state
        /// </summary>
        public WinFormsTextState(TextBoxBase textBox) : this(textBox,""){}

        /// <summary>
        /// Provides your own clean state rather than relying on the initial content of the text box.
        /// </summary>
        /// <param name="textBox">the textbox to watch for text changes</param>
        /// <param name="content">This is what we compare the text against to decide if there are any changes.</param>
        /// <exception cref="ArgumentNullException"> if content is null</exception>
        public WinFormsTextState(TextBoxBase textBox, string content) : base(textBox){
            // A null clean text is rejected because InternalState reads CleanContent.Length.
            if (content==null)
                throw new ArgumentNullException("content");
            _textBox = textBox;
            CleanContent = content;
            // Set after CleanContent so the first evaluation compares against the given text.
            IsEnabledInternal = InternalState;
            SubscribeToEvent(textBox,"TextChanged",HandleTextChange);
        }
        /// <summary>
        /// Designed to make sure there are no spaces in the comparison between the content and the text of the text box. <br/>
        /// Default is <see cref="Trimming.None"/>
        /// Note: This has no effect on <see cref="IWinFormsChangeState.Begin"/> or <see cref="IWinFormsChangeState.Undo"/> and
        /// probably should not be used with them
        /// </summary>
        public Trimming  TrimControlText {
            get { return _trim; }
            set { _trim = value; }
        }

        public override Control WatchedControl{
            get { return _textBox; }
        }
        #region -- state stuff --
        protected override string DisplayedContent {
            get { return _textBox.Text; }
            set { _textBox.Text = value; }
        }

        protected override bool InternalState{
            get{
                string controlText = GetTextFromControl();
                // With an empty clean text, whitespace trimmed away by TrimControlText also counts
                // as clean; with Start trimming, "  " is clean.
                if (CleanContent.Length == 0){
                    //we don't want to leave the dirty when it's basically a blank box
                    return controlText.Length == 0;
                }
                // Ordinal, case-sensitive comparison: "Abc" against "abc" is dirty.
                return CleanContent.Equals(controlText);
            }
        }

        protected override void SetReason(){
            ChangeReasonInternal = _textBox;
        }
        #endregion

        #region -- events --

        private void HandleTextChange(object sender, EventArgs args){
            CheckStateChange();
        }

        #endregion

        #region -- helper stuff --

        private string GetTextFromControl()
        {
            var ret = _textBox.Text;
            // Normalizes null Text to "" so the Length checks above never see null.
            if (string.IsNullOrEmpty(ret))
                return "";
            // Only the compared copy is trimmed; the text box content is never changed.
            switch (_trim){
                case Trimming.None: return ret;
                case Trimming.Start: return ret.TrimStart();
                case Trimming.End: return ret.TrimEnd();
                case Trimming.StartAndEnd: return ret.Trim();
                // Only reachable with a value cast outside the Trimming enum.
                default: throw new InvalidOperationException();
            }
        }

        public enum Trimming{None,Start,End,StartAndEnd}

        #endregion
    }
}
