using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using com.mivenia.family.application;
using com.mivenia.family.dialog.anwendungsdialog.main;
using com.mivenia.family.files;
using com.mivenia.framework.common.thesaurus;
using com.mivenia.framework.gui.controls;
using com.mivenia.framework.gui.service;
using com.mivenia.tests.app;
using Xunit;
using Application = com.mivenia.framework.common.Application;

namespace com.mivenia.tests.tools
{
    /// <summary>
    /// The spell check of the person dialog's remark in the started program: a misspelt word is found
    /// once typing stops, the check-spelling button appears, and its correction dialog replaces the word;
    /// of two misspelt words, one added to the dictionary stays in the text while the other takes its automatic correction.
    /// </summary>
    [Collection("Programm")]
    public class SpellCheckTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "spellchecktests-" + Guid.NewGuid().ToString("N"));
        /// <summary>The user's dictionary, put back after the test has added its word.</summary>
        private readonly string userWords = Path.Combine(FileNames.UserDictionaryFolder, "de_DE.u");
        private readonly byte[] userWordsBefore;

        public SpellCheckTests()
        {
            Directory.CreateDirectory(folder);
            userWordsBefore = File.Exists(userWords) ? File.ReadAllBytes(userWords) : null;
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
            File.Delete(userWords);
            if (userWordsBefore != null)
            {
                File.WriteAllBytes(userWords, userWordsBefore);
            }
        }

        private static Control Find(Control parent, string name)
        {
            return parent?.Controls.Find(name, true).FirstOrDefault();
        }

        /// <summary>The control of the shown dialog with that name.</summary>
        private static Control Shown(string name)
        {
            return Find(DialogManagerBase.Instanz.CurrentDialog, name);
        }

        /// <summary>The control of the open correction dialog with that name.</summary>
        private static Control Correction(string name)
        {
            return Find(System.Windows.Forms.Application.OpenForms.Cast<Form>().FirstOrDefault(f => Find(f, "lbxSuggestions") != null), name);
        }

        private static void WaitFor(ProgramHost program, string what, Func<ProgramHost, bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!done(program) && DateTime.Now < end)
            {
                Thread.Sleep(300);
            }
            Assert.True(done(program), what + " / " + string.Join(" / ", program.Errors()));
        }

        [Fact]
        public void AMisspeltRemarkIsCorrectedThroughTheCheckSpellingButton()
        {
            ProgramHost.Run(program =>
            {
                program.Start();
                program.LoadFamily(ProgramHost.Familie, folder);
                program.Switch(DallaNorApplication.DialogConstants.Person);

                // the remark is typed (two spaces make no empty word); the check runs once typing stops, without the Lexikon having been opened
                program.OnProgram(main =>
                {
                    Shown("_tbNote").Focus();
                    Shown("_tbNote").Text = "Hauss  der Familie";
                    return true;
                });
                WaitFor(program, "the check-spelling button", p => p.OnProgram(main => Shown("_btnCheckSpelling") is Button button && button.Visible && button.Enabled));
                program.OnProgram(main => main.BeginInvoke((MethodInvoker)((Button)Shown("_btnCheckSpelling")).PerformClick) != null);

                // the suggestion is taken into the word box (as a double click does); once it is checked, Apply closes the dialog
                WaitFor(program, "the correction dialog", p => p.OnProgram(main => Correction("lbxSuggestions") != null));
                Assert.Contains("Haus", program.OnProgram(main => ((ListBox)Correction("lbxSuggestions")).Items.Cast<string>().ToArray()));
                program.OnProgram(main => Correction("tbxText").Text = "Haus");
                WaitFor(program, "the apply button", p => p.OnProgram(main => Correction("butApply").Enabled));
                program.OnProgram(main => main.BeginInvoke((MethodInvoker)((Button)Correction("butApply")).PerformClick) != null);

                WaitFor(program, "the corrected remark", p => p.OnProgram(main => Shown("_tbNote").Text == "Haus  der Familie"));

                // two misspelt words: the first is added to the dictionary, the second takes its automatic correction, which is checked again
                program.OnProgram(main =>
                {
                    Shown("_tbNote").Focus();
                    Shown("_tbNote").Text = "Huberhof familie";
                    return true;
                });
                WaitFor(program, "the check-spelling button again", p => p.OnProgram(main => Shown("_btnCheckSpelling") is Button button && button.Visible && button.Enabled));
                program.OnProgram(main => main.BeginInvoke((MethodInvoker)((Button)Shown("_btnCheckSpelling")).PerformClick) != null);
                WaitFor(program, "the add button", p => p.OnProgram(main => Correction("tbxText")?.Text == "Huberhof" && Correction("butAdd").Enabled));
                program.OnProgram(main => main.BeginInvoke((MethodInvoker)((Button)Correction("butAdd")).PerformClick) != null);
                WaitFor(program, "the second word corrected", p => p.OnProgram(main => Correction("tbxText").Text == "Familie"));
                WaitFor(program, "the apply button for the second word", p => p.OnProgram(main => Correction("butApply").Enabled));
                program.OnProgram(main => main.BeginInvoke((MethodInvoker)((Button)Correction("butApply")).PerformClick) != null);
                WaitFor(program, "the added word kept in the remark", p => p.OnProgram(main => Shown("_tbNote").Text == "Huberhof Familie"));
                Assert.Empty(program.Errors());
            });
        }

        /// <summary>
        /// Clicks the entry of the classic menu's "Sprache der Anwendung wählen" at the given place and looks the word up
        /// in the program's thesaurus: whether it is known, its synonyms and the file of the user's words.
        /// </summary>
        private static string[] SwitchAndLookUp(Hauptdialog main, string placeAndWord)
        {
            string[] parts = placeAndWord.Split(' ');
            ((ToolStripMenuItem)main.MainMenuStrip.Items[4]).DropDownItems[int.Parse(parts[0])].PerformClick();
            IThesaurus thesaurus = Application.Instanz.GetRootService<IThesaurus>();
            thesaurus.CurrentWord = parts[1];
            return new[] { thesaurus.IsCorrect.ToString(), string.Join(",", thesaurus.AllSynonyms), thesaurus.FileNameUserAdditionsDictionary };
        }

        [Fact]
        public void ALanguageSwitchLoadsItsWordListAndBackOnDeutschTheSynonymsAndTheUsersWordsOfTheStart()
        {
            ProgramHost.KeepingUserSettings(() => ProgramHost.Run(program =>
            {
                program.Start();
                // Polnisch (fourth entry) knows Polish words; Deutsch (first) shows German synonyms and keeps the user's words where the start reads them
                Assert.Equal("True", program.OnProgramThread(SwitchAndLookUp, "3 miasto")[0]);
                string[] german = program.OnProgramThread(SwitchAndLookUp, "0 Haus");
                Assert.Contains("Heim", german[1].Split(','));
                Assert.Equal(userWords, german[2]);
                Assert.Empty(program.Errors());
            }));
        }

        [Fact]
        public void AWordAddedInGermanIsKnownBackOnDeutschAndNotSavedAmongTheEnglishUsersWords()
        {
            string englishWords = Path.Combine(FileNames.UserDictionaryFolder, "Englisch.thes.u");
            byte[] englishWordsBefore = File.Exists(englishWords) ? File.ReadAllBytes(englishWords) : null;
            try
            {
                ProgramHost.KeepingUserSettings(() => ProgramHost.Run(program =>
                {
                    program.Start();
                    // the word is added in German as the Lexikon's add button does, then Englisch (second entry) and Deutsch are chosen
                    Assert.True(program.OnProgram(main =>
                    {
                        IThesaurus thesaurus = Application.Instanz.GetRootService<IThesaurus>();
                        thesaurus.CurrentWord = "Huberhof";
                        return thesaurus.Add();
                    }));
                    program.OnProgramThread(SwitchAndLookUp, "1 Huberhof");
                    Assert.Equal("True", program.OnProgramThread(SwitchAndLookUp, "0 Huberhof")[0]);
                    Assert.DoesNotContain("Huberhof", File.ReadAllText(englishWords));
                }));
            }
            finally
            {
                File.Delete(englishWords);
                if (englishWordsBefore != null)
                {
                    File.WriteAllBytes(englishWords, englishWordsBefore);
                }
            }
        }
    }
}
