/*
 * Drives the running application through ProgramHost and checks what its dialogs show and where
 * their controls lie. Each test starts the program, acts on it, closes it, then asserts. Closing
 * comes before most assertions, so a failed check leaves no window behind. The private helpers run
 * on the program's thread through OnProgram or OnProgramThread and return plain strings that the
 * test thread compares. Each test instance creates its own temporary folder in the constructor and
 * deletes it in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using com.mivenia.family.application;
using com.mivenia.family.dialog.anwendungsdialog.main;
using com.mivenia.framework.authorization.@interface;
using com.mivenia.framework.common.navigation;
using com.mivenia.framework.gui.dialog;
using com.mivenia.framework.gui.dialog.interfaces;
using com.mivenia.framework.gui.service;
using Xunit;

namespace com.mivenia.tests.app
{
    /// <summary>
    /// Every dialog the application registers, opened through the main window's dialog switch with a
    /// small family loaded.
    /// </summary>
    [Collection("Programm")]
    public class DialogSwitchTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so the Guid in "N" form (hex digits, no
        /// hyphens) gives each test a folder of its own.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "dialogtests-" + Guid.NewGuid().ToString("N"));

        /// <summary>What a dialog has to show of the family: the person's names, the persons, a place, the rules.</summary>
        private static readonly Dictionary<string, string[]> FamilyData = new Dictionary<string, string[]>
        {
            { DallaNorApplication.DialogConstants.Person, new[] { "Karl", "Huber" } },
            { DallaNorApplication.DialogConstants.PersonList, new[] { "Karl", "Maria", "Anna" } },
            { DallaNorApplication.DialogConstants.Location, new[] { "Wien" } },
            { DallaNorApplication.DialogConstants.Rules, new[] { "Hoechstalter lebende Person" } },
        };

        public DialogSwitchTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            // Recursive, so family files saved during the test (such as huber.pfy) go with the
            // folder.
            Directory.Delete(folder, true);
        }

        [Fact]
        public void EveryRegisteredDialogOpensThroughTheDialogSwitchAndShowsTheFamily()
        {
            ProgramHost.Run(program =>
            {
                program.Start();
                // The 3 matches the three names FamilyData expects in the person list.
                Assert.Equal(3, program.LoadFamily(ProgramHost.Familie, folder));
                var failures = new List<string>();
                foreach (string dialog in program.RegisteredDialogs())
                {
                    string[] shown;
                    try
                    {
                        shown = program.Switch(dialog);
                    }
                    catch (Exception e)
                    {
                        Exception cause = e.GetBaseException();
                        // Takes the first stack frame inside the application's own namespace to
                        // show where the fault arose. A trace that is null or has no such frame
                        // appends nothing.
                        string where = (cause.StackTrace ?? "").Split('\n').FirstOrDefault(l => l.Contains("com.mivenia.family"));
                        failures.Add(dialog + ": " + cause.GetType().Name + ": " + cause.Message + (where == null ? "" : " @" + where.Trim()));
                        // A dialog that threw has no shown values, so its checks are skipped.
                        continue;
                    }
                    // The first four values must be, in order: "True", the dialog's own name,
                    // "visible", and an empty string. Any other combination is reported with those
                    // four values.
                    if (shown[0] != "True" || shown[1] != dialog || shown[2] != "visible" || shown[3] != "")
                    {
                        failures.Add(dialog + ": shown " + string.Join("/", shown.Take(4)));
                    }
                    else if (FamilyData.TryGetValue(dialog, out string[] expected))
                    {
                        // Each expected text need only occur inside some shown value. For example,
                        // the Person dialog passes if "Karl" and "Huber" appear anywhere among its
                        // strings. Null entries are skipped.
                        failures.AddRange(expected.Where(text => !shown.Any(s => s != null && s.Contains(text))).Select(text => dialog + ": no " + text));
                    }
                }
                // the program is closed before the findings are asserted, so a failing dialog leaves no window behind
                bool closed = program.Close();
                // All failures are collected first, so one run names every failing dialog, not
                // just the first.
                Assert.True(failures.Count == 0, "dialogs that failed:\n" + string.Join("\n", failures));
                Assert.True(closed, "closing did not end Main; still open: " + string.Join(", ", program.OpenForms()));
            });
        }

        [Fact]
        public void TheLexikonFillsThePanelAndItsAddWordButtonLiesInsideItsPageBesideTheInput()
        {
            ProgramHost.Run(program =>
            {
                program.Start();
                string shown = program.SelectInNavigationTree("Lexikon");
                // The input is filled before measuring, so the button's place is checked with text
                // in the box.
                program.Type("textBoxInput", "Blubberwort");
                string[] places = program.OnProgramThread(AddWordPlaces, "bAddWord");
                Assert.True(program.Close());
                Assert.Equal(DallaNorApplication.DialogConstants.Dictionary, shown);
                // Only the first three values are compared. The fourth holds the raw bounds, which
                // appear only in the failure message.
                Assert.Equal(new[] { "True", "inside", "beside" }, places.Take(3));
            });
        }

        [Fact]
        public void ThePersonPagesRemarksGroupEndsAboveItsBottomRow()
        {
            ProgramHost.Run(program =>
            {
                program.Start();
                string shown = program.SelectInNavigationTree("Person");
                string[] bottoms = program.OnProgramThread(RemarksAndBottomRow, "groupBoxNotiz");
                Assert.True(program.Close());
                Assert.Equal(DallaNorApplication.DialogConstants.Person, shown);
                // For example, a group bottom of 400 and a row top of 410 passes. A group bottom
                // of 420 means the group overlaps the row.
                Assert.True(int.Parse(bottoms[0]) <= int.Parse(bottoms[1]), "remarks group ends at " + bottoms[0] + ", bottom row begins at " + bottoms[1]);
            });
        }

        [Fact]
        public void TheResultsKeepTheirGridAndCountsInViewAfterEachOpeningInASmallMainWindow()
        {
            ProgramHost.Run(program =>
            {
                program.Start();
                // Karl is 12 at his daughter's birth
                program.LoadFamily(ProgramHost.Familie.Replace("DATE 1890", "DATE 1908"), folder);
                // The family is saved so it can be reopened through the recent-file list in the
                // loop below.
                string familyFile = program.SaveFamily(Path.Combine(folder, "huber.pfy"));
                // the results are shown in the full window, then the window is made smaller
                string before = program.OnProgram(Resize, "1277,860");
                program.Switch(DallaNorApplication.DialogConstants.ValidationResults);
                program.OnProgram(Resize, "1000,680");
                var shown = new List<string> { program.OnProgram(ResultsPlaces) };
                // Each round leaves the results, reopens the file and shows the results again,
                // adding one more measurement. That makes four in all.
                for (int i = 0; i < 3; i++)
                {
                    program.Switch(DallaNorApplication.DialogConstants.HomePage);
                    program.OpenRecentFile(familyFile);
                    program.Switch(DallaNorApplication.DialogConstants.ValidationResults);
                    shown.Add(program.OnProgram(ResultsPlaces));
                }
                // the window's size is stored at closing: the tests after this one start with the size before
                program.OnProgram(Resize, before);
                Assert.True(program.Close());
                Assert.DoesNotContain("outside", shown[0]);
                // All four measurements must be identical. Together with the check above, no
                // opening may place a control outside the wrapper.
                Assert.Single(shown.Distinct());
            });
        }

        [Fact]
        public void ASwitchWithAFocusReportsSuccessAndARefusedSwitchKeepsTheShownDialogsContext()
        {
            ProgramHost.Run(program =>
            {
                program.Start();
                string[] results = program.OnProgramThread(FocusedAndRefused, "Diagnose");
                Assert.True(program.Close());
                // Expected: the focused switch succeeds, the refused switch returns false, and the
                // history still holds the "Diagnose" context.
                Assert.Equal(new[] { "True", "False", "Diagnose" }, results);
            });
        }

        /// <summary>Switches with a focus, then with a context, then, with no right to it, to the author dialog with another context.</summary>
        private static string[] FocusedAndRefused(Hauptdialog main, string dialog)
        {
            var switcher = main.GetService<IDialogWechselService>();
            var rights = com.mivenia.framework.common.Application.Instanz.GetRootService<IDallaNorAuthorizationService>();
            bool focused = switcher.Dialogwechsel(DallaNorApplication.DialogConstants.Browser, null);
            switcher.DialogwechselWithContext(dialog, dialog);
            string role = rights.CurrentUserRole;
            // "Niemand" is set as the role so the switch to the author dialog is denied.
            rights.CurrentUserRole = "Niemand";
            bool refused = switcher.DialogwechselWithContext("Autor", "Autor");
            // The old role is restored before reading the history, so the rest of the session runs
            // with the usual rights.
            rights.CurrentUserRole = role;
            // The history is private, so it is read by reflection from the field
            // "_navigationHistory". If that name does not exist, GetField returns null and the
            // GetValue call throws.
            var history = (NavigationHistory<DialogNavigationItem>)typeof(DialogManagerBase).GetField("_navigationHistory", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(DialogManagerBase.Instanz);
            return new[] { focused.ToString(), refused.ToString(), history.CurrentItem.Context as string };
        }

        /// <summary>Gives the main window the size "width,height" and returns the size it had.</summary>
        private static string Resize(Hauptdialog main, string size)
        {
            string before = main.Width + "," + main.Height;
            // For example, "1000,680" gives [1000, 680]. The returned "width,height" has the same
            // form, so it can be passed back in later.
            int[] wh = size.Split(',').Select(int.Parse).ToArray();
            main.Size = new Size(wh[0], wh[1]);
            return before;
        }

        /// <summary>The results' grid and count boxes, each with its place in the page's wrapper and whether the wrapper shows it whole.</summary>
        private static string ResultsPlaces(Hauptdialog main)
        {
            DialogBase wrapper = DialogManagerBase.Instanz.CurrentDialog;
            // Only direct children of the embedded form that are grids or text boxes are measured.
            // Each rectangle is mapped through screen coordinates into the wrapper's client space,
            // so all rectangles share one space. " outside" marks any rectangle the wrapper's
            // client area does not wholly contain.
            return string.Join(" ", ((Form)wrapper.EmbeddedDialog).Controls.Cast<Control>().Where(c => c is DataGridView || c is TextBox)
                .Select(c => wrapper.RectangleToClient(c.Parent.RectangleToScreen(c.Bounds)))
                .Select(r => r + (wrapper.ClientRectangle.Contains(r) ? "" : " outside")));
        }

        /// <summary>Where the person page's remarks group ends and where the row of labels under it begins.</summary>
        private static string[] RemarksAndBottomRow(Hauptdialog main, string groupName)
        {
            var page = (Control)DialogManagerBase.Instanz.CurrentDialog.EmbeddedDialog;
            // Single throws when the name matches no control or more than one.
            Control group = ProgramHost.All(page).Single(c => c.Name == groupName);
            Control row = ProgramHost.All(page).Single(c => c.Name == "tableLayoutPanel2");
            return new[] { group.Bottom.ToString(), row.Top.ToString() };
        }

        /// <summary>
        /// Whether the page fills the main window's dialog panel, whether the button lies wholly inside its tab page and
        /// whether it lies beside the input box (not under it), then the bounds.
        /// </summary>
        private static string[] AddWordPlaces(Hauptdialog main, string buttonName)
        {
            var page = (Control)DialogManagerBase.Instanz.CurrentDialog.EmbeddedDialog;
            Control button = ProgramHost.All(page).Single(c => c.Name == buttonName);
            Control input = ProgramHost.All(page).Single(c => c.Name == "textBoxInput");
            Control tabs = ProgramHost.All(page).OfType<TabControl>().First();
            // The width test uses integer arithmetic. For example, with a client width of 1000,
            // the tabs' right edge must exceed 900. The button counts as inside only if it is
            // visible and its bounds lie within its parent's client rectangle.
            return new[]
            {
                (tabs.Right > page.ClientSize.Width * 9 / 10).ToString(),
                button.Visible && button.Parent.ClientRectangle.Contains(button.Bounds) ? "inside" : "outside",
                button.Bounds.IntersectsWith(input.Bounds) ? "under the input" : "beside",
                page.ClientSize + " " + tabs.Bounds + " " + button.Parent.ClientRectangle + " " + button.Bounds + " " + input.Bounds,
            };
        }
    }
}
