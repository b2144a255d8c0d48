/*
 * Fetches the body of a URI as a string, using a custom user agent, no keep-alive and a 5-second
 * timeout. Execute returns the full text, or an empty string when the request is not HTTP, no
 * response or stream arrives, or an exception is thrown and logged. The response is closed in
 * finally.
 */
using System;
using System.IO;
using System.Net;

using com.mivenia.framework.common.logging;

namespace com.mivenia.family.service.webresult
{
    internal class StringWebRequest
    {
        private readonly Uri _uri;

        public StringWebRequest(Uri uri)
        {
            _uri = uri;
        }

        public string Execute()
        {
            HttpWebResponse response = null;
            try
            {
                if (WebRequest.Create(_uri) is HttpWebRequest request)
                {
                    request.UserAgent = @"Mivenia-Client";
                    request.KeepAlive = false;
                    request.Timeout = 5000;
                    response = request.GetResponse() as HttpWebResponse;

                    if (request.HaveResponse && response != null)
                    {
                        Stream responseStream = response.GetResponseStream();
                        if (responseStream != null)
                        {
                            StreamReader streamReader = new StreamReader(responseStream);
                            return streamReader.ReadToEnd();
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
            // To callers, a failure looks the same as a successful response with an empty body.
            return string.Empty;
        }

        private static readonly ILog Logger = LogManager.GetLogger(typeof(StringWebRequest));
    }
}
