/*
 * Handles drag-and-drop onto the person dialog and passes person, event and address image commands
 * to a picture editor. Dropping a file with the FileNames.PfyExtension extension opens it through
 * ICurrentBoService. Dropping location data turns a Guid into a Location through _locationService,
 * gives that location to the event views and asks ILocationCommand to refresh its binding. Each
 * image command gets the editor for one of three picture boxes from GetPictureEditor, and the
 * event and address commands then refresh their display. NewPerson acts only after DoLeave allows
 * leaving the current record. ApplyControlInfos reloads the plus/minus control resources, attaches
 * localized help texts and then calls the base class.
 */
using com.mivenia.family.businessobjects.location;
using com.mivenia.family.businessobjects.person;
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.dialog.anwendungsdialog.person.addresses;
using com.mivenia.family.dialog.anwendungsdialog.location;
using com.mivenia.family.dialog.anwendungsdialog.common;
using com.mivenia.family.dialog.anwendungsdialog.person.events;
using com.mivenia.family.service.interfaces;
using com.mivenia.family.service.picdb;
using com.mivenia.framework.gui.date;
using com.mivenia.framework.gui.dialog;
using com.mivenia.framework.gui.dialog.bausteine;
using com.mivenia.Family.Enumerations;
using System;
using com.mivenia.framework.common.logging;
using System.Windows.Forms;
using com.mivenia.framework.gui.controls.helper;
using System.IO;
using com.mivenia.family.files;

namespace com.mivenia.family.dialog.anwendungsdialog.person
{
    /// <summary>
    /// Dialog (Ansicht und Bearbeitung) für eine einzelne Person
    /// </summary>
    public sealed partial class DlgPerson : CheckDirtyDialog, IPersonCommand
    {
        /// <summary>
        /// Opens a dropped file when its extension matches the .pfy-style extension in
        /// FileNames.PfyExtension. Any other file is ignored without a message.
        /// </summary>
        private void _gbxPersonImageBox_DragDrop( object sender , DragEventArgs e )
        {
            // The tracer is disposed when the using block ends, so the trace scope covers exactly
            // this handler. Every method below uses the same pattern.
            using ( LogManager.GetTracer( log ) )
            {
                // DragHelper pulls the file name out of the drag data. Unlike the DragEnter
                // handler, this handler does not test the name for null before checking its
                // extension.
                string filename = DragHelper.GetFilename( e );

                // Path.GetExtension returns the extension with its leading dot, for example ".pfy"
                // for "tree.pfy". The == comparison is ordinal and case-sensitive, so "TREE.PFY"
                // gives ".PFY" and does not match a lower-case constant.
                if (Path.GetExtension( filename ) == FileNames.PfyExtension)
                {
                    // If no ICurrentBoService is registered, the drop does nothing. Opening the
                    // file is left entirely to that service.
                    ICurrentBoService currentBoService = GetService<ICurrentBoService>();

                    if(currentBoService != null)
                        currentBoService.OpenFile( filename );
                }
            }
        }

        /// <summary>
        /// Sets the drag cursor effect. Move is offered only for a non-null file name with the
        /// expected extension, and None otherwise, so Windows shows a drop as allowed only when the
        /// drop handler would act on it.
        /// </summary>
        private static void _pictureBox_DragEnter( object sender , DragEventArgs e )
        {
            using (LogManager.GetTracer( log ))
            {
                string filename = DragHelper.GetFilename(e);
                
                // The null test comes first, so a drag that carries no file name gets None without
                // the extension being checked.
                e.Effect = filename != null && Path.GetExtension(filename) == FileNames.PfyExtension ? DragDropEffects.Move : DragDropEffects.None;
            }
        }

        /// <summary>
        /// Assigns a dragged location to the event shown in the dialog. The drag data carries only
        /// a Guid, which is looked up again through _locationService at drop time.
        /// </summary>
        private void _locationDragBox_DragDrop(object sender, DragEventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                // Guid.Empty marks drag data that could not be turned into a location id, and it
                // skips the service lookup.
                Guid guid = LocationDrag.DragDataToGuid(e);

                // The "as Location" cast means a lookup that returns some other object type is
                // treated like a missing location, and the drop does nothing.
                Location dragLocation = guid == Guid.Empty ? null : _locationService.GetLocation(guid) as Location;

                if(dragLocation != null)
                {
                    // The location is first stored on the event views. Only then is the location
                    // command told to update its binding for that same object, so the binding sees
                    // the new assignment.
                    EventViews.SetEventLocation(dragLocation);

                    // If no ILocationCommand service is registered, the event still gets the
                    // location, but no binding refresh happens.
                    ILocationCommand command = GetService<ILocationCommand>();

                    if (command != null)
                        command.UpdateBindingForLocation(dragLocation);
                }
            }
        }

        /// <summary>
        /// Offers Move while a known location is dragged over the box. It only checks that the
        /// lookup returns a non-null object, whereas the drop also requires a Location.
        /// </summary>
        private void _locationDragBox_DragEnter(object sender, DragEventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                Guid guid = LocationDrag.DragDataToGuid(e);

                object dragLocation = guid == Guid.Empty ? null : _locationService.GetLocation(guid);

                // When the Guid is empty or unknown, e.Effect is left as it is rather than set to
                // None here.
                if (dragLocation != null)
                {
                    e.Effect = DragDropEffects.Move;
                }
            }
        }

        /// <summary>
        /// Neue Person erstellen, auswählen und bei Bedarf speichern
        /// </summary>
        public void NewPerson()
        {
            // Starts a new, empty Person only if the current record may be left. The display is
            // then refreshed and the keyboard focus placed for typing.
            using ( LogManager.GetTracer( log ) )
            {
                bool shouldBeReloaded;
                // DoLeave decides whether the dialog may move away from the current person. When
                // it returns false, nothing changes. Its shouldBeReloaded output is not used here.
                if ( DoLeave( out shouldBeReloaded ) )
                {
                    // The new Person is passed to the person service as the selected person. The
                    // address state and event display are refreshed only after this, so they
                    // reflect the empty record.
                    _personService.OnNewPersonSelected( new Person() );
                    UpdateAddressState();
                    OnAfterEventDisplayed();
                    // Focus goes to the first-name box last, after all refreshes, so a later
                    // refresh cannot move it elsewhere.
                    _txtFirstName.Focus();
                }
            }
        }

        /// <summary>
        /// Only switches the sub-panel to the events tab, with no data reload here.
        /// </summary>
        public void SwitchToEvents()
        {
            using (LogManager.GetTracer(log))
            {
                SelectSubPanel(DlgPersonTabs.Events);
            }
        }

        /// <summary>
        /// Only switches the sub-panel to the addresses tab, with no data reload here.
        /// </summary>
        public void SwitchToAddresses()
        {
            using (LogManager.GetTracer(log))
            {
                SelectSubPanel(DlgPersonTabs.Addresses);
            }
        }

        /// <summary>
        /// Person image commands all act on the image box _pictureBoxPerson. Unlike the event and address
        /// commands, they are not followed by a refresh call here.
        /// </summary>
        public void AddPersonImage()
        {
            using (LogManager.GetTracer(log))
            {
                // SelectNewImage receives a factory that builds the lookup from the editor's image
                // and message services. The "as IPerson" cast passes null to LookupPortrait when
                // the supplied object does not implement IPerson.
                GetPictureEditor(_pictureBoxPerson).SelectNewImage(( imageService,messageService ) => new LookupPortrait(imageService as IPerson,messageService));
            }
        }

        public void RemovePersonImage()
        {
            using (LogManager.GetTracer(log))
            {
                // Removes the image from the person picture box's editor. No refresh of other
                // parts of the dialog follows.
                GetPictureEditor(_pictureBoxPerson).ImageRemove();
            }
        }

        public void CutPersonImage()
        {
            using (LogManager.GetTracer(log))
            {
                // The string passed to the cut, reset and rotate calls is a resource-style key
                // handed to the editor. This method does not show how the editor uses it.
                GetPictureEditor(_pictureBoxPerson).ImageCutToSize("Path.CutPersonImage");
            }
        }

        public void ResetPersonImageCut()
        {
            using (LogManager.GetTracer(log))
            {
                GetPictureEditor(_pictureBoxPerson).ImageRemoveCut("Path.ResetPersonImageCut");
            }
        }

        public void RotatePersonImageLeft()
        {
            using (LogManager.GetTracer(log))
            {
                GetPictureEditor(_pictureBoxPerson).RotateImageLeft("Path.RotatePersonImageLeft");
            }
        }

        public void RotatePersonImageRight()
        {
            using (LogManager.GetTracer(log))
            {
                GetPictureEditor(_pictureBoxPerson).RotateImageRight("Path.RotatePersonImageLeft");
            }
        }

        /// <summary>
        /// Every event image command acts on the image box _pbEventImage and then calls OnAfterEventDisplayed, so
        /// the event display follows each change.
        /// </summary>
        public void AddEventImage()
        {
            using (LogManager.GetTracer(log))
            {
                // Builds a LookupEvent from the image service cast to IPersonEvent. A null is
                // passed when that cast fails.
                GetPictureEditor(_pbEventImage).SelectNewImage(( imageService,messageService ) => new LookupEvent(imageService as IPersonEvent,messageService));
                // Runs after the editor call returns, so the event display picks up the changed
                // image.
                OnAfterEventDisplayed();
            }
        }

        public void RemoveEventImage()
        {
            using (LogManager.GetTracer(log))
            {
                // Each event image method follows the same two steps: act on _pbEventImage, then
                // call OnAfterEventDisplayed.
                GetPictureEditor(_pbEventImage).ImageRemove();
                OnAfterEventDisplayed();
            }
        }

        public void CutEventImage()
        {
            using (LogManager.GetTracer(log))
            {
                GetPictureEditor(_pbEventImage).ImageCutToSize("Path.CutEventImage");
                OnAfterEventDisplayed();
            }
        }

        public void ResetEventImageCut()
        {
            using (LogManager.GetTracer(log))
            {
                GetPictureEditor(_pbEventImage).ImageRemoveCut("Path.ResetEventImageCut");
                OnAfterEventDisplayed();
            }
        }

        public void RotateEventImageLeft()
        {
            using (LogManager.GetTracer(log))
            {
                GetPictureEditor(_pbEventImage).RotateImageLeft("Path.RotateEventImageLeft.PersTab");
                OnAfterEventDisplayed();
            }
        }

        public void RotateEventImageRight()
        {
            using (LogManager.GetTracer(log))
            {
                GetPictureEditor(_pbEventImage).RotateImageRight("Path.RotateEventImageLeft.PersTab");
                OnAfterEventDisplayed();
            }
        }

        /// <summary>
        /// Every address image command acts on the image box _pbPersonMedia and then calls
        /// UpdateAddressState, so the address display follows each change.
        /// </summary>
        public void AddAddressImage()
        {
            using (LogManager.GetTracer(log))
            {
                // Unlike the person and event lookups, LookupAddressImages receives the image
                // service without a cast.
                GetPictureEditor(_pbPersonMedia).SelectNewImage( ( imageService,messageService ) => new LookupAddressImages(imageService,messageService));
                // Refreshes the address display after the editor call. Every address image command
                // calls this, so the order of editor call first and refresh second matters in all
                // of them.
                UpdateAddressState();
            }
        }

        public void RemoveAddressImage()
        {
            using (LogManager.GetTracer(log))
            {
                GetPictureEditor(_pbPersonMedia).ImageRemove();
                UpdateAddressState();
            }
        }

        public void CutAddressImage()
        {
            using (LogManager.GetTracer(log))
            {
                GetPictureEditor(_pbPersonMedia).ImageCutToSize("Path.CutAddressImage");
                UpdateAddressState();
            }
        }

        public void ResetAddressImageCut()
        {
            using (LogManager.GetTracer(log))
            {
                GetPictureEditor(_pbPersonMedia).ImageRemoveCut("Path.ResetAddressImageCut");
                UpdateAddressState();
            }
        }

        public void RotateAddressImageLeft()
        {
            using (LogManager.GetTracer(log))
            {
                GetPictureEditor(_pbPersonMedia).RotateImageLeft("Path.RotateAddressImageLeft.PersTab");
                UpdateAddressState();
            }
        }

        public void RotateAddressImageRight()
        {
            using (LogManager.GetTracer(log))
            {
                GetPictureEditor(_pbPersonMedia).RotateImageRight("Path.RotateAddressImageLeft.PersTab");
                UpdateAddressState();
            }
        }

        /// <summary>
        /// Reloads plus/minus control resources, assigns localized help texts to the dialog's
        /// controls and finally calls the base implementation.
        /// </summary>
        protected override void ApplyControlInfos()
        {
            using ( LogManager.GetTracer( log ) )
            {
                // The plus/minus controls and _plusMinusPartnerRelations and _plusMinusRelations reload their own resources before the
                // help texts are assigned.
                _plusMinusParents.UpdateResources();
                _plusMinusPartner.UpdateResources();
                _plusMinusPartnerRelations.UpdateResources();
                _plusMinusSiblings.UpdateResources();
                _plusMinusChildren.UpdateResources();
                _plusMinusRelations.UpdateResources();
                
                // Every help text is looked up by key through DialogBase.ResourceManager.GetLabel
                // and attached to its control with ControlHelper.HelpText.
                ControlHelper.HelpText( _linkMoreRelationshipData , DialogBase.ResourceManager.GetLabel("Help.Male") );
                ControlHelper.HelpText( _linkMedia , DialogBase.ResourceManager.GetLabel("Help.Female") );
                ControlHelper.HelpText( _linkGedcomEvent , DialogBase.ResourceManager.GetLabel("Help.Unknown") );

                ControlHelper.HelpText( this._btnCheckSpelling , DialogBase.ResourceManager.GetLabel("Help.CheckSpelling") );
                ControlHelper.HelpText( _txtFirstName , DialogBase.ResourceManager.GetLabel("Help.PersonText1") );
                ControlHelper.HelpText( _txtLastName , DialogBase.ResourceManager.GetLabel("Help.PersonText2") );
                ControlHelper.HelpText( _txtMaidenName , DialogBase.ResourceManager.GetLabel("Help.PersonText3") );
                ControlHelper.HelpText( _txtNickname , DialogBase.ResourceManager.GetLabel("Help.PersonText4") );
                ControlHelper.HelpText( _txtPrefix , DialogBase.ResourceManager.GetLabel("Help.PersonText5") );
                ControlHelper.HelpText( _txtNameSuffix , DialogBase.ResourceManager.GetLabel("Help.PersonText6") );
                ControlHelper.HelpText( _comboBoxSex , DialogBase.ResourceManager.GetLabel("Help.ComboGender") );

                // Some calls pass a third integer argument to ControlHelper.HelpText. Both date
                // pickers pass 22, while the others use the two-argument overload.
                ControlHelper.HelpText( this._dtGeburtstag , DialogBase.ResourceManager.GetLabel("Help.Date") , 22 );
                ControlHelper.HelpText( _dtTodestag , DialogBase.ResourceManager.GetLabel("Help.Date") , 22 );
                
                // All three image boxes (_pictureBoxPerson, _pbEventImage and _pbPersonMedia) pass
                // the same extra argument, 24.
                ControlHelper.HelpText( _pictureBoxPerson , DialogBase.ResourceManager.GetLabel("Help.PersonPicture") , 24 );

                ControlHelper.HelpText( _pbEventImage , DialogBase.ResourceManager.GetLabel("Help.RolePicture") , 24 );

                ControlHelper.HelpText( _chkWriteDataToGedcom , DialogBase.ResourceManager.GetLabel("Help.DateMemory") , 7 );

                ControlHelper.HelpText( this._chkVerstorben , DialogBase.ResourceManager.GetLabel("Help.Deceased") );

                // The first four relationship group boxes pass 6 as the extra argument.
                // _groupBoxOther uses the two-argument overload.
                ControlHelper.HelpText( _groupBoxParents , DialogBase.ResourceManager.GetLabel("Help.PersGroup") , 6 );
                ControlHelper.HelpText( _groupBoxPartner , DialogBase.ResourceManager.GetLabel("Help.EventGroup") , 6 );

                ControlHelper.HelpText( _groupBoxSiblings , DialogBase.ResourceManager.GetLabel("Help.AddressGroup") , 6 );
                ControlHelper.HelpText( _groupBoxChildren , DialogBase.ResourceManager.GetLabel("Help.MiscGroup") , 6 );
                ControlHelper.HelpText( _groupBoxOther , DialogBase.ResourceManager.GetLabel("Help.TimelineGroup") );

                ControlHelper.HelpText( _btnMediaGoToPrev , DialogBase.ResourceManager.GetLabel("Help.LocationSearch") );
                ControlHelper.HelpText( _btnMediaGoToNext , DialogBase.ResourceManager.GetLabel("Help.LocationFavorites") );
                ControlHelper.HelpText( _btnRemoveSelectedMedia , DialogBase.ResourceManager.GetLabel("Help.LocationOpen") );
                ControlHelper.HelpText( _btnAddPersonAddress , DialogBase.ResourceManager.GetLabel("Help.LocationCreate") );
                ControlHelper.HelpText( _lblRelationshipInfo , DialogBase.ResourceManager.GetLabel("Help.MarriedTo") );

                // _btnDeleteMiscRelationship, _btnDeletePartnerRelation and _btnDeleteRelation share the same help key, while the three image zoom controls
                // each have their own.
                ControlHelper.HelpText( _btnDeleteMiscRelationship , DialogBase.ResourceManager.GetLabel("Help.Zoom") );
                ControlHelper.HelpText( _btnDeletePartnerRelation , DialogBase.ResourceManager.GetLabel("Help.Zoom") );
                ControlHelper.HelpText( _btnDeleteRelation , DialogBase.ResourceManager.GetLabel("Help.Zoom") );
                ControlHelper.HelpText( _btnDeleteContactdata , DialogBase.ResourceManager.GetLabel("Help.ZoomPersonImage") );
                ControlHelper.HelpText( _btnDeleteMedia , DialogBase.ResourceManager.GetLabel("Help.ZoomReferenceImage") );
                ControlHelper.HelpText( _btnDeleteEvent , DialogBase.ResourceManager.GetLabel("Help.ZoomAddressImage") );
                ControlHelper.HelpText( _pbPersonMedia , DialogBase.ResourceManager.GetLabel("Help.AnnotationImage") , 24 );
                ControlHelper.HelpText( _lblLastChangedDate , DialogBase.ResourceManager.GetLabel("Help.Born") );

                ControlHelper.HelpText( _tbTypeText , DialogBase.ResourceManager.GetLabel("Help.Town") );
                ControlHelper.HelpText( _tbLocationName , DialogBase.ResourceManager.GetLabel("Help.State") );
                ControlHelper.HelpText( _dtEventDate , DialogBase.ResourceManager.GetLabel("Help.DateField1") );
                ControlHelper.HelpText( _txtPlace , DialogBase.ResourceManager.GetLabel("Help.Country") );
                ControlHelper.HelpText( _txtEventPlace , DialogBase.ResourceManager.GetLabel("Help.Continent") );
                // This is the only help text here that uses a "Tooltip." key instead of a "Help."
                // key.
                ControlHelper.HelpText( _btnRemoveLocation , DialogBase.ResourceManager.GetLabel("Tooltip.AddLocationFromAdress") );
                ControlHelper.HelpText( _txtAddressee , DialogBase.ResourceManager.GetLabel("Help.Continent2") );
                ControlHelper.HelpText( _txtLineTwo , DialogBase.ResourceManager.GetLabel("Help.Misc") );
                ControlHelper.HelpText( _txtLineOne , DialogBase.ResourceManager.GetLabel("Help.DATASETIDDescription") );
                ControlHelper.HelpText( _txtCountry , DialogBase.ResourceManager.GetLabel("Help.AddressText1") );
                ControlHelper.HelpText( _dtMovedInDate , DialogBase.ResourceManager.GetLabel("Help.DateField2") );
                ControlHelper.HelpText( this._txtBeruf , DialogBase.ResourceManager.GetLabel("Help.PersonText7") );
                ControlHelper.HelpText( _txtCareerPlaceName , DialogBase.ResourceManager.GetLabel("Help.PersonText8") );
                ControlHelper.HelpText( _txtEducationName , DialogBase.ResourceManager.GetLabel("Help.PersonText9") );
                ControlHelper.HelpText( _dtEducationPlace , DialogBase.ResourceManager.GetLabel("Help.DateField3") );
                ControlHelper.HelpText( _txtEducationPlaceName , DialogBase.ResourceManager.GetLabel("Help.PersonText10") );
                // The base implementation runs last, after all help texts of this dialog are set.
                base.ApplyControlInfos();
            }
        }
    }
}
