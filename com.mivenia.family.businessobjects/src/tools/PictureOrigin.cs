/*
 * Describes an image source as file name, crop frame, rotation and a size flag, and converts it to
 * and from a '#'-separated text.
 */
namespace com.mivenia.family.businessobjects.tools
{
    using interfaces;
    using System.Globalization;

    public class PictureOrigin
    {
        public PictureOrigin()
        {
            Frame = RelativeFrame.Full;
        }

        /// <summary>
        /// "a.jpg#0.1;0.2-0.6;0.8#90#SMALL" gives that frame, 90 degrees and Downsized true; parts
        /// that are missing or empty fall back to the full frame, 0 and false. Describe writes a
        /// full frame as empty text, e.g. "a.jpg##0#LARGE", which parses back to the full frame.
        /// </summary>
        public PictureOrigin(string description)
        {
            string[] parts = description.Split('#');
            this.FileName = parts[0];
            this.Frame = parts.Length <= 1 || string.IsNullOrEmpty(parts[1]) ? RelativeFrame.Full : new RelativeFrame(parts[1]);
            this.RotationAngle = parts.Length > 2 && !string.IsNullOrEmpty(parts[2]) ? int.Parse(parts[2]) : 0;
            this.Downsized = parts.Length > 3 && !string.IsNullOrEmpty(parts[3]) && parts[3] == "SMALL";
        }


        public string FileName { get; set; }

        public IRelativeFrame Frame { get; set; }
        public int RotationAngle { get; set; }

        public bool Downsized { get; set; }

        public string Describe => string.Join("#", this.FileName, this.Frame.Description, this.RotationAngle.ToString(CultureInfo.InvariantCulture), this.Downsized? "SMALL": "LARGE");
    }
}
