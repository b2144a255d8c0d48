using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using com.mivenia.family.application;
using com.mivenia.family.dialog.anwendungsdialog.main;
using com.mivenia.family.service.interfaces;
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
                    Assert.Matches("^[0-9]+$", program.Shown(RecentFilesBox));
                    Assert.True(program.EnterAndSave(RecentFilesBox, "7"));
                    Assert.True(program.Close());
                });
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
        public void VorigeSeiteAfterAWwwAddressOfTheAuthorGoesBackAndNaechsteSeiteForwardAgain()
        {
            ProgramHost.Run(program =>
            {
                program.Start();
                program.Execute("MiveniaWeb");
                program.Switch(DallaNorApplication.DialogConstants.Author);
                string[] pages = program.OnProgramThread(OpenAuthorsPage, "www.berger-familie.de")
                    .Concat(program.OnProgramThread(Browse, "BrowserBack")).Concat(program.OnProgramThread(Browse, "BrowserNext")).ToArray();
                Assert.True(program.Close());
                Assert.Equal(new[] { "https://www.berger-familie.de/", "http://www.example.org/", "True", "https://www.berger-familie.de/", "False" }, pages);
            });
        }

        /// <summary>Types the address into the author's web page box and double clicks it, as a user does; returns the address shown.</summary>
        private static string[] OpenAuthorsPage(Hauptdialog main, string address)
        {
            Control box = ProgramHost.All(DialogManagerBase.Instanz.CurrentDialog).First(c => c.Name == "txt_Url");
            box.Text = address;
            typeof(Control).GetMethod("OnDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { EventArgs.Empty });
            return new[] { main.GetService<IBrowserService>().Url };
        }

        /// <summary>Runs the browser's command as its ribbon button does; returns the address then shown and whether Nächste Seite can go on.</summary>
        private static string[] Browse(Hauptdialog main, string command)
        {
            main.GetCommand(command).Execute();
            IBrowserService browser = main.GetService<IBrowserService>();
            return new[] { browser.Url, browser.HasNextUrlInHistory.ToString() };
        }
    }
}
