/*
 * Holds the pictures of the open family file: new pictures wait in Pending until SaveChanges
 * writes them to the file's picture folder, and files already in that folder are indexed by their
 * name without extension. Lookups always check pending registrations first, then the index or
 * PictureRepository. When the recent file changes, the index is rebuilt or dropped, but only while
 * nothing is pending. KnownLocatorNumbers gathers every number in use from the folder, pending
 * entries, reservations and the index, so callers can choose a free one. Reservations last until
 * SaveChanges or UndoChanges.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.IO;

using com.mivenia.framework.common.logging;
using com.mivenia.family.service.interfaces;
using com.mivenia.family.service.pictures;
using com.mivenia.family.businessobjects.interfaces;
using com.mivenia.family.businessobjects.tools;
using com.mivenia.family.dialog.anwendungsdialog.picture;
using com.mivenia.family.files;

namespace com.mivenia.family.service
{
    /// <summary>
    /// Keeps pictures for the open family file: pending registrations in _pending, files already in
    /// the picture folder in _existingPictures (locator to full path), and locator numbers reserved by
    /// callers in _blockedLocatorNumbers.
    /// </summary>
    public class PictureService : IPictureService
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(PictureService));

        private readonly Pending _pending;
        private readonly IDictionary<string, string> _existingPictures = new Dictionary<string, string>();
        private string? _pictureFolder;

        private readonly HashSet<int> _blockedLocatorNumbers = new ();

        public PictureService()
        {
            _pending = new Pending(this);
            // The handler is attached once here, so every later change of the recent file,
            // including a change to no file at all, runs OnRecentFileChanged.
            FileNames.RecentFileChanged += OnRecentFileChanged;
        }

        public void OnRecentFileChanged(string? pfyFileName)
        {
            using (LogManager.GetTracer(log))
            {
                // Switching files while registrations are pending throws and leaves the old index
                // and folder in place, so the caller has to run SaveChanges or UndoChanges first.
                if (_pending.Any())
                {
                    throw new ApplicationException(Localization.Messages(Key.UnsavedChanges));
                }
                // A null or empty name means no file is open: the index and folder are dropped, so
                // KnownLocatorNumbers then yields nothing from the folder.
                if (string.IsNullOrEmpty(pfyFileName))
                {
                    _existingPictures.Clear();
                    _pictureFolder = null;
                    return;
                }
                ResolveExistingPictures(pfyFileName);
            }
        }

        public string? RegisterOrigin(PictureOrigin origin, bool deleteAfterUsage)
        {
            using (LogManager.GetTracer(log))
            {
                // The origin must pass PictureLoader.CheckImage; otherwise nothing is registered
                // and null is returned, else the string from Pending.Register is handed back.
                return PictureLoader.CheckImage(origin) ? _pending.Register(origin.Describe, deleteAfterUsage) : null;
            }
        }

        public PictureOrigin? LookupImage(string locatorId)
        {
            using (LogManager.GetTracer(log))
            {
                // A pending registration wins over a saved file with the same locator, so a
                // picture replaced before saving already shows the new one; an empty locator gives
                // null.
                if (!string.IsNullOrEmpty(locatorId))
                {
                    if (_pending.TryGetDescriptionOfLocator(locatorId, out var description))
                    {
                        return new PictureOrigin(description);
                    }
                    if (_existingPictures.TryGetValue(locatorId, out var file))
                    {
                        return new PictureOrigin
                        {
                            FileName = file
                        };
                    }
                }
                return null;
            }
        }

        public PictureOrigin? LookupOrigin(string? locatorId)
        {
            using (LogManager.GetTracer(log))
            {
                if (string.IsNullOrEmpty(locatorId))
                {
                    return null;
                }
                if (_pending.TryGetDescriptionOfLocator(locatorId, out var description))
                {
                    return new PictureOrigin(description);
                }
                // Unlike LookupImage, a locator that is not pending is answered by
                // PictureRepository for the current picture folder, not by the local index.
                return PictureRepository.GetOrigin(FileNames.PictureFolder(), locatorId);
            }
        }

        public string? LookupPersistentLocator(PictureOrigin origin)
        {
            using (LogManager.GetTracer(log))
            {
                var locator = PictureRepository.GetLocator(FileNames.PictureFolder(), origin);

                // The repository locator counts only if the index knows it and its file is still
                // on disk; a record whose file is gone gives null.
                if (!string.IsNullOrEmpty(locator) && _existingPictures.ContainsKey(locator) && File.Exists(_existingPictures[locator]))
                {
                    return locator;
                }
                return null;
            }
        }

        public string? LookupPersistentLocator(string file)
        {
            // The locator is the file name without extension, as in ResolveExistingPictures, e.g.
            // "12" for "12.png"; the folder part of the path is not compared.
            var name = Path.GetFileNameWithoutExtension(file);
            if (!string.IsNullOrEmpty(name) && _existingPictures.ContainsKey(name) && File.Exists(_existingPictures[name]))
            {
                return name;
            }
            return null;
        }

        public IEnumerable<int> KnownLocatorNumbers()
        {
            // The sequence is lazy and reads the current state at enumeration time; locators that
            // Pending.TryGetLocatorNumber rejects are skipped, and the sources are not
            // deduplicated against each other.
            foreach (var locator in _pictureFolder == null ? Enumerable.Empty<string>() : PictureRepository.GetAllImages(_pictureFolder))
            {
                if (Pending.TryGetLocatorNumber(locator, out var locatorNumber))
                {
                    yield return locatorNumber;
                }
            }
            foreach (var locatorx in _pending.Keys)
            {
                if (Pending.TryGetLocatorNumber(locatorx, out var locatorNumber))
                {
                    yield return locatorNumber;
                }
            }
            foreach (var locatorNumber in _blockedLocatorNumbers)
            {
                yield return locatorNumber;
            }
            foreach (var entry in _existingPictures)
            {
                if (Pending.TryGetLocatorNumber(entry.Key, out var locatorNumber))
                {
                    yield return locatorNumber;
                }
            }
        }

        public void BlockLocatorNumber(int locatorNumber)
        {
            // Being a set, blocking the same number twice has no further effect; reservations are
            // released by SaveChanges and UndoChanges.
            _blockedLocatorNumbers.Add(locatorNumber);
        }

        public void SaveChanges(string pfyFileName)
        {
            using (LogManager.GetTracer(log))
            {
                // Without a picture folder for the target file an exception is thrown before
                // anything is written, so pending entries and reservations stay.
                if (string.IsNullOrEmpty(FileNames.PictureFolder(pfyFileName)))
                {
                    throw new ApplicationException(Localization.Messages(Key.FileNotSaved));
                }
                // Pending pictures are written first, then the index is rebuilt from the folder so
                // the new files count as existing; reservations are cleared only if both steps
                // succeed.
                _pending.SaveToPersistency(FileNames.PictureFolder(pfyFileName));
                ResolveExistingPictures(pfyFileName);
                _blockedLocatorNumbers.Clear();
            }
        }

        public void Copy()
        {
            using (LogManager.GetTracer(log))
            {
                var sourceFolder = FileNames.PictureFolder(FileNames.CurrentFileName);
                var destFolder = FileNames.PictureFolder(FileNames.SaveAsFileName);
                // If either folder name is empty nothing is copied. Only files directly in the
                // source folder are copied, replacing files of the same name, followed by the
                // repository data; pending pictures are not included.
                if (!string.IsNullOrEmpty(sourceFolder) && !string.IsNullOrEmpty(destFolder))
                {
                    var sourceFolderInfo = new DirectoryInfo(sourceFolder);
                    var files = sourceFolderInfo.GetFiles();
                    foreach (var file in files)
                    {
                        file.CopyTo(Path.Combine(destFolder, file.Name), true);
                    }
                    PictureRepository.CopyRepo(sourceFolder, destFolder);
                }
            }
        }

        public void UndoChanges()
        {
            using (LogManager.GetTracer(log))
            {
                // Only pending work and reservations are discarded; the index stays as it is,
                // since nothing was written.
                _pending.Clear();
                _blockedLocatorNumbers.Clear();
            }
        }

        public Bitmap CutImageToFrame(Image image, IRelativeFrame frame)
        {
            using (LogManager.GetTracer(log))
            {
                if (image == null)
                {
                    throw new ArgumentNullException(Localization.Messages(Key.InvalidImage));
                }
                var imageSize = new Rectangle(Point.Empty, image.Size);
                // A missing or invalid frame means the whole image; Intersect clips the frame to
                // the image, e.g. a 100x80 image and frame (80,60,50,50) give (80,60,20,20).
                var cutSize = frame == null || !frame.Valid ? imageSize : frame.ToRectangle(image.Size);
                cutSize.Intersect(imageSize);
                // A frame lying fully outside the image intersects to an empty rectangle, so a
                // warning is logged and the whole image is used instead.
                if (cutSize.Width <= 0 || cutSize.Height <= 0)
                {
                    log.Warn(Localization.Messages(Key.UnmatchingCut));
                    cutSize = imageSize;
                }
                // On success the caller owns the bitmap; if drawing fails it is disposed here
                // before the exception is passed on.
                var target = new Bitmap(cutSize.Width, cutSize.Height);
                try
                {
                    using (var graph = Graphics.FromImage(target))
                    {
                        // Source and destination areas have the same size, so the cut part is
                        // copied without scaling into the top left of the target.
                        graph.DrawImage(image, new Rectangle(0, 0, cutSize.Width, cutSize.Height), cutSize.X, cutSize.Y, cutSize.Width, cutSize.Height, GraphicsUnit.Pixel);
                    }
                    return target;
                }
                catch
                {
                    target.Dispose();
                    throw;
                }
            }
        }

        public IEnumerable<string> GetAllImages()
        {
            // Every path is built with a ".png" extension, whatever file type the repository
            // stored.
            return from locatorId in PictureRepository.GetAllImages(FileNames.PictureFolder())
                   select Path.Combine(FileNames.PictureFolder(), locatorId + ".png");
        }

        public bool DeleteImage(string pathName)
        {
            string? securityBackup = null;
            string? fullPath = null;
            var deleted = false;
            try
            {
                // The file must lie directly in the picture folder, compared without case; e.g.
                // "pics\sub\1.png" has directory "pics\sub" and ends in the catch below with
                // false.
                var directory = Path.GetFullPath(FileNames.PictureFolder());
                fullPath = Path.GetFullPath(pathName);
                if (!string.Equals(Path.GetDirectoryName(fullPath), directory.TrimEnd(Path.DirectorySeparatorChar), StringComparison.OrdinalIgnoreCase))
                {
                    throw new IOException(Localization.Messages(Key.OutsideDirectory) + fullPath);
                }
                var locatorId = Path.GetFileNameWithoutExtension(fullPath);

                if (File.Exists(fullPath))
                {
                    // The file is moved to the backup folder under a fresh GUID name before the
                    // repository record is deleted, so it can be moved back if that step fails.
                    var secDir = Path.Combine(directory, Localization.Messages(Key.BackupDir));
                    Directory.CreateDirectory(secDir);
                    Guid guid = Guid.NewGuid();
                    securityBackup = Path.Combine(secDir, guid.ToString("N") + Path.GetExtension(fullPath));

                    File.Move(fullPath, securityBackup); 
                }

                // The repository deletion runs even if the file did not exist; if it fails, a
                // backup is moved back and false is returned.
                if (!PictureRepository.DeleteImage(locatorId, directory))
                {
                    if (securityBackup != null && File.Exists(securityBackup)) { File.Move(securityBackup, fullPath); }
                    return false;
                }

                // Set before the index and backup are touched, so the catch below never restores a
                // file whose repository record is already gone.
                deleted = true;
                _existingPictures.Remove(locatorId);
                if (securityBackup != null)
                {
                    try
                    {
                        // erst jetzt endgültig löschen
                        ProjectFileOperations.DeleteFile(securityBackup);
                    }
                    catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                    {
                        // A backup that cannot be removed is only logged; the image still counts
                        // as deleted.
                        log.Warn(Localization.Messages(Key.BackupDelete) + securityBackup + Localization.Messages(Key.Cause) + ex.Message);
                    }
                }
                return true;

            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                // failsafe: restore backup 
                if (!deleted && securityBackup != null && File.Exists(securityBackup) && !File.Exists(fullPath)) { File.Move(securityBackup, fullPath); }
                // Any IO or access error, including the directory check above, ends in false after
                // the backup was restored, as long as the original path is still free.
                log.Warn(Localization.Messages(Key.DeleteError) + pathName + Localization.Messages(Key.Cause) + ex.Message);
                return false;
            }
        }

        private void ResolveExistingPictures(string pfyFileName)
        {
            using (LogManager.GetTracer(log))
            {
                // The folder is read with DirectoryInfo.GetFiles, which throws if the folder does
                // not exist; subfolders are ignored.
                _existingPictures.Clear();
                var pictureDir = new DirectoryInfo(FileNames.PictureFolder(pfyFileName));
                _pictureFolder = pictureDir.FullName;
                var fileInfos = pictureDir.GetFiles();
                foreach (var fileInfo in fileInfos)
                {
                    var locatorId = Path.GetFileNameWithoutExtension(fileInfo.Name);
                    // A name such as ".png" has an empty locator and is logged and skipped; two
                    // files differing only by extension share one key, and the one listed later
                    // wins.
                    if (string.IsNullOrEmpty(locatorId))
                    {
                        log.Error(Localization.Messages(Key.UnexpectedPicName) + fileInfo.Name);
                        continue;
                    }
                    _existingPictures[locatorId] = fileInfo.FullName;
                }
            }
        }
    }
}
