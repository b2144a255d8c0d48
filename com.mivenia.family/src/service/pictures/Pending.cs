using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using com.mivenia.family.businessobjects.tools;
using com.mivenia.family.files;
using com.mivenia.family.service.interfaces;
using com.mivenia.framework.common.logging;
using JetBrains.Annotations;

namespace com.mivenia.family.service.pictures
{
  /// <summary>
  /// Handles pending pictures, i.e. images selected by the user not yet put to the project's doc folder.
  /// </summary>
  internal class Pending
  {
    // --- Constructors ---

    public Pending(IPictureService pictureService)
    {
      _pictureService = pictureService;
    }

    // --- Public interface ---

    /// <summary>
    /// Try to get a locator's description.
    /// </summary>
    /// <param name="locatorId"></param>
    /// <param name="description">Filled on exit; the description, if found.</param>
    /// <returns>True if found; false otherwise.</returns>
    public bool TryGetDescriptionOfLocator([NotNull] string locatorId, out string description)
    {
      // An unknown locator gives false and an empty description instead of null.
      var found = _pending.TryGetValue(locatorId, out var info);
      description = info != null ? info.Description : string.Empty;
      return found;
    }

    public void Clear()
    {
      ReleasePending();
    }

    public bool Any()
    {
      return _pending.Any();
    }

    public IEnumerable<string> Keys => _pending.Keys;

    /// <summary>
    /// Try to determine a numeric suffix in a locator id.
    /// </summary>
    /// <param name="locatorId">The locator id to check.</param>
    /// <param name="number">The number found on exit, if any.</param>
    /// <returns>True if a number found; false if the locator id isn't a pending picture.</returns>
    public static bool TryGetLocatorNumber(string locatorId, out int number)
    {
      number = 0;
      // Only locators starting with the image provider prefix are pending pictures; for others
      // number stays 0.
      if (string.IsNullOrEmpty(locatorId) || !locatorId.StartsWith(PictureLocator.ImageProviderPrefix, StringComparison.Ordinal))
        return false;

      return int.TryParse(locatorId.Substring(PictureLocator.ImageProviderPrefix.Length), out number);
    }

    /// <summary>
    /// Register a picture.
    /// </summary>
    /// <param name="description">The absolute file name.</param>
    /// <param name="deleteAfterUsage">True, if the file name was given by the file processing service and thus is a temp file that is to be removed after use; false if the file is authored by the user and thus may not be touched.</param>
    /// <returns>The pseudo locator to be remembered by the caller.</returns>
    public string Register(string description, bool deleteAfterUsage)
    {
      // Registering the same description twice returns the first locator, so one file never gets
      // two pending entries.
      var locator = FindLocatorOfDescription(description);
      if (!string.IsNullOrEmpty(locator))
        return locator;

      // The number is one above the highest known, e.g. known 3 and 7 give 8, formatted with six
      // digits as prefix plus 000008.
      locator = LocatorOfNumber(NextLocatorNumber());

      // -- Register
      _pending.Add(locator, new PendingInfo(description, deleteAfterUsage));
      return locator;
    }

    /// <summary>
    /// Call on project saving to move all pending pictures to the project folder.
    /// </summary>
    /// <param name="pictureFolder">The physical location of the pictures folder in the project.</param>
    public void SaveToPersistency(string pictureFolder)
    {
      // -- Save all known pictures
      _savedLocators = new Dictionary<string, string>();
      // _savedLocators is rebuilt each save, so reuse of already written files only holds within
      // one save run.
      foreach (var entry in _pending)
      {
        var locator = entry.Key;
        var origin = new PictureOrigin(entry.Value.Description);
        SaveImage(pictureFolder, locator, origin);
        PictureRepository.AssignLocator(pictureFolder, locator, origin);
      }

      // -- Free the pending objects
      ReleasePending();
    }

    // --- Private interface ---

    private void ReleasePending()
    {
      // -- Remove auto imported files
      foreach (var info in _pending.Values.Where(i => i.DeleteAfterUsage))
      {
        var origin = new PictureOrigin(info.Description);
        if (File.Exists(origin.FileName))
          try
          {
            // The read-only flag is cleared first because File.Delete fails on read-only files.
            File.SetAttributes(origin.FileName, FileAttributes.Normal);
            File.Delete(origin.FileName);
          }
          catch (IOException)
          {
            Log.WarnFormat("Could not delete import file '{0}'.", origin.FileName);
          }
          catch (UnauthorizedAccessException)
          {
            Log.WarnFormat("Could not delete import file '{0}'.", origin.FileName);
          }
      }

      // -- Remove info
      _pending.Clear();
    }

    // Save and reduce the size of an image if too big, insert it to the target location, and remember its locator.
    private void SaveImage([NotNull] string pictureFolder, [NotNull] string locatorId, [NotNull] PictureOrigin origin)
    {
      using (LogManager.GetTracer(Log))
      {
        var targetFile = PictureRepository.FileNameOfLocator(locatorId, pictureFolder, false);
        // Only a valid frame that is not the full image makes a crop.
        var cut = origin.Frame.Valid && !origin.Frame.IsFull; // Some part of the image is not displayed
        using (var image = new Bitmap(origin.FileName))
        {
          using (var cutted = cut ? _pictureService.CutImageToFrame(image, origin.Frame) : null)
          {
            var output = cutted ?? image;

            // Rotation
            var rotationType = RotateFlipType.RotateNoneFlipNone;
            switch (origin.RotationAngle)
            {
              case 1:
                rotationType = RotateFlipType.Rotate90FlipNone;
                break;
              case 2:
                rotationType = RotateFlipType.Rotate180FlipNone;
                break;
              case 3:
                rotationType = RotateFlipType.Rotate270FlipNone;
                break;
            }

            // RotateFlip changes the image in place, so the size check below measures the rotated
            // result.
            output.RotateFlip(rotationType);

            // Save it
            if (File.Exists(targetFile))
            {
              // An existing target is cleared first because File.Copy and Save do not overwrite
              // here.
              File.SetAttributes(targetFile, FileAttributes.Normal);
              File.Delete(targetFile);
            }
            var size = GetJpegSize(output);
            if (size > MaxPictureSize)
            {
              // File too large. Downsize and save.
              ResizeImage(output, Math.Sqrt(MaxPictureSize / ((double)size))).Save(targetFile, JpegEncoder(), JpegParameters());
              RegisterSavedImage(pictureFolder, origin);
              origin.Downsized = true;
            }
            else if (!cut && origin.RotationAngle == 0)
            {
              // Just copy the original file to target folder if neither cropped nor turned.
              CopyToTarget(origin, targetFile, locatorId);
            }
            else
            {
              output.Save(targetFile, JpegEncoder(), JpegParameters());
              RegisterSavedImage(pictureFolder, origin);
            }
          }
        }
      }
    }

    /// <summary>
    /// Save an image in memory.
    /// </summary>
    /// <param name="image"></param>
    /// <returns>Size of image in memory.</returns>
    private long GetJpegSize(Image image)
    {
      using (var memStream = new MemoryStream())
      {
        image.Save(memStream, ImageFormat.Jpeg);
        return memStream.Length;
      }
    }

    // Set up a picture origin to an image just written to target folder.
    private void RegisterSavedImage([NotNull] string pictureFolder, PictureOrigin origin)
    {
      // If a file was already saved before, reuse the saved location.
      var reusedFile = _savedLocators.TryGetValue(origin.FileName, out var locatorId);
      // A file already saved in this run keeps its locator; otherwise a persistent locator of the
      // service is reused.
      if (!reusedFile)
        locatorId = _pictureService.LookupPersistentLocator(origin.FileName);

      if (string.IsNullOrEmpty(locatorId))
      {
        // Create a new locator and block its number.
        var number = NextLocatorNumber();
        // Blocking the number keeps NextLocatorNumber from handing it out again.
        _pictureService.BlockLocatorNumber(number);

        locatorId = LocatorOfNumber(number);

        var newFileName = PictureRepository.FileNameOfLocator(locatorId, pictureFolder, false);
        CopyToTarget(origin, newFileName, locatorId);
        PictureRepository.AssignLocator(pictureFolder, locatorId, origin);
      }
      else
      {
        origin.FileName = PictureRepository.FileNameOfLocator(locatorId, pictureFolder, false);
      }
    }

    /// <summary>
    /// Copy a locator's file to a new location.
    /// </summary>
    /// <param name="origin"></param>
    /// <param name="targetFile"></param>
    /// <param name="locator"></param>
    private void CopyToTarget([NotNull] PictureOrigin origin, [NotNull] string targetFile, [NotNull] string locator)
    {
      var sourceFile = origin.FileName;
      File.Copy(sourceFile, targetFile);
      ProjectFileOperations.MakeWritable(targetFile);
      // The map is keyed by the source name before origin.FileName is switched to the target.
      _savedLocators[origin.FileName] = locator;
      origin.FileName = targetFile;
    }

    // If a file is already located, reuse the given locator.
    [CanBeNull]
    private string FindLocatorOfDescription([NotNull] string description)
    {
      foreach (var entry in _pending)
        if (entry.Value.Description == description)
          return entry.Key;

      return null;
    }

    private int NextLocatorNumber()
    {
      using (LogManager.GetTracer(Log))
      {
        // With no known numbers DefaultIfEmpty yields 0, so the first locator number is 1.
        return _pictureService.KnownLocatorNumbers().DefaultIfEmpty().Max() + 1;
      }
    }

    private static string LocatorOfNumber(int number)
    {
      using (LogManager.GetTracer(Log))
      {
        return string.Format("{0}{1:D6}", PictureLocator.ImageProviderPrefix, number);
      }
    }

    // Use existing decoders and jpeg
    private static ImageCodecInfo JpegEncoder()
    {
      // Null if no JPEG encoder is installed.
      return ImageCodecInfo.GetImageEncoders().FirstOrDefault(e => e.MimeType == "image/jpeg");
    }

    private static EncoderParameters JpegParameters()
    {
      var ep = new EncoderParameters(1);
      // Quality 90 of the 0 to 100 JPEG scale.
      ep.Param[0] = new EncoderParameter(Encoder.Quality, 90L);
      return ep;
    }

    private Bitmap ResizeImage(System.Drawing.Image image, double scale)
    {
      int width = Convert.ToInt32(image.Width * scale);
      int height = Convert.ToInt32(image.Height * scale);
      Rectangle destRect = new Rectangle(0, 0, width, height);
      var newImage = new Bitmap(width, height);

      newImage.SetResolution(image.HorizontalResolution, image.VerticalResolution);

      using (Graphics graphics = Graphics.FromImage(newImage))
      {
        using (var wrapMode = new ImageAttributes())
        {
          // Flipped tiling keeps edge pixels from blending with transparent surroundings when
          // scaling.
          wrapMode.SetWrapMode(WrapMode.TileFlipXY);
          graphics.DrawImage(image, destRect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, wrapMode);
        }
      }

      return newImage;
    }

    // --- Fields ---

    private const long MaxPictureSize = 50000L;
    private readonly IDictionary<string, PendingInfo> _pending = new Dictionary<string, PendingInfo>();
    private readonly IPictureService _pictureService;
    private Dictionary<string, string> _savedLocators;
    private static readonly ILog Log = LogManager.GetLogger(typeof(Pending));

    // --- Nested types: Pending Info ---

    private class PendingInfo
    {
      public PendingInfo(string description, bool deleteAfterUsage)
      {
        Description = description;
        DeleteAfterUsage = deleteAfterUsage;
      }

      // --- Properties ---

      public string Description { get; private set; }

      public bool DeleteAfterUsage { get; private set; }
    }
  }
}
