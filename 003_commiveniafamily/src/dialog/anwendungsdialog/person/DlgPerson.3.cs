using com.mivenia.family.businessobjects.interfaces;
using com.mivenia.family.businessobjects.location;
using com.mivenia.family.businessobjects.names;
using com.mivenia.family.businessobjects.person;
using com.mivenia.family.dialog.anwendungsdialog.location;
using com.mivenia.family.dialog.anwendungsdialog.common;
using com.mivenia.family.dialog.anwendungsdialog.person.events;
using com.mivenia.family.dialog.anwendungsdialog.person.marriage;
using com.mivenia.family.dialog.anwendungsdialog.report;
using com.mivenia.family.dialog.report;
using com.mivenia.family.enumerations;
using com.mivenia.family.service.interfaces;
using com.mivenia.family.service.picdb;
using com.mivenia.framework.gui.controls;
using com.mivenia.framework.gui.controls.tablayout;
using com.mivenia.framework.gui.date;
using com.mivenia.framework.gui.dialog;
using com.mivenia.framework.gui.dialog.bausteine;
using com.mivenia.framework.gui.service.interfaces;
using com.mivenia.Family.Enumerations;
using System;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.gui.layout;
using System.Windows.Forms;
using com.mivenia.framework.gui.databinding;
using com.mivenia.framework.gui.controls.helper;
using com.mivenia.framework.gui.helper;
using com.mivenia.framework.gui;
using System.IO;
using com.mivenia.family.service.dict;
using com.mivenia.family.files;

namespace com.mivenia.family.dialog.anwendungsdialog.person
{
    /// <summary>
    /// Dialog (Ansicht und Bearbeitung) für eine einzelne Person
    /// </summary>
    public sealed partial class DlgPerson : CheckDirtyDialog, IPersonCommand
    {
        private void _gbxPersonImageBox_DragDrop( object sender , DragEventArgs e )
        {
            using ( LogManager.GetTracer( brf ) )
            {
                string filename = DragHelper.GetFilename( e );

                // Path.GetExtension returns the extension with its leading dot, and null for a
                // null name. A drop without a file name therefore fails this test and is ignored.
                if (Path.GetExtension( filename ) == FileNames.PfyExtension)
                {
                    ICurrentBoService currentBoService = GetService<ICurrentBoService>();

                    // Without an ICurrentBoService the dropped file is silently not opened.
                    if(currentBoService != null)
                        currentBoService.OpenFile( filename );
                }
            }
        }

        private static void _pictureBox_DragEnter( object sender , DragEventArgs e )
        {
            using (LogManager.GetTracer( brf ))
            {
                string filename = DragHelper.GetFilename(e);
                
                // Only a non-null file name with the family-file extension gets the Move effect.
                // Anything else gets None, so the drop is refused before DragDrop runs. The ==
                // comparison is ordinal and case-sensitive, so an extension differing only in
                // letter case is refused.
                e.Effect = filename != null && Path.GetExtension(filename) == FileNames.PfyExtension ? DragDropEffects.Move : DragDropEffects.None;
            }
        }

        private void _locationDragBox_DragDrop(object sender, DragEventArgs e)
        {
            using (LogManager.GetTracer(brf))
            {
                // An empty Guid means the drag data carried no location, so the lookup is skipped.
                Guid guid = LocationDrag.DragDataToGuid(e);

                // The cast through "as" turns anything that is not a Location into null, and the
                // drop then does nothing.
                Location dragLocation = guid == Guid.Empty ? null : brh.GetLocation(guid) as Location;

                if(dragLocation != null)
                {
                    // The location is set on the event views first. The location command's binding
                    // is updated afterwards with the same object, and only when that service is
                    // present.
                    EventViews.SetEventLocation(dragLocation);

                    ILocationCommand command = GetService<ILocationCommand>();

                    if (command != null)
                        command.UpdateBindingForLocation(dragLocation);
                }
            }
        }

        private void _locationDragBox_DragEnter(object sender, DragEventArgs e)
        {
            using (LogManager.GetTracer(brf))
            {
                // This mirrors the checks in the drop handler, so the cursor shows Move only when
                // a location can be found for the dragged Guid.
                Guid guid = LocationDrag.DragDataToGuid(e);

                object dragLocation = guid == Guid.Empty ? null : brh.GetLocation(guid);

                // When no location is found, the effect is left as the framework set it.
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
            using ( LogManager.GetTracer( brf ) )
            {
                bool shouldBeReloaded;
                if ( DoLeave( out shouldBeReloaded ) )
                {
                    // The new person is selected before the images are refreshed. This way the
                    // address and event image boxes reflect the empty person instead of the
                    // previous one.
                    brj.OnNewPersonSelected( new Person() );
                    RefreshAddressImage();
                    RefreshEventImage();
                    // Focus is set last, after selection and refreshes, so that the refreshes do
                    // not take it away again.
                    byh.Focus();
                }
            }
        }

        /// <summary>
        /// Only expands the events section, inside a trace scope.
        /// </summary>
        public void SwitchToEvents()
        {
            using (LogManager.GetTracer(brf))
            {
                ExpandEventsSection();
            }
        }

        /// <summary>
        /// Only expands the addresses section, inside a trace scope.
        /// </summary>
        public void SwitchToAddresses()
        {
            using (LogManager.GetTracer(brf))
            {
                ExpandAddressesSection();
            }
        }

        /// <summary>
        /// Person image commands all act on the image box bsk. Unlike the event and address
        /// commands, they are not followed by a refresh call here.
        /// </summary>
        public void AddPersonImage()
        {
            using (LogManager.GetTracer(brf))
            {
                // The factory receives the image and message services from the image box and
                // builds the lookup dialog that offers person images.
                GetImageBox(bsk).SelectNewImage(( imageService,messageService ) => new LookupPersonImages(imageService,messageService));
            }
        }

        public void RemovePersonImage()
        {
            using (LogManager.GetTracer(brf))
            {
                GetImageBox(bsk).ImageRemove();
            }
        }

        public void CutPersonImage()
        {
            using (LogManager.GetTracer(brf))
            {
                // The string argument is a resource key handed to the image box.
                GetImageBox(bsk).ImageCutToSize("Path.CutPersonImage");
            }
        }

        public void ResetPersonImageCut()
        {
            using (LogManager.GetTracer(brf))
            {
                GetImageBox(bsk).ImageRemoveCut("Path.ResetPersonImageCut");
            }
        }

        public void RotatePersonImageLeft()
        {
            using (LogManager.GetTracer(brf))
            {
                GetImageBox(bsk).RotateImageLeft("Path.RotatePersonImageLeft");
            }
        }

        public void RotatePersonImageRight()
        {
            using (LogManager.GetTracer(brf))
            {
                GetImageBox(bsk).RotateImageRight("Path.RotatePersonImageLeft");
            }
        }

        /// <summary>
        /// Every event image command acts on the image box bzr and then calls RefreshEventImage, so
        /// the event display follows each change.
        /// </summary>
        public void AddEventImage()
        {
            using (LogManager.GetTracer(brf))
            {
                // The lookup built here offers event images instead of person images.
                GetImageBox(bzr).SelectNewImage(( imageService,messageService ) => new LookupEventImages(imageService,messageService));
                RefreshEventImage();
            }
        }

        public void RemoveEventImage()
        {
            using (LogManager.GetTracer(brf))
            {
                GetImageBox(bzr).ImageRemove();
                RefreshEventImage();
            }
        }

        public void CutEventImage()
        {
            using (LogManager.GetTracer(brf))
            {
                GetImageBox(bzr).ImageCutToSize("Path.CutEventImage");
                RefreshEventImage();
            }
        }

        public void ResetEventImageCut()
        {
            using (LogManager.GetTracer(brf))
            {
                GetImageBox(bzr).ImageRemoveCut("Path.ResetEventImageCut");
                RefreshEventImage();
            }
        }

        public void RotateEventImageLeft()
        {
            using (LogManager.GetTracer(brf))
            {
                GetImageBox(bzr).RotateImageLeft("Path.RotateEventImageLeft.PersTab");
                RefreshEventImage();
            }
        }

        public void RotateEventImageRight()
        {
            using (LogManager.GetTracer(brf))
            {
                GetImageBox(bzr).RotateImageRight("Path.RotateEventImageLeft.PersTab");
                RefreshEventImage();
            }
        }

        /// <summary>
        /// Every address image command acts on the image box cag and then calls
        /// RefreshAddressImage, so the address display follows each change.
        /// </summary>
        public void AddAddressImage()
        {
            using (LogManager.GetTracer(brf))
            {
                // The lookup built here offers address images.
                GetImageBox(cag).SelectNewImage( ( imageService,messageService ) => new LookupAddressImages(imageService,messageService));
                RefreshAddressImage();
            }
        }

        public void RemoveAddressImage()
        {
            using (LogManager.GetTracer(brf))
            {
                GetImageBox(cag).ImageRemove();
                RefreshAddressImage();
            }
        }

        public void CutAddressImage()
        {
            using (LogManager.GetTracer(brf))
            {
                GetImageBox(cag).ImageCutToSize("Path.CutAddressImage");
                RefreshAddressImage();
            }
        }

        public void ResetAddressImageCut()
        {
            using (LogManager.GetTracer(brf))
            {
                GetImageBox(cag).ImageRemoveCut("Path.ResetAddressImageCut");
                RefreshAddressImage();
            }
        }

        public void RotateAddressImageLeft()
        {
            using (LogManager.GetTracer(brf))
            {
                GetImageBox(cag).RotateImageLeft("Path.RotateAddressImageLeft.PersTab");
                RefreshAddressImage();
            }
        }

        public void RotateAddressImageRight()
        {
            using (LogManager.GetTracer(brf))
            {
                GetImageBox(cag).RotateImageRight("Path.RotateAddressImageLeft.PersTab");
                RefreshAddressImage();
            }
        }

        /// <summary>
        /// Sets localized resources and help texts for the dialog's controls whenever control infos
        /// are applied.
        /// </summary>
        protected override void ApplyControlInfos()
        {
            using ( LogManager.GetTracer( brf ) )
            {
                // The plus/minus controls and cav and cau reload their own resources before the
                // help texts are assigned.
                _plusMinusParents.UpdateResources();
                _plusMinusPartner.UpdateResources();
                cav.UpdateResources();
                _plusMinusSiblings.UpdateResources();
                _plusMinusChildren.UpdateResources();
                cau.UpdateResources();
                
                // Each help text is looked up by resource key on every call, so a change of
                // resources is picked up the next time this method runs.
                ControlHelper.HelpText( car , DialogBase.ResourceManager.GetLabel("Help.Male") );
                ControlHelper.HelpText( cat , DialogBase.ResourceManager.GetLabel("Help.Female") );
                ControlHelper.HelpText( cas , DialogBase.ResourceManager.GetLabel("Help.Unknown") );

                ControlHelper.HelpText( this._btnCheckSpelling , DialogBase.ResourceManager.GetLabel("Help.CheckSpelling") );
                ControlHelper.HelpText( byh , DialogBase.ResourceManager.GetLabel("Help.PersonText1") );
                ControlHelper.HelpText( byg , DialogBase.ResourceManager.GetLabel("Help.PersonText2") );
                ControlHelper.HelpText( byf , DialogBase.ResourceManager.GetLabel("Help.PersonText3") );
                ControlHelper.HelpText( bye , DialogBase.ResourceManager.GetLabel("Help.PersonText4") );
                ControlHelper.HelpText( byi , DialogBase.ResourceManager.GetLabel("Help.PersonText5") );
                ControlHelper.HelpText( byj , DialogBase.ResourceManager.GetLabel("Help.PersonText6") );
                ControlHelper.HelpText( btm , DialogBase.ResourceManager.GetLabel("Help.ComboGender") );

                // Some calls pass a third numeric argument to ControlHelper.HelpText. Those values
                // are kept exactly as given per control.
                ControlHelper.HelpText( this._dtGeburtstag , DialogBase.ResourceManager.GetLabel("Help.Date") , 22 );
                ControlHelper.HelpText( btr , DialogBase.ResourceManager.GetLabel("Help.Date") , 22 );
                
                ControlHelper.HelpText( bsk , DialogBase.ResourceManager.GetLabel("Help.PersonPicture") , 24 );

                ControlHelper.HelpText( bzr , DialogBase.ResourceManager.GetLabel("Help.RolePicture") , 24 );

                ControlHelper.HelpText( byk , DialogBase.ResourceManager.GetLabel("Help.DateMemory") , 7 );

                ControlHelper.HelpText( this._chkVerstorben , DialogBase.ResourceManager.GetLabel("Help.Deceased") );

                ControlHelper.HelpText( bsu , DialogBase.ResourceManager.GetLabel("Help.PersGroup") , 6 );
                ControlHelper.HelpText( btk , DialogBase.ResourceManager.GetLabel("Help.EventGroup") , 6 );

                ControlHelper.HelpText( btn , DialogBase.ResourceManager.GetLabel("Help.AddressGroup") , 6 );
                ControlHelper.HelpText( bsw , DialogBase.ResourceManager.GetLabel("Help.MiscGroup") , 6 );
                ControlHelper.HelpText( btq , DialogBase.ResourceManager.GetLabel("Help.TimelineGroup") );

                ControlHelper.HelpText( buf , DialogBase.ResourceManager.GetLabel("Help.LocationSearch") );
                ControlHelper.HelpText( bue , DialogBase.ResourceManager.GetLabel("Help.LocationFavorites") );
                ControlHelper.HelpText( buo , DialogBase.ResourceManager.GetLabel("Help.LocationOpen") );
                ControlHelper.HelpText( buk , DialogBase.ResourceManager.GetLabel("Help.LocationCreate") );
                ControlHelper.HelpText( bua , DialogBase.ResourceManager.GetLabel("Help.MarriedTo") );

                // bxk, bzc and bzd share the same help key, while the three image zoom controls
                // each have their own.
                ControlHelper.HelpText( bxk , DialogBase.ResourceManager.GetLabel("Help.Zoom") );
                ControlHelper.HelpText( bzc , DialogBase.ResourceManager.GetLabel("Help.Zoom") );
                ControlHelper.HelpText( bzd , DialogBase.ResourceManager.GetLabel("Help.Zoom") );
                ControlHelper.HelpText( bze , DialogBase.ResourceManager.GetLabel("Help.ZoomPersonImage") );
                ControlHelper.HelpText( bzj , DialogBase.ResourceManager.GetLabel("Help.ZoomReferenceImage") );
                ControlHelper.HelpText( bzk , DialogBase.ResourceManager.GetLabel("Help.ZoomAddressImage") );
                ControlHelper.HelpText( cag , DialogBase.ResourceManager.GetLabel("Help.AnnotationImage") , 24 );
                ControlHelper.HelpText( byy , DialogBase.ResourceManager.GetLabel("Help.Born") );

                ControlHelper.HelpText( byx , DialogBase.ResourceManager.GetLabel("Help.Town") );
                ControlHelper.HelpText( byv , DialogBase.ResourceManager.GetLabel("Help.State") );
                ControlHelper.HelpText( bxr , DialogBase.ResourceManager.GetLabel("Help.DateField1") );
                ControlHelper.HelpText( byw , DialogBase.ResourceManager.GetLabel("Help.Country") );
                ControlHelper.HelpText( bxu , DialogBase.ResourceManager.GetLabel("Help.Continent") );
                ControlHelper.HelpText( bxv , DialogBase.ResourceManager.GetLabel("Tooltip.AddLocationFromAdress") );
                ControlHelper.HelpText( byo , DialogBase.ResourceManager.GetLabel("Help.Continent2") );
                ControlHelper.HelpText( byq , DialogBase.ResourceManager.GetLabel("Help.Misc") );
                ControlHelper.HelpText( byp , DialogBase.ResourceManager.GetLabel("Help.DATASETIDDescription") );
                ControlHelper.HelpText( byr , DialogBase.ResourceManager.GetLabel("Help.AddressText1") );
                ControlHelper.HelpText( bug , DialogBase.ResourceManager.GetLabel("Help.DateField2") );
                ControlHelper.HelpText( this._txtBeruf , DialogBase.ResourceManager.GetLabel("Help.PersonText7") );
                ControlHelper.HelpText( bym , DialogBase.ResourceManager.GetLabel("Help.PersonText8") );
                ControlHelper.HelpText( byn , DialogBase.ResourceManager.GetLabel("Help.PersonText9") );
                ControlHelper.HelpText( bzn , DialogBase.ResourceManager.GetLabel("Help.DateField3") );
                ControlHelper.HelpText( byt , DialogBase.ResourceManager.GetLabel("Help.PersonText10") );
                // The base implementation runs after this dialog's own controls are set up.
                base.ApplyControlInfos();
            }
        }
    }
}
