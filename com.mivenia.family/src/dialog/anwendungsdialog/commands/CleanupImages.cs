/*
 * Deletes image files from the picture store that nothing references any more, and reports how
 * many deletions succeeded. It makes two passes over the list returned by the picture service. The
 * first pass handles edited images: not full frame, rotated, or downsized according to their
 * looked-up origin. The second pass handles unedited images, which must also be unused according
 * to PictureRepository for the picture folder. Every lookup is keyed by the file name without
 * extension, so "a.jpg" is checked as "a".
 */
namespace com.mivenia.family.dialog.anwendungsdialog.commands {

    using com.mivenia.family.businessobjects.tools;
    using com.mivenia.family.files;
    using com.mivenia.family.service.interfaces;

    using com.mivenia.framework.common.services.interfaces;
    using com.mivenia.framework.gui.service.interfaces;

    using System.IO;
    using System.Linq;

    /// <summary>
    /// Dieser Befehl bereinigt den Bilderordner von Bildern, die aktuell nicht mehr verwendet werden.
    /// </summary>
    public class CleanupImages : ICommand {
        private readonly IResourceManager _resourceManager;
        private readonly IPictureService  _pictureService;
        private readonly IPersonService   _personService;
        private readonly ILocationService  _locationService;
        private readonly IMessageService  _messageService;
        /// <summary>
        /// Running count of successful deletions across both passes. It is incremented only when
        /// DeleteImage returns true, and its value is passed into the final message.
        /// </summary>
        private          int              _images;
        
        public CleanupImages(IPictureService pictureService, IPersonService personService, ILocationService locationService, IMessageService messageService) {
            _pictureService  = pictureService;
            _personService   = personService;
            _locationService = locationService;
            _messageService  = messageService;
            // The resource manager is read from the message service, so messageService must not be
            // null here.
            _resourceManager = _messageService.ResourceManager;
        }
        #region ICommand Members

        public bool Enabled() {
            return true;
        }

        public void Execute() {
            string[] allImages = _pictureService.GetAllImages().ToArray();
            for (int i = 0; i < allImages.Length; i++) {
                string imageName = allImages[i];
                string locator = Path.GetFileNameWithoutExtension(imageName);
                PictureOrigin pictureOrigin = _pictureService.LookupOrigin(locator);
                // An image counts as edited if its frame is not full, its rotation is anything
                // other than 0, or it is downsized. For example, a full-frame image rotated by 90
                // lands here. This test is the exact negation of the one in the second pass, so
                // each origin falls into only one pass.
                if (!pictureOrigin.Frame.IsFull || pictureOrigin.RotationAngle != 0 || pictureOrigin.Downsized) {
                    // The image is deleted only if no person and no location refers to its
                    // locator.
                    if (!(_personService.ImageInUse(locator) || _locationService.ImageInUse(locator))) {
                        if (_pictureService.DeleteImage(imageName)) {
                            _images++;
                        }
                    }
                }
            }

            // The list is fetched again so that the second pass sees only the files left after the
            // first pass's deletions.
            allImages = _pictureService.GetAllImages().ToArray();
            // unveränderte Bilder, die nirgends mehr referenziert werden
            for (int i = 0; i < allImages.Length; ++i) {
                string imageName = allImages[i];
                string locator = Path.GetFileNameWithoutExtension(imageName);
                PictureOrigin pictureOrigin = _pictureService.LookupOrigin(locator);
                if (pictureOrigin.Frame.IsFull && pictureOrigin.RotationAngle == 0 && !pictureOrigin.Downsized) {
                    // Unedited images need one extra check, against PictureRepository for the
                    // picture folder, before the person and location checks.
                    if (!PictureRepository.ImageInUse(locator, FileNames.PictureFolder())) {
                        if (!(_personService.ImageInUse(locator) || _locationService.ImageInUse(locator))) {
                            if (_pictureService.DeleteImage(imageName)) {
                                _images++;
                            }
                        }
                    }
                }
            }
            // The count is reported even when it is 0.
            _messageService.ShowInfoBoxPlain(
                _resourceManager.GetLabel("state.cleanup.info"),
                _resourceManager.GetMessage("state.cleanup.delimg", _images)
            );
        }

        #endregion
    }
}
