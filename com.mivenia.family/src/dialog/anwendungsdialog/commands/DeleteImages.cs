/*
 * Deletes a caller-supplied list of image files and removes their references from persons and
 * locations. Execute first counts how many selected images are still referenced and, if any are,
 * asks the user to confirm; only a Yes lets deletion proceed. It then deletes each image that has
 * a non-empty persistent locator and removes that locator from persons and locations. If anything
 * was deleted it saves the person data, and finally it reports the count.
 */
namespace com.mivenia.family.dialog.anwendungsdialog.commands {

    using com.mivenia.framework.gui.message.xmessagebox;
    using com.mivenia.framework.gui.service.interfaces;

    using com.mivenia.family.service.interfaces;

    using com.mivenia.framework.common.services.interfaces;

    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// Löscht alle markierten Bilder auf der Platte
    /// und entfernt ihre Referenzen in Personen und Orten.
    /// </summary>
    public class DeleteImages : ICommand {
        private readonly IResourceManager      _resourceManager;
        private readonly IPictureService       _pictureService;
        private readonly IPersonService        _personService;
        private readonly ILocationService      _locationService;
        private readonly IMessageService       _messageService;
        /// <summary>
        /// Names of the images to delete, kept as passed in. For the usage check, each entry's file
        /// name without extension serves as the locator.
        /// </summary>
        private readonly IList<string>         _selectedImages;

        public DeleteImages(IList<string> selectedImages, IPictureService pictureService, IPersonService personService, ILocationService locationService, IMessageService messageService) {
            _selectedImages = selectedImages;
            _pictureService       = pictureService;
            _personService        = personService;
            _locationService      = locationService;
            _messageService       = messageService;
            _resourceManager      = _messageService.ResourceManager;
        }
        #region ICommand Members

        public bool Enabled() {
            return true;
        }

        /// <summary>
        /// Die ausgewählten Bilder werden gelöscht.
        /// Werden Bilder noch verwendet, wird vorher nachgefragt; die Bildreferenzen in Personen und Orten werden entfernt.
        /// </summary>
        public void Execute() {
            // Counts the referenced images for the question. For example, three selected images of
            // which one is used by a person give 1.
            int candidates = 0;
            foreach (string image in _selectedImages) {
                string locator       = Path.GetFileNameWithoutExtension(image);
                bool   inUsePersons  = _personService.ImageInUse(locator);
                bool   inUseLocation = _locationService.ImageInUse(locator);
                if (inUsePersons || inUseLocation) { 
                    candidates++;
                }
            }

            // When no image is referenced, no question is shown. Otherwise any answer other than
            // Yes returns before anything is deleted.
            if (candidates > 0 && _messageService.ShowQuestionBoxPlain(_resourceManager.GetLabel("bulkops.label"), _resourceManager.GetMessage("bulkops.delpics", candidates)) != MessageResult.Yes) {
                return;
            }
            int deleted = 0;
            foreach (string image in _selectedImages) {
                // Deletion uses the persistent locator from the picture service rather than the
                // file name. Images whose locator is null or empty are skipped and not counted.
                string locator = _pictureService.LookupPersistentLocator(image);
                if (!string.IsNullOrEmpty(locator)) {
                    if (_pictureService.DeleteImage(image)) {
                        // References are removed only after the file deletion has succeeded, so a
                        // failed delete leaves persons and locations unchanged.
                        _personService.RemoveImage(locator);
                        _locationService.RemoveImage(locator);
                        deleted++;
                    }
                }
            }
            // Person data is written only when at least one image was deleted.
            if (deleted > 0) {
                _personService.SaveToFile();
            }
            // The result message is shown even when nothing was deleted, reusing the cleanup
            // message key with this command's own count.
            _messageService.ShowInfoBoxPlain(
                _resourceManager.GetLabel("picturegrid.delete.finished"), 
                _resourceManager.GetMessage("state.cleanup.delimg", deleted)
            );
        }

        #endregion
    }
}
