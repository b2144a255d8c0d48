using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using com.mivenia.family.businessobjects.image;
using com.mivenia.family.businessobjects.location;
using com.mivenia.family.service.interfaces;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.streams.interfaces;

namespace com.mivenia.family.service.webrequest
{
    /// <summary>
    /// Builds maps and compatible objects derived from IMapItem for display by Google Javascript
    /// </summary>
    internal class GoogleMapRequest : IHtmlRequest
    {
        /// <summary>
        /// Logger object for logging purpose
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(GoogleMapRequest));

        /// <summary>
        /// Maps data from Landmarks to Map objects
        /// </summary>
        private readonly IMapService mapService;

        /// <summary>
        /// The map items to be put on map
        /// </summary>
        private readonly IList<IMapItem> mapItemsWithCoords;

        /// <summary>
        /// Equivalence dictionary from unique tail to IMapItem objects
        /// </summary>
        private readonly Dictionary<string, IMapItem> uniquedMapItems = new Dictionary<string, IMapItem>();

        /// <summary>
        /// Equivalence dictionary from unique tail to GeoCoordinate
        /// </summary>
        private readonly Dictionary<string, GeoCoordinate> uniquedCoordinates = new Dictionary<string, GeoCoordinate>();

        /// <summary>
        /// Contains locations for multiposition IMapItems
        /// </summary>
        private readonly IDictionary<string, IList<string>> uniquedLocations = new Dictionary<string, IList<string>>();

        /// <summary>
        /// Event that is fired whenever a tell needs to be done to the user.
        /// </summary>
        public event Func<int, string, bool> LocationMapCreatedStep;

        /// <summary>
        /// Dispatcher for the event
        /// </summary>
        /// <param name="level">level of the message</param>
        /// <param name="what">the message that need to be tell to the user</param>
        /// <param name="cancel">Returns true when the tell has been interrupted and the 
        /// calling code should terminate the processing that tells is all about</param>
        private void TellTheUser(int level, string what, out bool cancel)
        {
            using (LogManager.GetTracer(log))
            {
                // Cancel is only true when a subscriber exists and returns true; with no
                // subscriber, processing always continues.
                cancel = (LocationMapCreatedStep != null) && LocationMapCreatedStep(level, what);
            }
        }

        /// <summary>
        /// Creates the request that defines the content of the hmtl file for mapping
        /// </summary>
        /// <param name="mapService">Source for data for the map</param>
        public GoogleMapRequest(IMapService mapService)
        {
            this.mapService = mapService;

            // Items without a coordinate, and null items, are dropped here once, so NumberOfItems,
            // the location, content and image arrays all count and order the same filtered list.
            this.mapItemsWithCoords = this.mapService.MapItems.Where(it => it?.Coordinate != null).ToList();
        }

        /// <summary>
        /// The number of steps in creating an image map for counted number of images attached to sequest
        /// </summary>
        /// <param name="coutIimages">Number of images to be attached to the sequest image map</param>
        /// <returns>Number of steps to be completed before the sequence finishes</returns>
        public static int StepsToCreateImageMap(int coutIimages)
        {
            // Thirteen fixed steps for the html sections plus one per image; for 4 images the
            // sequence reports 17 steps.
            return /*html writing steps*/13 + /*image writing step size */ coutIimages;
        }

        /// <remarks>
        /// IHtmlRequest
        /// </remarks>
        public int NumberOfItems => this.mapItemsWithCoords.Count;

        /// <remarks>
        /// IHtmlRequest
        /// </remarks>
        public void ToHtml(ITextStream stream)
        {
            using (LogManager.GetTracer(log))
            {
                bool cancel;
                // Each section is preceded by a user notification; a cancel returns at once and
                // leaves the stream holding only the sections written so far.
                this.TellTheUser(0, "Add Map Item Header", out cancel);
                if (cancel)
                    return;

                GoogleApiBuilder.BuildMapHeader(stream);

                this.TellTheUser(0, "Backup map item data", out cancel);
                if (cancel)
                    return;

                // Must run before the marker, frames, content and icon builders, since those read
                // the dictionaries filled here.
                this.PrepareMapItems(stream);

                this.TellTheUser(0, "Add variable initializer", out cancel);
                if (cancel)
                    return;

                // ReSharper disable StringLiteralTypo
                stream.AppendLine("");
                // ReSharper restore StringLiteralTypo

                GoogleApiBuilder.BuildMarkerDeclarations(stream, this.uniquedMapItems.Values.Where(mi => mi.LocatedImages.Count() == 1));

                this.TellTheUser(0, "Add Location array", out cancel);
                if (cancel)
                    return;

                // The location array follows mapItemsWithCoords order, which the content and image
                // arrays also use, so index i names the same item in all three.
                GoogleApiBuilder.BuildLocationArray(stream, this.mapItemsWithCoords.Select(it => it.Variable).ToArray());

                this.TellTheUser(0, "Add Location Extra array", out cancel);
                if (cancel)
                    return;

                GoogleApiBuilder.BuildFramesArray(stream, this.uniquedLocations);

                this.TellTheUser(0, "Add Loaction Content array", out cancel);
                if (cancel)
                    return;
                GoogleApiBuilder.BuildContentArray(stream, this.mapItemsWithCoords, this.BuildMapItemContentEntry);


                this.TellTheUser(0, "Add Location image array", out cancel);
                if (cancel)
                    return;
                GoogleApiBuilder.BuildImageArray(stream, this.mapItemsWithCoords, this.BuildMapItemIcon);

                this.TellTheUser(0, "Add Location Map global variables", out cancel);
                if (cancel)
                    return;
                GoogleApiBuilder.BuildMapGlobals(stream);

                this.TellTheUser(0, "Add Location Map 'GetContent' function", out cancel);
                if (cancel)
                    return;
                GoogleApiBuilder.BuildMapGetContent(stream);

                this.TellTheUser(0, "Add Location Map 'GetInfo' function", out cancel);
                if (cancel)
                    return;
                GoogleApiBuilder.BuildMapGetInfo(stream);

                this.TellTheUser(0, "Add Location Map 'OnMarkerClick' function", out cancel);
                if (cancel)
                    return;
                GoogleApiBuilder.BuildMapOnMarkerClick(stream);

                this.TellTheUser(0, "Add Location Map 'initMap' function", out cancel);
                if (cancel)
                    return;
                IMapItem it = this.mapService.GetCenter();
                Distance d = this.mapService.GetRadius();
                // With no center item an empty variable name is passed to the initializer.
                GoogleApiBuilder.BuildMapInitialize(stream, it != null ? it.Variable : string.Empty, d);

                this.TellTheUser(0, "Add Location Map tail", out cancel);
                if (cancel)
                    return;
                GoogleApiBuilder.BuildMapTail(stream);
            }
        }

        /// <summary>
        /// Build a JavaScript expression as SVG icon from the current IMapItem
        /// </summary>
        /// <param name="builder">TextStream to insert the new text to</param>
        /// <param name="item">The current Map Item that need m=an icon expression</param>
        private void BuildMapItemIcon(ITextStream builder, IMapItem item)
        {
            IMapItem thisItem;
            // Looked up by Variable; an item missing from the prepared dictionary yields the
            // JavaScript literal null.
            builder.Append(this.uniquedMapItems.TryGetValue(item.Variable, out thisItem) 
                               ? thisItem.Icon 
                               : @"null"/* There should be an icon for every coordinate, but in case there is not...*/);
        }

        /// <summary>
        /// Build the content entry of the prepared map item that belongs to the referenced IMapItem
        /// </summary>
        /// <param name="builder">Text stream that will add additional text</param>
        /// <param name="item">The referenced IMapItem whose prepared item is represented</param>
        private void BuildMapItemContentEntry(ITextStream builder, IMapItem item)
        {
            GeoCoordinate coordinate;
            // Content is written only when both a coordinate and an item were prepared under this
            // Variable; otherwise an empty JavaScript string keeps the array slot filled.
            if (!this.uniquedCoordinates.TryGetValue(item.Variable, out coordinate))
            {
                log.Warn("No coordinate prepared for map item " + item.Variable + ", content skipped");
                builder.Append("''");
                return;
            }

            IMapItem thisItem;
            if (this.uniquedMapItems.TryGetValue(item.Variable, out thisItem))
            {
                this.BuildMapItemContent(builder, thisItem);
                return;
            }

            log.Warn(string.Format("No map item prepared for coordinate {0}", coordinate));
            builder.Append("''");
        }

        /// <summary>
        /// Build a JavaScript expression of an HTML text for represent a label on the map marker
        /// </summary>
        /// <param name="builder">Text stream that will add additional text</param>
        /// <param name="item">The referenced IMapItem that has info to represent</param>
        private void BuildMapItemContent(ITextStream builder, IMapItem item)
        {
            builder.Append( "<div id='");
            // Every item text is HTML-encoded before it is placed into the markup.
            builder.Append(WebUtility.HtmlEncode(item.Id));
            builder.Append( "<br />");
            builder.Append("' class='content'><h4>");
            builder.Append(WebUtility.HtmlEncode(item.Title));

            foreach (LocatedImage i in item.LocatedImages)
            {
                bool cancel;
                // Images only raise a progress step at level 1; a cancel stops the content before
                // links, date and life lines are written.
                this.TellTheUser(1, "Add Micro Image " + i.Id, out cancel);
                if (cancel)
                    return;
            }

            foreach (LinkableContent xlinkableContent in item.ExtraContent)
            {
                // Link markup is written only for a non-empty link text, while the plain text is
                // always written, even when empty.
                if (!string.IsNullOrEmpty(xlinkableContent.LinkText))
                {
                    // ReSharper disable StringLiteralTypo
                    builder.Append( "<br />");
                    builder.Append( "<a href='");
                    builder.Append( WebUtility.HtmlEncode(xlinkableContent.LinkText));
                    builder.Append( "'>");
                    builder.Append( WebUtility.HtmlEncode(xlinkableContent.LinkText));
                    builder.Append( "</a>");
                }

                // ReSharper disable once StringLiteralTypo
                builder.Append( "<br />");
                builder.Append( "&nbsp;");
                builder.Append( WebUtility.HtmlEncode(xlinkableContent.PlainText));
            }

            if (!string.IsNullOrEmpty(item.DateLine))
            {
                // ReSharper disable once StringLiteralTypo
                builder.Append( "<br />");
                builder.Append( "&#8226;&nbsp;");
                builder.Append( WebUtility.HtmlEncode(item.DateLine));
            }

            if (!string.IsNullOrEmpty(item.LifeLine))
            {
                builder.Append( "<br />");
                builder.Append( "^");
                builder.Append( WebUtility.HtmlEncode(item.LifeLine));
            }
        }

        /// <summary>
        /// Organizes the match of the map objects to the unique variables
        /// </summary>
        /// <param name="builder">The stream that is the destination for display in Google object</param>
        private void PrepareMapItems(ITextStream builder)
        {
            // Cleared first so that calling ToHtml again does not mix entries from an earlier run.
            this.uniquedMapItems.Clear();
            this.uniquedCoordinates.Clear();
            this.uniquedLocations.Clear();

            foreach (IMapItem it in this.mapItemsWithCoords)
            {
                string unique = it.Variable;
                GeoCoordinate centerCoordinate = it.Coordinate;
                // Keyed by Variable; two items with the same Variable overwrite each other, the
                // last one winning.
                this.uniquedCoordinates[unique] = centerCoordinate;
                this.uniquedMapItems[unique] = it;
                GoogleApiBuilder.BuildCoordinateVariable(builder, centerCoordinate, unique, null);

                // ReSharper disable once StringLiteralTypo
                GeoRange range = it.Range;
                if (range != null)
                {
                    // A range always creates an entry, which may stay empty when both corners are
                    // null or equal to the center.
                    this.uniquedLocations[unique] = new List<string>();

                    // A corner equal to the center adds no extra coordinate variable, avoiding a
                    // duplicate point.
                    if (range.NorthEast != null && !Equals(range.NorthEast, centerCoordinate))
                    {
                        GoogleApiBuilder.BuildCoordinateVariable(builder, range.NorthEast, unique, "NE");
                        this.uniquedLocations[unique].Add("NE");
                    }

                    if (range.SouthWest != null && !Equals(range.SouthWest, centerCoordinate))
                    {
                        GoogleApiBuilder.BuildCoordinateVariable(builder, range.SouthWest, unique, "SW");
                        this.uniquedLocations[unique].Add("SW");
                    }
                }
            }
        }
    }
}
