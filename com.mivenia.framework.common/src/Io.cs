/*
 * Static helpers for the desktop and file system: checking whether a named process is alive,
 * handing a document or address to the platform's opener, locating this library's directory,
 * building a file name that does not exist yet, and resolving a per-user documents folder. Most
 * members run their work inside a tracer from LogManager that lasts for the call.
 * GetFileNameInDallaNorDocuments reads DallaNorDocuments, so the folder exists on disk before the
 * combined path is returned.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using com.mivenia.framework.common.logging;

namespace com.mivenia.framework.common
{
    public class Io
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(Io));

        /// <summary>
        /// Returns true at the first process of that name that has not exited. Any exception while
        /// listing or querying processes is logged and the method answers false, so an error reads
        /// the same as "not running".
        /// </summary>
        public static bool IsProcessRunning(string name)
        {
            using (LogManager.GetTracer(Logger))
            {
                try
                {
                    foreach (Process clsProcess in Process.GetProcessesByName(name))
                    {
                        if (!clsProcess.HasExited)
                        {
                            return true;
                        }
                    }
                }
                catch (Exception exc)
                {
                    Logger.Error("Fehler in IsProcessRunning: " + exc.Message);
                }

                return false;
            }
        }

        /// <summary>
        /// Opens a document, folder or web address with the desktop's program for it. Mono hands none to the
        /// desktop itself, so on Unix xdg-open does; elsewhere the shell.
        /// </summary>
        public static void OpenWithDesktop(string target)
        {
            Process.Start(Environment.OSVersion.Platform == PlatformID.Unix
                ? new ProcessStartInfo("xdg-open", "\"" + target + "\"")
                : new ProcessStartInfo(target) { UseShellExecute = true });
        }

        public static string ApplicationPath
        {
            get
            {
                // GetExecutingAssembly is the assembly that holds this code, so this is the
                // library's own folder, which need not be the entry program's folder.
                return System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            }
        }

        /// <summary>
        /// Only checks for existence and never creates the file. The extension must carry its own
        /// dot, and the separator is a fixed backslash. For path C:\out, extension .pdf and a name
        /// the conversion leaves as report, the first candidate is C:\out\report.pdf, then
        /// C:\out\report_1_.pdf, then C:\out\report_2_.pdf, and so on.
        /// </summary>
        public static string UniqueFilename(string path, string name, string extension)
        {
            using (LogManager.GetTracer(Logger))
            {
                string dateiname = path + "\\" + StringManipulation.UmwandlungFuerDateisystem(name) + extension;
                int index = 1;

                while (File.Exists(dateiname))
                {
                    dateiname = path + "\\" + StringManipulation.UmwandlungFuerDateisystem(name) + "_" + (index).ToString() + "_" + extension;
                    index++;
                }

                Logger.Info("Created unique file : '" + dateiname + "'");

                return dateiname;
            }
        }

        public static string DallaNorDocuments
        {
            get 
            {
                using (LogManager.GetTracer(Logger))
                {
                    // This is a dallaNor folder under the user's Personal (Documents)
                    // folder. It is created on first access, so every read may touch the disk.
                    string directory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "dallaNor");

                    if (!System.IO.Directory.Exists(directory))
                    {
                        System.IO.Directory.CreateDirectory(directory);
                    }

                    return directory;
                }
            }
        }

        public static string GetFileNameInDallaNorDocuments(string fileNameWithoutPath)
        {
            using (LogManager.GetTracer(Logger))
            {
                return Path.Combine(DallaNorDocuments, fileNameWithoutPath);
            }
        }
    }
}
