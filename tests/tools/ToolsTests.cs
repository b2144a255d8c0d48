/*
 * Checks the program's tools: the German spell check and thesaurus, the update search over an
 * update list, the settings round trip through a config file, and the Lexikon inside the started
 * program. Each test instance gets a new temporary folder, and the dictionary files beside the
 * test assembly are copied into the program's dict folder before any test runs. The Thesaurus,
 * update and settings tests call their classes directly on that folder. The Lexikon tests drive a
 * program started by ProgramHost.Run, passing static helpers that take the main dialog and a
 * string and return a string array to OnProgramThread.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using com.mivenia.family.application;
using com.mivenia.family.dialog.anwendungsdialog.main;
using com.mivenia.family.dto;
using com.mivenia.family.files;
using com.mivenia.family.interfaces;
using com.mivenia.family.service;
using Io = com.mivenia.framework.common.Io;
using Severity = com.mivenia.framework.common.validation.Severity;
using com.mivenia.framework.common.thesaurus;
using com.mivenia.framework.gui.service;
using com.mivenia.tests.app;
using Xunit;

namespace com.mivenia.tests.tools
{
    /// <summary>
    /// The spell check and thesaurus over the dictionary shipped with the program, and the settings
    /// dialog's stored choices and update search; the Lexikon in the started program.
    /// </summary>
    [Collection("Programm")]
    public class ToolsTests : IDisposable
    {
        /// <summary>
        /// The GUID in "N" format is 32 hex digits without hyphens, and xUnit creates a new
        /// instance for each test, so every test writes into its own folder.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "toolstests-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Runs before each test, so the dict folder is refilled every time.
        /// </summary>
        public ToolsTests()
        {
            Directory.CreateDirectory(folder);
            // The runner may load the assemblies from a shadow copy, beside which the program's
            // dictionary folder is missing.
            var shipped = Path.Combine(Path.GetDirectoryName(new Uri(typeof(ToolsTests).Assembly.CodeBase).LocalPath), "dict");
            // The target folder lies under Io.ApplicationPath, so the copy goes to that path's
            // dict folder rather than to the shadow copy.
            var dict = Path.Combine(Io.ApplicationPath, "dict");
            // CreateDirectory does nothing if the folder already exists.
            Directory.CreateDirectory(dict);
            // GetFiles lists only the top level of the folder, and the overwrite flag lets a
            // second run replace files copied earlier.
            foreach (var file in Directory.GetFiles(shipped))
                File.Copy(file, Path.Combine(dict, Path.GetFileName(file)), true);
        }

        /// <summary>
        /// Deletes the folder recursively, which also removes anything a thesaurus wrote there,
        /// such as the user's added words.
        /// </summary>
        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        [Fact]
        public void ShippedDictionaryKnowsInflectionsSuggestsCorrectionsAndGivesSynonyms()
        {
            using (var thesaurus = new Thesaurus("de_DE", folder))
            {
                thesaurus.CurrentWord = "Frauen";
                // "Frauen" is an inflected form, so the check must accept more than base forms.
                Assert.True(thesaurus.IsCorrect);

                thesaurus.CurrentWord = "Hauss";
                Assert.False(thesaurus.IsCorrect);
                Assert.Contains("Haus", thesaurus.Corrections);

                // The assertions need the bracketed word to count as correct and to give the
                // synonyms of "Haus", so the brackets must not be treated as part of the word.
                thesaurus.CurrentWord = "(Haus)";
                Assert.True(thesaurus.IsCorrect);
                Assert.Contains("Gebäude", thesaurus.AllSynonyms);
            }
        }

        [Fact]
        public void WordCorrectedToCapitalsGetsTheStemAndSynonymsOfItsCorrection()
        {
            using (var thesaurus = new Thesaurus("de_DE", folder))
            {
                // A correct word is set first, so the following assertions also show that nothing
                // from "Haus" carries over to the next word.
                thesaurus.CurrentWord = "Haus";
                thesaurus.CurrentWord = "familie";
                Assert.False(thesaurus.IsCorrect);
                // The only difference from the correction is the capital letter, and the stem and
                // synonyms below are those of "Familie".
                Assert.Equal("Familie", thesaurus.CorrectWord);
                Assert.Equal(new[] { "Familie" }, thesaurus.WordStems.ToArray());
                Assert.Contains("Sippe", thesaurus.AllSynonyms);
            }
        }

        [Fact]
        public void WordAddedByTheUserIsKnownAfterRestart()
        {
            using (var thesaurus = new Thesaurus("de_DE", folder))
            {
                thesaurus.CurrentWord = "Hubermühle";
                Assert.False(thesaurus.IsCorrect);
                Assert.True(thesaurus.Add());
            }
            // A second instance over the same folder is opened only after the first has been
            // disposed, so the added word must have been written to the folder.
            using (var thesaurus = new Thesaurus("de_DE", folder))
            {
                thesaurus.CurrentWord = "Hubermühle";
                Assert.True(thesaurus.IsCorrect);
                // The folder is new for this test, so the added word is expected to be the user's
                // only entry.
                Assert.Equal(new[] { "Hubermühle" }, thesaurus.UserDictionaryEntries.ToArray());
            }
        }

        [Fact]
        public void UpdateSearchFindsNewestUpdateAboveVersionAndRelease()
        {
            var list = Path.Combine(folder, "updates.xml");
            File.WriteAllText(list,
                "<updates>" +
                "<update version='1.0.0.0' release='127' package='Difference' setup='setup-127.exe'/>" +
                "<update version='1.1.0.0' release='3' package='Difference' setup='setup-1.1.exe'/>" +
                "<update version='0.9.0.0' release='200' package='Difference' setup='old.exe'/>" +
                "</updates>");

            var found = FamilyUpdateService.FindUpdate(list, new Version(1, 0, 0, 0), 126);
            Assert.Equal(new Version(1, 1, 0, 0), found.Version);
            // The setup file name is expected to resolve against the folder of the update list.
            Assert.Equal(Path.Combine(folder, "setup-1.1.exe"), found.Setup.LocalPath);

            Assert.Equal(3, FamilyUpdateService.FindUpdate(list, new Version(1, 1, 0, 0), 2).Release);
            Assert.Null(FamilyUpdateService.FindUpdate(list, new Version(1, 1, 0, 0), 3));
            Assert.Null(FamilyUpdateService.SearchNew(list, new Version(1, 1, 0, 0), UpdatePackages.Difference));
        }

        [Fact]
        public void ChoicesOfTheSettingsDialogAreSavedAndReadBack()
        {
            // The config file carries an empty appSettings section, so every value read first is a
            // default.
            File.WriteAllText(Path.Combine(folder, "Family.exe.config"), "<configuration><appSettings/></configuration>");
            ISettings settings = new DallaNorSettings("Family", folder);
            var dto = new SettingsDto();
            dto.TransferToDto(settings);
            // "Description" is the value expected when nothing is stored.
            Assert.Equal("Description", dto.RemarkDetailsShownWhenClicked);
            dto.RemarkDetailsShownWhenClicked = "PopUp";
            dto.NodeAppearance = "BirthDate";
            dto.RuleNamePersonMitBildSeverity = Severity.Error;
            // The settings are passed by ref, so the cast on the next line depends on the
            // reference still holding a DallaNorSettings.
            dto.TransferFromDto(ref settings);
            ((DallaNorSettings)settings).SaveToDisk();

            // A fresh instance reads the same folder, so the three values must have reached the
            // file, not just memory.
            var read = new DallaNorSettings("Family", folder);
            Assert.Equal("PopUp", read.RemarkDetailsShownWhenClicked);
            Assert.Equal("BirthDate", read.NodeAppearance);
            Assert.Equal(Severity.Error, read.RuleNamePersonMitBildSeverity);
        }

        [Fact]
        public void TheLexikonsAddWordButtonStaysBesideItsInputAfterTheRemarksSpellCheckAskedItOnAnotherTab()
        {
            ProgramHost.Run(program =>
            {
                program.Start();
                program.LoadFamily(ProgramHost.Familie, folder);
                // the Lexikon, once opened, answers the remark's check, which asks it about each word once typing stops;
                // it was left on its user dictionary's tab
                program.SelectInNavigationTree("Lexikon");
                // The Lexikon is left on its user dictionary tab before the person dialog is
                // shown.
                program.OnProgramThread(SelectTab, "tabPageUserDictionary");
                program.Switch(DallaNorApplication.DialogConstants.Person);
                // The remark holds two misspelt words, so the check has something to report.
                program.OnProgramThread(TypeRemark, "Hauss am Bachh");
                // Polls every 300 ms for up to 20 seconds; the loop ends without an assertion if
                // the button never shows.
                DateTime end = DateTime.Now.AddSeconds(20);
                while (program.OnProgramThread(CheckSpellingShown, "")[0] != "True" && DateTime.Now < end)
                {
                    Thread.Sleep(300);
                }
                program.SelectInNavigationTree("Lexikon");
                program.OnProgramThread(SelectTab, "tabPageThesaurus");
                program.Type("textBoxInput", "Blubberwort");
                // The placement is read while the program is still running; it is only asserted
                // after Close.
                string[] place = program.OnProgramThread(AddWordPlace, "bAddWord");
                Assert.True(program.Close());
                Assert.Equal("beside", place[0]);
            });
        }

        [Fact]
        public void ANameRemovedFromTheLexikonsKnownNamesStaysRemovedAfterARestart()
        {
            // the user's names, put back afterwards; the test starts without any
            string userNames = Path.Combine(FileNames.UserNamesFolder, "nam_dict.usr");
            // Any existing names file is saved and then deleted, so the first run starts with no
            // user names.
            byte[] userNamesBefore = File.Exists(userNames) ? File.ReadAllBytes(userNames) : null;
            File.Delete(userNames);
            try
            {
                ProgramHost.Run(program =>
                {
                    program.Start();
                    program.SelectInNavigationTree("Lexikon");
                    program.OnProgramThread(SelectTab, "tabPageKnownNames");
                    program.OnProgramThread(AddAndRemoveName, "Zorbalina");
                    Assert.True(program.Close());
                });
                // A second Run starts the program again, and the name must still be gone after
                // this restart.
                ProgramHost.Run(program =>
                {
                    program.Start();
                    program.SelectInNavigationTree("Lexikon");
                    program.OnProgramThread(SelectTab, "tabPageKnownNames");
                    string[] names = program.OnProgramThread(ShowAllNames, "");
                    Assert.True(program.Close());
                    Assert.DoesNotContain("Zorbalina", names[0]);
                });
            }
            finally
            {
                File.Delete(userNames);
                // The file is deleted and written back only if it existed, so a test that began
                // without one leaves none behind.
                if (userNamesBefore != null)
                {
                    File.WriteAllBytes(userNames, userNamesBefore);
                }
            }
        }

        [Fact]
        public void ALexikonMinimumThatIsNoNumberFiltersNothingInsteadOfFailing()
        {
            ProgramHost.Run(program =>
            {
                program.Start();
                program.SelectInNavigationTree("Lexikon");
                program.OnProgramThread(SelectTab, "tabPageKnownNames");
                // "abc" is not a number; the test expects no recorded errors and a count label
                // that no longer reads "label3".
                string[] count = program.OnProgramThread(QueryWithMinimum, "abc");
                string[] errors = program.Errors();
                Assert.True(program.Close());
                Assert.Empty(errors);
                Assert.NotEqual("label3", count[0]);
            });
        }

        /// <summary>The minimum is typed, then an unknown name is left and the statistics are asked for.</summary>
        private static string[] QueryWithMinimum(Hauptdialog main, string minimum)
        {
            Shown("comboBoxMinimalFrequency").Text = minimum;
            Shown("textBoxBirthname").Focus();
            Shown("textBoxBirthname").Text = "Qwxzq";
            // Moving the focus to the country box leaves the birth name box after the name is
            // typed.
            Shown("comboBoxCountry").Focus();
            ((CheckBox)Shown("checkBoxIncludeStatistics")).Checked = true;
            return new[] { Shown("labelNameCount").Text };
        }

        private static Control Shown(string name)
        {
            // First throws InvalidOperationException if no control in the current dialog has that
            // name, so a renamed control fails the test at this point.
            return ProgramHost.All(DialogManagerBase.Instanz.CurrentDialog).First(c => c.Name == name);
        }

        /// <summary>The name is added as a woman's name and removed again with the page's buttons.</summary>
        private static string[] AddAndRemoveName(Hauptdialog main, string name)
        {
            Shown("textBoxBirthname").Text = name;
            Shown("comboBoxGender").Text = "Female";
            ((Button)Shown("bNamesAdd")).PerformClick();
            ((Button)Shown("buttonNamesRemove")).PerformClick();
            return new string[0];
        }

        /// <summary>
        /// The unused string keeps the shape (main dialog, string) to string array that
        /// OnProgramThread takes.
        /// </summary>
        private static string[] ShowAllNames(Hauptdialog main, string unused)
        {
            ((Button)Shown("bNamesShowAll")).PerformClick();
            return new[] { Shown("textBoxNames").Text };
        }

        private static string[] TypeRemark(Hauptdialog main, string text)
        {
            Control note = ProgramHost.All(DialogManagerBase.Instanz.CurrentDialog).First(c => c.Name == "_tbNote");
            note.Focus();
            note.Text = text;
            return new string[0];
        }

        private static string[] SelectTab(Hauptdialog main, string pageName)
        {
            // Single also throws if two controls share the page name, so the tab to select cannot
            // be ambiguous.
            var page = (TabPage)ProgramHost.All(DialogManagerBase.Instanz.CurrentDialog).Single(c => c.Name == pageName);
            ((TabControl)page.Parent).SelectedTab = page;
            return new string[0];
        }

        private static string[] CheckSpellingShown(Hauptdialog main, string unused)
        {
            Control button = ProgramHost.All(DialogManagerBase.Instanz.CurrentDialog).First(c => c.Name == "_btnCheckSpelling");
            // Gives "True" or "False", which the polling loop of the add-button test compares with
            // "True".
            return new[] { (button.Visible && button.Enabled).ToString() };
        }

        /// <summary>Whether the shown button lies beside the input box or under it, then both bounds.</summary>
        private static string[] AddWordPlace(Hauptdialog main, string buttonName)
        {
            Control button = ProgramHost.All(DialogManagerBase.Instanz.CurrentDialog).Single(c => c.Name == buttonName);
            Control input = ProgramHost.All(DialogManagerBase.Instanz.CurrentDialog).Single(c => c.Name == "textBoxInput");
            // The result is "beside" only if the button is visible and its bounds do not overlap
            // the input's; the second element holds both bounds, each relative to its own parent.
            return new[] { button.Visible && !button.Bounds.IntersectsWith(input.Bounds) ? "beside" : "under the input", button.Bounds + " " + input.Bounds };
        }
    }
}
