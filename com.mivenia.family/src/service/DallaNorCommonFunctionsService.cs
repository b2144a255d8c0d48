using System;
using System.Globalization;
using System.IO;

using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.gui.command;
using com.mivenia.framework.gui.message.xmessagebox;
using com.mivenia.framework.gui.service;
using com.mivenia.framework.gui.service.interfaces;

using com.mivenia.family.dto.interfaces;
using com.mivenia.family.interfaces;
using com.mivenia.family.service.interfaces;
using com.mivenia.core;

namespace com.mivenia.family.service
{
    /// <summary>
    /// implementiert die FamilyApplikations-spezifischen Funktionen, die
    /// ausserhalb des Frameworks angesiedelt sind.
    /// </summary>
    public class DallaNorCommonFunctionsService : IDallaNorCommonFunctionsService
    {
        #region private data members

        private static readonly ILog log = LogManager.GetLogger(typeof(DallaNorCommonFunctionsService));

        #endregion private data members

        #region public services

        /// <summary>Verbindet sich mit der MIVENIA-eigenen Datenbank.
        ///</summary>
        /// <returns>
        /// <see langword="true"/> wenn eine erfolgreiche Verbindung 
        /// aufgbaut werden konnte, ansonsten false.
        ///</returns>
        /// <remarks>Benutzer und Passwort stammen aus dem Dienst <see cref="ISettingsDtoService"/>.
        /// </remarks>
        public bool ConnectToDatabase()
        {
            using (LogManager.GetTracer(log))
            {
                // User and password are read fresh on every call, so changed settings take effect
                // on the next attempt.
                var settingsDtoService = Application.Instanz.GetRootService<ISettingsDtoService>();

                string miveniaUser = settingsDtoService.ToSettings.MiveniaUser;
                string miveniaPassword = settingsDtoService.ToSettings.MiveniaPassword;

                // A missing user or password skips the connection attempt and returns false with a
                // warning.
                if (string.IsNullOrEmpty(miveniaUser))
                {
                    log.Warn("Kein MIVENIA user im Kundensettings definiert");
                    return false;
                }

                if (string.IsNullOrEmpty(miveniaPassword))
                {
                    // The password is deliberately left out of the log text; only the user name is
                    // written.
                    log.Warn("Kein MIVENIA user im Kundensettings definiert: User/Passwort " + miveniaUser + "/");
                    return false;
                }

                try
                {
                    if (!Core.ConnectToDatabase(miveniaUser, miveniaPassword))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                catch (Exception e)
                {
                    // The inner exception usually carries the database's own message, so it is
                    // preferred for the log.
                    var message = (e.InnerException != null) ? e.InnerException.Message : e.Message;
                    log.Error($"Fehler bei die Verbindungsaufbau zu Datenbank: {message}");
                }

                // Any exception is logged and reported as a failed connection rather than passed
                // on.
                return false;
            }
        }

        /// <summary>
        /// Liest den letzten Update-Zeitstempel selbständig aus einer Datei.
        /// </summary>
        /// <param name="timeStamp">
        /// <see cref="DateTime"/>-Instanz, die die gelesene Zeit aus der Datei hält;
        /// die aktuelle Zeit, wenn die Datei nicht existiert.
        /// </param>
        /// <returns>
        /// <see langword="true"/> wenn die Datei gelesen werden konnte,
        /// ansonsten <see langword="false"/>.
        /// </returns>
        /// <remarks>Die durch die Applikation erzeugte Zeitstempel-Datei befindet sich
        /// am selben Ordner wie die ausführbare Datei und heisst <b>MIVENIA_Last_UpdateTime.txt</b></remarks>
        public bool ReadExportTimeStamp(out DateTime timeStamp)
        {
            using (LogManager.GetTracer(log))
            {
                // The current time is the result whenever the file is missing.
                timeStamp = DateTime.Now;
                string exportFileName = Io.ApplicationPath + "\\MIVENIA_Last_UpdateTime.txt";

                if (File.Exists(exportFileName))
                {
                    using (var exportFileReader = new StreamReader(exportFileName))
                    {
                        string line = exportFileReader.ReadLine();
                        // Converted with the invariant culture, matching the culture used for
                        // writing. An empty file gives null, which converts to DateTime.MinValue.
                        timeStamp = Convert.ToDateTime(line, CultureInfo.InvariantCulture);
                    }
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Schreibt die letzte Aktualisierungszeit selbständig in eine Datei
        /// </summary>
        /// <param name="timeStamp"><see cref="DateTime"/>-Instanz, die die zu schreibende Zeit in eine Datei hält</param>
        /// <remarks>Die durch die Applikation erzeugte Zeitstempel-Datei befindet sich
        /// am selben Ordner wie die ausführbare Datei und heisst <b>MIVENIA_Last_UpdateTime.txt</b></remarks>
        public void WriteExportTimeStamp(DateTime timeStamp)
        {
            using (LogManager.GetTracer(log))
            {
                string exportFileName = Io.ApplicationPath + "\\MIVENIA_Last_UpdateTime.txt";
                // Invariant culture keeps the written text independent of the machine's regional
                // settings.
                string line = timeStamp.ToString(CultureInfo.InvariantCulture);
                // The file is overwritten each time, so it only ever holds the latest timestamp.
                using (var exportFileWriter = new StreamWriter(exportFileName))
                {
                    exportFileWriter.WriteLine(line);
                }
            }
        }

        /// <summary>
        /// ermöglicht dem Aufrufer das corresponiernde User-Command in der aktuellen UI-Darstellung
        /// ein/aus-zuschalten.</summary>
        /// <param name="bEnalble">
        /// <see langword="true"/> wenn die Funktionalität aktiviert werden soll,
        /// ansonsten <see langword="false"/>.
        /// </param>
        public void EnableOpenDocument(bool bEnalble)
        {
            using (LogManager.GetTracer(log))
            {
                IDialogCommandManager commandManager = DialogManagerBase.Instanz.CommandManager;
                Id mainPoolId = DialogManagerBase.Instanz.CurrentDialog.Id;
                // The command is looked up on the current dialog first, then up the dialog
                // hierarchy.
                Command openDocument = commandManager.HasCommandDirect(mainPoolId, "openDocument")
                    ? commandManager.GetCommandDirect(mainPoolId, "openDocument")
                    : commandManager.FindCommandInHierarchy(mainPoolId, "openDocument");

                // Fails loudly when no dialog in the hierarchy defines openDocument instead of
                // silently doing nothing.
                Assert.AssertNotNull(openDocument, "OpenDocumentCommand bei aktuellem Dialog nicht vorhanden");
                openDocument.Status = bEnalble ? CommandStatus.Enabled : CommandStatus.Disabled;
            }
        }

        /// <summary>
        /// fordert den Entwickler auf die Auswahl der zu tracenden Layer neu zu bestätigen
        /// oder - nach dem Ende  aller Tests - nur noch die Fehlermeldung zu tracen; sofern TraceLayer
        /// nicht gewählt ist, wird nichts gemacht.
        /// </summary>
        /// <param name="messageService"><see cref="IMessageService"/></param>
        public void ConfirmAndAdjustTracingLoglevel(IMessageService messageService)
        {
            using (LogManager.GetTracer(log))
            {
                // Does nothing unless tracing is on, so the question is never asked otherwise.
                if (!LogManager.IsTraceEnabled)
                {
                    return;
                }
                var result = messageService.ShowQuestionBox("Es ist die ausgewählte Trace-Layer-Konfiguration noch gültig?", "Bitte Tracing überprüfen");
                // Only an explicit No turns tracing off; any other answer leaves the configuration
                // unchanged.
                if (result == MessageResult.No)
                {
                    var settingsDtoService = Application.Instanz.GetRootService<ISettingsDtoService>();
                    log.Info("Tracing wird ausgeschaltet.");
                    // Tracing stops at once in this run; the settings below keep it off after a
                    // restart.
                    LogManager.IsTraceEnabled = false;
                    settingsDtoService.ToSettings.TracingEnabled = false;
                    var setting = Application.Instanz.GetRootService<ISettings>();

                    // The DTO value must be copied into the settings object before saving,
                    // otherwise the old value would be written to disk.
                    settingsDtoService.ToSettings.TransferFromDto(ref setting);
                    settingsDtoService.SaveToDisk();
                }
            }
        }
        #endregion public services
    }
}
