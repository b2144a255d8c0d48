/*
 * Writes, piece by piece, the HTML and JavaScript of a map page built on OpenLayers into an
 * ITextStream, through extension methods that each append one section. The page only works when
 * the sections are written in order: BuildMapHeader opens a script element that BuildMapTail
 * closes, the globals and functions come before initialize(), and the tail calls initialize() only
 * after the map_canvas div exists. The emitted functions share the script globals map, lonDeg,
 * latDeg, vectors and select, and they read marker data from an information object on each
 * feature. The helpers further down turn marker icons, coordinates and item lists into script
 * variables and array literals, joining elements with commas and no trailing separator.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using com.mivenia.family.businessobjects.location;
using com.mivenia.family.businessobjects.image;
using com.mivenia.framework.common.streams.interfaces;

namespace com.mivenia.family.service.webrequest
{
    internal static class GoogleApiBuilder
    {
        private const string GoogleApiKey = "YOUR_GOOGLE_API_KEY";

        /// <summary>
        /// Writes the page head: a meta charset, a viewport, CSS rules and the OpenLayers script
        /// include, then opens an inline script element. That element stays open, so every Build*
        /// call after this adds script until BuildMapTail writes the closing tag.
        /// </summary>
        public static void BuildMapHeader(this ITextStream stream)
        {
            stream.AppendLine("<meta charset=\"utf-8\">");
            stream.AppendLine("<meta name=\"viewport\" content=\"initial-scale=1.0, user-scalable=yes\">");
            stream.AppendLine("<style>");
            stream.AppendLine("div.scroll");
            stream.AppendLine("{");
            stream.AppendLine("width: 350; height: 200px;");
            stream.AppendLine("overflow-x: hidden;");
            stream.AppendLine("overflow-y: auto;");
            stream.AppendLine("font-size:11px;");
            stream.AppendLine("text-align: center;");
            stream.AppendLine("}");
            // The infoStyle class gives a fixed 150 by 100 pixel box that scrolls vertically; the
            // getInfo script applies it to the family, location and coordinate popups.
            stream.AppendLine("div.infoStyle");
            stream.AppendLine("{");
            stream.AppendLine("width: 150px; height: 100px;");
            stream.AppendLine("overflow-x: hidden;");
            stream.AppendLine("overflow-y: auto;");
            stream.AppendLine("text-align: center;");
            stream.AppendLine("}");
            stream.AppendLine("p.ex3 {word-spacing: 10px;}");
            stream.AppendLine("p.ex2 {word-spacing: 5px;}");
            stream.AppendLine("p.ex1 {word-spacing: -2px;}");
            stream.AppendLine("</style>");
            stream.AppendLine(string.Format("<script src='{0}'></script>", "http://www.openlayers.org/api/OpenLayers.js"));
            // This script tag is left open here on purpose; the globals, functions and
            // initialize() written next all land inside it.
            stream.AppendLine("<script type='text/javascript'>");
            stream.AppendLine();
        }

        /// <summary>
        /// Declares the script globals: map, which initialize() assigns, and lonDeg and latDeg,
        /// which initialize() sets and the tail then reads to build its center point. They must
        /// come before any function that uses them.
        /// </summary>
        public static void BuildMapGlobals(this ITextStream builder)
        {
            builder.AppendLine("var map;");
            builder.AppendLine("var lonDeg, latDeg;");
            builder.AppendLine();
        }

        /// <summary>
        /// Emits the script function getContent, which returns an HTML string for a marker, picked
        /// by comparing icontype against a fixed set of icon file names. Callers must pass
        /// arguments in exactly this parameter order, because JavaScript binds them by position.
        /// </summary>
        public static void BuildMapGetContent(this ITextStream stream)
        {
            stream.AppendLine("function getContent(")
                .AppendLine("            image,")
                .AppendLine("            latitude,")
                .AppendLine("            longitude,")
                .AppendLine("            image_label,")
                .AppendLine("            image_description,")
                .AppendLine("            image_width,")
                .AppendLine("            image_height,")
                .AppendLine("            icontype,")
                .AppendLine("            Name,")
                .AppendLine("            Locations,")
                .AppendLine("            countryNames,")
                .AppendLine("            pCount,")
                .AppendLine("            nick,")
                .AppendLine("            Village,")
                .AppendLine("            Area,")
                .AppendLine("            Parish,")
                .AppendLine("            County,")
                .AppendLine("            Country,")
                .AppendLine("            ProfilePicture,")
                .AppendLine("            Notes,")
                .AppendLine("            DateFrom,")
                .AppendLine("            DateTo,")
                .AppendLine("            Event,")
                .AppendLine("            tagDiv,")
                .AppendLine("            Marker,")
                .AppendLine("            ImageUrl,")
                .AppendLine("            FrameColor, ")
                .AppendLine("            imageStory, isHighLightImage)")
                .AppendLine("{")
                .AppendLine("var content;");

            stream.AppendLine("");
            // Each branch below builds a description div with the person or place fields. The
            // branches differ only in which image ends the block: the profile picture, the marker
            // URL, the image URL or the story text.
            stream.AppendLine("if (icontype == 'GoogleMapFamily.png') {")
                .AppendLine("    content = '<div  id=\"desDiv\">' +")
                .AppendLine("              '<h4>' + Name + '</h4>' +")
                .AppendLine("              '<p>' + Locations + '</p>' +")
                .AppendLine("              '<p>' + countryNames + '</p>' +")
                .AppendLine("              '<p>' + pCount + '</p>' +")
                .AppendLine("              '<p>&#128226;' + nick + '</p>' +")
                .AppendLine("              '<p>&#128197;' + DateFrom + '-' + DateTo + '</p>' +")
                .AppendLine("              '<p>' + Event + '</p>' +")
                .AppendLine("              '<p>&#127781;' + Village + ',' + Area + ',' + Parish + ',' + County + ',' + Country + '</p>' +")
                .AppendLine("              '<p>' + Notes + '</p>' +")
                .AppendLine("              '<img id=\"ProfilePicId\" src=\"' + ProfilePicture + '\" width=\"150\" height=\"150\">'+")
                .AppendLine("              '</div>'")
                .AppendLine("}")
                .AppendLine("");
                
            stream.AppendLine("else if (icontype == 'GoogleMapLocation.png') {")
                .AppendLine("content = '<div id=\"desDiv\">' +")
                .AppendLine("              '<h4>' + Name + '</h4>' +")
                .AppendLine("              '<p>' + Locations + '</p>' +")
                .AppendLine("              '<p>' + countryNames + '</p>' +")
                .AppendLine("              '<p>' + pCount + '</p>' +")
                .AppendLine("              '<p>&#128197;' + DateFrom + '-' + DateTo + '</p>' +")
                .AppendLine("              '<p>' + Event + '</p>' +")
                .AppendLine("              '<p>&#128226;' + nick + '</p>' +")
                .AppendLine("              '<p>&#127781;' + Village + ',' + Area + ',' + Parish + ',' + County + ',' + Country + '</p>' +")
                .AppendLine("              '<p>' + Notes + '</p>' +")
                .AppendLine("              '<img id=\"LocationPicId\"  src=\"' + Marker + '\">'+")
                .AppendLine("              '</div>'")
                .AppendLine("}")
                .AppendLine("");
                
            // The coordinate icon type shows only the Locations text in a heading, followed by an
            // empty paragraph.
            stream.AppendLine("else if (icontype == 'GoogleMapCoder.png') {")
                .AppendLine("content = '<h4>' + Locations + '</h4>' +")
                .AppendLine("              '<p>' + '</p>'")
                .AppendLine("}")
                .AppendLine("");
                
            // The tag icon type starts from the caller-supplied tagDiv markup and adds the image
            // as inline base64 PNG data, its label, description, location and country.
            stream.AppendLine("else if (icontype == 'GoogleMapTag.png') {")
                .AppendLine("content = tagDiv  + '</div}' + '<p>' +")
                .AppendLine("              '</p>' +")
                .AppendLine("              '<p id=\"selectorImage\">' +")
                .AppendLine("              '<img  src = \"data:image/png;base64,' + image + '\" style=\"height:100px;\">' +")
                .AppendLine("              '</p>' + '<p id=\"popUpImageDes\"><h5>' + image_label + '<h5/>' + '<br/> <h4  id=\"popUpImageDesc\">' + image_description +")
                .AppendLine("              '</h4></p>'+")
                .AppendLine("              '<h4>' + Locations + '</h4</br> <h4>' + countryNames + '</h4';")
                .AppendLine("}")
                .AppendLine("")
                .AppendLine("");
                
            stream.AppendLine("else if (icontype == 'GoogleMapFace.png') {")
                .AppendLine("content = '<div id=\"desDiv\">' +")
                .AppendLine("              '<h4>' + Name + '</h4>' +")
                .AppendLine("              '<p>' + Locations + '</p>' +")
                .AppendLine("              '<p>' + countryNames + '</p>' +")
                .AppendLine("              '<p>' + pCount + '</p>' +")
                .AppendLine("              '<p>&#128226;' + nick + '</p>' +")
                .AppendLine("              '<p>&#128197;' + DateFrom + '-' + DateTo + '</p>' +")
                .AppendLine("              '<p>' + Event + '</p>' +")
                .AppendLine("              '<p>&#127781;' + Village + ',' + Area + ',' + Parish + ',' + County + ',' + Country + '</p>' +")
                .AppendLine("              '<p>' + Notes + '</p>' +")
                .AppendLine("              '<img id=\"ImagePicId\" src=\"' + ImageUrl + '\" width=\"150\" height=\"150\">'+")
                .AppendLine("              '</div>'")
                .AppendLine("}")
                .AppendLine("");
                
            // The stories branch matches the face branch, then adds a line break and the
            // imageStory text after the picture.
            stream.AppendLine("else if (icontype == 'GoogleMapStories.png') {")
                .AppendLine("content = '<div id=\"desDiv\">' +")
                .AppendLine("              '<h4>' + Name + '</h4>' +")
                .AppendLine("              '<p>' + Locations + '</p>' +")
                .AppendLine("              '<p>' + countryNames + '</p>' +")
                .AppendLine("              '<p>' + pCount + '</p>' +")
                .AppendLine("              '<p>&#128226;' + nick + '</p>' +")
                .AppendLine("              '<p>&#128197;' + DateFrom + '-' + DateTo + '</p>' +")
                .AppendLine("              '<p>' + Event + '</p>' +")
                .AppendLine("              '<p>&#127781;' + Village + ',' + Area + ',' + Parish + ',' + County + ',' + Country + '</p>' +")
                .AppendLine("              '<p>' + Notes + '</p>' +")
                .AppendLine("              '<img id=\"ImagePicId\" src=\"' + ImageUrl + '\" width=\"150\" height=\"150\">'+")
                .AppendLine("              '<br/>'+")
                .AppendLine("              '<p>' + imageStory + '</p>' +")
                .AppendLine("              '</div>'")
                .AppendLine("}")
                .AppendLine("");
                
            stream.AppendLine("else if (icontype=='GoogleMapHighLight.png') {")
                .AppendLine("content = '<div id=\"desDiv\">' +")
                .AppendLine("              '<h4>' + Name + '</h4>' +")
                .AppendLine("              '<p>' + Locations + '</p>' +")
                .AppendLine("              '<p>' + countryNames + '</p>' +")
                .AppendLine("              '<p>' + pCount + '</p>' +")
                .AppendLine("              '<p>&#128226;' + nick + '</p>' +")
                .AppendLine("              '<p>&#128197;' + DateFrom + '-' + DateTo + '</p>' +")
                .AppendLine("              '<p>' + Event + '</p>' +")
                .AppendLine("              '<p>&#127781;' + Village + ',' + Area + ',' + Parish + ',' + County + ',' + Country + '</p>' +")
                .AppendLine("              '<p>' + Notes + '</p>' +")
                .AppendLine("              '<img id=\"highLightId\"  src=\"' + Marker + '\">'+")
                .AppendLine("              '</div>'")
                .AppendLine("}")
                .AppendLine("");
                
            // Any icontype that matches none of the names falls through to here: a bordered
            // paragraph whose width is image_width pixels, holding the base64 PNG scaled to
            // image_width by image_height.
            stream.AppendLine("else { content = '<div id=\"desDiv\">' +")
                .AppendLine("                     '<h4>' + image_label + '</h4>' +")
                .AppendLine("                     '<p style=\"border-style: solid;border-width: thick;width:' + image_width + 'px\">' +")
                .AppendLine("                     '<img src=\"data:image/png;base64,'+ image+'\" height=\"'+image_height+'\" width=\"'+image_width+'\">' +")
                .AppendLine("                     '</div>'")
                .AppendLine("}")
                .AppendLine("return content;")
                .AppendLine("}");

            stream.AppendLine("");
        }

        /// <summary>
        /// Emits the script function getInfo, which onMarkerClick calls to build the HTML for a
        /// marker popup. It branches on iconType the way getContent does, but uses the infoStyle or
        /// scroll layouts and handles one more type, the time marker. Its parameter order has to
        /// match the argument order in onMarkerClick exactly.
        /// </summary>
        public static void BuildMapGetInfo(this ITextStream stream)
        {
            stream.AppendLine("function getInfo(")
                .AppendLine("coordinateLat,")
                .AppendLine("coordinateLon,")
                .AppendLine("label_image,")
                .AppendLine("image_width,")
                .AppendLine("image_height,")
                .AppendLine("image,")
                .AppendLine("image_description,")
                .AppendLine("Name,")
                .AppendLine("Locations,")
                .AppendLine("countryNames,")
                .AppendLine("pCount,")
                .AppendLine("nick,")
                .AppendLine("Value,")
                .AppendLine("Village,")
                .AppendLine("Area,")
                .AppendLine("Parish,")
                .AppendLine("County,")
                .AppendLine("Country,")
                .AppendLine("ProfilePicture,")
                .AppendLine("Notes,")
                .AppendLine("DateFrom,")
                .AppendLine("DateTo,")
                .AppendLine("Event,")
                .AppendLine("Marker,")
                .AppendLine("ImageUrl,")
                .AppendLine("FrameColor,")
                .AppendLine("eventDate,")
                .AppendLine("eventText,")
                .AppendLine("tagDiv,")
                .AppendLine("iconType, ")
                .AppendLine("stories, isHighLightImage)")
                .AppendLine("{")
                .AppendLine("var info;");

            // The family popup uses the infoStyle class, so long content scrolls inside the fixed
            // box instead of stretching the popup.
            stream.AppendLine("if (iconType == 'GoogleMapFamily.png') {")
                .AppendLine("  info = '<div class=\"infoStyle\">' +")
                .AppendLine("		  '<h4>' + Name + '</h4>' +")
                .AppendLine("    	  '<p>' + Locations + '</p>' +")
                .AppendLine("    	  '<p>' + countryNames + '</p>' +")
                .AppendLine("    	  '<p>' + pCount + '</p>' +")
                .AppendLine("    	  '<p>&#128226;' + nick + '</p>' +")
                .AppendLine("    	  '<p>&#128197;' + DateFrom + '-' + DateTo + '</p>' +")
                .AppendLine("    	  '<p>' + Event + '</p>' +")
                .AppendLine("    	  '<p>&#127781;' + Village + ',' + Area + ',' + Parish + ',' + County + ',' + Country + '</p>' +")
                .AppendLine("    	  '<p>' + Notes + '</p>' +")
                .AppendLine("    	  '<img id=\"ProfilePicId\" src=\"' + ProfilePicture + '\" width=\"150\" height=\"150\">' +")
                .AppendLine("    '</div>';")
                .AppendLine("}")
                .AppendLine("");

            // The location popup puts an empty paragraph after pCount and shows the image at the
            // Marker URL at its own size.
            stream.AppendLine("else if (iconType == 'GoogleMapLocation.png') {")
                .AppendLine("  info = '<div class=\"infoStyle\">' +")
                .AppendLine("    	  '<h4>' + Name + '</h4>' +")
                .AppendLine("    	  '<p>' + Locations + '</p>' +")
                .AppendLine("    	  '<p>' + countryNames + '</p>' +")
                .AppendLine("    	  '<p>' + pCount + '</p>' +")
                .AppendLine("    	  '<p>' + '</p>' +")
                .AppendLine("    	  '<p>&#128197;' + DateFrom + '-' + DateTo + '</p>' +")
                .AppendLine("    	  '<p>' + Event + '</p>' +")
                .AppendLine("    	  '<p>&#128226;' + nick + '</p>' +")
                .AppendLine("    	  '<p>&#127781;' + Village + ',' + Area + ',' + Parish + ',' + County + ',' + Country + '</p>' +")
                .AppendLine("    	  '<p>' + Notes + '</p>' +")
                .AppendLine("    	  '<img id=\"LocationPicId\"  src=\"' + Marker + '\">' +")
                .AppendLine("    '</div>';")
                .AppendLine("}")

                .AppendLine("");

            // This one call chain writes the rest of the if/else ladder. The coordinate branch
            // shows coordinateLat and coordinateLon each multiplied by 1000.0. The tag branch
            // wraps the image and description in the scrolling div. The face branch shows a 250 by
            // 250 picture. The time marker branch picks the story icon when stories is defined and
            // the plain time icon otherwise, then compares the chosen img string to choose its
            // layout, and only the story layout includes the stories text. Anything else gets the
            // home layout with the base64 image.
            stream.AppendLine("else if (iconType == 'GoogleMapCoder.png') {")
                .AppendLine("  info = '<div class=\"infoStyle\">' +")
                .AppendLine("    	  '<h4>Coordinate</h4>' +")
                .AppendLine("		  '<h4>' + coordinateLat* 1000.0 + '</h4>' +")
                .AppendLine("    	  '<h4>' + coordinateLon* 1000.0 + '</h4>'+")
                .AppendLine("    '</div>';")
                .AppendLine("}")

                .AppendLine("")

                .AppendLine("else if (iconType == 'GoogleMapTag.png') {")
                .AppendLine("  info =  tagDiv +")
                .AppendLine("    	  '<div class=\"scroll\">'+")
                .AppendLine("    	  '<p>' +")
                .AppendLine("    	  '<img src=\"data:image/png;base64,' + image + '\" style=\"height:100px;\">' +")
                .AppendLine("    	  '</p>' +")
                .AppendLine("    	  '<p><h5>' + label_image + '<h5/>' +")
                .AppendLine("    	  '<br/><p>' + image_description + '</p> '+")
                .AppendLine("    	  '</div>' +")
                .AppendLine("    	  '<h4>' + Locations + ', ' + countryNames + '</h4';")
                .AppendLine("}")
                .AppendLine("")

                .AppendLine("else if (iconType == 'GoogleMapFace.png') {")
                .AppendLine("  info = '<div id=\"desDivFace\">' +")
                .AppendLine("    	  '<h4>' + Name + '</h4>' +")
                .AppendLine("    	  '<p>' + Locations + '</p>' +")
                .AppendLine("    	  '<p>' + countryNames + '</p>' +")
                .AppendLine("    	  '<p>' + pCount + '</p>' +")
                .AppendLine("    	  '<p>' + '</p>' +")
                .AppendLine("    	  '<p>&#128197;' + DateFrom + '-' + DateTo + '</p>' +")
                .AppendLine("    	  '<p>' + Event + '</p>' +")
                .AppendLine("    	  '<p>&#128226;' + nick + '</p>' +")
                .AppendLine("    	  '<p>&#127781;' + Village + ',' + Area + ',' + Parish + ',' + County + ',' + Country + '</p>' +")
                .AppendLine("    	  '<p>' + Notes + '</p>' +")
                .AppendLine("    	  '<img id=\"ImagePicId\" src=\"' + ImageUrl + '\" width=\"250\" height=\"250\">' +")
                .AppendLine("    '</div>';")
                .AppendLine("}")

                .AppendLine("")

                .AppendLine("else if (iconType == 'GoogleMapStories.png') {")
                .AppendLine("  info = '<div>' +")
                .AppendLine("    	  '<h4>' + Name + '</h4>' +")
                .AppendLine("    	  '<p>' + Locations + '</p>' +")
                .AppendLine("    	  '<p>' + countryNames + '</p>' +")
                .AppendLine("    	  '<p>' + pCount + '</p>' +")
                .AppendLine("    	  '<p>' + '</p>' +")
                .AppendLine("    	  '<p>&#128197;' + DateFrom + '-' + DateTo + '</p>' +")
                .AppendLine("    	  '<p>' + Event + '</p>' +")
                .AppendLine("    	  '<p>&#128226;' + nick + '</p>' +")
                .AppendLine("    	  '<p>&#127781;' + Village + ',' + Area + ',' + Parish + ',' + County + ',' + Country + '</p>' +")
                .AppendLine("    	  '<p>' + Notes + '</p>' +")
                .AppendLine("    	  '<img id=\"ImagePicId\" src=\"' + ImageUrl + '\" width=\"150\" height=\"150\">'+")
                .AppendLine("    	  '<br/>'+")
                .AppendLine("		  '<p>' + stories + '</p>' +")
                .AppendLine("    '</div>';")
                .AppendLine("}")

                .AppendLine("")

                .AppendLine("else if (iconType == 'GoogleMapHighLight.png') {")
                .AppendLine("  info = '<div>' +")
                .AppendLine("    	  '<h4>' + Name + '</h4>' +")
                .AppendLine("    	  '<p>' + Locations + '</p>' +")
                .AppendLine("    	  '<p>' + countryNames + '</p>' +")
                .AppendLine("    	  '<p>' + pCount + '</p>' +")
                .AppendLine("    	  '<p>' + '</p>' +")
                .AppendLine("    	  '<p>&#128197;' + DateFrom + '-' + DateTo + '</p>' +")
                .AppendLine("    	  '<p>' + Event + '</p>' +")
                .AppendLine("    	  '<p>&#128226;' + nick + '</p>' +")
                .AppendLine("    	  '<p>&#127781;' + Village + ',' + Area + ',' + Parish + ',' + County + ',' + Country + '</p>' +")
                .AppendLine("    	  '<p>' + Notes + '</p>' +")
                .AppendLine("    	  '<img id=\"highLightId\" src=\"' + Marker + '\">'+")
                .AppendLine("    	  '</div>'")
                .AppendLine("}")
                .AppendLine("else if ('GoogleMapTimeMarker.png' == iconType) {")
                .AppendLine("var userImage = '';")
                .AppendLine("if (stories != undefined) {")
                .AppendLine("userImage = '<img  width=\"15px\" height=\"20px\" src=\"https://assets.example/story-marker.png\">';")
                .AppendLine("} else {")
                .AppendLine("userImage = '<img  width=\"15px\" height=\"20px\" src=\"https://assets.example/time-marker.png\">';")
                .AppendLine("}")
                .AppendLine("if(userImage == '<img  width=\"15px\" height=\"20px\" src=\"https://assets.example/story-marker.png\">') {")
                .AppendLine("info =  tagDiv +")
                .AppendLine("'<p>' + eventDate + '</p>' +")
                .AppendLine("'<p>' + Locations + ', ' + countryNames + '</p>' +")
                .AppendLine("'<p>' + eventText + '</p>' +")
                .AppendLine("'<div style=\"width: 120px;margin: auto;\">'+")
                .AppendLine("'<p  id=\"popUpImage\">' + userImage + '</p>' +")
                .AppendLine("'<p id=\"popUpImageDesc\">' + stories + '</p></br>' +")
                .AppendLine("'</div>';")
                .AppendLine("} else {")
                .AppendLine("info =  tagDiv +")
                .AppendLine("'<p>' + eventDate + '</p>' +")
                .AppendLine("'<p>' + Locations + ', ' + countryNames + '</p>' +")
                .AppendLine("'<p id=\"timeMarkerDes\">' + eventText + '</p>' +")
                .AppendLine("'<div style=\"width: 120px;margin: auto;\">'+")
                .AppendLine("'<p  id=\"popUpImage\">' + userImage + '</p>' +")
                .AppendLine("'</div>';")
                .AppendLine("}")
                .AppendLine("}")
                .AppendLine("else {")
                .AppendLine("  info = '<div id=\"desDiv\">' +")
                .AppendLine("    	  '<h4>' + Name + '</h4>' +")
                .AppendLine("    	  '<p>' +")
                .AppendLine("    	  '<img  id = \"homePageImage\" src = \"data:image/png;base64,' + image + '\" style=\"height:150px;\">' +")
                .AppendLine("    	  '</p>' +")
                .AppendLine("    	  '<p><h5>' + label_image + '<h5/>' +")
                .AppendLine("    	  '<br/><p id=\"popUpImageDescHome\">' + image_description + '</p></p></br> '+")
                .AppendLine("    	  '<h4>' + Locations + ', ' + countryNames + '</h4></br> <h4>' + countryNames + '</h4>';")
                .AppendLine("    '</div>'};")
                .AppendLine("return info;")
                .AppendLine("}");

            stream.AppendLine("");
        }

        /// <summary>
        /// Emits onMarkerClick, which the vector layer from initialize() runs on featureselected.
        /// It reads the fields of event.feature.information, passes them positionally to getInfo,
        /// and shows the result in a framed cloud popup at the feature's position.
        /// </summary>
        public static void BuildMapOnMarkerClick(this ITextStream stream)
        {
            // The FramedCloud arguments are an id, the feature's LonLat, null for the content
            // size, the HTML, null for the anchor, true for a close box and the closePopup
            // callback. Before the new popup is added, the most recently added popup, if any, is
            // closed, so a click replaces it rather than stacking on top.
            stream.AppendLine("function onMarkerClick(event) {")
                .AppendLine("  let marker_infor = event.feature")
                .AppendLine("  let information = getInfo(")
                .AppendLine("    marker_infor.information.coordinateLat,")
                .AppendLine("    marker_infor.information.coordinateLon,")
                .AppendLine("    marker_infor.information.label_image,")
                .AppendLine("    marker_infor.information.image_width,")
                .AppendLine("    marker_infor.information.image_height,")
                .AppendLine("    marker_infor.information.image,")
                .AppendLine("    marker_infor.information.image_description,")
                .AppendLine("    marker_infor.information.Name,")
                .AppendLine("    marker_infor.information.Locations,")
                .AppendLine("    marker_infor.information.countryNames,")
                .AppendLine("    marker_infor.information.pCount,")
                .AppendLine("    marker_infor.information.nick,")
                .AppendLine("    marker_infor.information.Value,")
                .AppendLine("    marker_infor.information.Village,")
                .AppendLine("    marker_infor.information.Area,")
                .AppendLine("    marker_infor.information.Parish,")
                .AppendLine("    marker_infor.information.County,")
                .AppendLine("    marker_infor.information.Country,")
                .AppendLine("    marker_infor.information.ProfilePicture,")
                .AppendLine("    marker_infor.information.Notes,")
                .AppendLine("    marker_infor.information.DateFrom,")
                .AppendLine("    marker_infor.information.DateTo,")
                .AppendLine("    marker_infor.information.Event,")
                .AppendLine("    marker_infor.information.Marker,")
                .AppendLine("    marker_infor.information.ImageUrl,")
                .AppendLine("    marker_infor.information.FrameColor,")
                .AppendLine("    marker_infor.information.eventDate,")
                .AppendLine("    marker_infor.information.eventText,")
                .AppendLine("    marker_infor.information.tagDiv,")
                .AppendLine("    marker_infor.information.iconType,")
                .AppendLine("    marker_infor.information.stories,")
                .AppendLine("    marker_infor.information.isHighLightImage);")
                .AppendLine("  var popup = new OpenLayers.Popup.FramedCloud(")
                .AppendLine("    'popup-id',")
                .AppendLine("    marker_infor.getLonLat(),")
                .AppendLine("    null,")
                .AppendLine("    information,")
                .AppendLine("    null,")
                .AppendLine("    true,")
                .AppendLine("    closePopup")
                .AppendLine("  );")
                .AppendLine("  let popupCount = map.popups.length")
                .AppendLine("  if (popupCount > 0) {")
                .AppendLine("    map.popups[popupCount - 1].close()")
                .AppendLine("  }")
                .AppendLine("  map.addPopup(popup);")
                .AppendLine("};");
            stream.AppendLine("");
        }
        /// <summary>
        /// Emits initialize(), which creates the map inside the map_canvas div with an
        /// OpenStreetMap base layer, derives lonDeg and latDeg, may draw a circle, and sets up
        /// feature selection. The emitted code reads Longitude and Latitude as script globals, so
        /// the page has to define them before the tail calls initialize().
        /// </summary>
        public static void BuildMapInitialize(this ITextStream stream, string centerVar, Distance radius)
        {
            stream.AppendLine("function initialize() {");
            // The start point goes from EPSG:4326 into the map's projection, and is then read back
            // as EPSG:900913 and transformed to EPSG:4326 again. The resulting lon and lat are
            // stored in lonDeg and latDeg.
            stream.AppendLine("map = new OpenLayers.Map('map_canvas');")
                .AppendLine("map.addLayer(new OpenLayers.Layer.OSM());")
                .AppendLine("")
                .AppendLine("")
                .AppendLine("var lonlat = new OpenLayers.LonLat(Longitude, Latitude).transform(new OpenLayers.Projection('EPSG:4326'), map.getProjectionObject());")
                .AppendLine("")
                .AppendLine("var projSource = new OpenLayers.Projection('EPSG:900913'); ")
                .AppendLine("var projDest = new OpenLayers.Projection('EPSG:4326'); ")
                .AppendLine("var pointSource = new OpenLayers.LonLat(lonlat.lon, lonlat.lat); ")
                .AppendLine("var pointDest = pointSource.transform(projSource, projDest); ")
                .AppendLine("lonDeg = pointDest.lon;")
                .AppendLine("latDeg = pointDest.lat;  ");

            // The circle layer is written only when centerVar is non-empty and radius is non-null;
            // otherwise the map has no circle at all.
            if (!String.IsNullOrEmpty(centerVar) && radius != null)
            {
                stream.AppendLine("var circle = new OpenLayers.Layer.Vector('Circle Layer');");
                // centerVar is written verbatim as a script expression and then gets
                // .transform(...), so it must name a LonLat already defined in the script, such as
                // one written by BuildCoordinateVariable.
                stream.Append("var iAmHere = ");
                stream.Append(centerVar);
                stream.AppendLine(".transform(new OpenLayers.Projection('EPSG:4326'), map.getProjectionObject());");
                // OpenLayers createRegularPolygon takes an origin, a radius in map units, a number
                // of sides and a rotation; here that means a 60-sided polygon around the center,
                // rotated by 45.
                stream.Append("var circle_feature = new OpenLayers.Feature.Vector(new OpenLayers.Geometry.Polygon.createRegularPolygon(new OpenLayers.Geometry.Point(iAmHere.lon, iAmHere.lat), ");
                // Convert.ToInt32 turns the radius into a whole number before it is written, so
                // the script receives an integer literal rather than a formatted fraction.
                stream.Append(Convert.ToInt32(radius.Meters));
                stream.AppendLine(", '60', '45'));");
                stream.AppendLine("circle.addFeatures(circle_feature);");
                stream.AppendLine("");
                stream.AppendLine("map.addLayer(circle);");
                stream.AppendLine("");
            }

            // Features selected on the vectors layer go to onMarkerClick and deselected ones go to
            // onMarkerHandle. The SelectFeature control has to be added to the map and activated,
            // or clicks never raise those events.
            stream.AppendLine("vectors = new OpenLayers.Layer.Vector('Vector Layer', {")
                .AppendLine("  eventListeners:")
                .AppendLine("  {")
                .AppendLine("    'featureselected': function(event) {")
                .AppendLine("      onMarkerClick(event);")
                .AppendLine("    },")
                .AppendLine("    'featureunselected': function(event) {")
                .AppendLine("      onMarkerHandle(event);")
                .AppendLine("    }")
                .AppendLine("  }")
                .AppendLine("});")
                .AppendLine("select = new OpenLayers.Control.SelectFeature(vectors);")
                .AppendLine("map.addControl(select);")
                .AppendLine("select.activate();");
            stream.AppendLine("}");
            stream.AppendLine("");
        }

        /// <summary>
        /// Closes the script opened by BuildMapHeader, then adds the map_canvas div, then opens a
        /// second script that runs initialize(). Because that call comes after the div in the page,
        /// OpenLayers can find the element when the map is created.
        /// </summary>
        public static void BuildMapTail(this ITextStream stream)
        {
            stream.AppendLine("</script>");
            stream.AppendLine("<div id='map_canvas' style='width: 100%; height: 100%'></div>");
            stream.AppendLine("<script type='text/javascript'>");
            stream.AppendLine("initialize();");
            // center1 reads lonDeg and latDeg, so it has to come after initialize() has set them.
            stream.AppendLine("var center1 = new OpenLayers.LonLat(lonDeg, latDeg).transform(new OpenLayers.Projection('EPSG:4326'), map.getProjectionObject());");
            // The emitted transform() centers the map on center1 at zoom level 3 when it is
            // called; the tail itself never calls it.
            stream.AppendLine("function transform(){");
            stream.AppendLine("map.setCenter(center1, 3);");
            stream.AppendLine("}");
            stream.AppendLine("</script>");
        }

        /// <summary>
        /// Builds the map marker declarations.
        /// </summary>

        public static void BuildMarkerDeclarations(this ITextStream stream, IEnumerable<IMapItem> customMarkers)
        {
            // Each standard marker becomes one script Icon variable, sized 25 by 41 through
            // BuildStandardMarker.
            stream.BuildStandardMarker(GoogleVariables.RedMarker, GoogleMarkers.RedMarkerUrl);
            stream.BuildStandardMarker(GoogleVariables.BlueMarker, GoogleMarkers.BlueMarkerUrl);
            stream.BuildStandardMarker(GoogleVariables.RedEmptyMarker, GoogleMarkers.RedEmptyMarkerUrl);
            stream.BuildStandardMarker(GoogleVariables.BlueEmptyMarker, GoogleMarkers.BlueEmptyMarkerUrl);
            stream.BuildStandardMarker(GoogleVariables.NumberedMarker, GoogleMarkers.NumberedMarkerUrl);
            stream.BuildStandardMarker(GoogleVariables.DateMarker, GoogleMarkers.DateMarkerUrl);
            stream.BuildStandardMarker(GoogleVariables.TimeMarker, GoogleMarkers.TimeMarkerUrl);
            stream.BuildStandardMarker(GoogleVariables.CoverMarker, GoogleMarkers.CoverMarkerUrl);
            stream.BuildStandardMarker(GoogleVariables.GoogleMarker, GoogleMarkers.GoogleMarkerUrl);
            stream.BuildStandardMarker(GoogleVariables.Chevron, GoogleMarkers.ChevronUrl);
            // The hottest marker uses the same size attribute as the standard ones but is 38 by
            // 34, which gives an anchor of Pixel(-19, -34).
            stream.BuildMarker(GoogleVariables.HottestGoogleMarker, GoogleMarkers.HottestGoogleMarkerUrl, GoogleMarkers.RegularMarkerSize, new Size(38, 34));
            // Every custom item adds one more Icon variable, named after its Icon property, and
            // each of these comes after the eleven fixed ones.
            foreach (IMapItem image in customMarkers)
            {
                stream.BuildImageMarker(image);
            }

            stream.AppendLine();
        }

        /// <summary>
        /// Writes a marker Icon variable with the regular size attribute at 25 by 41; BuildMarker
        /// turns that into an anchor of Pixel(-12, -41), because integer division makes 25 / 2
        /// equal 12.
        /// </summary>
        public static void BuildStandardMarker(this ITextStream stream, string varName, string url)
        {
            stream.BuildMarker(varName, url, GoogleMarkers.RegularMarkerSize, new Size(25, 41));
        }

        /// <summary>
        /// Builds a marker icon from the item's first located image. mapItem.Icon becomes the
        /// script variable name, so each item needs a distinct, valid identifier.
        /// </summary>
        public static void BuildImageMarker(this ITextStream builder, IMapItem mapItem)
        {
            // First() throws InvalidOperationException when LocatedImages is empty, so every item
            // passed here needs at least one located image.
            MarkerImage image = new MarkerImage(mapItem.LocatedImages.First());
            builder.BuildMarker(mapItem.Icon, image.IconPath, GoogleMarkers.MarkerSizeIcon, image.IconSize);
        }

        /// <summary>
        /// Writes one line of the form var name = new OpenLayers.Icon('url', size, offset). The url
        /// goes between single quotes exactly as given, and sizeAttr is written in front of the
        /// width and height to form the size expression.
        /// </summary>
        public static void BuildMarker(this ITextStream stream, string varName, string url, string sizeAttr, Size size)
        {
            stream.Append("var ");
            stream.Append(varName);
            stream.Append(" = new OpenLayers.Icon('");
            stream.Append(url);
            stream.Append("', ");
            stream.BuildSizeAttribute(sizeAttr, size);
            stream.Append(", ");
            // The offset is minus half the width and minus the full height, which puts the icon's
            // bottom center on the coordinate. A 38 by 34 icon, for example, gets Pixel(-19, -34).
            stream.Append("new OpenLayers.Pixel(-");
            stream.Append(size.Width / 2);
            stream.Append(", -");
            stream.Append(size.Height);
            stream.AppendLine("));");
        }

        /// <summary>
        /// Appends attrName directly followed by "(width, height)". With 25 by 41 that gives
        /// attrName(25, 41), so attrName has to be something that can be called with those two
        /// numbers.
        /// </summary>
        public static void BuildSizeAttribute(this ITextStream stream, string attrName, Size size)
        {
            stream.Append(attrName);
            stream.Append("(");
            stream.Append(size.Width);
            stream.Append(", ");
            stream.Append(size.Height);
            stream.Append(")");
        }

        /// <summary>
        /// Declares a script LonLat variable named variable followed by postfix. OpenLayers takes
        /// longitude first, so the longitude string is written before the latitude string. For
        /// example, variable "center" with postfix "1" gives var center1 = new OpenLayers.LonLat
        /// (lon, lat).
        /// </summary>
        public static void BuildCoordinateVariable(this ITextStream stream, GeoCoordinate coordinate, string variable, string postfix)
        {
            stream.Append("var ");
            stream.Append(variable);
            // A null postfix counts as empty, so the variable name is just variable.
            stream.Append(postfix ?? string.Empty);
            stream.Append(" = new OpenLayers.LonLat (");
            stream.Append(coordinate.LongitudeAsString);
            stream.Append(", ");
            stream.Append(coordinate.LatitudeAsString);
            stream.AppendLine(");");
        }


        /// <summary>
        /// Writes the markerIcons array by calling buildImage once per item, with a comma between
        /// elements and none after the last. An empty sequence gives an empty array.
        /// </summary>
        public static void BuildImageArray(this ITextStream stream, IEnumerable<IMapItem> items, Action<ITextStream, IMapItem> buildImage)
        {
            stream.AppendLine("var markerIcons = [");

            using (var enumerator = items.GetEnumerator())
            {
                // The loop always holds back the current item until it knows another follows. With
                // items A, B and C, it writes A, then a comma, then B, then a comma, and the final
                // call after the loop writes C.
                if (enumerator.MoveNext())
                {
                    var current = enumerator.Current;
                    while (enumerator.MoveNext())
                    {
                        buildImage(stream, current);
                        stream.Append(",");
                        current = enumerator.Current;
                    }
                    buildImage(stream, current);
                }
            }

            stream.AppendLine("];");
            stream.AppendLine();
        }

        /// <summary>
        /// Writes the contentStrings array in the same comma pattern as BuildImageArray, but wraps
        /// each element's output in double quotes. Whatever buildContent writes therefore ends up
        /// inside a double-quoted script string literal.
        /// </summary>
        public static void BuildContentArray(this ITextStream stream, IEnumerable<IMapItem> variables, Action<ITextStream, IMapItem> buildContent)
        {
            stream.AppendLine("var contentStrings = [");

            using (var enumerator = variables.GetEnumerator())
            {
                if (enumerator.MoveNext())
                {
                    var variable = enumerator.Current;
                    while (enumerator.MoveNext())
                    {
                        stream.Append("\"");
                        buildContent(stream, variable);
                        stream.Append("\"");
                        stream.Append(",");
                        variable = enumerator.Current;
                    }

                    // The last element gets its quotes here, after the loop, so no comma follows
                    // it.
                    stream.Append("\"");
                    buildContent(stream, variable);
                    stream.Append("\"");
                }
            }

            stream.AppendLine("];");
            stream.AppendLine();
        }

        /// <summary>
        /// Writes the LocationNames array, with the entries joined by commas through
        /// AppendJoinedStrings and the closing bracket added on the same chained call.
        /// </summary>
        public static void BuildLocationArray(this ITextStream stream, string[] locations)
        {
            stream.AppendLine("var LocationNames = [");
            stream
                .AppendJoinedStrings(",", locations)
                .AppendLine("];");
            stream.AppendLine();
        }

        /// <summary>
        /// Flattens the dictionary into a single frames array: every coordinate string in every
        /// list becomes one element, made of the frame key directly followed by that string, with
        /// no separator between them. For example, {f1: [a, b], f2: [c]} gives f1a,f1b,f2c, in the
        /// dictionary's enumeration order.
        /// </summary>
        public static void BuildFramesArray(this ITextStream stream, IDictionary<string, IList<string>> frames)
        {
            stream.AppendLine("var frames = [");
            // The first flag is shared across all frames, so commas go only between elements. A
            // frame with an empty list adds nothing, and an empty dictionary gives an empty array.
            var first = true;
            foreach (var frame in frames)
            {
                foreach (var coordinate in frame.Value)
                {
                    if (!first) stream.Append(",");
                    first = false;
                    stream.Append(frame.Key);
                    stream.Append(coordinate);
                }
            }
            stream.AppendLine("];");
            stream.AppendLine();
        }
    }
}
