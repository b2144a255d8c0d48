/*
 * Checks Street View availability for a location by fetching JSON metadata through
 * GoogleMapsStreetview URIs. Available first queries metadata for the location itself. On status
 * "OK" it probes eight headings against the returned pano_id and reports the ones that answer.
 * Otherwise it falls back to a custom URI query and reports only whether that query succeeded,
 * with no panorama ID and no headings. GetMeta makes each HTTP call and deserializes the reply,
 * returning null on failure.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Web.Script.Serialization;
using System.Xml.Serialization;

using com.mivenia.family.businessobjects.location;
using com.mivenia.framework.common.logging;

namespace com.mivenia.family.service.webresult
{
    /// <summary>
    /// This class loads the street view meta data for a location.
    /// </summary>
    internal class MetaWebRequest
    {
        #region public

        public MetaWebRequest(Location location)
        {
            _location = location;
        }

        public Answer Available()
        {
            // Collects the headings whose per-heading request returned "OK"; if none answer, the
            // result still reports Available with an empty list.
            List<int> _headings = new List<int>();
            MetaResponse metaResponse = GetMeta(GoogleMapsStreetview.CreateGoogleUri(_location, true));
            if (metaResponse != null && metaResponse.status == "OK")
            {
                // Steps 0, 45, 90 up to 315, which is eight requests; 360 is excluded because it
                // repeats 0.
                for (int _heading = 0; _heading < 360; _heading += 45)
                {
                    MetaResponse localMetaResponse = GetMeta(GoogleMapsStreetview.CreateStreetviewUri(metaResponse.pano_id, _heading, true));
                    if (localMetaResponse != null && localMetaResponse.status == "OK")
                    {
                        _headings.Add(_heading);
                    }
                }
                return new Answer
                {
                    Available = true,
                    ByUserData = true,
                    PanoId = metaResponse.pano_id,
                    Headings = _headings
                };
            }
            // fallback over the closest panorama
            MetaResponse response = GetMeta(GoogleMapsStreetview.CreateCustomUri(_location, true));
            // A null result from a failed request and a status other than "OK" both fall through
            // to the unavailable answer.
            if (response != null)
            {
                if (response.status == "OK")
                {
                    return new Answer
                    {
                        Available = true,
                        ByUserData = false
                    };
                }
            }

            return new Answer
            {
                Available = false,
                ByUserData = false
            };
        }

        #endregion

        #region Private

        /// <summary>
        /// A null or empty uri leaves tmp null, so the pattern fails and null is returned; a
        /// malformed uri makes the Uri constructor throw, and the exception is logged.
        /// </summary>
        private MetaResponse GetMeta(string uri)
        {
            HttpWebResponse response = null;
            try
            {
                WebRequest tmp = String.IsNullOrEmpty(uri) ? null : WebRequest.Create(new Uri(uri));
                if (tmp is HttpWebRequest request)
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
                            // JavaScriptSerializer matches JSON keys to MetaResponse property
                            // names, so the lower-case names must match the keys in the reply.
                            return new JavaScriptSerializer().Deserialize<MetaResponse>(streamReader.ReadToEnd());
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

        #endregion

        #region Inner

        class MetaResponseLocation
        {
            public string lat { get; set; }

            public string lng { get; set; }
        }

        /// <summary>
        /// Deserialization target for one metadata reply; Available reads only status and pano_id.
        /// </summary>
        class MetaResponse
        {
            public string copyright { get; set; }

            public string date { get; set; }

            public MetaResponseLocation location { get; set; }

            public string pano_id { get; set; }

            public string status { get; set; }
        }

        /// <summary>
        /// Only answers found through the location's own panorama fill PanoId and Headings;
        /// Headings is a field initialized to an empty list, so it is not null unless reassigned.
        /// </summary>
        public class Answer
        {
            /// <summary>
            /// Indicating it the streetview is available or not
            /// </summary>
            public bool Available { get; internal set; }
            /// <summary>
            /// Availability of panorama ID pegged to user data (true) or the closest panorama (false)
            /// </summary>
            public bool ByUserData { get; internal set; }
            
            /// <summary>
            /// Some panorama ID
            /// </summary>
            public string PanoId { get; internal set; }
            
            /// <summary>
            /// The angle in which a panorama is available
            /// </summary>
            public List<int> Headings = new List<int>();
        }

        #endregion

        private static readonly ILog Logger = LogManager.GetLogger(typeof(MediaWebRequest));
        private readonly Location _location;
    }
}
