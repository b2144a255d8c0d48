/*
 * Colors the text of each target control with the highlight color while the state, inverted per
 * target where requested, is enabled, and with the default color otherwise. Without explicit
 * colors the default is black and the highlight red, and changing either color repaints all
 * targets at once.
 */
using System.Drawing;
using System.Windows.Forms;

using com.mivenia.framework.common;

namespace com.mivenia.framework.states.winforms
{
    /// <summary>
    /// A state adapter allowing change of color for watched controls.
    /// </summary>
    public class WinFormsHighlightAdapter : AbstractStateAdapter<Control>
    {
        private Color _defaultColor;
        private Color _highlightColor;

        ///
        public WinFormsHighlightAdapter(IState state, Color defaultCol, Color highlightCol) : base(state)
        {
            _defaultColor = defaultCol;
            _highlightColor = highlightCol;
        }

        ///
        public WinFormsHighlightAdapter() : this(null, Color.Black, Color.Red)
        {
        }

        ///
        public WinFormsHighlightAdapter(IState state) : this(state, Color.Black, Color.Red)
        {
        }

        ///
        public Color DefaultColor
        {
            get { return _defaultColor; }
            set
            {
                _defaultColor = value;
                // Repaints all current targets right away; does nothing while no state is set.
                HandleStateChange(null, null);
            }
        }

        /// <summary>
        /// Setter for highlight color.
        /// </summary>
        public Color HighlightColor
        {
            get { return _highlightColor; }
            set
            {
                _highlightColor = value;
                // Same immediate repaint as for DefaultColor.
                HandleStateChange(null, null);
            }
        }

        ///
        protected override void AdjustInitialState(Control target, bool enabled)
        {
            ProcessStateChange(target, enabled);
        }

        ///
        protected override void ProcessStateChange(Control target, bool enabled)
        {
            // Only ForeColor is changed; the background stays as it is.
            target.ForeColor = enabled ? _highlightColor : _defaultColor;
        }
    }
}
