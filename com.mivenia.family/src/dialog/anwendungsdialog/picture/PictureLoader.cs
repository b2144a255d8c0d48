/*
 * Loads a picture file into a WinForms PictureBox, cut to a frame and rotated as its origin says,
 * and shows a silhouette icon when the file can't be read. LoadImage prefers an image found
 * through the picture service's persistent locator. It makes a new loader the box's current one
 * and runs it at once, or on a background thread while lazy mode is on. A per-box state, kept in a
 * weak table, owns the image shown so it can be disposed when replaced or when the box is
 * disposed. Only the loader registered most recently may set the image, so a load that finishes
 * late is thrown away.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using com.mivenia.family.businessobjects.enumerations;
using com.mivenia.family.businessobjects.tools;
using com.mivenia.family.icons;
using com.mivenia.family.service.interfaces;

namespace com.mivenia.family.dialog.anwendungsdialog.picture
{
    internal class PictureLoader
    {
        private readonly IPictureService pictureService;

        private readonly PictureBox pictureBox;

        private readonly PictureOrigin origin;

        private Silhouette silhouette;

        /// <summary>
        /// Keyed weakly by PictureBox, so a box isn't kept alive by its state; entries are made on
        /// first use by State.
        /// </summary>
        private static readonly ConditionalWeakTable<PictureBox, PictureState> pictureStates = new ConditionalWeakTable<PictureBox, PictureState>();

        /// <summary>
        /// Static, so it affects every LoadImage call until it is restored.
        /// </summary>
        private static bool lazy;

        private PictureLoader(IPictureService _pictureService, PictureBox _pictureBox, PictureOrigin _origin)
        {
            pictureService = _pictureService;
            pictureBox = _pictureBox;
            origin = _origin;
        }

        /// <summary>
        /// Returns a token whose Dispose restores the previous value; meant for a using block, and
        /// nested scopes unwind in reverse order.
        /// </summary>
        public static IDisposable Lazy(bool lazy)
        {
            LazyContext result = new LazyContext(PictureLoader.lazy);
            PictureLoader.lazy = lazy;
            return result;
        }

        /// <summary>
        /// True only when the file exists and opens as an image; a null origin or a read or decode
        /// failure gives false instead of throwing.
        /// </summary>
        public static bool CheckImage(PictureOrigin origin)
        {
            if (origin == null || !File.Exists(origin.FileName))
                return false;
            try
            {
                using (FileStream fileStream = File.OpenRead(origin.FileName))
                using (Image.FromStream(fileStream))
                    return true;
            }
            catch (ArgumentException)
            {
                return false;
            }
            catch (OutOfMemoryException)
            {
                return false;
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }

        /// <summary>
        /// Falls back to the given origin when either lookup returns null. The loader is registered
        /// before it runs, so any earlier loader for the same box becomes stale.
        /// </summary>
        public static void LoadImage(IPictureService pictureService, PictureBox pictureBox, PictureOrigin origin, Silhouette silhouette)
        {
            string text = pictureService.LookupPersistentLocator(origin);
            PictureOrigin pictureOrigin = null;
            if (text != null)
                pictureOrigin = pictureService.LookupImage(text);
            if (pictureOrigin == null)
                pictureOrigin = origin;
            PictureLoader pictureLoader = new PictureLoader(pictureService, pictureBox, pictureOrigin);
            pictureLoader.silhouette = silhouette;
            State(pictureBox).Loader = pictureLoader;
            if (lazy)
            {
                // In lazy mode the silhouette is shown at once as a placeholder until the thread
                // replaces it; a zero silhouette value skips it.
                if (silhouette != 0)
                    dispose_and_set_image_anyway(pictureBox, cloneImage(silhouette));
                new Thread(pictureLoader.run)
                {
                    IsBackground = true
                }.Start();
            }
            else
            {
                pictureLoader.run();
            }
        }

        private static PictureState State(PictureBox pictureBox)
        {
            return pictureStates.GetValue(pictureBox, delegate (PictureBox box)
            {
                PictureState pictureState = new PictureState();
                // Runs once per box, since GetValue creates the state only once: dropping the
                // loader makes late results get rejected.
                box.Disposed += delegate
                {
                    pictureState.Loader = null;
                    if (pictureState.OwnedImage != null) { pictureState.OwnedImage.Dispose(); }
                    pictureState.OwnedImage = null;
                };
                return pictureState;
            });
        }

        private static Image cloneImage(Silhouette silhouette)
        {
            // Returns a clone so that disposing the shown image never disposes the bitmap from
            // SilhouetteIcon.Get; null if there is none.
            Bitmap bitmap = SilhouetteIcon.Get(silhouette);
            if (bitmap != null)
                return (Image)bitmap.Clone();
            return null;
        }

        private static void dispose_and_set_image_anyway(PictureBox box, Image image)
        {
            PictureState pictureState = State(box);
            Image ownedImage = pictureState.OwnedImage;
            box.Image = image;
            pictureState.OwnedImage = image;
            // The old image is disposed only after the box shows the new one, and not when it is
            // the same object, so the box never paints a disposed image.
            if (ownedImage != null && ownedImage != image)
                ownedImage.Dispose();
        }

        public static void ShowSilhouette(PictureBox box, Silhouette silhouette)
        {
            // Clearing the loader makes any pending load discard its result.
            State(box).Loader = null;
            dispose_and_set_image_anyway(box, cloneImage(silhouette));
        }

        private static Image loadImageFromFile(string imageFile)
        {
            // Copying into a new Bitmap frees the result from the stream, which is closed on
            // return.
            using (FileStream fileStream = File.OpenRead(imageFile))
            using (Image image = Image.FromStream(fileStream))
                return new Bitmap(image);
        }

        /// <summary>
        /// A decode, memory, file or access failure during load, cut or rotate disposes the partial
        /// image and uses the silhouette clone, which may be null.
        /// </summary>
        private void run()
        {
            Image image = null;
            try
            {
                try
                {
                    image = loadImageFromFile(origin.FileName);
                    image = cut_image(image);
                    image.RotateFlip(RotationAngle);
                }
                catch (ArgumentException)
                {
                    if (image != null)
                        image.Dispose();
                    image = cloneImage(silhouette);
                }
                catch (OutOfMemoryException)
                {
                    if (image != null)
                        image.Dispose();
                    image = cloneImage(silhouette);
                }
                catch (IOException)
                {
                    if (image != null)
                        image.Dispose();
                    image = cloneImage(silhouette);
                }
                catch (UnauthorizedAccessException)
                {
                    if (image != null)
                        image.Dispose();
                    image = cloneImage(silhouette);
                }
                // Ownership passes to set_image2 here; clearing the local stops the finally block
                // from disposing it.
                set_image2(image);
                image = null;
            }
            catch (ObjectDisposedException)
            {
            }
            catch (InvalidOperationException)
            {
                // Invoke on a box that is being torn down throws; that case is ignored and any
                // other InvalidOperationException is rethrown.
                if (pictureBox.IsDisposed || pictureBox.Disposing)
                    return;
                throw;
            }
            finally
            {
                if (image != null)
                    image.Dispose();
            }
        }

        private Image cut_image(Image uncutImage)
        {
            // Cuts only when the frame is valid and not full; the uncut image is disposed if the
            // service returned a different bitmap.
            if (origin.Frame.Valid && !origin.Frame.IsFull)
            {
                Bitmap bitmap = pictureService.CutImageToFrame(uncutImage, origin.Frame);
                if (bitmap != uncutImage)
                    uncutImage.Dispose();
                return bitmap;
            }
            return uncutImage;
        }

        private RotateFlipType RotationAngle
        {
            get
            {
                RotateFlipType result;
                // 1, 2 and 3 mean quarter turns clockwise; any other value, such as 0 or 4, leaves
                // the image unrotated.
                switch (origin.RotationAngle)
                {
                    case 1:
                        result = RotateFlipType.Rotate90FlipNone;
                        break;

                    case 2:
                        result = RotateFlipType.Rotate180FlipNone;
                        break;

                    case 3:
                        result = RotateFlipType.Rotate270FlipNone;
                        break;

                    default:
                        result = RotateFlipType.RotateNoneFlipNone;
                        break;
                }
                return result;
            }
        }

        private void set_image2(Image image)
        {
            // Moves to the UI thread with a blocking Invoke and runs this method again there.
            if (pictureBox.InvokeRequired)
            {
                SetImageCallback method = set_image2;
                pictureBox.Invoke(method, image);
                return;
            }
            // For example, a slow background load that finishes after a second LoadImage or
            // ShowSilhouette for the same box is disposed here instead of shown.
            if (pictureBox.IsDisposed || pictureBox.Disposing || State(pictureBox).Loader != this)
            {
                if (image != null)
                    image.Dispose();
                return;
            }
            dispose_and_set_image_anyway(pictureBox, image);
        }

        private class LazyContext : IDisposable
        {
            private readonly bool wasLazy;

            public LazyContext(bool wasLazy)
            {
                this.wasLazy = wasLazy;
            }

            public void Dispose()
            {
                PictureLoader.lazy = wasLazy;
            }
        }

        /// <summary>
        /// Per-box record: the loader whose result is accepted and the image this class put in the
        /// box and must dispose.
        /// </summary>
        private sealed class PictureState
        {
            public PictureLoader Loader;

            public Image OwnedImage;
        }

        private delegate void SetImageCallback(Image image);
    }
}
