/*
 * Carries a location through drag and drop as a one-entry file-drop list holding a fixed prefix
 * plus the location's Guid, and turns such a drop back into the Guid.
 */
using System;
using System.Collections.Specialized;
using System.Windows.Forms;

namespace com.mivenia.family.businessobjects.location
{
    public static class LocationDrag
    {
        private const string LocationUrlPrefix = "http://www.locations.example/location/";

        public static DataObject LocationToUrl(ILocation location)
        {
            var urls = new StringCollection
                           {
                               LocationUrlPrefix + ((Location) location).Id
                           };
            var obj = new DataObject();
            obj.SetFileDropList(urls);
            return obj;
        }

        public static bool UrlWithLocation(string url)
        {
            return (url.StartsWith(LocationUrlPrefix));
        }

        public static Guid DragDataToGuid(DragEventArgs e)
        {
            // Only the first entry is examined. Missing file-drop data, an empty list, or an entry
            // without the prefix all give Guid.Empty.
            var strings = e.Data.GetData(DataFormats.FileDrop) as string[] ?? new string[0];
            var url = strings.Length > 0 ? strings[0] : string.Empty;
            if (string.IsNullOrEmpty(url) || !UrlWithLocation(url))
                return Guid.Empty;
            return UrlToGuid(url);
        }

        public static Guid UrlToGuid(string url)
        {
            // The text after the prefix must be a Guid string, or the Guid constructor throws.
            return new Guid(url.Substring(LocationUrlPrefix.Length));
        }
    }
}
