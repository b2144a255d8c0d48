/*
 * Packs files into ZIP archives and unpacks them, and turns strings into Base64 text holding GZip
 * data and back. An instance builds one archive step by step: the first AddFile deletes any file
 * at DestinationPath and opens a level-9 ZipOutputStream, later calls append to it, and Close or
 * Dispose finishes it. The static methods each open and close their own archive in one call.
 * CompressFiles and the five-argument DecompressFile can stop between entries through a
 * BackgroundWorker, and they raise the static per-file events. CompressString and DecompressString
 * share one layout: a four-byte UTF-8 length followed by the GZip bytes.
 */
namespace com.mivenia.framework.common.compression
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using com.mivenia.framework.common.logging;
    using ICSharpCode.SharpZipLib.Zip;

    /// <summary>
    /// Useful Compress-Methods
    /// </summary>
    public class Compressor : IDisposable
    {
        /// <summary>
        /// Shared logger; the main methods open a tracer scope on it for their whole body and log
        /// each archive operation.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(typeof(Compressor));

        #region Events

        /// <summary>
        /// Static, so a subscriber hears about files from every CompressFiles call in the process;
        /// it fires once per file after that file's entry is written, with the source path. AddFile
        /// and CompressContentToFile do not raise it.
        /// </summary>
        public static event CompressionFileCompressedEvent CompressionFileCompressed;

        static void OnCompressionFileCompressed(string filename)
        {
            if (CompressionFileCompressed != null)
            {
                CompressionFileCompressed(filename);
            }
        }

        /// <summary>
        /// Raised by the five-argument DecompressFile once per extracted entry, with the bare file
        /// name rather than the output path; the stream overload does not raise it.
        /// </summary>
        public static event CompressionFileDeCompressedEvent CompressionFileDeCompressed;

        static void OnCompressionFileDeCompressed(string filename)
        {
            if (CompressionFileDeCompressed != null)
            {
                CompressionFileDeCompressed(filename);
            }
        }

        #endregion Events

        #region Private Members

        /// <summary>
        /// Fixed at construction but only checked for an existing directory and a .zip extension
        /// inside AddFile, on every call.
        /// </summary>
        private readonly string _destinationPath;
        /// <summary>
        /// Zero means no stream is open yet; AddFile uses it to decide whether to create the
        /// archive, and Size uses it to decide whether to read the stream.
        /// </summary>
        private int _countFiles;
        /// <summary>
        /// Null until the first AddFile; AddFile, Size and Close share it.
        /// </summary>
        ZipOutputStream _outputStream;

        /// <summary>
        /// Returns true and sets e.Cancel only when sender is a BackgroundWorker with a pending
        /// cancellation. A null sender or null args, or a sender of another type, gives false, so
        /// callers that pass null never stop early. Setting e.Cancel lets DecompressFile keep the
        /// archive afterwards.
        /// </summary>
        private static bool CheckUserCancelation(object sender, DoWorkEventArgs e)
        {
            if (sender == null || e == null) return false;

            var backgroundWorker = sender as BackgroundWorker;
            if (backgroundWorker != null && backgroundWorker.CancellationPending)
            {
                e.Cancel = true;
                return true;
            }

            return false;
        }

        #endregion Private Members

        #region Constructors

        /// <summary>
        /// Only stores the path; no file is touched until the first AddFile.
        /// </summary>
        public Compressor(string destinationPath)
        {
            _destinationPath = destinationPath;
            _countFiles = 0;
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Finish writes the ZIP central directory, without which the file on disk is an incomplete
        /// archive. Does nothing if AddFile was never called.
        /// </summary>
        public void Close()
        {
            if (_outputStream == null) return;

            _outputStream.Finish();
            _outputStream.Close();
        }

        /// <summary>
        /// Each call adds one entry named by the bare file name and returns the archive stream's
        /// Length after that entry's data is written. The same value is what Size reports.
        /// </summary>
        public long AddFile(string filename)
        {
            using (LogManager.GetTracer(Logger))
            {
                Assert.AssertNotNull(Path.GetDirectoryName(DestinationPath), "_destinationPath");
                Assert.AssertTrue(Directory.Exists(Path.GetDirectoryName(DestinationPath)), "Directory of _destinationPath does not exist.");
                Assert.AssertNotNull(Path.GetExtension(DestinationPath), "Path.GetExtension(destinationPath)");
                Assert.AssertTrue(Path.GetExtension(DestinationPath).ToLower().Equals(".zip"), "Destinationfile needs zip Extension.");

                Logger.Info("Compressing " + filename + "  to archive: '" + DestinationPath + "'");

                // Only the first call opens the archive, and an existing file is replaced rather
                // than appended to; later calls reuse _outputStream.
                if (_countFiles == 0)
                {
                    if (File.Exists(DestinationPath))
                    {
                        Logger.Info("Destinationpath exists, deleting...");
                        File.Delete(DestinationPath);
                    }

                    _outputStream = new ZipOutputStream(File.Create(DestinationPath));
                    _outputStream.SetLevel(9);
                }

                _countFiles++;

                var buffer = new byte[4096];

                Assert.AssertFileExists(filename);

                var newEntry = new ZipEntry(Path.GetFileName(filename)) { DateTime = DateTime.Now };
                _outputStream.PutNextEntry(newEntry);

                using (var fs = File.OpenRead(filename))
                {
                    int sourceBytes;
                    // The loop copies in 4 KB chunks; its last pass writes zero bytes because Read
                    // returned 0, and that ends the loop.
                    do
                    {
                        sourceBytes = fs.Read(buffer, 0, buffer.Length);
                        _outputStream.Write(buffer, 0, sourceBytes);
                    } while (sourceBytes > 0);
                }

                return _outputStream.Length;
            }
        }

        /// <summary>
        /// Returns 0 before the first AddFile because _outputStream is still null then.
        /// </summary>
        public long Size
        {
            get
            {
                if (_countFiles > 0)
                {
                    return _outputStream.Length;
                }
                return 0;
            }
        }

        public string DestinationPath
        {
            get { return _destinationPath; }
        }

        /// <summary>
        /// Dispose only calls Close, so a using block around an instance finishes the archive.
        /// </summary>
        public void Dispose()
        {
            Close();
        }

        #endregion Methods

        #region Static Methods

        /// <summary>
        /// Reverses CompressString. It Base64-decodes the input, reads the first four bytes (in
        /// BitConverter's machine byte order) as the UTF-8 byte count, decompresses the rest into a
        /// buffer of that size and decodes it as UTF-8. Example: for "abc" the prefix holds 3, so a
        /// 3-byte buffer is filled and gives "abc". Text that is not Base64, or that decodes to
        /// fewer than four bytes, throws from Convert or BitConverter.
        /// </summary>
        public static string DecompressString(string compressedText)
        {
            using (LogManager.GetTracer(Logger))
            {
                var gZipBuffer = Convert.FromBase64String(compressedText);
                using (var memoryStream = new MemoryStream())
                {
                    var dataLength = BitConverter.ToInt32(gZipBuffer, 0);
                    // The stream holds only the GZip bytes after the prefix and is rewound before
                    // it is read.
                    memoryStream.Write(gZipBuffer, 4, gZipBuffer.Length - 4);

                    var buffer = new byte[dataLength];

                    memoryStream.Position = 0;
                    using (var gZipStream = new System.IO.Compression.GZipStream(memoryStream, System.IO.Compression.CompressionMode.Decompress))
                    {
                        var offset = 0;
                        int read;
                        // Read may return fewer bytes than asked for, so the loop repeats until
                        // the buffer is full or the data ends. If the data is shorter than the
                        // prefix claims, the tail of the buffer stays as zero bytes.
                        while (offset < buffer.Length && (read = gZipStream.Read(buffer, offset, buffer.Length - offset)) > 0)
                        {
                            offset += read;
                        }
                    }

                    return System.Text.Encoding.UTF8.GetString(buffer);
                }
            }
        }

        #region DecompressFile-Methods

        /// <summary>
        /// Dekomprimiert ein Datei in einem bestimmten Pfad
        /// </summary>
        /// <param name="compressedFile">Zu dekomprimierende File</param>
        /// <param name="destinationPath">Ausgabepfad</param>
        /// <param name="deleteOriginal">Soll original gelöscht werden?</param>
        /// <param name="backgroundWorker"></param>
        /// <param name="doWorkEventArgs"> </param>
        /// <returns>Liste mit allen dekomprimierten Files</returns>
        public static string[] DecompressFile(string compressedFile, string destinationPath, bool deleteOriginal, object backgroundWorker, DoWorkEventArgs doWorkEventArgs)
        {
            // Entries are written under their bare file name, so the archive's folder structure is
            // flattened. An entry whose name matches an earlier one overwrites that file through
            // File.Create, and its path appears in the result twice. Cancellation is checked
            // before each entry. On cancel the loop stops, files already extracted stay on disk
            // and are returned, and the archive is kept even when deleteOriginal is set.
            using (LogManager.GetTracer(Logger))
            {
                Assert.AssertTrue(Directory.Exists(destinationPath), "Directory.Exists(destinationPath)");
                Assert.AssertFileExists(compressedFile);
                Logger.Info("Uncompressing archive-file: '" + compressedFile + "' to directory: '" + destinationPath + "'");

                List<string> files = new List<string>();
                using (var zipStream = new ZipInputStream(File.OpenRead(compressedFile)))
                {
                    ZipEntry entry;
                    while ((entry = zipStream.GetNextEntry()) != null)
                    {
                        if (CheckUserCancelation(backgroundWorker, doWorkEventArgs)) break;

                        var filName = Path.GetFileName(entry.Name);
                        // Directory entries end in a separator, so GetFileName returns an empty
                        // string for them and they are skipped.
                        if (filName == string.Empty) continue;

                        var outputFilen = Path.Combine(destinationPath, filName);
                        var fileStream = File.Create(outputFilen);
                        files.Add(outputFilen);

                        Logger.Info("Extracting '" + filName + "' from archive.");
                        using (var outputStream = fileStream)
                        {
                            const int chunk = 2048;
                            var buffer = new byte[chunk];
                            while (true)
                            {
                                // Read returns 0 at the end of the current entry, not at the end
                                // of the archive, so this loop copies exactly one entry.
                                var length = zipStream.Read(buffer, 0, buffer.Length);
                                if (length <= 0) break;

                                outputStream.Write(buffer, 0, length);
                            }
                        }
                        OnCompressionFileDeCompressed(filName);
                    }
                }

                // With null args, deletion depends only on deleteOriginal.
                if (deleteOriginal && (doWorkEventArgs == null || !doWorkEventArgs.Cancel))
                {
                    Logger.Info("Deleting original archive-file: '" + compressedFile + "'.");
                    File.Delete(compressedFile);
                }

                return files.ToArray();
            }
        }

        /// <summary>
        /// Concatenates the data of every file entry, in archive order, into one MemoryStream;
        /// names and entry boundaries are lost, so two files come back as their bytes back to back.
        /// The caller owns the returned stream. There is no cancellation and no event.
        /// </summary>
        public static Stream DecompressFile(string compressedFile)
        {
            using (LogManager.GetTracer(Logger))
            {
                var stream = new MemoryStream();

                Assert.AssertFileExists(compressedFile);
                Logger.Info("Uncompressing archive-file: '" + compressedFile + "' to stream '");
                using (var zipStream = new ZipInputStream(File.OpenRead(compressedFile)))
                {
                    ZipEntry entry;
                    while ((entry = zipStream.GetNextEntry()) != null)
                    {
                        if (Path.GetFileName(entry.Name) == string.Empty) continue;

                        const int chunk = 2048;
                        var buffer = new byte[chunk];
                        while (true)
                        {
                            var length = zipStream.Read(buffer, 0, buffer.Length);
                            if (length <= 0) break;

                            stream.Write(buffer, 0, length);
                        }
                    }
                }

                stream.Flush();
                // Rewinding lets the caller read from the start; without it the stream would
                // appear empty.
                stream.Position = 0;

                return stream;
            }
        }

        /// <summary>
        /// No deletion and no cancellation support.
        /// </summary>
        public static string[] DecompressFile(string compressedFile, string destinationPath)
        {
            return DecompressFile(compressedFile, destinationPath, false, null, null);
        }

        public static string[] DecompressFile(string compressedFile, string destinationPath, bool deleteOriginal)
        {
            return DecompressFile(compressedFile, destinationPath, deleteOriginal, null, null);
        }

        #endregion DecompressFile-Methods

        #region CompressFile-Methods

        /// <summary>
        /// Komprimiert einen String in einen compressed-Base64-String using GZIP
        /// </summary>
        /// <param name="text">Der zu komprimierende String</param>
        /// <returns>Der komprimierte Base64-String</returns>
        public static string CompressString(string text)
        {
            // The output is Base64 of a 4-byte length in machine byte order followed by the GZip
            // data. Example: "abc" is 3 UTF-8 bytes, so the prefix holds 3, which DecompressString
            // uses to size its buffer.
            using (LogManager.GetTracer(Logger))
            {
                var buffer = System.Text.Encoding.UTF8.GetBytes(text);
                var memoryStream = new MemoryStream();

                // leaveOpen keeps memoryStream usable after the GZip stream is disposed. Disposing
                // is what writes the final GZip block, so the length is read only after this block
                // ends.
                using (var gZipStream = new System.IO.Compression.GZipStream(memoryStream, System.IO.Compression.CompressionMode.Compress, true))
                {
                    gZipStream.Write(buffer, 0, buffer.Length);
                }

                memoryStream.Position = 0;

                var compressedData = new byte[memoryStream.Length];
                memoryStream.Read(compressedData, 0, compressedData.Length);

                var gZipBuffer = new byte[compressedData.Length + 4];
                Buffer.BlockCopy(compressedData, 0, gZipBuffer, 4, compressedData.Length);
                Buffer.BlockCopy(BitConverter.GetBytes(buffer.Length), 0, gZipBuffer, 0, 4);
                return Convert.ToBase64String(gZipBuffer);
            }
        }

        /// <summary>
        /// Komprimiert Files in einem andere CompressedFile
        /// </summary>
        /// <param name="filenames">Alle zu komprimierenden Files</param>
        /// <param name="destinationPath">Ausgabepfad</param>
        /// <param name="bOverwrite">Soll überschrieben werden wenn das File schon da ist</param>
        /// <param name="bDeleteOriginals">Sollen die originalen gelöscht werden nach Komprimierung</param>
        /// <param name="backgroundWorker"></param>
        /// <param name="doWorkEventArgs"> </param>
        /// <returns>true wenn alles OK war</returns>
        public static bool CompressFiles(string[] filenames, string destinationPath, bool bOverwrite, bool bDeleteOriginals, object backgroundWorker, DoWorkEventArgs doWorkEventArgs)
        {
            // Refuses to replace an existing archive unless bOverwrite is set; it checks this
            // before anything is deleted. Each file becomes one entry named by its bare file name.
            // Originals are deleted only after the archive is closed, and each one is checked
            // again for existence first. Cancellation is checked before each file and returns
            // false: the partly written archive stays at destinationPath and no original is
            // deleted.
            using (LogManager.GetTracer(Logger))
            {
                Assert.AssertNotNull(Path.GetDirectoryName(destinationPath), "Path.GetDirectoryName(destinationPath)");
                Assert.AssertTrue(Directory.Exists(Path.GetDirectoryName(destinationPath)), "Directory of destinationpath does not exist.");
                Assert.AssertTrue(filenames.Length > 0, "lstFiles.Length > 0");
                Assert.AssertNotNull(Path.GetExtension(destinationPath), "Path.GetExtension(destinationPath)");
                Assert.AssertTrue(Path.GetExtension(destinationPath).ToLower().Equals(".zip"), "Destinationfile needs zip Extension.");

                Logger.Info("Compressing " + filenames.Length + " files to archive: '" + destinationPath + "'");

                if (File.Exists(destinationPath))
                {
                    Assert.AssertTrue(bOverwrite, "Destinationfile exists but overwrite is not set!");

                    Logger.Info("Destinationpath exists, deleting...");
                    File.Delete(destinationPath);
                }

                using (var oZipOutputStream = new ZipOutputStream(File.Create(destinationPath)))
                {
                    oZipOutputStream.SetLevel(9);

                    // 4K is optimum
                    var buffer = new byte[4096];

                    foreach (var filename in filenames)
                    {
                        if (CheckUserCancelation(backgroundWorker, doWorkEventArgs)) return false;

                        Assert.AssertFileExists(filename);

                        var newEntry = new ZipEntry(Path.GetFileName(filename)) { DateTime = DateTime.Now };
                        oZipOutputStream.PutNextEntry(newEntry);

                        using (var fs = File.OpenRead(filename))
                        {
                            int sourceBytes;
                            do
                            {
                                sourceBytes = fs.Read(buffer, 0, buffer.Length);
                                oZipOutputStream.Write(buffer, 0, sourceBytes);
                            } while (sourceBytes > 0);
                        }

                        OnCompressionFileCompressed(filename);
                    }

                    // Close also closes the FileStream beneath the zip stream.
                    oZipOutputStream.Finish();
                    oZipOutputStream.Close();
                }

                // Reached only after the archive is complete, so an exception while compressing
                // leaves the originals in place.
                if (bDeleteOriginals)
                {
                    Logger.Info("Deleting original files...");
                    foreach (string filename in filenames)
                    {
                        Assert.AssertFileExists(filename);
                        Logger.Debug("Deleting file: '" + filename + "'.");
                        File.Delete(filename);
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// The list is copied to an array and the array overload does the work.
        /// </summary>
        public static bool CompressFiles(List<string> filenames, string destinationPath, bool bOverwrite, bool bDeleteOriginals, object backgroundWorker, DoWorkEventArgs doWorkEventArgs)
        {
            return CompressFiles(filenames.ToArray(), destinationPath, bOverwrite, bDeleteOriginals, backgroundWorker, doWorkEventArgs);
        }

        /// <summary>
        /// These overloads run without cancellation support; the two-argument ones always overwrite
        /// and keep the originals.
        /// </summary>
        public static bool CompressFiles(string[] filenames, string destinationPath, bool bOverwrite, bool bDeleteOriginals)
        {
            return CompressFiles(filenames, destinationPath, bOverwrite, bDeleteOriginals, null, null);
        }

        public static bool CompressFiles(List<string> filenames, string destinationPath, bool bOverwrite, bool bDeleteOriginals)
        {
            return CompressFiles(filenames.ToArray(), destinationPath, bOverwrite, bDeleteOriginals, null, null);
        }

        public static bool CompressFiles(string[] filenames, string destinationPath)
        {
            return CompressFiles(filenames, destinationPath, true, false, null, null);
        }

        public static bool CompressFiles(List<string> filenames, string destinationPath)
        {
            return CompressFiles(filenames.ToArray(), destinationPath, true, false, null, null);
        }

        #endregion CompressFile-Methods

        /// <summary>
        /// Writes content into a new archive as an entry named diagnose.log, encoded with the
        /// system default code page; File.Create replaces any existing file. An optional
        /// additionalFile is appended to that same entry, right after the content, not as a
        /// separate entry. The file goes in whole when its length divided by 1,000,000 (integer
        /// division) is at most 5; otherwise only its last 3,000,000 bytes go in. Example:
        /// 5,999,999 bytes gives 5 and is copied whole; 6,000,000 bytes gives 6 and is cut to its
        /// tail.
        /// </summary>
        public static void CompressContentToFile(string content, string additionalFile, string destinationFileName)
        {
            using (var oZipOutputStream = new ZipOutputStream(File.Create(destinationFileName)))
            {
                // 4K is optimum
                var buffer = new byte[4096];
                oZipOutputStream.SetLevel(9);	// 0 - store only to 9 - means best compression


                var newEntry = new ZipEntry("diagnose.log") { DateTime = DateTime.Now };
                oZipOutputStream.PutNextEntry(newEntry);

                var data = System.Text.Encoding.Default.GetBytes(content);
                oZipOutputStream.Write(data, 0, data.Length);

                if (!string.IsNullOrEmpty(additionalFile) && File.Exists(additionalFile))
                {
                    var fileInfo = new FileInfo(additionalFile);
                    if ((fileInfo.Length / 1000000) <= 5)
                        { 
                            using (var fs = File.OpenRead(additionalFile))
                            {
                                int sourceBytes;
                                do
                                {
                                    sourceBytes = fs.Read(buffer, 0, buffer.Length);
                                    oZipOutputStream.Write(buffer, 0, sourceBytes);
                                } while (sourceBytes > 0);
                            }
                    }
                    else
                    {
                        // take the last 3MB of the file
                        using (var fs = File.OpenRead(additionalFile))
                        {
                            // Seeking back from the end works here because this branch only runs
                            // for files of at least 6,000,000 bytes.
                            fs.Seek(-3000000, SeekOrigin.End);
                            int sourceBytes;
                            do
                            {
                                sourceBytes = fs.Read(buffer, 0, buffer.Length);
                                oZipOutputStream.Write(buffer, 0, sourceBytes);
                            } while (sourceBytes > 0);
                        }
                    }
                }
            }
        }

        #endregion Static Methods
    }
}
