using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using com.mivenia.framework.common;
using com.mivenia.framework.gui.dialog;
using com.mivenia.framework.gui.dialog.interfaces;

namespace com.mivenia.family.files
{
    /// <summary>
    /// Central place for the current file name, the recent-files list, the default save name and
    /// the data folders under My Documents.
    /// </summary>
    public static class FileNames
    {
        /// <summary>
        /// Raised whenever CurrentFileName changes, before the recent-files list is updated.
        /// </summary>
        public static event Action<string> RecentFileChanged;

        private static string otherFileName;

        /// <summary>
        /// Null until RecentFileItemsCreate runs; members that use it without a null check throw
        /// before then.
        /// </summary>
        private static IRecentItems recentItems;

        private const string eventsDialogExtension = "pfy";
        private const string dallaNorFolder = "MyFamily";
        private const string exportFolder = "export";
        private const string pictureFolderSuffix = "-photos";
        private const string miveniaFolder = "dallaNor";
        private const string configFolder = ".config";
        private const string logFolder = "log";
        private const string messageFolder = "messages";
        private const string userconfigFolder = "usercfg";
        private const string mapFolder = "maps";
        private const string dictionaryFolder = "dictionary";
        private const string namesFolder = "names";
        private const string tippFolder = "tipps";

        public static int RecentFilesMaxCount
        {
            // Reads 0 before the list exists, but setting it then throws.
            get => recentItems?.MaxEntries ?? 0;
            set => recentItems.MaxEntries = value;
        }

        public static int RecentFilesCount
        {
            get
            {
                if (recentItems != null)
                {
                    var menuItems = recentItems.GetMenuItems();
                    if (menuItems != null)
                    {
                        return menuItems.Length;
                    }
                }
                return 0;
            }
        }

        /// <summary>
        /// Letzter Eintrag in der Liste der zuletzt benutzten Dateien.
        /// </summary>
        public static string RecentFile => recentItems.MostRecent;

        /// <summary>
        /// Liste der zuletzt benutzten Dateien
        /// </summary>
        public static IEnumerable<object> RecentFiles => recentItems.GetMenuItems();

        /// <summary>
        /// Erweiterung für die aktuelle Datei
        /// </summary>
        public static string PfyExtension => "." + eventsDialogExtension;

        public static string PfxExtension => ".pfx";

        /// <summary>
        /// The program's name, which also names its configuration file and its files of suppressed messages.
        /// </summary>
        public static string ApplicationName => "Family";

        /// <summary>
        /// Dateiname der zuletzt verarbeiteten Datei.
        /// </summary>
        public static string CurrentFileName
        {
            get => otherFileName ?? string.Empty;
            set
            {
                var currentFileName = otherFileName ?? string.Empty;
                // Null and empty count as equal, so switching between them raises no event.
                if (currentFileName != (value ?? string.Empty))
                {
                    otherFileName = value;

                    RecentFileChanged?.Invoke(value);

                    if (recentItems != null)
                    {
                        // The list itself decides whether the new name may be added, so an empty
                        // name can change the current file without entering the list.
                        if (recentItems.ItemSuitable(value))
                        {
                            recentItems.MakeMostRecent(value);
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Hier wird die aktuelle Datei gespeichert.
        /// Vorrang hat das Ziel aus SaveAs; gibt es noch keine Datei,
        /// wird ein freier, nummerierter Name erzeugt
        /// </summary>
        public static string SaveToFileName
        {
            get
            {
                // A SaveAs target always wins over the current file name.
                if (!string.IsNullOrEmpty(SaveAsFileName))
                {
                    return SaveAsFileName;
                }
                if (string.IsNullOrEmpty(otherFileName))
                {
                    // Without a current file, this searches the disk each time and may return a
                    // different name on later calls once files appear.
                    return ComposeNextExportFileName();
                }
                return otherFileName;
            }
        }

        /// <summary>
        /// Das Ziel für Speichern/Exportieren unter....
        /// </summary>
        public static string SaveAsFileName { get; set; }
        
        /// <summary>
        /// Das Basisverzeichnis für die Daten
        /// Eigene Dokumente/MyFamily
        /// </summary>
        public static string DefaultDataFolder
        {
            get
            {
                // Every folder property creates its folder on first access, so a getter can throw
                // on I/O or permission errors.
                var myFamilyFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), dallaNorFolder);
                if (!Directory.Exists(myFamilyFolder))
                {
                    Directory.CreateDirectory(myFamilyFolder);
                }
                return myFamilyFolder;
            }
        }
        
        /// <summary>
        /// Exportverzeichnis
        /// Eigene Dokumente/MyFamily/export
        /// </summary>
        public static string DefaultExportFolder
        {
            get
            {
                var exportFolder = Path.Combine(DefaultDataFolder, FileNames.exportFolder);
                if (!Directory.Exists(exportFolder))
                {
                    Directory.CreateDirectory(exportFolder);
                }
                return exportFolder;
            }
        }

        /// <summary>
        /// Verzeichnis für alle von dallaNor benötigten Dateien, außer den Event-Dateien (*.pfy)
        /// Eigene Dokumente/MyFamily/dallaNor
        /// </summary>
        public static string SystemFilesFolder
        {
            get
            {
                // Under the data folder, so all system folders sit inside My
                // Documents/MyFamily/dallaNor.
                var pixfafeFolder = Path.Combine(DefaultDataFolder, miveniaFolder);
                if (!Directory.Exists(pixfafeFolder))
                {
                    Directory.CreateDirectory(pixfafeFolder);
                }
                return pixfafeFolder;
            }
        }
        
        /// <summary>
        /// Eigene Dokumente/MyFamily/dallaNor/log
        /// </summary>
        public static string LogFolder
        {
            get
            {
                var logFolder = Path.Combine(SystemFilesFolder, FileNames.logFolder);
                if (!Directory.Exists(logFolder))
                {
                    Directory.CreateDirectory(logFolder);
                }
                return logFolder;
            }
        }

        /// <summary>
        /// Eigene Dokumente/MyFamily/dallaNor/messages
        /// </summary>
        public static string SuppressedMessagesFolder
        {
            get
            {
                var messageFolder = Path.Combine(SystemFilesFolder, FileNames.messageFolder);
                if (!Directory.Exists(messageFolder))
                {
                    Directory.CreateDirectory(messageFolder);
                }
                return messageFolder;
            }
        }

        /// <summary>
        /// Eigene Dokumente/MyFamily/dallaNor/usercfg
        /// </summary>
        public static string UserConfigFolder
        {
            get
            {
                var configFolder = Path.Combine(SystemFilesFolder, userconfigFolder);
                if (!Directory.Exists(configFolder))
                {
                    Directory.CreateDirectory(configFolder);
                }
                return configFolder;
            }
        }

        /// <summary>
        /// Verzeichnis für die geladenen oder selbst erzeugten Karten
        /// Eigene Dokumente/MyFamily/dallaNor/maps
        /// </summary>
        public static string MapFolder
        {
            get
            {
                var mapFolder = Path.Combine(SystemFilesFolder, FileNames.mapFolder);
                
                if (!Directory.Exists(mapFolder))
                {
                    Directory.CreateDirectory(mapFolder);
                }
                return mapFolder;
            }
        }

        /// <summary>
        /// Eigene Dokumente/MyFamily/dallaNor/dictionary
        /// </summary>
        public static string UserDictionaryFolder
        {
            get
            {
                var userDictionaryFolder = Path.Combine(SystemFilesFolder, dictionaryFolder);
                if (!Directory.Exists(userDictionaryFolder))
                {
                    Directory.CreateDirectory(userDictionaryFolder);
                }
                return userDictionaryFolder;
            }
        }

        /// <summary>
        /// Eigene Dokumente/MyFamily/dallaNor/dictionary/names
        /// </summary>
        public static string UserNamesFolder
        {
            get
            {
                var folder = Path.Combine(UserDictionaryFolder, namesFolder);
                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }
                return folder;
            }
        }

        /// <summary>
        /// Das Verzeichnis für die Tipps liegt im programm-eigenen Installationspfad
        /// </summary>
        public static string TippFolder => Path.Combine(Io.ApplicationPath, tippFolder);

        /// <summary>
        /// Entfernt alle Dateien aus der Liste
        /// </summary>
        public static void RecentFileListClear()
        {
            var menuItems = recentItems.GetMenuItems();
            // Takes a snapshot of the menu items first, so removing entries while looping is not
            // affected.
            for (var i = 0; i < menuItems.Length; i++)
            {
                // Entries that are not recent-file menu items are left in place.
                if (menuItems[i] is MruStripMenu.MruMenuItem item)
                {
                    recentItems.Remove(item.Filename);
                }
            }
        }

        /// <summary>
        /// Liefert den Index in der Liste der zuletzt benutzten Dateien
        /// </summary>
        public static int RecentFileIndex(string fileName)
        {
            return recentItems.IndexOfItem(fileName);
        }

        /// <summary>
        /// Übernimmt die Liste der zuletzt benutzten Dateien und lädt sie aus der Registry
        /// </summary>
        public static void RecentFileItemsCreate(IRecentItems recentItems)
        {
            FileNames.recentItems = recentItems;
            // Loads right after taking the list over, so stored entries are there before first
            // use.
            FileNames.recentItems.LoadFromRegistry();
        }

        /// <summary>
        /// Entfernt die angegebene Datei aus der Liste
        /// </summary>
        public static void RecentFileListRemove(string fileName)
        {
            recentItems.Remove(fileName);
        }

        /// <summary>
        /// Pfad einer Datei im Verzeichnis der unterdrückten Meldungen
        /// </summary>
        public static string SuppressedMessagesFileName(string filename)
        {
            return Path.Combine(SuppressedMessagesFolder, filename);
        }

        /// <summary>
        /// Pfad einer Datei im Verzeichnis der unterdrückten Meldungen
        /// </summary>
        public static string SuppressedMessagesFileNameInMiveniaFoler(string filename)
        {
            return Path.Combine(SuppressedMessagesFolder, filename);
        }
        
        /// <summary>
        /// Liefert das Verzeichnis der aktuellen Bilder-Datei
        /// </summary>
        public static string PictureFolder()
        {
            return PictureFolder(null);
        }

        /// <summary>
        /// Liefert das Verzeichnis der in der Argument-Datei verwendeten Bilder
        /// </summary>
        public static string PictureFolder(string fileName)
        {
            string eventFileName;
            if (string.IsNullOrEmpty(fileName))
            {
                // Without an argument the pictures belong to the file that would be saved next,
                // which may be a freshly numbered name.
                eventFileName = SaveToFileName;
            }
            else
            {
                eventFileName = fileName;
            }
            if (string.IsNullOrEmpty(eventFileName))
            {
                // Only reachable when the default data folder yields no name.
                throw new ArgumentException("Pictures require a familyfile", nameof(eventFileName));
            }

            // For example "C:\Data\Smith.pfy" gives the folder "C:\Data\Smith-photos".
            var justFileName = Path.GetFileNameWithoutExtension(eventFileName) + pictureFolderSuffix;
            var folder = Path.Combine(new FileInfo(eventFileName).DirectoryName, justFileName);

            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }

            return folder;
        }

        /// <summary>
        /// Tries numbers from 0 upwards until no file with that name exists; the loop ends only
        /// when a free name is found.
        /// </summary>
        private static string ComposeNextExportFileName()
        {
            var number = 0;
            for (; ;)
            {
                var name = CreateFileNameWithNumber(number);
                if (!File.Exists(name))
                {
                    return name;
                }
                number++;
            }
        }

        private static string CreateFileNameWithNumber(int number)
        {
            // Number 0 gives "MyFamily.pfy", number 2 gives "MyFamily2.pfy"; invariant culture
            // keeps the digits plain.
            var numbered = dallaNorFolder + (number > 0 ? number.ToString(CultureInfo.InvariantCulture) : "");
            return Path.Combine(DefaultDataFolder, numbered + PfyExtension);
        }
    }
}
