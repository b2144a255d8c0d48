/*
 * Writes an HTML page for one located image into a target folder, then appends that page's file
 * URI to a text stream. ToHtml opens a file named after the image id and has ImageHtmlBuilder
 * write the header, an optional title, the thumbnail content and the tail, in that order.
 */
using System.IO;

using com.mivenia.family.businessobjects.image;
using com.mivenia.framework.common.streams.interfaces;
using FileStream = com.mivenia.framework.common.streams.FileStream;

namespace com.mivenia.family.service.webrequest
{
    public class FullImageHtml
    {
        private readonly string targetPath;
        private readonly LocatedImage image;

        public FullImageHtml(string targetPath, LocatedImage image)
        {
            this.targetPath = targetPath;
            this.image = image;
        }

        public void ToHtml(ITextStream stream)
        {
            using (FileStream st = new FileStream(FilePath))
            {
                ImageHtmlBuilder.BuildImageHeader(st);
                // The title section is left out when the title is null or empty.
                if (!string.IsNullOrEmpty(image.Title))
                {
                    ImageHtmlBuilder.BuildImageTitle(st, image.Title);
                }
                ImageHtmlBuilder.BuildImageContent(st, image.ThumbnailPath);
                ImageHtmlBuilder.BuildImageTail(st);
            }
            // The URI is appended only after the using block has disposed the file stream, so the
            // page is fully written when a reader follows the link.
            stream.Append(new System.Uri(FilePath).AbsoluteUri);
        }

        private string FilePath
        {
            get { return Path.Combine(targetPath, FileName); }
        }

        private string FileName => image.ImageId.ToString("G") + @".html";
    }
}
