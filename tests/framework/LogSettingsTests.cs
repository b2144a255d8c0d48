/*
 * Tests the static LogManager: levels stored to and read back from the settings file, how an empty
 * level and a dash are stored, NoLogContext giving levels back, and the trace link on the
 * diagnosis page in the running program. The constructor points the settings path at a fresh temp
 * folder and clears the file. Dispose clears it again, removes the own levels of both loggers
 * used, resets the repository threshold to All and deletes the folder, so no level carries over to
 * other tests.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using com.mivenia.family.application;
using com.mivenia.family.dialog.anwendungsdialog.main;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.gui.service;
using com.mivenia.tests.app;
using log4net.Core;
using Xunit;

namespace com.mivenia.tests.framework
{
    /// <summary>
    /// The log levels chosen in the diagnosis dialog, stored in the "logsettings" file and read back at start.
    /// LogManager is static: each test starts from an empty settings file in its own folder and clears the levels.
    /// </summary>
    public class LogSettingsTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "log-" + Guid.NewGuid().ToString("N"));

        public LogSettingsTests()
        {
            Directory.CreateDirectory(_dir);
            LogManager.LogSettings.LogsettingsPath = _dir;
            LogManager.ClearLogsettingsFile(true);
        }

        public void Dispose()
        {
            LogManager.ClearLogsettingsFile(true);
            foreach (var name in new[] { "com.mivenia", "com.mivenia.framework" })
                ((log4net.Repository.Hierarchy.Logger)log4net.LogManager.GetLogger(name).Logger).Level = null;
            log4net.LogManager.GetRepository().Threshold = Level.All;
            Directory.Delete(_dir, true);
        }

        [Fact]
        public void StoredLevelIsReadBack()
        {
            LogManager.ConfigureLogger("com.mivenia", "WARN");
            LogManager.StoreLogSettings();
            // Changed after storing, so reading back WARN proves the level came from the file.
            LogManager.ConfigureLogger("com.mivenia", "DEBUG");

            LogManager.ReadLogSettings();

            Assert.Equal("WARN", LogManager.GetLoggerLevel("com.mivenia"));
            Assert.True(LogManager.IsStandardLogsettings);
            Assert.Equal(LogManager.StandardLogLevels.Warn, LogManager.StandardLogLevel);
        }

        [Fact]
        public void EmptyLevelIsStoredAsOffAndDashIsLeftOut()
        {
            // An empty level is stored as OFF; the dash means no level of its own, so the
            // framework logger comes back with an empty level.
            LogManager.ConfigureLogger("com.mivenia", "");
            LogManager.ConfigureLogger("com.mivenia.framework", "-");
            LogManager.StoreLogSettings();

            LogManager.ReadLogSettings();

            Assert.Equal("OFF", LogManager.GetLoggerLevel("com.mivenia"));
            Assert.Equal("", LogManager.GetLoggerLevel("com.mivenia.framework"));
            Assert.True(LogManager.IsStandardLogsettings);
            Assert.Equal(LogManager.StandardLogLevels.Off, LogManager.StandardLogLevel);
        }

        [Fact]
        public void SilenceGivesBackTheLevelTheLoggerHad()
        {
            LogManager.ConfigureLogger("com.mivenia", "WARN");
            // OFF holds only inside the using block; disposing gives WARN back.
            using (NoLogContext.Silence()) Assert.Equal("OFF", LogManager.GetLoggerLevel("com.mivenia"));
            Assert.Equal("WARN", LogManager.GetLoggerLevel("com.mivenia"));

            // a level chosen while silenced is the one kept
            using (NoLogContext.ErrorsOnly()) LogManager.ConfigureLogger("com.mivenia", "INFO");
            Assert.Equal("INFO", LogManager.GetLoggerLevel("com.mivenia"));

            // a logger without a level of its own gets none back
            LogManager.ConfigureLogger("com.mivenia", "-");
            // An empty silence must not give the logger a level it never had.
            using (NoLogContext.Silence()) { }
            Assert.Equal("", LogManager.GetLoggerLevel("com.mivenia"));
        }

        [Fact]
        public void ZurAblaufverfolgungShowsThePagesTraceTab()
        {
            ProgramHost.Run(program =>
            {
                program.Start();
                program.Switch(DallaNorApplication.DialogConstants.Diagnosis);
                string[] shown = program.OnProgramThread(ClickLink, "linkLblToTrace");
                Assert.True(program.Close());
                // The click keeps the diagnosis dialog current and selects its trace tab.
                Assert.Equal(new[] { DallaNorApplication.DialogConstants.Diagnosis, "tpTrace" }, shown);
            });
        }

        /// <summary>Clicks the link as the user does and returns the dialog then shown and the tab it shows.</summary>
        private static string[] ClickLink(Hauptdialog main, string linkName)
        {
            var page = (Control)DialogManagerBase.Instanz.CurrentDialog.EmbeddedDialog;
            var link = ProgramHost.All(page).OfType<LinkLabel>().Single(c => c.Name == linkName);
            // OnLinkClicked is protected; invoking it with the first link raises the LinkClicked
            // handlers as a user's click does.
            typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
            var tabs = ProgramHost.All(page).OfType<TabControl>().Single(c => c.Name == "tcMainTabControl");
            return new[] { DialogManagerBase.Instanz.CurrentDialog.Name, tabs.SelectedTab.Name };
        }
    }
}
