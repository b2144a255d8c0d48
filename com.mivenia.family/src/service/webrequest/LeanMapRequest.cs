/*
 * Produces a fixed HTML page for a single Google map, with no markers and no data from the
 * application, through the IHtmlRequest members. ToHtml hands the stream to one private writer
 * that appends the whole page line by line, and NumberOfItems reports 1 whatever is shown.
 */
using com.mivenia.framework.common.streams.interfaces;

namespace com.mivenia.family.service.webrequest
{
    internal class LeanMapRequest : IHtmlRequest
    {
        public void ToHtml(ITextStream stream)
        {
            this.BuildLeanLocationMap(stream);
        }

        /// <summary>
        /// The count is a constant 1 because the page is the same every time and carries no
        /// per-item data.
        /// </summary>
        public int NumberOfItems => 1;

        private void BuildLeanLocationMap(ITextStream stream)
        {
            // ReSharper disable StringLiteralTypo
            stream.AppendLine(@"<!DOCTYPE html>");
            stream.AppendLine(@"  <html>");
            stream.AppendLine(@"  <head>");
            stream.AppendLine(@"    <meta charset='utf-8' />");
            stream.AppendLine(@"    <meta http-equiv='X-UA-Compatible' content='IE=edge' />");
            stream.AppendLine(@"    <title>");
            stream.AppendLine(@"      Landmarks in the Family");
            stream.AppendLine(@"    </title>");
            stream.AppendLine(@"    <meta name='viewport' content='width=device-width, initial-scale=1' />");
            stream.AppendLine(@"    <style type='text/css'>");
            stream.AppendLine(@"      body { font-family: Verdana, Arial, Tahoma, sans-serif; font-size: 10px; }");
            stream.AppendLine(@"      .content { width: 280px; height: 60px; overflow: auto; }");
            // The map element is placed 45 pixels below the top of the page and stretched to the
            // full width and height.
            stream.AppendLine(@"      #map { background-color: #9FC59D; position: absolute; top: 45px; left: 0px; width: 100%; height: 100%; }");
            stream.AppendLine(@"      html { height: 100% }");
            stream.AppendLine(@"      img { width: 64px; height: 64px; vertical-align: middle; }");
            stream.AppendLine(@"      p { padding: 0px; margin: 0px; }");

            stream.AppendLine("");
            stream.AppendLine(@"      table {table-layout:fixed;text-align: left; } col.c1 {width:7%;} col.c2 {width:22%;} col.c3 {width:42%;} col.c4 {width:29%;}");
            // Overrides any max-width or max-height on images, embeds, objects and videos inside
            // #map_canvas with !important, so other style rules cannot constrain them.
            stream.AppendLine(@"#map_canvas img, #map_canvas embed, #map_canvas object, #map_canvas video { max-width: none !important; max-height: none !important; }");
            stream.AppendLine(@"    </style>");
            stream.AppendLine(@"    <script type='text/javascript'>var activeWindow = null;</script>");
            stream.AppendLine(@"  </head>");
            stream.AppendLine(@"  <body height='100%' margin='0px'>");

            stream.AppendLine(@"    <script type='text/javascript'> ");
            // Does nothing but cancel the default action of the event it receives.
            stream.AppendLine(@"      function OnRangeBoundActivate(e) { ");
            stream.AppendLine(@"        e.preventDefault();");
            stream.AppendLine(@"      }; ");

            // initMap assigns the map to an undeclared name, which in non-strict JavaScript
            // creates a global variable.
            stream.AppendLine(@"      function initMap() {//Initializes the map");
            // The map opens at zoom 10 on a fixed center in hybrid view, with the scroll wheel on,
            // the map-type and Street View controls off, the zoom controls at the bottom right and
            // the fullscreen control at the bottom left.
            stream.AppendLine(@"      map = new google.maps.Map(document.getElementById('map'), { zoom: 10, center: { lat: 39.644451, lng: - 105.204926 }, scrollwheel: true, mapTypeId: 'hybrid', mapTypeControl: false,streetViewControl: false,zoomControl: true,zoomControlOptions: { position: google.maps.ControlPosition.RIGHT_BOTTOM }, fullscreenControl: true, fullscreenControlOptions: { position: google.maps.ControlPosition.LEFT_BOTTOM }, panControl: true});");
            stream.AppendLine(@"      } ");

            stream.AppendLine(@"    </script> ");

            stream.AppendLine(@"    });");
            stream.AppendLine(@"  </script>");
            stream.AppendLine(@"  </body>");
            stream.AppendLine(@"  </html>");
            // ReSharper restore StringLiteralTypo
        }
    }
}
