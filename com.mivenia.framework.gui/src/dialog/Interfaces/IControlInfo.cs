using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using System.Drawing;
using com.mivenia.framework.common.validation;

namespace com.mivenia.framework.gui.dialog.Interfaces
{
    /// <summary>
    /// Contains all of Data for the InfoPanel displays
    /// </summary>
    public interface IControlInfo
    {
        /// <summary>
        /// Returns the primary ControlText for helping.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
        string HelpText
        {
            get;
        }

        /// <summary>
        /// Returns the error text for useinfo panel.
        /// </summary>
        string ErrorText
        {
            // These texts are settable so that validation can write what the info panel shows,
            // unlike the read-only HelpText.
            get;
            set;
        }

        /// <summary>
        /// Returns the warning for useinfo panel.
        /// </summary>
        string WarningText
        {
            get;
            set;
        }

        /// <summary>
        /// Returns the info for useinfo panel.
        /// </summary>
        string InfoText
        {
            get;
            set;
        }

        /// <summary>
        /// Text, describing the fields purpose
        /// e.g. "Last name"
        /// </summary>
        string ControlCaption
        {
            get;
            set;
        }

        /// <summary>
        /// The tipp, associated in the multimedia
        /// application base
        /// </summary>
        int ApplicationTipp
        {
            // This is an int id, the same kind that InfoPanelTippRequestedEvent carries.
            get;
        }

        /// <summary>
        /// Severity is settable alongside the texts, whereas BackColor stays read-only.
        /// </summary>
        Severity Severity
        {
            get;
            set;
        }

        Color BackColor
        {
            get;
        }
    }
}
