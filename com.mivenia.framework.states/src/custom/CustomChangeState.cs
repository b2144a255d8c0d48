using System;
using System.Windows.Forms;
using com.mivenia.framework.states.winforms;

namespace com.mivenia.framework.states.custom{
    /// <summary>
    /// Provides a basis upon which you could make your own state.
    /// Will be enabled when 'SetContents' is called with the value = 'true'
    /// </summary>
    /// <typeparam name="TContent">The thing that is being compared against to decide if things are dirty or not</typeparam>
    public abstract class CustomChangeState<TContent>: IWinFormsChangeState{
        private bool _isInitialized;
        private bool _isEnabled;

        /// <summary>
        /// Sets the initial {@link TContent content} and then calls {@link CompareToInitial}
        /// </summary>
        /// <param name="initial">If it's initial content and it sets the initial state of the 'enabled' flag</param>
        /// <param name="content">{@link TContent} The content to set</param>
        /// <see cref="CompareToInitial"/>
        protected void SetContent(bool initial, TContent content){
            // The names are crossed, but each captured value reaches the matching parameter of
            // Changing below.
            bool startEnabled = _isInitialized;
            bool startInit = _isEnabled;
            // The first initial call marks the state initialized, which by itself raises
            // StateChanged.
            if (initial){
                _isInitialized = true;
                //we don't actually start enabled, who cares. Taking care of setting 'enabled' after comparing the initial
                _isEnabled = true;
                InitializeContent(content);
            } else{
                // Before initialization this only compares; _isInitialized stays false until an
                // initial call.
                _isEnabled = CompareToInitial(content);
            }
            // The current content is stored and displayed on both paths.
            SetCurrentContent(content);
            DisplayCurrentContent();
            Changing(startInit, startEnabled);
        }

        protected abstract void InitializeContent(TContent content);

        protected abstract bool CompareToInitial(TContent content);


        protected abstract void SetCurrentContent(TContent content);

        /// <summary>
        /// Set the content as 'clean'
        /// </summary>
        protected abstract void SaveContent();

        /// <summary>
        /// Undo to the clean state. This state *was* dirty.
        /// </summary>
        protected abstract void UndoContent();

        /// <summary>
        /// Go to the previous dirty state. This state was *was* clean
        /// </summary>
        protected abstract void RedoContent();

        /// <summary>
        /// override this to display the current content in some thing if you want to
        /// </summary>
        protected virtual void DisplayCurrentContent(){}

        /// <summary>
        /// Does nothing before SetContent(true, ...), so there is no clean content yet to save to.
        /// </summary>
        public void Begin(){
            //only changes from clean if it's already initialized
            //and is currently dirty. 'begin' is called on successful save of the dirty data
            if (!_isInitialized){
                return;
            }
            var startInit = _isEnabled;
            // Saving makes the content clean, so the state becomes enabled.
            _isEnabled = true;
            SaveContent();
            // True is passed as wasInitialized because the guard proves it.
            Changing(startInit, true);
        }

        public void Undo(){
            if (!_isInitialized){
                return;
            }
            var startInit = _isEnabled;
            // Undo returns to the clean content, so the state is enabled afterwards.
            _isEnabled = true;
            UndoContent();
            DisplayCurrentContent();
            Changing(startInit, true);
        }

        public void Redo(){
            if (!_isInitialized){
                return;
            }
            var startInit = _isEnabled;
            // Redo returns to the dirty content, so the state is not enabled afterwards, and the
            // event fires only if it was clean before.
            _isEnabled = false;
            RedoContent();
            DisplayCurrentContent();
            Changing(startInit, true);
        }

        #region -- silent stuff --

        /// <summary>
        /// Stored here but never read by this class; QuitSilence only clears it.
        /// </summary>
        public bool Silent { get; set; }

        public virtual void QuitSilence(){
            Silent = false;
        }

        #endregion

        #region -- IState stuff --
        public string Name { get; set; } = null;
        public bool IsInitialized => _isInitialized;

        /// <summary>
        /// This class never reports a change reason.
        /// </summary>
        public object ChangeReason => null;

        public bool IsEnabled => _isEnabled;

        public event EventHandler StateChanged;

        /// <summary>
        /// The event fires only when the enabled flag or the initialized flag actually differs.
        /// </summary>
        private void Changing(bool wasEnabled, bool wasInitialized){
            if (StateChanged==null){
                return;
            }
            if(wasEnabled != _isEnabled || wasInitialized != _isInitialized){
                StateChanged(this, EventArgs.Empty);
            }
        }
        public abstract Control WatchedControl { get; }

        #endregion

    }
}
