using com.mivenia.family.application;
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
    }
}
