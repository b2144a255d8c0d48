/*
 * Collects the picture files linked from a record's multimedia entries and stores them on an image
 * provider. Each entry with an accepted format is registered with the picture service. Only
 * entries whose registration returns a non-empty path are kept. Paths and titles are appended
 * together, so index i in both arrays describes the same picture. With no multimedia list the
 * provider is left untouched; otherwise its arrays are replaced, possibly with empty ones.
 */
using System.Collections.Generic;
using com.mivenia.family.businessobjects.interfaces;
using com.mivenia.family.businessobjects.tools;
using com.mivenia.family.service.interfaces;
using com.mivenia.gedcom.interfaces;

namespace com.mivenia.family.service.gedcom.parsing
{
    internal class GedcomMultimediaParser : GedcomParser
    {
        private readonly IPictureService pictureService;
        private readonly IImageProvider imageProvider;

        public GedcomMultimediaParser(IPictureService pictureService, IImageProvider imageProvider, GedcomParser parent) : base(parent)
        {
            this.pictureService = pictureService;
            this.imageProvider = imageProvider;
        }

        public void Parse(IMultiMedia gedcomRecord)
        {
            var multimediaList = gedcomRecord.Multimedia;
            if (multimediaList != null)
            {
                var paths = new List<string>();
                var descriptions = new List<string>();
                foreach (var multimedia in multimediaList)
                {
                    string format = multimedia.Format;
                    if (!valid(format))
                        continue;

                    // An empty result drops the entry before its title is added, which keeps the
                    // path and description arrays aligned.
                    string path = pictureService.RegisterOrigin(new PictureOrigin { FileName = multimedia.FileReference }, false);
                    if (string.IsNullOrEmpty(path))
                        continue;

                    paths.Add(path);
                    descriptions.Add(multimedia.Title);
                }
                imageProvider.PhotoPathes = paths.ToArray();
                imageProvider.PhotoDescriptions = descriptions.ToArray();
            }
        }

        /// <summary>
        /// Rejects null or empty formats, lowercases the rest, and accepts only the three picture
        /// extension tokens.
        /// </summary>
        bool valid(string format)
        {
            if (string.IsNullOrEmpty(format))
                return false;

            string ext = format.ToLower();
            switch (ext)
            {
                case GedcomTokens.ExtensionJpg: return true;
                case GedcomTokens.ExtensionJpeg: return true;
                case GedcomTokens.ExtensionBmp: return true;
            }
            return false;
        }
    }
}
