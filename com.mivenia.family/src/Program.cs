using System;
using System.IO;
using com.mivenia.family.application;
using com.mivenia.family.dialog.anwendungsdialog.main;
using com.mivenia.family.files;
using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;
using Application = com.mivenia.framework.common.Application;

namespace com.mivenia.family
{
    /// <summary>
    /// Start of the program: the splash, the application with its services and dialogs, the main window.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            LogManager.Configure(FileNames.LogFolder);
            LogManager.ReadLogSettings();
            System.Windows.Forms.Application.ThreadException += (sender, e) =>
                LogManager.LogUnhandledException(typeof(Program), "ThreadException", e.Exception);
            try
            {
                SupportMail.LoadConfiguration(Path.Combine(Io.ApplicationPath, "support.xml"));
            }
            catch (InvalidOperationException e)
            {
                // without it no support mail is sent: sending reports why
                LogManager.GetLogger(typeof(Program)).Warn(e.Message);
            }
            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
            DlgSplash splash = new DlgSplash();
            splash.ShowSplash();
            Application.Instanz = new DallaNorApplication();
            // the main window hands its icon list, navigation trees, status bar items and itself to the
            // application
            Hauptdialog mainDialog = new Hauptdialog(Application.Instanz.ApplicationId, splash);
            if (args.Length > 0)
            {
                mainDialog.SetFileToOpen(args[0]);
            }
            splash.CloseSplash();
            System.Windows.Forms.Application.Run(mainDialog);
        }
    }
}
