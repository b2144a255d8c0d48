/*
 * Turns the photo at a given index into a Bitmap loaded from its file, and falls back to a
 * silhouette image from the caller's delegate whenever no usable photo is found.
 */
using System.Drawing;
using System.Linq;
using com.mivenia.family.businessobjects.enumerations;
using com.mivenia.family.businessobjects.interfaces;
using com.mivenia.family.dialog.anwendungsdialog.picture;
using com.mivenia.family.service.interfaces;
using com.mivenia.framework.common.logging;

namespace com.mivenia.family.service.extensions
{
    public static class ImageExtensions
    {
        public delegate Image GetImageDelegate(Silhouette silhouette);

        private static readonly ILog Log = LogManager.GetLogger(typeof(ImageExtensions));

        public static Image GetImage(int imageIndex, IImageProvider imageProvider, IPictureService pictureService,
                                     GetImageDelegate getImage)
        {
            var photoPathes = imageProvider.PhotoPathes.ToArray();
            // An index past the end of the path list gives an empty path, which skips both the
            // lookup and the log entry and goes straight to the silhouette.
            var path = imageIndex < photoPathes.Length ? photoPathes[imageIndex] : string.Empty;
            if (!string.IsNullOrEmpty(path))
            {
                var image = pictureService.LookupImage(path);
                if (image != null && !string.IsNullOrEmpty(image.FileName))
                {
                    if (PictureLoader.CheckImage(image))
                    {
                        return new Bitmap(image.FileName);
                    }
                }

                // Reached when the lookup gives no image, an image without a file name, or one
                // that fails the check; for a missing image the log shows "not found".
                Log.ErrorFormat("Image not found: {0}, PictureId=\"{1}\", FileName=\"{2}\"",
                                imageIndex, path, image != null ? image.FileName : "not found");
            }

            return getImage(imageProvider.Silhouette);
        }
    }
}
