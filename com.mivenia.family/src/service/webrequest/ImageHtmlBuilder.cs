/*
 * Writes a small standalone HTML page that shows one image file as a link to itself, through
 * extension methods on ITextStream that each append one part of the page. The parts nest: the
 * header leaves b, div and span elements open, the title adds its own closed span, the content
 * closes the header's span, and the tail closes the div and b and ends the document. The page is
 * well formed only when written as header, optional title, content, then tail.
 */
using com.mivenia.framework.common.streams.interfaces;
using System;
using System.Net;

namespace com.mivenia.family.service.webrequest
{
    /// <summary>
    /// Builder pattern for constructing a small html file to show a defined image (as filename) 
    /// in a small window (done in expectation that windiw size is parameter controlled)
    /// </summary>
    internal static class ImageHtmlBuilder
    {
        public static void BuildImageHeader(this ITextStream stream)
        {
            // ReSharper disable StringLiteralTypo

            stream.AppendLine(@"<!DOCTYPE html>");
            stream.AppendLine(@"<html>");
            stream.AppendLine(@"<head>");
            stream.AppendLine(@"	<meta charset='utf-8' />");
            stream.AppendLine(@"	<meta http-equiv='X-UA-Compatible' content='IE=edge' />");
            stream.AppendLine(@"	<title>");
            stream.AppendLine(@"	LandmarkView Image");
            stream.AppendLine(@"	</title>");
            stream.AppendLine(@"	<meta name='viewport' content='width=device-width, initial-scale=1' />");
            stream.AppendLine(@"	<style type='text/css'>");
            stream.AppendLine(@"		body { font-family: Verdana, Arial, Tahoma, sans-serif; font-size: 10px; }");
            stream.AppendLine(@"		img { border: 1px; padding: 2px; border-style: dashed; border-color: blue; position: relative; }");
            stream.AppendLine(@"	</style>");
            stream.AppendLine(@"</head>");
            stream.AppendLine(@"<body>");
            stream.AppendLine(@"<b>"); 
            stream.AppendLine(@"<div class='content'>");

            stream.AppendLine("");
            // ReSharper restore StringLiteralTypo
            stream.AppendLine(@"<span style='margin-left: 35%;'>");
        }

        public static void BuildImageTitle(this ITextStream stream, string title)
        {
            // ReSharper disable StringLiteralTypo

            stream.Append(@"<span style='margin-left: 35%;'>");
            // The title is HTML-encoded, so markup characters in it are shown as text rather than
            // read as tags.
            stream.Append(WebUtility.HtmlEncode(title));
            stream.AppendLine(@"&nbsp;&nbsp;&nbsp;</br></span>");
            // ReSharper restore StringLiteralTypo
        }

        public static void BuildImageContent(this ITextStream stream, string file)
        {
            // ReSharper disable StringLiteralTypo

            stream.Append(@"     ");
            stream.Append(@"<a href='");
            // The file must be an absolute path or URI, because a relative one makes the Uri
            // constructor throw UriFormatException. AbsoluteUri turns a local path into a file:
            // URI, which is then encoded for the single-quoted attribute and used for both the
            // link target and the image source.
            stream.Append(WebUtility.HtmlEncode(new Uri(file).AbsoluteUri));
            stream.Append(@"'><img src='");
            stream.Append(WebUtility.HtmlEncode(new Uri(file).AbsoluteUri));
            stream.AppendLine(@"' /></a></span>");
            // ReSharper restore StringLiteralTypo
        }

        public static void BuildImageTail(this ITextStream stream)
        {
            // ReSharper disable StringLiteralTypo

            stream.AppendLine(@"</div>");
            stream.AppendLine(@"</b>");
            stream.AppendLine(@"	<script type='text/javascript'>");
            stream.AppendLine(@"		window.onload = function () {");
            // The resize runs only when the parent window is named 'WinPict'; anywhere else the
            // page keeps its size.
            stream.AppendLine(@"			if(parent.name == 'WinPict') {");
            stream.AppendLine(@"				var img = window.document.getElementsByTagName('img')[0];");
            // The window is fitted to the first img element plus a margin, so a 400 by 300 pixel
            // image gives a 445 by 357 window.
            stream.AppendLine(@"				window.resizeTo(img.clientWidth + 45,img.clientHeight+57);");
            stream.AppendLine(@"			}");
            stream.AppendLine(@"		}");
            stream.AppendLine(@"	</script>");
            stream.AppendLine(@"</body>");
            stream.AppendLine(@"</html>");
            // ReSharper restore StringLiteralTypo
        }
    }
}
