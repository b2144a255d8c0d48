using System.Linq;
using System.Windows.Forms;

using com.mivenia.family.businessobjects.person.addresses;
using com.mivenia.framework.common.serializing;
using com.mivenia.family.service.picdb;
using com.mivenia.framework.gui.databinding.interfaces;
using com.mivenia.framework.gui.databinding;
using com.mivenia.family.businessobjects.person.verwandschaft.partner;
using com.mivenia.family.businessobjects.location;
using com.mivenia.family.businessobjects.person;
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.interfaces;
using com.mivenia.framework.gui.command;
using com.mivenia.framework.gui.dialog;
using com.mivenia.framework.gui.dialog.bausteine;
using com.mivenia.family.businessobjects.common;
using com.mivenia.framework.common;
 

namespace com.mivenia.family.dialog.anwendungsdialog.person
{
    /// <summary>
    /// Klasse erlaubt das Bearbeiten von personenbezogenen Daten, inklusive der Möglichkeit, das Foto ohne Aufwand zu ändern.
    /// </summary>
    public sealed partial class DlgPerson : CheckDirtyDialog, IPersonCommand
    {
        /// <summary>
        /// Personen Event Datagridview
        /// </summary>
        private sealed class EventDataGridView : DataGridView
        {
            /// <summary>
            /// Flicker during scrolling and repainting of the event grid is reduced by painting
            /// into an off-screen buffer.
            /// </summary>
            public EventDataGridView()
            {                
                DoubleBuffered = true;                
            }
        }

        /// <summary>
        /// Default Werte setzen
        /// </summary>
        void ResetFlags()
        {
            // The flag returns to its default value whenever this method is called.
            _hintEvent = false;
            // The flag is reset first so that it is cleared even when the dialog is already
            // closing; only the refresh is skipped for a disposed dialog.
            if (IsDisposed || Disposing)
                return;
            // The dialog refresh runs only while the form and its controls still exist.
            FillLastNameAutoComplete();
        }

        void SetAdressControls(IImageProvider p)
        {
            // The address picture gets the same context menu and resources as the portrait and
            // event pictures; the passed provider is not used here.
            GetPictureEditor(_pbPersonMedia).ConfigureContextMenu
                (CreatePictureContextMenu(), ResourceManager);
        }
        
        void SetImageControls(IImageProvider p)
        {
            // The portrait picture gets its context menu from the dialog's resource manager; the
            // passed provider is not used here. The picture commands (the ribbon's Personenbild items)
            // are enabled only when the person has at least one photo path.
            GetPictureEditor(_pictureBoxPerson).ConfigureContextMenu
                (CreatePictureContextMenu(), ResourceManager);
            var onePictureExists = _selectedPerson.PhotoPathes.Any();
            foreach (var commandId in PictureCommandIds())
            {
                GetCommand(commandId).Status = onePictureExists ? CommandStatus.Enabled : CommandStatus.Disabled;
            }
        }

        void SetEventControls(IImageProvider p)
        {
            // The event picture gets the same context menu setup as the portrait and address
            // pictures.
            GetPictureEditor(_pbEventImage).ConfigureContextMenu
              (CreatePictureContextMenu(), ResourceManager);
        }
        /// <summary>
        /// The dialog's error display is exposed so that other parts can report validation errors
        /// on it.
        /// </summary>
        IMiveniaErrorProvider GetErrorProvider() => ErrorProvider;
    }
}
