/*
 * Builds map marker icons, either from a given icon path and size or from a LocatedImage's
 * thumbnail, which is scaled to a fixed area. Also defines PersonName, a simple pair of first and
 * last name.
 */
using System;
using System.Drawing;

namespace com.mivenia.family.businessobjects.image
{
    public class MarkerImage
    {
        private readonly LocatedImage _image;

        /// <summary>
        /// With this constructor LocatedImage stays null.
        /// </summary>
        public MarkerImage(string iconPath, Size iconSize)
        {
            IconPath = iconPath;
            IconSize = iconSize;
        }

        public MarkerImage(LocatedImage image)
        {
            _image = image;
            // Turns the thumbnail file path into an absolute URI string.
            IconPath = new Uri(image.ThumbnailPath).AbsoluteUri;
            if (System.IO.File.Exists(image.ThumbnailPath))
            {
                Size size;
                // The Image is disposed as soon as its size has been read, which frees the file.
                using (Image thumbnail = Image.FromFile(image.ThumbnailPath))
                {
                    size = thumbnail.Size;
                }

                double originalSizeBy = size.Width * size.Height;

                // Scales the icon to about 3000 square pixels while keeping the aspect ratio. For
                // example, 100x120 is 12000 px², the factor is sqrt(0.25) = 0.5, and the icon
                // becomes 50x60.
                double factor = Math.Sqrt(3000 / originalSizeBy);
                double iconWidth = (size.Width) * factor;
                double iconHeight = (size.Height) * factor;
                IconSize = new Size(Convert.ToInt32(iconWidth), Convert.ToInt32(iconHeight));
            }
            else
            {
                // When no thumbnail file exists, a fixed 200x200 size is used.
                IconSize = new Size(Convert.ToInt32(200), Convert.ToInt32(200));
            }
        }

        public string IconPath { get; private set; }

        public Size IconSize { get; private set; }

        public LocatedImage LocatedImage
        {
            get { return _image; }
        }
    }

    public class PersonName
    {
        public string PreName { get; set; }
        public string LastName { get; set; }

        public PersonName(string preName, string lastName)
        {
            PreName = preName;
            LastName = lastName;
        }
    }
}
