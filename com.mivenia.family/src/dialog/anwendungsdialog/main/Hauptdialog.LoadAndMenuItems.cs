/*
 * Handles the main dialog's load-time update check, several menu and button handlers that pass
 * work to _personService, and a rule for when person pictures are shown. It also holds two nested
 * helpers. DeferredLayoutSplitContainer holds back panel layout and repainting while the splitter
 * is dragged, then repaints the form once. ToolStripContainerFixer hides a container's tool strips
 * while strips are added or removed, then shows the chosen set again when it is disposed. The
 * startup update search runs off the UI thread, and any error from it is logged instead of thrown.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using com.mivenia.family.application;
using com.mivenia.family.businessobjects.person;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.dialog.anwendungsdialog.administration;
using com.mivenia.family.dialog.anwendungsdialog.person;
using com.mivenia.family.dialog.management;
using com.mivenia.family.files;
using com.mivenia.family.service;
using com.mivenia.family.service.interfaces;
using com.mivenia.family.service.navigation;
using com.mivenia.family.service.navigation.hierarchies;
using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.serializing;
using com.mivenia.framework.common.services.interfaces;
using com.mivenia.framework.gui;
using com.mivenia.framework.gui.dialog;
using System.Threading.Tasks;
using System.Web;
using System.Windows;
using System.Windows.Forms;
using com.mivenia.family.interfaces;
using com.mivenia.framework.authorization;
using com.mivenia.framework.common.services;
using Application = com.mivenia.framework.common.Application;
using ApplicationSettings = com.mivenia.family.application.ApplicationSettings;
using System.Security.Principal;

#endregion

namespace com.mivenia.family.dialog.anwendungsdialog.main
{
    public sealed partial class Hauptdialog : DialogBase, ICurrentBoService, IDialogService, IApplicationService, IToolStripService, IMenuService
    {
        #region Fields

        /// <summary>
        /// One logger shared by every instance of the dialog; it records the update-check warning
        /// and the save-location info message.
        /// </summary>
        private static readonly ILog              log               = LogManager.GetLogger(typeof(Hauptdialog));

        #endregion

        #region Private methods

        /// <summary>
        /// Does no timeline work of its own; it only saves the person data to file.
        /// </summary>
        private void aktualisiereZeitachseClick()
        {
            _personService.SaveToFile();
        }

        /// <summary>
        /// Because this handler is async void, an exception escaping it could not be observed by
        /// the caller, so the whole body sits in a try that logs a warning instead.
        /// </summary>
        private async void Hauptdialog_Load(object sender, EventArgs e)
        {
            try
            {
                // The update check runs only if the stored settings allow a check at startup.
                if (((ApplicationSettings) Application.Instanz.GetRootService<IPersistentSettings>()).CheckForUpdatesAtStartup)
                {
                    // The search runs on a thread-pool task so the form can finish loading while
                    // it waits; the code after the await goes on once a result is back.
                    var available = await Task.Run(() => FamilyUpdateService.SearchNew(
                        "http://updates.example/download/Family.xml",
                        new Version(new ProgramVersion().Value),
                        UpdatePackages.Difference));

                    // The form may have been closed while the search ran, so a found update is
                    // shown only if the dialog still exists and is not being disposed.
                    if (available != null && !IsDisposed && !Disposing)
                    {
                        // Shows the update if switching to the settings dialog succeeds, or if the
                        // settings dialog is already the current one.
                        if (m_DialogWechselService.Dialogwechsel(DallaNorApplication.DialogConstants.Settings)
                            || DialogManager.Instance.CurrentDialog == DialogManager.Instance.GetDialog(DallaNorApplication.DialogConstants.Settings))
                        {
                            // The cast gives null if the embedded dialog is of another type, and
                            // the null-conditional call then shows nothing.
                            var configDialog = DialogManager.Instance.GetEmbeddedDialog(DallaNorApplication.DialogConstants.Settings) as DlgEinstellungen;

                            configDialog?.ShowUpdate(available);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                log.Warn("Der Hintergrundprozess konnte keinen Update-Websitepfad finden.", exception);
            }
        }

        private void sicherungStartenToolStripMenuItemClick()
        {
            try
            {
                // After the save, the current file name is logged and the recent-files list in the
                // ribbon is rebuilt.
                _personService.SaveToFile();
                log.InfoFormat("Speicherung im Client-Server-Modus: {0}", FileNames.CurrentFileName);
                RebuildLastRecentFilesInRibbon();
            }
            finally
            {
                // The save-as name is cleared in finally, so it is reset even when saving throws.
                FileNames.SaveAsFileName = null;
            }
        }

        private IPerson hinzufuegenButtonClick(String dbPerson)
        {
            // Looks up a person through _personService using the given string.
            return _personService.GetPerson(dbPerson);
        }
        
        private void importiereDatenToolStripMenuItemClick()
        {
            _personService.SaveToFile();
        }

        private void speichernToolStripMenuItemClick()
        {
            _personService.SaveToFile();
        }

        private void speichernUnterToolStripMenuItemClick()
        {
            _personService.SaveToFile();
        }

        private bool shouldDisplayImagesOfSibling(IPersonData person)
        {
            // When _showImagesOfSiblingsMenuItem is unchecked, pictures are shown only for people recorded as living. An
            // unknown Lebt value counts as not living.
            bool displayImagesOfSibling = _showImagesOfSiblingsMenuItem.Checked;
            // Example: if the menu item is unchecked, a person with Lebt null or false gets no
            // picture, and one with Lebt true gets one.
            if (!displayImagesOfSibling) return person.Lebt ?? false;

            return true;
        }

        #endregion

        #region Nested types

        /// <summary>
        /// Suspends layout and repainting of both panels for as long as the mouse holds a splitter
        /// drag. This avoids repeated repaints while the splitter moves.
        /// </summary>
        private sealed class DeferredLayoutSplitContainer : SplitContainer
        {
            private const int  WM_SETREDRAW    = 0x000B;
            private const uint RDW_INVALIDATE  = 0x0001;
            private const uint RDW_ERASE       = 0x0004;
            private const uint RDW_ALLCHILDREN = 0x0080;
            private const uint RDW_UPDATENOW   = 0x0100;
            private const uint RDW_FRAME       = 0x0400;

            private readonly IntPtr[] panelHandles = new IntPtr[2];
            private bool              layoutSuspended;
            private bool              inMouseUp;

            protected override void OnMouseDown(MouseEventArgs e)
            {
                // Only a left-button press on the splitter bar of a movable splitter starts the
                // suspension.
                if (e.Button == MouseButtons.Left && !IsSplitterFixed && SplitterRectangle.Contains(e.Location))
                {
                    suspendPanelLayout();
                }

                try
                {
                    base.OnMouseDown(e);
                    // If the base handler did not capture the mouse, no drag began, so layout
                    // resumes at once.
                    if (!Capture)
                    {
                        resumePanelLayout();
                    }
                }
                catch
                {
                    // If the base handler throws, the panels are resumed before the exception is
                    // rethrown, so they are not left frozen.
                    resumePanelLayout();
                    throw;
                }
            }

            protected override void OnMouseUp(MouseEventArgs e)
            {
                // The flag stops the capture change raised during the base mouse-up from resuming
                // early; the finally block resumes exactly once.
                inMouseUp = true;
                try
                {
                    base.OnMouseUp(e);
                }
                finally
                {
                    inMouseUp = false;
                    resumePanelLayout();
                }
            }

            protected override void OnMouseCaptureChanged(EventArgs e)
            {
                try
                {
                    base.OnMouseCaptureChanged(e);
                }
                finally
                {
                    // Covers capture lost without a mouse-up, for example when focus moves
                    // elsewhere mid-drag.
                    if (!Capture && !inMouseUp)
                    {
                        resumePanelLayout();
                    }
                }
            }

            private void suspendPanelLayout()
            {
                // The flag makes repeated calls harmless and pairs each suspend with one resume.
                if (layoutSuspended) return;

                layoutSuspended = true;
                Panel1.SuspendLayout();
                Panel2.SuspendLayout();

                SplitterPanel[] panels = { Panel1, Panel2 };
                for (int i = 0; i < panels.Length; i++)
                {
                    // A panel that has no handle yet or is hidden keeps a zero entry, and resume
                    // then skips it.
                    if (!panels[i].IsHandleCreated || !panels[i].Visible) continue;

                    panelHandles[i] = panels[i].Handle;
                    // WM_SETREDRAW with a zero wParam turns off painting for the panel window.
                    Hauptdialog.SendMessage(panelHandles[i], WM_SETREDRAW, IntPtr.Zero, IntPtr.Zero);
                }
            }

            private void resumePanelLayout()
            {
                if (!layoutSuspended) return;

                // The flag is cleared first, so a re-entrant call made during the resume returns
                // at once.
                layoutSuspended = false;
                try
                {
                    try
                    {
                        // The nested try/finally makes sure Panel2 resumes even if resuming Panel1
                        // throws.
                        Panel1.ResumeLayout(true);
                    }
                    finally
                    {
                        Panel2.ResumeLayout(true);
                    }
                }
                finally
                {
                    SplitterPanel[] panels = { Panel1, Panel2 };
                    for (int i = 0; i < panels.Length; i++)
                    {
                        IntPtr handle = panelHandles[i];
                        panelHandles[i] = IntPtr.Zero;
                        // Painting is turned back on only if the panel still owns the same handle;
                        // a handle recreated since the suspend is left alone.
                        if (handle != IntPtr.Zero && !panels[i].IsDisposed && panels[i].IsHandleCreated && panels[i].Handle == handle)
                        {
                            Hauptdialog.SendMessage(handle, WM_SETREDRAW, new IntPtr(1), IntPtr.Zero);
                        }
                    }

                    // Repaints the whole form, or this control if it has no form, with the frame
                    // and every child, and does the repaint at once instead of waiting for the
                    // message queue.
                    Control target = FindForm() ?? (Control) this;
                    if (!target.IsDisposed && !target.Disposing && target.IsHandleCreated)
                    {
                        Hauptdialog.RedrawWindow(target.Handle, IntPtr.Zero, IntPtr.Zero,
                            RDW_INVALIDATE | RDW_ERASE | RDW_ALLCHILDREN | RDW_UPDATENOW | RDW_FRAME);
                    }
                }
            }
        }

        /// <summary>
        /// Meant to wrap tool strip changes in a using block: the constructor hides every known
        /// strip, Add and Remove change which ones will come back, and Dispose shows them and
        /// resumes layout.
        /// </summary>
        private class ToolStripContainerFixer : IDisposable
        {
            private readonly ToolStrip          fixedStrip;
            private readonly List<ToolStrip>    knownToolStrips;
            private readonly List<ToolStrip>    visibleToolStrips = new List<ToolStrip>();
            private readonly ToolStripContainer container;
            private readonly bool               containerVisible;

            public static ToolStripContainerFixer Get(ToolStripContainer container, ToolStrip fixedStrip, List<ToolStrip> lstKnownToolStrips)
            {
                return new ToolStripContainerFixer(container, fixedStrip, lstKnownToolStrips);
            }

            private ToolStripContainerFixer(ToolStripContainer container, ToolStrip fixedStrip, List<ToolStrip> lstKnownToolStrips)
            {
                this.fixedStrip = fixedStrip;
                // The caller's list is kept by reference, so strips added here also appear in the
                // caller's list.
                knownToolStrips = lstKnownToolStrips;
                this.container  = container;
                // The container's visibility is recorded before any change, so Dispose can restore
                // it.
                containerVisible = container.Visible;
                this.container.SuspendLayout();

                visibleToolStrips.Clear();
                foreach (ToolStrip strip in knownToolStrips)
                {
                    if (strip.Visible)
                    {
                        visibleToolStrips.Add(strip);
                    }
                    // Every known strip is hidden, but only the ones that were visible are marked
                    // to be shown again.
                    strip.Visible = false;
                }
            }

            public void Add(ToolStrip strip)
            {
                // A strip already known is only marked to be shown; it is not added to the
                // container a second time.
                if (knownToolStrips.Contains(strip))
                {
                    visibleToolStrips.Add(strip);
                    return;
                }

                knownToolStrips.Add(strip);
                // The whole container is hidden while a new strip is inserted; Dispose shows it
                // again if it was shown before.
                container.Visible = false;
                visibleToolStrips.Add(strip);
                container.TopToolStripPanel.Controls.Add(strip);
                strip.CanOverflow = false;
                strip.AutoSize    = true;
            }

            public void Remove(ToolStrip strip)
            {
                // Hides the strip now and unmarks it, so Dispose leaves it hidden.
                strip.Visible = false;
                visibleToolStrips.Remove(strip);
            }

            public void Dispose()
            {
                foreach (ToolStrip strip in visibleToolStrips)
                {
                    strip.Visible = true;
                }

                // The fixed strip is moved to the top-left corner, sized to its content, shown
                // without a grip, and made visible whether or not it was marked.
                fixedStrip.Location  = new System.Drawing.Point(0, 0);
                fixedStrip.AutoSize  = true;
                fixedStrip.Visible   = true;
                fixedStrip.GripStyle = ToolStripGripStyle.Hidden;
                container.Visible    = containerVisible;
                // Resuming layout last lets the container lay out all restored strips in one pass.
                container.ResumeLayout();
            }
        }

        private delegate void ThreadImpExpPersonsDelegate(object sender);

        #endregion
    }
}
