using System.Windows.Forms;

using com.mivenia.family.businessobjects.person.verwandschaft;
using com.mivenia.family.businessobjects.person.namen;
using com.mivenia.family.businessobjects.person.addresses;
using com.mivenia.framework.common.serializing;
using com.mivenia.family.service.nachrichtendienst;
using com.mivenia.family.businessobjects.camera;
using com.mivenia.family.service.picdb;
using com.mivenia.framework.gui.databinding.interfaces;
using com.mivenia.framework.states.winforms;
using com.mivenia.family.businessobjects;
using com.mivenia.framework.gui.databinding;
using com.mivenia.family.businessobjects.person.ereignis.name;
using com.mivenia.family.businessobjects.person.verwandschaft.partner;
using com.mivenia.family.businessobjects.bindingsources;
using com.mivenia.family.businessobjects.location;
using com.mivenia.family.businessobjects.person;
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.interfaces;
using miveniaVcard;
using com.mivenia.family.enumerations;
using com.mivenia.family.service.globals;
using com.mivenia.family.webextern.quickdownload.layout;
using com.mivenia.framework.common.exceptions;
using com.mivenia.framework.gui.dialog;
using com.mivenia.framework.gui.dialog.bausteine;
using com.mivenia.framework.gui.service.interfaces;
using com.mivenia.framework.serialization.aufgabe;
using com.mivenia.family.businessobjects.common;
using com.mivenia.framework.gui.extensions;
using com.mivenia.family.common.photo;
using com.mivenia.family.webextern.quickdownload;
using com.mivenia.framework.gui.databinding.bindingsource;
using com.mivenia.family.service.services.interfaces;
using com.mivenia.family.webextern.quickdownload.events;
using com.mivenia.framework.gui.databinding.args;
using com.mivenia.framework.gui.beziehungsbuchung;
using DlgGedcomPerson = com.mivenia.family.webextern.gedcom.dialog.DlgPerson;
using com.mivenia.family.webextern.quickdownload.id;
using static com.mivenia.framework.gui.dialog.ImageUtilities;
using com.mivenia.framework.common;
using com.mivenia.family.webextern.quickdownload.places;
using com.mivenia.family.webextern.quickdownload.events.tree;
using com.mivenia.family.service.logging;
using DlgCoverstImages = com.mivenia.family.webextern.quickdownload.covers.DlgCoverstImages;
using com.mivenia.framework.common.prog;
 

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
            bsb = false;
            // The flag is reset first so that it is cleared even when the dialog is already
            // closing; only the refresh is skipped for a disposed dialog.
            if (IsDisposed || Disposing)
                return;
            // The dialog refresh runs only while the form and its controls still exist.
            ccv();
        }

        void SetAdressControls(IImageProvider p)
        {
            // The address picture gets the same context menu and resources as the portrait and
            // event pictures; the passed provider is not used here.
            cfx(cag).ConfigureContextMenu
                (cct(), ResourceManager);
        }
        
        void SetImageControls(IImageProvider p)
        {
            // The portrait picture gets its context menu from the dialog's resource manager; the
            // passed provider is not used here.
            cfx(bsk).ConfigureContextMenu
                (cct(), ResourceManager);
        }

        void SetEventControls(IImageProvider p)
        {
            // The event picture gets the same context menu setup as the portrait and address
            // pictures.
            cfx(bzr).ConfigureContextMenu
              (cct(), ResourceManager);
        }
        /// <summary>
        /// The dialog's error display is exposed so that other parts can report validation errors
        /// on it.
        /// </summary>
        IMiveniaErrorProvider GetErrorProvider() => ErrorProvider;
    }
}
