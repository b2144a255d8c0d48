/*
 * Drives the running program through ProgramHost to check the settings and author dialogs. Each
 * test starts the program, switches to a dialog, acts on its controls on the program's thread
 * through OnProgram or OnProgramThread, and asserts that Close returns true before checking the
 * collected values. Tests that write the user's settings are wrapped in KeepingUserSettings and
 * use two Run calls, so a value read in the second run can only come from what the first one
 * stored. The helpers find controls by name and raise their protected handlers by reflection,
 * imitating a user, then return strings that are asserted after the program closes.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using com.mivenia.family;
using com.mivenia.family.application;
using com.mivenia.family.businessobjects.common;
using com.mivenia.family.dialog.anwendungsdialog.author;
using com.mivenia.family.dialog.anwendungsdialog.main;
using com.mivenia.family.files;
using com.mivenia.family.service.interfaces;
using com.mivenia.framework.gui.dialog;
using com.mivenia.framework.gui.dialog.interfaces;
using com.mivenia.framework.gui.service;
using Xunit;

namespace com.mivenia.tests.app
{
    /// <summary>
    /// The settings dialog: a value changed there is written to the user's settings file and shown
    /// again at the next start.
    /// </summary>
    [Collection("Programm")]
    public class SettingsTests
    {
        /// <summary>
        /// Name of the box holding the limit of recent files; the first two tests and the entries
        /// string of TypeLeaveAndSave use it.
        /// </summary>
        private const string RecentFilesBox = "_textBoxMaxNumberRecentFiles";

        [Fact]
        public void ANumberChangedInTheSettingsIsKeptOverARestart()
        {
            // the test works on the user's own settings file: it is put back afterwards
            ProgramHost.KeepingUserSettings(() =>
            {
                ProgramHost.Run(program =>
                {
                    program.Start();
                    program.Switch(DallaNorApplication.DialogConstants.Settings);
                    // The pattern needs at least one digit and nothing else, so an empty or
                    // non-numeric box fails here before anything is entered.
                    Assert.Matches("^[0-9]+$", program.Shown(RecentFilesBox));
                    // EnterAndSave is asserted true, so a failed save stops the test before the
                    // restart.
                    Assert.True(program.EnterAndSave(RecentFilesBox, "7"));
                    Assert.True(program.Close());
                });
                // A fresh program instance: "7" can only appear here if the first run stored it.
                ProgramHost.Run(program =>
                {
                    program.Start();
                    program.Switch(DallaNorApplication.DialogConstants.Settings);
                    Assert.Equal("7", program.Shown(RecentFilesBox));
                    Assert.True(program.Close());
                });
            });
        }

        [Fact]
        public void LimitsRefusedInTheSettingsKeepTheHistoriesAndTheRecentFilesAfterARestart()
        {
            // The "N" format gives 32 hex digits without hyphens, so each run gets a folder of its
            // own.
            string folder = Path.Combine(Path.GetTempPath(), "settingstests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            ProgramHost.KeepingUserSettings(() =>
            {
                ProgramHost.Run(program =>
                {
                    program.Start();
                    program.Switch(DallaNorApplication.DialogConstants.Settings);
                    // The limits shown before typing are the expected results, because each value
                    // typed below lies above 20 and is refused, leaving the box with its earlier
                    // text.
                    string[] limits = program.OnProgram(main => new[] { "_textBoxMaxNumberDialogHistory", "_textBoxMaxHistoryPersons", RecentFilesBox }.Select(box => ProgramHost.All(DialogManagerBase.Instanz.CurrentDialog).First(c => c.Name == box).Text).ToArray());
                    // above 20 each box is refused and shows the limit it had, which Speichern stores
                    Assert.Equal(limits.Concat(new[] { "True" }), program.OnProgramThread(TypeLeaveAndSave, "_textBoxMaxNumberDialogHistory=25 _textBoxMaxHistoryPersons=25 " + RecentFilesBox + "=30"));
                    Assert.True(program.Close());
                });
                // after the restart: Vorige Person, Voriger Dialog and the recent files keep their entries
                ProgramHost.Run(program =>
                {
                    program.Start();
                    program.LoadFamily(ProgramHost.Familie, folder);
                    // SaveFamily returns the saved path, which is later expected as the first
                    // entry of the recent files.
                    string familyFile = program.SaveFamily(Path.Combine(folder, "huber.pfy"));
                    program.Switch(DallaNorApplication.DialogConstants.Person);
                    program.OnProgram(main =>
                    {
                        var persons = main.GetService<IPersonService>();
                        // Selecting one named person makes the person current before it the one
                        // that Vorige Person should return to.
                        persons.OnPersonSelected(persons.PersonList.First(p => p.Rufname == "Maria"));
                        return true;
                    });
                    program.ClickInRibbonMenu("Gehe zu", ApplicationCommands.GotoPreviousPerson.Name);
                    string person = program.Window()["currentPerson"];
                    program.Switch(DallaNorApplication.DialogConstants.HomePage);
                    // Going back from the home page should reach the Person dialog switched to
                    // before, showing the dialog history survived the refused limits.
                    program.Execute("NavigateBack");
                    string dialog = program.Window()["current"];
                    // FirstOrDefault yields null on an empty recent-files menu, so an empty list
                    // fails the assertion instead of throwing.
                    string recent = program.OnProgram(main => FileNames.RecentFiles.OfType<MruStripMenu.MruMenuItem>().Select(i => i.Filename).FirstOrDefault());
                    Assert.True(program.Close());
                    Assert.Equal(new[] { "Karl Huber", DallaNorApplication.DialogConstants.Person, familyFile }, new[] { person, dialog, recent });
                });
            });
            Directory.Delete(folder, true);
        }

        [Fact]
        public void LeerenBesideThePersonHistoryInTheSettingsEmptiesIt()
        {
            string folder = Path.Combine(Path.GetTempPath(), "settingstests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            ProgramHost.Run(program =>
            {
                program.Start();
                program.LoadFamily(ProgramHost.Familie, folder);
                program.Switch(DallaNorApplication.DialogConstants.Person);
                int before = program.OnProgram(main =>
                {
                    var persons = main.GetService<IPersonService>();
                    // Iterates over a copy, so any change to PersonList made by a selection does
                    // not disturb the loop.
                    foreach (var person in persons.PersonList.ToList())
                    {
                        persons.OnPersonSelected(person);
                    }
                    return persons.HistoryCount;
                });
                program.Switch(DallaNorApplication.DialogConstants.Settings);
                string[] after = program.OnProgramThread(ClickLink, "_gLinkClearPersonHistory");
                Assert.True(program.Close());
                // A positive count before the click shows the selections filled the history, so
                // the later 0 comes from the link and not from an empty start.
                Assert.True(before > 0);
                Assert.Equal(new[] { "0" }, after);
            });
            Directory.Delete(folder, true);
        }

        [Fact]
        public void VorigeSeiteAfterAWwwAddressOfTheAuthorGoesBackAndNaechsteSeiteForwardAgain()
        {
            ProgramHost.Run(program =>
            {
                program.Start();
                // Gives the browser a page before the author's address; that page is the one
                // Vorige Seite goes back to.
                program.Execute("MiveniaWeb");
                program.Switch(DallaNorApplication.DialogConstants.Author);
                // The five strings are: the address after the double click, with scheme and
                // trailing slash added; the address after going back, with True for a page ahead;
                // then the address after going forward, with False since nothing lies beyond.
                string[] pages = program.OnProgramThread(OpenAuthorsPage, "www.berger-familie.de")
                    .Concat(program.OnProgramThread(Browse, "BrowserBack")).Concat(program.OnProgramThread(Browse, "BrowserNext")).ToArray();
                Assert.True(program.Close());
                Assert.Equal(new[] { "https://www.berger-familie.de/", "http://www.example.org/", "True", "https://www.berger-familie.de/", "False" }, pages);
            });
        }

        [Fact]
        public void TheAuthorDialogCaptionsTheCityBoxOrtAndOnceDisposedNoLongerHearsAnAuthorLoad()
        {
            ProgramHost.Run(program =>
            {
                program.Start();
                program.Switch(DallaNorApplication.DialogConstants.Author);
                string city = program.Shown("lblCity");
                bool heard = program.OnProgram(main =>
                {
                    // A separate dialog is created, shown and disposed on the program thread, so
                    // its own subscription can be checked apart from the dialog the manager holds.
                    var dialog = new DlgAuthor();
                    dialog.Show();
                    dialog.Dispose();
                    // AuthorLoaded is a private static delegate read by reflection; the check is
                    // true only if one of its handlers targets the disposed dialog.
                    var loaded = (Action)typeof(Author).GetField("AuthorLoaded", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
                    return loaded.GetInvocationList().Any(d => d.Target == dialog);
                });
                Assert.True(program.Close());
                Assert.Equal("Ort", city);
                Assert.False(heard);
            });
        }

        /// <summary>Types each value into its box of the settings and leaves the box, as a user does, then saves as Speichern does; returns what the boxes show and whether saving succeeded.</summary>
        private static string[] TypeLeaveAndSave(Hauptdialog main, string entries)
        {
            // Captured once, so every entry searches the same settings dialog.
            DialogBase settings = DialogManagerBase.Instanz.CurrentDialog;
            var shown = entries.Split(' ').Select(entry =>
            {
                // Each entry is "name=value", split on spaces, so a value cannot contain a space.
                Control box = ProgramHost.All(settings).First(c => c.Name == entry.Split('=')[0]);
                // the box's tab is brought to the front, as the user opens it
                ((TabControl)box.Parent.Parent.Parent).SelectedTab = (TabPage)box.Parent.Parent;
                box.Text = entry.Split('=')[1];
                // Raises Leave as moving the focus away would, so handlers on leaving run before
                // the text is read back.
                typeof(Control).GetMethod("OnLeave", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { EventArgs.Empty });
                // Pushes the box's text into its first binding's data source, so saving sees what
                // the box shows.
                box.DataBindings[0].WriteValue();
                // The text after leaving is what the box ended up showing, whether the typed value
                // was kept or refused.
                return box.Text;
            }).ToList();
            // Saving's result is appended last; the test expects "True".
            shown.Add(((ISave)settings.EmbeddedDialog).SaveDialog().ToString());
            return shown.ToArray();
        }

        /// <summary>Clicks the named link of the settings, as a user does; returns how many persons the person history then holds.</summary>
        private static string[] ClickLink(Hauptdialog main, string name)
        {
            // First throws if no control has the name, ending the test there.
            var link = (LinkLabel)ProgramHost.All(DialogManagerBase.Instanz.CurrentDialog).First(c => c.Name == name);
            ((TabControl)link.Parent.Parent.Parent).SelectedTab = (TabPage)link.Parent.Parent;
            // The event args carry the label's first link, raising LinkClicked as a click on it
            // would.
            typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
            // Read right after the click on the program thread; the test expects "0".
            return new[] { main.GetService<IPersonService>().HistoryCount.ToString() };
        }

        /// <summary>Types the address into the author's web page box and double clicks it, as a user does; returns the address shown.</summary>
        private static string[] OpenAuthorsPage(Hauptdialog main, string address)
        {
            Control box = ProgramHost.All(DialogManagerBase.Instanz.CurrentDialog).First(c => c.Name == "txt_Url");
            box.Text = address;
            // The double click is the user's way to open the typed address.
            typeof(Control).GetMethod("OnDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { EventArgs.Empty });
            return new[] { main.GetService<IBrowserService>().Url };
        }

        /// <summary>Runs the browser's command as its ribbon button does; returns the address then shown and whether Nächste Seite can go on.</summary>
        private static string[] Browse(Hauptdialog main, string command)
        {
            // Runs the command directly rather than through its button.
            main.GetCommand(command).Execute();
            IBrowserService browser = main.GetService<IBrowserService>();
            // HasNextUrlInHistory tells whether Nächste Seite still has a page to go forward to.
            return new[] { browser.Url, browser.HasNextUrlInHistory.ToString() };
        }
    }
}
