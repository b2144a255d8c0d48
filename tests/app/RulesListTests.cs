using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using com.mivenia.family;
using com.mivenia.family.application;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.rules;
using com.mivenia.family.businessobjects.rules.interfaces;
using com.mivenia.family.dialog.anwendungsdialog.main;
using com.mivenia.family.dto.interfaces;
using com.mivenia.family.localization;
using com.mivenia.framework.gui.dialog;
using com.mivenia.framework.gui.service;
using Xunit;
using Application = com.mivenia.framework.common.Application;

namespace com.mivenia.tests.app
{
    /// <summary>
    /// The rules list (Prüfregeln): a limit typed into its grid is offered for taking over on the ribbon, and
    /// "Prüfregeln übernehmen" stores it in the settings; the results' warnings are reached from another page.
    /// </summary>
    [Collection("Programm")]
    public class RulesListTests
    {
        [Fact]
        public void AChangedLimitIsOfferedAndTakenOverWithTheRibbonsButton()
        {
            // the stored limit is put back afterwards, so later tests meet the limit the program starts with
            ProgramHost.KeepingUserSettings(() => ProgramHost.Run(program =>
            {
                program.Start();
                program.Switch(DallaNorApplication.DialogConstants.Rules);
                string[] changed = program.OnProgramThread(TypeLimitAndTakeOver, "25");
                Assert.True(program.Close());
                Assert.Equal(new[] { "False", "True", "False", "25", "25" }, changed.Skip(1));
            }));
        }

        [Fact]
        public void NextWarningFromTheHomePageLandsOnTheResultsWarning()
        {
            string folder = Path.Combine(Path.GetTempPath(), "nextwarning-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            ProgramHost.Run(program =>
            {
                program.Start();
                program.LoadFamily(ProgramHost.Familie, folder);
                // Personen prüfen checks the family and shows the results; the home page leaves them
                program.Execute("ValidatePersons");
                program.Switch(DallaNorApplication.DialogConstants.HomePage);
                string[] next = program.OnProgramThread(GoToNext, "NavigateNextWarning");
                Assert.True(program.Close());
                Assert.Equal(new[] { "Enabled", DallaNorApplication.DialogConstants.ValidationResults, RN.DlgValidierungsergebnisse.CountWarnings }, next);
            });
            Directory.Delete(folder, true);
        }

        [Fact]
        public void NextErrorAndWarningAfterOpeningAFileLandOnTheResultsCounts()
        {
            string folder = Path.Combine(Path.GetTempPath(), "nexterror-" + Guid.NewGuid().ToString("N"));
            string familyFile = Path.Combine(Directory.CreateDirectory(folder).FullName, "huber.pfy");
            ProgramHost.Run(program =>
            {
                program.Start();
                // Karl is 12 at his daughter's birth
                program.LoadFamily(ProgramHost.Familie.Replace("DATE 1890", "DATE 1908"), folder);
                program.SaveFamily(familyFile);
                Assert.True(program.Close());
            });
            ProgramHost.Run(program =>
            {
                // opening the file checks it; the results have not been shown
                program.Start(familyFile);
                string[] error = program.OnProgramThread(GoToNext, "NavigateNextError");
                string[] warning = program.OnProgramThread(GoToNext, "NavigateNextWarning");
                Assert.True(program.Close());
                Assert.Equal(new[] { "Enabled", DallaNorApplication.DialogConstants.ValidationResults, RN.DlgValidierungsergebnisse.CountErrors }, error);
                Assert.Equal(new[] { "Enabled", DallaNorApplication.DialogConstants.ValidationResults, RN.DlgValidierungsergebnisse.CountWarnings }, warning);
            });
            Directory.Delete(folder, true);
        }

        [Fact]
        public void TheResultsKeepTheirGridAndCountsInPlaceAfterEachOpening()
        {
            string folder = Path.Combine(Path.GetTempPath(), "resultsplace-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            ProgramHost.Run(program =>
            {
                program.Start();
                // Karl is 12 at his daughter's birth
                program.LoadFamily(ProgramHost.Familie.Replace("DATE 1890", "DATE 1908"), folder);
                string familyFile = program.SaveFamily(Path.Combine(folder, "huber.pfy"));
                var shown = new List<string>();
                for (int i = 0; i < 3; i++)
                {
                    // opening the file changes the counts many times while the results are left
                    program.Switch(DallaNorApplication.DialogConstants.HomePage);
                    program.OpenRecentFile(familyFile);
                    shown.Add(string.Join(" ", program.OnProgramThread(GoToNext, "NavigateNextWarning")) + " " + program.OnProgram(ResultsPlaces));
                }
                Assert.True(program.Close());
                Assert.StartsWith(string.Join(" ", "Enabled", DallaNorApplication.DialogConstants.ValidationResults, RN.DlgValidierungsergebnisse.CountWarnings), shown[0]);
                Assert.DoesNotContain("outside", shown[0]);
                Assert.Single(shown.Distinct());
            });
            Directory.Delete(folder, true);
        }

        [Fact]
        public void DoubleClickingTheResultsWithNoRowSelectedStaysOnTheResults()
        {
            string folder = Path.Combine(Path.GetTempPath(), "resultsclick-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            ProgramHost.Run(program =>
            {
                program.Start();
                // Karl is 12 at his daughter's birth
                program.LoadFamily(ProgramHost.Familie.Replace("DATE 1890", "DATE 1908"), folder);
                program.Execute("ValidatePersons");
                string[] shown = program.OnProgramThread(DoubleClickWithoutSelection, RN.DlgValidierungsergebnisse.DataGridViewTasks);
                Assert.True(program.Close());
                Assert.Equal(new[] { "True", DallaNorApplication.DialogConstants.ValidationResults }, shown);
            });
            Directory.Delete(folder, true);
        }

        /// <summary>Takes the selection off the results' grid and double-clicks it; returns whether it had rows and the dialog then shown.</summary>
        private static string[] DoubleClickWithoutSelection(Hauptdialog main, string gridName)
        {
            DataGridView grid = ProgramHost.All(DialogManagerBase.Instanz.CurrentDialog).OfType<DataGridView>().Single(g => g.Name == gridName);
            grid.ClearSelection();
            string rows = (grid.RowCount > 0).ToString();
            typeof(Control).GetMethod("OnDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[] { EventArgs.Empty });
            return new[] { rows, DialogManagerBase.Instanz.CurrentDialog.Name };
        }

        /// <summary>The grid and the count boxes of the results shown, each with its bounds and whether the page shows it whole.</summary>
        private static string ResultsPlaces(Hauptdialog main)
        {
            var page = (Form)DialogManagerBase.Instanz.CurrentDialog.EmbeddedDialog;
            return string.Join(" ", page.Controls.Cast<Control>().Where(c => c is DataGridView || c is TextBox)
                .Select(c => c.Name + c.Bounds + (page.ClientRectangle.Contains(c.Bounds) ? "" : " outside")));
        }

        /// <summary>Runs the main window's command as its button does; returns its state before, the dialog then shown and the control focused there.</summary>
        private static string[] GoToNext(Hauptdialog main, string command)
        {
            string status = main.GetCommand(command).Status.ToString();
            main.GetCommand(command).Execute();
            DialogBase current = DialogManagerBase.Instanz.CurrentDialog;
            return new[] { status, current.Name, ((Form)current.EmbeddedDialog).ActiveControl?.Name };
        }

        /// <summary>
        /// Types the limit of the father's highest age into the grid and clicks the ribbon's button; returns the limit
        /// before, whether the button could be clicked before, after typing and after clicking, the rule's limit and the
        /// stored one.
        /// </summary>
        private static string[] TypeLimitAndTakeOver(Hauptdialog main, string limit)
        {
            Elegant.Ui.Button takeOver = ProgramHost.All(main).OfType<Elegant.Ui.Button>().Single(b => b.CommandName == ApplicationCommands.AcceptValidationRules.Name);
            DataGridView grid = ProgramHost.All(DialogManagerBase.Instanz.CurrentDialog).OfType<DataGridView>().Single();
            IRule<IPerson> father = Application.Instanz.GetRootService<IRulesEngine<IPerson>>().Rule(Rules.MaximumAgeFather);
            DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().Single(r => ((IRuleDto<IPerson>)r.DataBoundItem).EncapsulatedRule == father);
            var found = new List<string> { father.GetIntLimit().ToString(), takeOver.Enabled.ToString() };
            row.Cells["DikColumn"].Value = limit;
            found.Add(takeOver.Enabled.ToString());
            typeof(Control).GetMethod("OnMouseClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(takeOver, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
            found.Add(takeOver.Enabled.ToString());
            found.Add(father.GetIntLimit().ToString());
            found.Add(Application.Instanz.GetRootService<ISettingsDtoService>().ToSettings.RuleNameHoechstAlterVaterValue.ToString());
            return found.ToArray();
        }
    }
}
