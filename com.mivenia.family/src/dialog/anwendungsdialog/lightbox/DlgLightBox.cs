/*
 * Shows database query results or given image files as a grid of thumbnails inside a modal
 * InfoPanelPopup and returns the image or images the user accepts. Each public static entry first
 * closes any earlier popup, runs the query through Core when there is one, builds a DlgLightBox
 * whose constructor wires the LightBox accept and hand-over callbacks, and fills the grid before
 * showing the popup. Query thumbnails are loaded on demand by ProvideQueryImages; file lists are
 * added up front. The popup and two mode flags are static, so one popup is live at a time, and the
 * hover help and hand-over handlers read those flags. Window position and size are saved to and
 * restored from user settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using com.mivenia.framework.common.logging;
using com.mivenia.family.dialog.anwendungsdialog.lightbox;
using com.mivenia.core;
using LightBoxControl.Controls;
using com.mivenia.framework.common;
using com.mivenia.framework.gui.dialog;
using com.mivenia.framework.gui.dialog.bausteine;
using com.mivenia.framework.gui.message.xmessagebox;

namespace com.mivenia.family.dialog.anwendungsdialog.lightbox
{
    public class DlgLightBox : SimpleDialog
    {
        /// <summary>
        /// Created in InitializeComponent; set to null by DisposeLightBox, after which any member
        /// that touches it throws.
        /// </summary>
        private LightBox _lightBox;
        /// <summary>
        /// Number of rows the query produced; ProvideQueryImages never asks Core for an index at or
        /// above it. Zero for file-based dialogs, so those get no query images.
        /// </summary>
        private uint _countResults;
        private static readonly ILog _log = LogManager.GetLogger(typeof(DlgLightBox));
        /// <summary>
        /// Shared by all instances: the hover help, the Load and Closing handlers and
        /// CloseOpenPopup all use this field rather than the event sender.
        /// </summary>
        private static InfoPanelPopup _infoPanelPopup;
        /// <summary>
        /// Read by OnControlHovered to pick selection-specific help. The selection entries set it
        /// to true, and CloseOpenPopup leaves it unchanged.
        /// </summary>
        private static bool _isSelection;
        /// <summary>
        /// True only while a popup shows query results; it enables the hand-over to the other
        /// program and changes some hover help texts.
        /// </summary>
        private static bool _isDatabaseQuery;

        /// <summary>
        /// Filled by the single-accept handlers and returned by SelectSingleImage once the modal
        /// popup returns; stays null if nothing was accepted.
        /// </summary>
        private string _selectedImage;

        private System.ComponentModel.IContainer _components;
        /// <summary>
        /// Starts as an empty list, so SelectManyImages returns an empty list rather than null when
        /// the user accepts nothing.
        /// </summary>
        private List<string> _selectedImages = new List<string>();

        /// <summary>
        /// Releases the grid of a dialog that is still referenced by the static popup; called only
        /// from CloseOpenPopup.
        /// </summary>
        private void DisposeLightBox()
        {
            using (LogManager.GetTracer(_log))
            {
                _lightBox.Dispose();
                _lightBox = null;
            }
        }

        /// <summary>
        /// InitializeComponent must run first because it creates _lightBox, which the constructors
        /// configure right after this call.
        /// </summary>
        private void Initialize(uint countResults)
        {
            using (LogManager.GetTracer(_log))
            {
                InitializeComponent();
                _countResults = countResults;
            }
        }

        /// <summary>
        /// Clears the query flag and tears down the previous popup so a new entry starts from a
        /// clean state. Callers that show query results set _isDatabaseQuery again after this call.
        /// </summary>
        private static void CloseOpenPopup()
        {
            _isDatabaseQuery = false;
            var infoPanelPopup = _infoPanelPopup;
            if (infoPanelPopup != null)
            {
                // The embedded dialog may already be disposed by the using block of the entry that
                // created it; only the grid is released here.
                var lightBoxForm = _infoPanelPopup.EmbeddedDialog as DlgLightBox;
                lightBoxForm?.DisposeLightBox();

                _infoPanelPopup.Close();
                _infoPanelPopup.Dispose();
                _infoPanelPopup = null;
            }
        }

        /// <summary>
        /// Query-based setup. If both select flags are true, the multiple-image block runs second
        /// and wins, leaving only multiple accept. If both are false, the accept flags keep the
        /// false values from InitializeComponent and the dialog only browses.
        /// </summary>
        private DlgLightBox(uint countResults, bool selectSingleImage, bool selectMultipleImages, bool closeOnSelect)
        {
            using (LogManager.GetTracer(_log))
            {
                Initialize(countResults);
                if (selectSingleImage)
                {
                    _lightBox.AcceptMultipleImages = false;
                    _lightBox.AcceptSingleImages = true;
                    _lightBox.OneImageAcceptedHandler = OnQueryImageAccepted;
                }
                if (selectMultipleImages)
                {
                    _lightBox.AcceptSingleImages = false;
                    _lightBox.AcceptMultipleImages = true;
                    _lightBox.ManyImageAcceptedHandler = OnQueryImagesAccepted;
                }
                _lightBox.QueryHandedOverHandler = OnQueryHandedOver;
                _lightBox.CloseOnAccept = closeOnSelect;
                if (closeOnSelect)
                    _lightBox.RequestClose += OnRequestClose;
                _lightBox.ControlHovered += OnControlHovered;
                _lightBox.BackgroundColor = SystemColors.Control;
                _lightBox.DisableTooltips = true;
            }
        }

        /// <summary>
        /// With test set to true the LightBox only asks whether hand-over is possible, and nothing
        /// is shown. Otherwise it checks a running process, then asks the user. Declining the
        /// question still returns true; false comes only when hand-over is not allowed or the
        /// process check fails.
        /// </summary>
        private static bool OnQueryHandedOver(bool test)
        {
            if (test)
                return _isDatabaseQuery && Core.CanShowDBQueryResultsInClassic;

            if (_isDatabaseQuery && Core.CanShowDBQueryResultsInClassic)
            {
                if (!Io.IsProcessRunning(hg.hqn(52194)))
                {
                    MessageService.ShowInfoBox(hg.hqn(167218), hg.hqn(167201));
                    return false;
                }

                if (MessageService.ShowQuestionBox(hg.hqn(179774), hg.hqn(179737)) == MessageResult.Ok)
                {
                    return Core.ShowQueryInClassic();
                }

                return true;
            }
            return false;
        }

        /// <summary>
        /// An empty file name is a test call, answered like the test branch of OnQueryHandedOver. A
        /// real hand-over strips two fixed substrings from the file name stem and parses the rest
        /// as an image number. For example, a stem that becomes 123 is passed on as image 123. If
        /// parsing fails, a warning is logged and the method still returns true.
        /// </summary>
        private static bool OnSingleImageHandedOver(string imageFilename)
        {
            if (string.IsNullOrEmpty(imageFilename))
                return _isDatabaseQuery && Core.CanShowDBImageInClassic;

            if (!_isDatabaseQuery)
                return false;

            if (Core.CanShowDBImageInClassic && !string.IsNullOrEmpty(imageFilename))
            {
                if (!Io.IsProcessRunning(hg.hqn(52194)))
                {
                    MessageService.ShowInfoBox(hg.hqn(167218), hg.hqn(167201));
                    return false;
                }

                if (MessageService.ShowQuestionBox(hg.hqn(179774), hg.hqn(179801)) == MessageResult.Ok)
                {
                    // GetFileNameWithoutExtension drops the folder and the extension, so only the
                    // stem is parsed.
                    string imagenumberString = Path.GetFileNameWithoutExtension(imageFilename);
                    if (!string.IsNullOrEmpty(imagenumberString))
                    {
                        imagenumberString = imagenumberString.Replace(hg.hqn(180132), "");
                        imagenumberString = imagenumberString.Replace(hg.hqn(180135), "");
                    }

                    // TryParse fails on an empty or non-numeric stem and on negative numbers, and
                    // leads to the warning below instead of an exception.
                    if (uint.TryParse(imagenumberString, out uint imageNumber))
                    {
                        return Core.ShowImageInClassic(imageNumber);
                    }

                    _log.Warn(hg.hqn(180121) + imageFilename);
                }

                return true;
            }
            return false;
        }

        /// <summary>
        /// File-based setup. It matches the query constructor except for the accept handlers and
        /// _countResults, which is zero. Because of that, DisplayQuery adds nothing from Core and
        /// the grid holds only images passed to AddImages.
        /// </summary>
        private DlgLightBox(bool selectSingleImage, bool selectMultipleImages, bool closeOnSelect)
        {
            using (LogManager.GetTracer(_log))
            {
                Initialize(0);
                if (selectSingleImage)
                {
                    _lightBox.AcceptMultipleImages = false;
                    _lightBox.AcceptSingleImages = true;
                    _lightBox.OneImageAcceptedHandler = OnFileImageAccepted;
                }
                if (selectMultipleImages)
                {
                    _lightBox.AcceptSingleImages = false;
                    _lightBox.AcceptMultipleImages = true;
                    _lightBox.ManyImageAcceptedHandler = OnFileImagesAccepted;
                }
                _lightBox.QueryHandedOverHandler = OnQueryHandedOver;
                _lightBox.CloseOnAccept = closeOnSelect;
                if (closeOnSelect)
                    _lightBox.RequestClose += OnRequestClose;
                _lightBox.ControlHovered += OnControlHovered;
                _lightBox.BackgroundColor = SystemColors.Control;
                _lightBox.DisableTooltips = true;
            }
        }

        private void OnRequestClose()
        {
            using (LogManager.GetTracer(_log))
            {
                Close();
            }
        }
        
        /// <summary>
        /// Called back by the LightBox with an inclusive index range to load. For example, with 10
        /// results and a range of 8 to 15, the loop fetches indices 8 and 9 and stops. A reversed
        /// range returns at once.
        /// </summary>
        private void ProvideQueryImages(int idMin, int idMax)
        {
            using (LogManager.GetTracer(_log))
            {
                if (idMax - idMin < 0)
                    return;

                // These casts are reached only when idMax >= idMin, which was checked above.
                uint min = (uint)idMin;
                uint max = (uint)idMax;

                string imagepath = "";
                string messageText = "";

                // Images are added through the scope, and disposing the scope at the end of the
                // using block ends the batch, even when a failed retrieval returns early.
                using (LightBox.AddImageScope scope = LightBox.AddImageScope.ProvideImages(_lightBox))
                {
                    for (uint i = min; i <= max && i < _countResults; ++i)
                    {
                        // The first result Core cannot deliver ends the loading for the whole
                        // range, and images already added stay in the grid.
                        if (!Core.RetrieveQueryResult(i, ref messageText, ref imagepath))
                            return;

                        scope.AddImage(imagepath);
                    }
                }
            }
        }

        /// <summary>
        /// Both branches hand the same count and provider to the grid. ShowDialog blocks until the
        /// dialog closes, while Show returns at once. Only the query-based SelectManyImages uses
        /// this overload, with modal set to true.
        /// </summary>
        private void DisplayQuery(bool modal)
        {
            using (LogManager.GetTracer(_log))
            {
                if (modal)
                {
                    _lightBox.DisplayQuery((int)_countResults, ProvideQueryImages);
                    ShowDialog();
                }
                else
                {
                    _lightBox.DisplayQuery((int)_countResults, ProvideQueryImages);
                    Show();
                }
            }
        }

        /// <summary>
        /// Fills the grid but shows nothing; the callers then show the popup that embeds this
        /// dialog.
        /// </summary>
        private void DisplayQuery()
        {
            using (LogManager.GetTracer(_log))
            {
                _lightBox.DisplayQuery((int)_countResults, ProvideQueryImages);
            }
        }

        /// <summary>
        /// Write-only pass-through used by the entries to choose how a selected thumbnail is opened
        /// in full size.
        /// </summary>
        private LightBox.SingleImageSelectedHandler OneImageSelectedHandler
        {
            set { _lightBox.OneImageSelectedHandler = value; }
        }

        /// <summary>
        /// Must be called before DisplayQuery in the file-based entries so the grid already holds
        /// the paths when it is shown.
        /// </summary>
        public void AddImages(string[] images)
        {
            using (LogManager.GetTracer(_log))
            {
                _lightBox.AddImages(images);
            }
        }

        /// <summary>
        /// Browse-only view of query results, with no accept flags and no close on accept. A failed
        /// query shows nothing. An empty result shows an info box. The dialog is disposed when the
        /// modal popup returns, but the popup stays in _infoPanelPopup until the next
        /// CloseOpenPopup.
        /// </summary>
        public static void ShowQueryResultInLightBox(string queryString, params object[] parameters)
        {
            using (LogManager.GetTracer(_log))
            {
                CloseOpenPopup();

                if (Core.ExecuteQuery(out uint countResults, queryString, parameters))
                {
                    _log.InfoFormat(hg.hqn(180027), countResults);

                    if (countResults > 0)
                    {
                        _isDatabaseQuery = true;

                        using (DlgLightBox lightBoxForm = new DlgLightBox(countResults, false, false, false))
                        {
                            lightBoxForm._lightBox.SingleImageHandedOverHandler = OnSingleImageHandedOver;
                            lightBoxForm.OneImageSelectedHandler = lightBoxForm.ShowImageOfThumb;
                            _infoPanelPopup = new InfoPanelPopup(lightBoxForm, hg.hqn(179995), hg.hqn(179976), "");
                            // Removing before adding keeps each handler subscribed only once on
                            // the popup.
                            _infoPanelPopup.Load -= OnPopupLoad;
                            _infoPanelPopup.Load += OnPopupLoad;
                            _infoPanelPopup.Closing -= OnPopupClosing;
                            _infoPanelPopup.Closing += OnPopupClosing;
                            lightBoxForm.DisplayQuery();
                            _infoPanelPopup.ShowDialog();
                        }
                    }
                    else
                    {
                        MessageService.ShowInfoBox(hg.hqn(180082), hg.hqn(180067));
                    }
                }
            }
        }
        
        /// <summary>
        /// Returns string.Empty when the query fails or has no rows. It returns null when the user
        /// closes the popup without accepting, and otherwise returns the accepted name.
        /// </summary>
        public static string SelectSingleImage(string queryString, params object[] parameters)
        {
            using (LogManager.GetTracer(_log))
            {
                CloseOpenPopup();

                if (!Core.ExecuteQuery(out uint countResults, queryString, parameters))
                    return string.Empty;

                _log.InfoFormat(hg.hqn(180027), countResults);

                if (countResults > 0)
                {
                    _isSelection = true;
                    _isDatabaseQuery = true;

                    using (DlgLightBox lightBoxForm = new DlgLightBox(countResults, true, false, true))
                    {
                        lightBoxForm.OneImageSelectedHandler = lightBoxForm.ShowImageOfThumb;
                        lightBoxForm._lightBox.SingleImageHandedOverHandler = OnSingleImageHandedOver;
                        _infoPanelPopup = new InfoPanelPopup(lightBoxForm, hg.hqn(179995), hg.hqn(180039), hg.hqn(179366));
                        _infoPanelPopup.Load -= OnPopupLoad;
                        _infoPanelPopup.Load += OnPopupLoad;
                        _infoPanelPopup.Closing -= OnPopupClosing;
                        _infoPanelPopup.Closing += OnPopupClosing;
                        lightBoxForm.DisplayQuery();
                        _infoPanelPopup.ShowDialog();
                        // The result is read after ShowDialog returns and before the using block
                        // disposes the form, which is why the return sits inside the block.
                        return lightBoxForm._selectedImage;
                    }
                }

                MessageService.ShowInfoBox(hg.hqn(180082), hg.hqn(180067));
                return string.Empty;
            }
        }
        
        /// <summary>
        /// Selection from explicit paths. _isDatabaseQuery stays false after CloseOpenPopup, so the
        /// hand-over handlers decline and the hover help uses the non-database texts. Selected
        /// files are opened directly by path, not through Core.
        /// </summary>
        public static string SelectSingleImage(string[] imagePathes)
        {
            using (LogManager.GetTracer(_log))
            {
                CloseOpenPopup();
                _isSelection = true;

                using (DlgLightBox lightBoxForm = new DlgLightBox(true, false, true))
                {
                    lightBoxForm.OneImageSelectedHandler = lightBoxForm.ShowImageFile;
                    _infoPanelPopup = new InfoPanelPopup(lightBoxForm, hg.hqn(179995), hg.hqn(180039), hg.hqn(179366));
                    _infoPanelPopup.Load -= OnPopupLoad;
                    _infoPanelPopup.Load += OnPopupLoad;
                    _infoPanelPopup.Closing -= OnPopupClosing;
                    _infoPanelPopup.Closing += OnPopupClosing;
                    lightBoxForm.AddImages(imagePathes);
                    lightBoxForm.DisplayQuery();
                    _infoPanelPopup.ShowDialog();
                    return lightBoxForm._selectedImage;
                }
            }
        }
        
        /// <summary>
        /// Like the single-file selection, but it accepts several images, and the caller supplies
        /// the popup texts. The result is the list from the accept handler, or the initial empty
        /// list.
        /// </summary>
        public static List<string> SelectManyImages(string[] imagePathes, string header, string caption,
            string description)
        {
            using (LogManager.GetTracer(_log))
            {
                CloseOpenPopup();
                _isSelection = true;

                using (DlgLightBox lightBoxForm = new DlgLightBox(false, true, true))
                {
                    lightBoxForm.OneImageSelectedHandler = lightBoxForm.ShowImageFile;
                    _infoPanelPopup = new InfoPanelPopup(lightBoxForm, header, caption, description);
                    _infoPanelPopup.Load -= OnPopupLoad;
                    _infoPanelPopup.Load += OnPopupLoad;
                    _infoPanelPopup.Closing -= OnPopupClosing;
                    _infoPanelPopup.Closing += OnPopupClosing;
                    lightBoxForm.AddImages(imagePathes);
                    lightBoxForm.DisplayQuery();
                    _infoPanelPopup.ShowDialog();
                    return lightBoxForm._selectedImages;
                }
            }
        }

        /// <summary>
        /// Returns null when the query fails or has no rows. Unlike the other query entries, the
        /// dialog itself is shown modally through DisplayQuery(true). The popup is created and
        /// wired here but is not shown, and _isDatabaseQuery stays false.
        /// </summary>
        public static List<string> SelectManyImages(string header, string caption, string description,
            string queryString, params object[] parameters)
        {
            using (LogManager.GetTracer(_log))
            {
                CloseOpenPopup();

                if (!Core.ExecuteQuery(out uint countResults, queryString, parameters))
                    return null;

                _log.InfoFormat(hg.hqn(180027), countResults);

                if (countResults > 0)
                {
                    using (DlgLightBox lightBoxForm = new DlgLightBox(countResults, false, true, true))
                    {
                        lightBoxForm.OneImageSelectedHandler = lightBoxForm.ShowImageOfThumb;
                        _infoPanelPopup = new InfoPanelPopup(lightBoxForm, header, caption, description);
                        _infoPanelPopup.Load -= OnPopupLoad;
                        _infoPanelPopup.Load += OnPopupLoad;
                        _infoPanelPopup.Closing -= OnPopupClosing;
                        _infoPanelPopup.Closing += OnPopupClosing;
                        lightBoxForm.DisplayQuery(true);
                        return lightBoxForm._selectedImages;
                    }
                }

                MessageService.ShowInfoBox(hg.hqn(180082), hg.hqn(180067));
                return null;
            }
        }
        
        private static void OnControlHovered(string controlName)
        {
            // Maps the name of the hovered LightBox control to help text in the popup. Some texts
            // depend on whether the popup is a selection or shows database results, and any
            // unknown name clears the help. It requires _infoPanelPopup to be set, which every
            // entry does before the grid is displayed.
            if (controlName == hg.hqn(53714))
                _infoPanelPopup.FeldHilfe = _isSelection
                    ? ResourceManager.GetLabel(hg.hqn(176793))
                    : ResourceManager.GetLabel(hg.hqn(179525));
            else if (controlName == hg.hqn(179397))
                _infoPanelPopup.FeldHilfe = ResourceManager.GetLabel(hg.hqn(176890));
            else if (controlName == hg.hqn(179241))
                _infoPanelPopup.FeldHilfe = ResourceManager.GetLabel(hg.hqn(176861));
            else if (controlName == hg.hqn(179314))
                _infoPanelPopup.FeldHilfe = ResourceManager.GetLabel(hg.hqn(176693));
            else if (controlName == hg.hqn(179308))
                _infoPanelPopup.FeldHilfe = ResourceManager.GetLabel(hg.hqn(176754));
            else if (controlName == hg.hqn(179276))
                _infoPanelPopup.FeldHilfe = ResourceManager.GetLabel(hg.hqn(176729));
            else if (controlName == hg.hqn(179292))
                _infoPanelPopup.FeldHilfe = ResourceManager.GetLabel(hg.hqn(176710));
            else if (controlName == hg.hqn(179615))
                _infoPanelPopup.FeldHilfe = ResourceManager.GetLabel(hg.hqn(177069));
            else if (controlName == hg.hqn(179228))
                _infoPanelPopup.FeldHilfe = ResourceManager.GetLabel(hg.hqn(177026));
            else if (controlName == hg.hqn(179595))
                _infoPanelPopup.FeldHilfe = ResourceManager.GetLabel(hg.hqn(177108));
            else if (controlName == hg.hqn(179513))
                _infoPanelPopup.FeldHilfe = ResourceManager.GetLabel(hg.hqn(176959));
            else if (controlName == hg.hqn(179704))
                _infoPanelPopup.FeldHilfe = ResourceManager.GetLabel(hg.hqn(176914));
            else if (controlName == hg.hqn(179701))
                _infoPanelPopup.FeldHilfe = ResourceManager.GetLabel(hg.hqn(177014));
            else if (controlName == hg.hqn(179645))
                _infoPanelPopup.FeldHilfe = ResourceManager.GetLabel(hg.hqn(176972));
            else if (controlName == hg.hqn(179682))
                _infoPanelPopup.FeldHilfe = ResourceManager.GetLabel(hg.hqn(176288));
            else if (controlName == hg.hqn(179511))
                _infoPanelPopup.FeldHilfe =
                    _isDatabaseQuery && Core.CanShowDBQueryResultsInClassic
                        ? ResourceManager.GetLabel(hg.hqn(176362))
                        : "";
            else if (controlName == hg.hqn(179630) || controlName == hg.hqn(179679))
                _infoPanelPopup.FeldHilfe = ResourceManager.GetLabel(
                    _isDatabaseQuery && Core.CanShowDBImageInClassic
                        ? hg.hqn(176362)
                        : hg.hqn(176184));
            else if (controlName == hg.hqn(179215)
                     || controlName == hg.hqn(179481)
                     || controlName == hg.hqn(179456)
                     || controlName == hg.hqn(179565))
                _infoPanelPopup.FeldHilfe = ResourceManager.GetLabel(hg.hqn(176184));
            else if (controlName == hg.hqn(179542))
                _infoPanelPopup.FeldHilfe = ResourceManager.GetLabel(hg.hqn(176162));
            else if (controlName == hg.hqn(179660))
                _infoPanelPopup.FeldHilfe = _isSelection
                    ? ResourceManager.GetLabel(hg.hqn(176542))
                    : ResourceManager.GetLabel(hg.hqn(176245));
            else
                _infoPanelPopup.FeldHilfe = "";
        }

        /// <summary>
        /// Query thumbnails are separate files, so Core maps the thumbnail name to the full image
        /// path. A missing path or file leaves the view unchanged without any message.
        /// </summary>
        private void ShowImageOfThumb(string fileNameThumb)
        {
            using (LogManager.GetTracer(_log))
            {
                string imageName = Core.GetImagePath(fileNameThumb);
                if (!string.IsNullOrEmpty(imageName) && File.Exists(imageName))
                {
                    _lightBox.ShowImage(imageName);
                }
            }
        }

        /// <summary>
        /// File-based dialogs already have full paths, so the selected name is shown directly if
        /// the file exists.
        /// </summary>
        private void ShowImageFile(string fileName)
        {
            using (LogManager.GetTracer(_log))
            {
                if (!string.IsNullOrEmpty(fileName) && System.IO.File.Exists(fileName))
                {
                    _lightBox.ShowImage(fileName);
                }
            }
        }

        /// <summary>
        /// Stores the bounds of the shared popup, not of the sender, so the next popup opens where
        /// this one was.
        /// </summary>
        private static void OnPopupClosing(object sender, CancelEventArgs e)
        {
            using (LogManager.GetTracer(_log))
            {
                SaveWindowPlacement(_infoPanelPopup);
            }
        }

        /// <summary>
        /// Applied on Load so the saved bounds replace the default placement before the popup is
        /// first drawn.
        /// </summary>
        private static void OnPopupLoad(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(_log))
            {
                RestoreWindowPlacement(_infoPanelPopup);
            }
        }

        /// <summary>
        /// Expects x, y, width and height joined by the separator SaveWindowPlacement writes. With fewer
        /// than two parts the location stays (0,0); with fewer than four the current size is kept.
        /// int.Parse throws on a non-numeric part.
        /// </summary>
        private static void RestoreWindowPlacement(Form form)
        {
            using (LogManager.GetTracer(_log))
            {
                string windowLocation = Properties.Settings.Default.LightboxLocation;
                if (!string.IsNullOrEmpty(windowLocation))
                {
                    // Values from settings are checked against the form limits below before
                    // anything is applied.
                    Point location = new Point(0, 0);
                    Size size = form.Size;
                    string[] cordsString = windowLocation.Split(new[] { hg.hqn(8339) }, StringSplitOptions.None);
                    if (cordsString.Length >= 2)
                    {
                        location = new Point(int.Parse(cordsString[0]), int.Parse(cordsString[1]));
                    }

                    if (cordsString.Length >= 4)
                    {
                        size = new Size(int.Parse(cordsString[2]), int.Parse(cordsString[3]));
                    }

                    // A maximum of zero means no limit. If any check fails, neither size nor
                    // location changes. For example, saved parts -5, 20, 800, 600 are rejected
                    // because X is negative.
                    if (size.Width < form.MinimumSize.Width
                        || size.Height < form.MinimumSize.Height
                        || (form.MaximumSize.Width > 0 && size.Width > form.MaximumSize.Width)
                        || (form.MaximumSize.Height > 0 && size.Height > form.MaximumSize.Height)
                        || (location.X < 0 || location.Y < 0))
                    {
                        return;
                    }

                    form.Size = size;
                    form.Location = location;
                }
            }
        }

        /// <summary>
        /// Writes x, y, width and height in the format RestoreWindowPlacement splits and parses.
        /// </summary>
        private static void SaveWindowPlacement(Form form)
        {
            using (LogManager.GetTracer(_log))
            {
                Point location = form.Location;
                Size size = form.Size;
                // A maximized or minimized form reports its current bounds, so RestoreBounds gives
                // the normal bounds that the next popup should reuse.
                if (form.WindowState != FormWindowState.Normal)
                {
                    location = form.RestoreBounds.Location;
                    size = form.RestoreBounds.Size;
                }

                int[] parts = { location.X, location.Y, size.Width, size.Height };
                // Invariant culture keeps the numbers free of group separators, so int.Parse can
                // read them back.
                string newLightboxValue =
                    string.Join(hg.hqn(8339), parts.Select(x => x.ToString(CultureInfo.InvariantCulture)).ToArray());
                Properties.Settings.Default.LightboxLocation = newLightboxValue;
                // Saving at once keeps the placement even if the application ends without saving
                // settings elsewhere.
                Properties.Settings.Default.Save();
            }
        }

        /// <summary>
        /// base.Dispose also disposes the child controls, including _lightBox while it is still
        /// attached.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && _components != null)
            {
                _components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets neutral defaults that the constructors override afterwards: accept flags, handlers,
        /// background color and tooltips are all changed again after this runs.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgLightBox));
            _lightBox = new LightBox();
            SuspendLayout();
            _lightBox.AcceptMultipleImages = false;
            _lightBox.AcceptSingleImages = false;
            _lightBox.ActiveImageControl = null;
            _lightBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            // Filling the dialog keeps the row of buttons in view wherever the popup scales and sizes the dialog.
            _lightBox.Dock = DockStyle.Fill;
            _lightBox.BackgroundColor = SystemColors.Window;
            _lightBox.CloseOnAccept = false;
            _lightBox.CountColumns = 4;
            _lightBox.CountImages = 0;
            _lightBox.CountRows = 0;
            _lightBox.CountRowsCompletelyVisible = 0;
            _lightBox.CountRowsPartlyVisible = 0;
            _lightBox.CountSelectedImages = 0;
            _lightBox.DisableTooltips = false;
            _lightBox.ImageProvider = null;
            _lightBox.ImageSize = 100;
            _lightBox.ImageTooltipConverter = null;
            _lightBox.Location = new Point(4, 4);
            _lightBox.ManyImageAcceptedHandler = null;
            _lightBox.MinimumSize = new Size(456, 216);
            _lightBox.Name = hg.hqn(176611);
            _lightBox.OneImageAcceptedHandler = null;
            _lightBox.OneImageSelectedHandler = null;
            _lightBox.RowOffset = 0;
            _lightBox.Size = new Size(754, 408);
            _lightBox.TabIndex = 0;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(761, 414);
            ControlBox = true;
            Controls.Add(_lightBox);
            Icon = System.Drawing.SystemIcons.Application;
            Name = hg.hqn(176605);
            Text = hg.hqn(69471);
            ResumeLayout(false);
        }

        /// <summary>
        /// Accept handler for query-based single selection; SelectSingleImage reads the value after
        /// the popup closes.
        /// </summary>
        private void OnQueryImageAccepted(string filename)
        {
            _selectedImage = filename;
        }

        /// <summary>
        /// Keeps the list passed by the LightBox itself instead of copying its items into the
        /// initial empty list.
        /// </summary>
        private void OnQueryImagesAccepted(List<string> names)
        {
            _selectedImages = names;
        }

        /// <summary>
        /// Accept handler for file-based single selection; it stores the accepted path for
        /// SelectSingleImage.
        /// </summary>
        private void OnFileImageAccepted(string filename)
        {
            _selectedImage = filename;
        }

        /// <summary>
        /// Accept handler for file-based multiple selection; SelectManyImages returns this list.
        /// </summary>
        private void OnFileImagesAccepted(List<string> names)
        {
            _selectedImages = names;
        }
    }
}
