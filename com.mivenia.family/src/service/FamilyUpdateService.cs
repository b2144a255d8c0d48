using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Linq;

namespace com.mivenia.family.service
{
    /// <summary>
    /// Kind of update package offered in the update list.
    /// </summary>
    public enum UpdatePackages
    {
        Difference
    }

    /// <summary>
    /// Looks for program updates in an update list (XML: update elements with the attributes version,
    /// release, package and setup), downloads the setup and starts it.
    /// </summary>
    public static class FamilyUpdateService
    {
        public class AvailableUpdate
        {
            public string Source { get; set; }
            public Version Version { get; set; }
            public int Release { get; set; }
            public UpdatePackages Package { get; set; }
            public Uri Setup { get; set; }
        }

        /// <summary>
        /// The newest update above the given version and release; null when there is none.
        /// </summary>
        public static AvailableUpdate FindUpdate(string source, Version current, int release)
        {
            return Read(source).Where(u => u.Version > current || (u.Version == current && u.Release > release))
                               .OrderByDescending(u => u.Version).ThenByDescending(u => u.Release).FirstOrDefault();
        }

        /// <summary>
        /// The newest update of the given package kind above the given version; null when there is none.
        /// </summary>
        public static AvailableUpdate SearchNew(string source, Version current, UpdatePackages packages)
        {
            return Read(source).Where(u => u.Package == packages && u.Version > current)
                               .OrderByDescending(u => u.Version).ThenByDescending(u => u.Release).FirstOrDefault();
        }

        /// <summary>
        /// Loads the setup into the temporary folder and returns its path.
        /// </summary>
        public static string DownloadUpdate(AvailableUpdate update, Action<string> report)
        {
            var target = Path.Combine(Path.GetTempPath(), Path.GetFileName(update.Setup.LocalPath));
            report("Lade " + update.Setup);
            using (var client = new WebClient())
            {
                client.DownloadFile(update.Setup, target);
            }
            report("Geladen: " + target);
            return target;
        }

        public static void RunSetup(string setup)
        {
            Process.Start(setup);
        }

        private static AvailableUpdate[] Read(string source)
        {
            var baseUri = Uri.TryCreate(source, UriKind.Absolute, out var uri) ? uri : new Uri(Path.GetFullPath(source));
            return XDocument.Load(source).Descendants("update").Select(e => new AvailableUpdate
            {
                Source = source,
                Version = new Version((string)e.Attribute("version")),
                Release = (int?)e.Attribute("release") ?? 0,
                Package = (UpdatePackages)Enum.Parse(typeof(UpdatePackages), (string)e.Attribute("package") ?? nameof(UpdatePackages.Difference)),
                Setup = new Uri(baseUri, (string)e.Attribute("setup"))
            }).ToArray();
        }
    }
}
