/*
 * Downloads the resource at a URI into the first unused numbered file in the picture folder and
 * returns that file's path, or null on any failure. Execute sends one request with no keep-alive
 * and a 5-second timeout. It then probes web_image_1.jpg, web_image_2.jpg and so on until a name
 * is free, and copies the response body into that file. The response is closed in finally, and
 * exceptions are logged as warnings and swallowed.
 */
using System;
using System.IO;
using System.Net;

using com.mivenia.family.files;
using com.mivenia.framework.common.logging;


namespace com.mivenia.family.service.webresult
{
    /// <summary>
    /// This class loads a media file as fast as possible without caching.
    /// For performance reasons.
    /// </summary>
    internal class MediaWebRequest
    {
        private readonly Uri _uri;

        public MediaWebRequest(Uri uri)
        {
            _uri = uri;
        }

        public string Execute()
        {
            HttpWebResponse response = null;

            try
            {
                // WebRequest.Create returns a non-HTTP request for schemes such as file, in which
                // case the pattern fails and the method falls through to return null.
                if (WebRequest.Create(_uri) is HttpWebRequest request)
                {
                    request.UserAgent = @"Mivenia-Client";
                    request.KeepAlive = false;
                    // Timeout is in milliseconds; when it expires, GetResponse throws a
                    // WebException, which the catch below logs.
                    request.Timeout = 5000;
                    response = request.GetResponse() as HttpWebResponse;
                    if (request.HaveResponse && response != null)
                    {
                        Stream responseStream = response.GetResponseStream();
                        if (responseStream != null)
                        {
                            // The loop has no end condition and leaves only through the return
                            // below; for example, if web_image_1.jpg and web_image_2.jpg exist,
                            // web_image_3.jpg is created.
                            for (int i = 1; ; i++)
                            {
                                string filePath = 
                                    Path.Combine(
                                        FileNames.PictureFolder(FileNames.SaveToFileName),
                                        string.Format(@"web_image_{0}.jpg", i));
                                if (!File.Exists(filePath))
                                {
                                    using (FileStream streamLocal = File.Create(filePath))
                                    {
                                        byte[] buffer = new byte[1024];
                                        int count;
                                        // The body is copied in chunks of up to 1024 bytes until
                                        // Read returns 0 at the end of the stream.
                                        while ((count = responseStream.Read(buffer, 0, buffer.Length)) > 0)
                                        {
                                            streamLocal.Write(buffer, 0, count);
                                        }
                                    }
                                    // The using block has already flushed and closed the file
                                    // here; finally still closes the response.
                                    return filePath;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(@"Exception: " + ex.Message);
            }
            finally
            {
                if (response != null)
                {
                    response.Close();
                }
            }
            return null;
        }

        private static readonly ILog Logger = LogManager.GetLogger(typeof(MediaWebRequest));
    }
}
