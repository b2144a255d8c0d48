/*
 * Shows a modal dialog after a severe application error. In it the user describes the fault,
 * enters contact data, and then sends or saves a diagnostic report. Show wraps a new instance in
 * an InfoPanelPopup. The Load handler fills in name and e-mail from the current user's registry
 * key and builds the report text from the debug, error, warning and info log files plus every
 * value under that key. The report is rebuilt when the diagnostic tab is entered and again before
 * sending, so it picks up the latest input. When IsOnline is true, the send button zips the report
 * with the trace file and mails it through SupportMail; otherwise it saves the zip to a folder the
 * user picks, and OnlineStateChanged switches the button between these two modes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

using com.mivenia.framework.common;
using com.mivenia.framework.common.compression;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.serializing;
using com.mivenia.framework.gui.controls.helper;
using com.mivenia.framework.gui.dialog;
using com.mivenia.framework.gui.dialog.bausteine;
using com.mivenia.framework.gui.message.xmessagebox;

namespace com.mivenia.framework.gui.message
{
  /// <summary>
  /// Instances come only from the static Show method, because the constructor is private.
  /// </summary>
  public class DlgFinalExceptionHandler : SimpleDialog
  {
    private static readonly ILog Logger = LogManager.GetLogger(typeof(DlgFinalExceptionHandler));
    /// <summary>
    /// Only chooses between the "(PI)" and "(SA)" version tags in the report's module line.
    /// </summary>
    private readonly bool _isMiveniaIntegrated;
    private readonly FolderBrowserDialog _folderBrowserDialog = new FolderBrowserDialog();
    /// <summary>
    /// The four log paths are read from LogManager once per dialog instance, when the fields are
    /// initialized.
    /// </summary>
    private readonly String _pathError = LogManager.ErrorFile;
    private readonly String _pathInfo = LogManager.InfoFile;
    private readonly String _pathWarning = LogManager.WarningFile;
    private readonly String _pathDebug = LogManager.DebugFile;
    /// <summary>
    /// Registry key under HKEY_CURRENT_USER that stores the remembered e-mail and name.
    /// RetrieveMiveniaSettings also dumps every value under this same key into the report.
    /// </summary>
    private const string MiveniaRegistryKey = @"Software\VB and VBA Program Settings\PictureDB\picdb";
    private const string MiveniaEmailAddressUser = "EmailAddress";
    private const string MiveniaUserName = "BenutzerName";

    /// <summary>
    /// Set only after a successful online send. While it stays false and the dialog is online, the
    /// exit button asks once more whether to send.
    /// </summary>
    private bool _wasSent;

    /// <summary>
    /// Setting the text also selects the error-description tab, so the constructor's assignment
    /// makes the dialog open on that tab.
    /// </summary>
    public string HinweisZumFehler
    {
      get { return _txtHinweiseZumFehler.Text; }
      set
      {
        _txtHinweiseZumFehler.Text = value;
        _tabControlDiagnoseDatenSenden.SelectedTab = _tabPageErrorDescription;
      }
    }

    /// <summary>
    /// Each get and set goes straight to the registry. Nothing is cached, so every read reflects
    /// what the last successful SendData wrote.
    /// </summary>
    private static string EmailAddressUser
    {
      get { return RegistryAccessor.HKCUReadString(MiveniaRegistryKey, MiveniaEmailAddressUser); }
      set { RegistryAccessor.HKCUWrite(MiveniaRegistryKey, MiveniaEmailAddressUser, value); }
    }

    private static string UserName
    {
      get { return RegistryAccessor.HKCUReadString(MiveniaRegistryKey, MiveniaUserName); }
      set { RegistryAccessor.HKCUWrite(MiveniaRegistryKey, MiveniaUserName, value); }
    }

    /// <summary>
    /// InitializeComponent must run first, because LanguageChangedEventReaction writes texts and
    /// help texts into the controls it creates. All three tab pages share one Enter handler that
    /// switches on the selected index.
    /// </summary>
    private DlgFinalExceptionHandler(string errorInformation, bool isIntegrated)
    {
      using (LogManager.GetTracer(Logger))
      {
        InitializeComponent();
        LanguageChangedEventReaction();
        OnlineStateChanged += ToggleOnline;
        Load += DlgFinalExceptionHandlerLoad;
        _isMiveniaIntegrated = isIntegrated;
        _tabPageDiagnoseData.Enter += TabPageMapsEnter;
        _tabPageErrorDescription.Enter += TabPageMapsEnter;
        _tabPageKontakt.Enter += TabPageMapsEnter;
        HinweisZumFehler = errorInformation;
      }
    }

    /// <summary>
    /// The indexes follow the order in which InitializeComponent adds the pages: 0 is the error
    /// description, 1 is the contact page, 2 is the diagnostic data. Reordering the pages changes
    /// which hint appears where.
    /// </summary>
    private void TabPageMapsEnter(object sender, EventArgs e)
    {
      using (LogManager.GetTracer(Logger))
      {
        if (IsRunningInDesigner) return;
        switch (_tabControlDiagnoseDatenSenden.SelectedIndex)
        {
          case 0:
            MessageService.InfoPanelStepDescription("bitte_ergaenzen_sie_die_angabe_zur_beschreibung_des_aufgetretenen_fehlers");
            break;
          case 1:
            MessageService.InfoPanelStepDescription("bitte_geben_sie_fuer_rueckfragen_ihre_kontaktdaten_ein");
            break;
          case 2:
            // Rebuilt on every entry so that name, e-mail, checkboxes and descriptions typed on
            // the other tabs appear in the report shown here.
            txtDiagnosedaten.Text = ErmittleDiagnoseDaten();
            MessageService.InfoPanelStepDescription("senden_sie_die_diagnosedaten_an_den_mivenia_support");
            break;
        }
      }
    }

    /// <summary>
    /// The contact fields are filled before the report is built, so the first report already
    /// contains the stored name and e-mail.
    /// </summary>
    private void DlgFinalExceptionHandlerLoad(object sender, EventArgs e)
    {
      using (LogManager.GetTracer(Logger))
      {
        _txtContactEmail.Text = EmailAddressUser;
        _txtContactName.Text = UserName;
        txtDiagnosedaten.Text = ErmittleDiagnoseDaten();
      }
    }

    /// <summary>
    /// Builds the dialog and shows it modally inside an InfoPanelPopup with an error icon and a
    /// light background. The three strings are resource keys for the popup's texts.
    /// </summary>
    public static void Show(string errordescription, bool isIntegrated)
    {
      new
        InfoPanelPopup(new DlgFinalExceptionHandler(errordescription, isIntegrated), "es_ist_ein_schwerer_anwendungsfehler_aufgetreten",
                       "helfen_sie_uns_die_anwendung_zu_verbessern_", "bitte_seinden_sie_die_diagnosedaten_an_den_mivenia_support", SystemIcons.Error.ToBitmap())
          {DialogBackColor = Color.BlanchedAlmond}.ShowDialog();
    }

    /// <summary>
    /// When offline, or after a successful send, the dialog closes without asking. If the user
    /// answers yes but sending fails, the dialog still closes.
    /// </summary>
    private void BtnExitApplicationClick(object sender, EventArgs e)
    {
      if (IsOnline && !_wasSent)
      {
        var result = MessageService.ShowQuestionBox("diagnosedaten_senden",
                                                    "die_fehlerdaten_wurden_noch_nicht_an_mivenia_uebermittelt_durch_die_uebermittlung_helfen_sie_uns_die_anwendung_zu_verbessern_n_nmoechten_sie_die_diagnosedaten_jetzt_an_mivenia_senden_");
        if (result == MessageResult.Yes) SendDiagnosticDataToMivenia();
      }
      Close();
    }

    /// <summary>
    /// Online it mails the report; offline it lets the user save the zip. Returning early on false
    /// skips every success message and leaves _wasSent unchanged.
    /// </summary>
    private void SendDiagnosticDataToMivenia()
    {
      using (LogManager.GetTracer(Logger))
      {
        // IsOnline is read again below, so both checks use the state current at each read.
        var result = IsOnline ? SendData() : SaveData();
        if (!result) return;

        if (IsOnline)
        {
          _wasSent = true;
          // The two success texts differ only by the promise of a follow-up e-mail, which depends
          // on the contact checkbox.
          if (_chkContactAllowed.Checked)
          {
            MessageService.ShowInfoBox("diagnosedaten_senden",
                                       "die_uebermittlung_ihrer_diagnosedaten_an_mivenia_wurde_erfolgreich_abgeschlossen_nsie_erhalten_eine_email_von_uns_wenn_wir_die_analyse_korrektur_abgeschlossen_haben_");
          }
          else
          {
            MessageService.ShowInfoBox("diagnosedaten_senden",
                                       "die_uebermittlung_ihrer_diagnosedaten_an_mivenia_wurde_erfolgreich_abgeschlossen_");
          }
        }
        else
        {
          MessageService.ShowInfoBox("diagnosedaten_speichern",
                                     "ihre_diagnosedaten_wurden_erfolgreich_als_zip_datei_abgespeichert_n_nsie_koennen_diese_an_mivenia_senden_sobald_eine_verbindung_mit_dem_internet_aufgebaut_wurde_");
        }
      }
    }

    private void BtnSendDataClick(object sender, EventArgs e)
    {
      using (LogManager.GetTracer(Logger))
      {
        SendDiagnosticDataToMivenia();
      }
    }

    /// <summary>
    /// Sealed because the constructor calls it. It also refreshes the send button through
    /// ToggleOnline, so the button text matches the current network state after every language
    /// change.
    /// </summary>
    protected sealed override void LanguageChangedEventReaction()
    {
      using (LogManager.GetTracer(Logger))
      {
        ApplyControlInfos();

        _lblDiagnosedaten.Text =
          ResourceManager.GetLabel("die_diagnosedaten_wurden_im_progrmmlauf_ermittelt_diese_werden_zusammen_mit_ihren_angaben_an_mivenia_gesendet_");
        _btnExitApplication.Text = ResourceManager.GetLabel("anwendung_beenden");
        _tabPageKontakt.Text = ResourceManager.GetLabel("kontaktdaten");
        _tabPageErrorDescription.Text = ResourceManager.GetLabel("fehlerbeschreibung");
        _tabPageDiagnoseData.Text = ResourceManager.GetLabel("diagnosedaten");
        _grpBoxKontaltdaten.Text = ResourceManager.GetLabel("ihre_kontaktdaten");
        _lblIhrName.Text = ResourceManager.GetLabel("ihr_name");
        _lblIhreEmailadresse.Text = ResourceManager.GetLabel("ihre_emailadresse");
        _chkContactAllowed.Text = ResourceManager.GetLabel("bei_rueckfragen_und_korrekturen_informieren");
        _lblErrorProgramBehaviour.Text =
          ResourceManager.GetLabel("beobachtetes_fehlerhaftes_programmverhalten_bitte_beschreiben_sie_was_falsch_verlief");
        _lblExpectedBehaviour.Text = ResourceManager.GetLabel("erwartetes_programmverhalten");
        _chkReproducable.Text = ResourceManager.GetLabel("fehler_ist_reproduzierbar");

        // Reads the state directly from the application instance rather than from IsOnline.
        ToggleOnline(com.mivenia.framework.common.Application.Instanz.NetworkConnectionAvailability.IsOnline);
        base.LanguageChangedEventReaction();
      }
    }

    /// <summary>
    /// Sets only help texts. Visible captions are set in LanguageChangedEventReaction, and the send
    /// button's caption comes from ToggleOnline.
    /// </summary>
    private void ApplyControlInfos()
    {
      using (LogManager.GetTracer(Logger))
      {
        _btnSendData.HelpText(ResourceManager.GetLabel("diagnosedaten_an_den_mivenia_support_senden"));
        _txtContactName.HelpText(ResourceManager.GetLabel("ihr_name_mit_dem_wir_sie_ansprechen_koennen"));
        _txtContactEmail.HelpText(ResourceManager.GetLabel("geben_sie_hier_ihre_email_adresse_ein"));
        _txtHinweiseZumFehler.HelpText(ResourceManager.GetLabel("bitte_geben_sie_hier_alle_hinweise_zum_aktuellen_fehler_ein"));
        _txtErwarteterAblauf.HelpText(ResourceManager.GetLabel("beschreiben_sie_hier_den_erwarteten_ablauf"));
        _btnExitApplication.HelpText(ResourceManager.GetLabel("anwendung_beenden"));
        _chkReproducable.HelpText(ResourceManager.GetLabel("waehlen_sie_diese_option_wenn_sie_den_fehler_durch_geeignete_eingabe_wiederholen_koennen"));
        _chkContactAllowed.HelpText(ResourceManager.GetLabel("waehlen_sie_diese_option_wenn_wir_sie_bei_rueckfragen_kontaktieren_duerfen"));
      }
    }

    /// <summary>
    /// Subscribed to OnlineStateChanged in the constructor. It only relabels the send button and
    /// its tooltip; the actual send-or-save choice is made later from IsOnline.
    /// </summary>
    private void ToggleOnline(bool bIsOnline)
    {
      using (LogManager.GetTracer(Logger))
      {
        Logger.Info("Network connection state switched to isonline = " + bIsOnline);
        if (bIsOnline)
        {
          SetTooltip(_btnSendData, "die_eingegebenen_und_ermittelten_diagnosedaten_an_den_mivenia_support_senden_");
          _btnSendData.Text = ResourceManager.GetLabel("diagnosedaten_an_mivenia_senden");
        }
        else
        {
          SetTooltip(_btnSendData,
                     "es_besteht_keine_internetverbindung_ndie_eingegebenen_und_ermittelten_diagnosedaten_in_einer_zip_datei_speichern_um_sie_spaeter_zu_versenden_");
          _btnSendData.Text = ResourceManager.GetLabel("diagnosedaten_in_zip_datei_speichern");
        }
      }
    }

    /// <summary>
    /// Each registry value becomes a "name: value" line. Any exception while reading is turned into
    /// a single line holding its message, so the report is still produced. A blank line always ends
    /// the block.
    /// </summary>
    private static string RetrieveMiveniaSettings()
    {
      using (LogManager.GetTracer(Logger))
      {
        var stringbuilder = new StringBuilder();
        try
        {
          var dictionary = RegistryAccessor.HKCUReadValues(MiveniaRegistryKey);
          foreach (var values in dictionary)
          {
            stringbuilder.AppendLine(values.Key + ": " + values.Value);
          }
        }
        catch (Exception ex)
        {
          stringbuilder.AppendLine("Problem beim Ermitteln: " + ex.Message);
        }
        stringbuilder.AppendLine();
        return stringbuilder.ToString();
      }
    }

    /// <summary>
    /// A missing file yields an empty string, which the report replaces with a placeholder such as
    /// "Keine Fehler.".
    /// </summary>
    private static String ReadTextFile(String pathFile)
    {
      using (LogManager.GetTracer(Logger))
      {
        if (File.Exists(pathFile))
        {
          // FileShare.ReadWrite lets the open succeed while another handle still has the log file
          // open for writing. Encoding.Default decodes with the system's ANSI code page.
          using (TextReader textReader = new StreamReader(new FileStream(pathFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite), Encoding.Default))
          {
            return textReader.ReadToEnd();
          }
        }
        return "";
      }
    }

    /// <summary>
    /// The section order is: header, date, time, module, sender, e-mail, contact permission,
    /// tracing, reproducibility, description, expected behaviour, then the error, warning, info and
    /// debug logs, then the registry settings. Every empty input gets a placeholder text, so each
    /// heading is always present.
    /// </summary>
    private String ErmittleDiagnoseDaten()
    {
      using (LogManager.GetTracer(Logger))
      {
        var text = ReadTextFile(_pathDebug);
        var text2 = ReadTextFile(_pathError);
        var text3 = ReadTextFile(_pathWarning);
        var text4 = ReadTextFile(_pathInfo);
        var stringBuilder = new StringBuilder();
        stringBuilder.Append("mivenia Programm Diagnose" + Environment.NewLine + "------------------------" + Environment.NewLine);
        stringBuilder.Append("Datum         : " + DateTime.Now.ToShortDateString() + Environment.NewLine);
        stringBuilder.Append("Uhrzeit       : " + DateTime.Now.ToShortTimeString() + Environment.NewLine);
        var programVersion = new ProgramVersion();
        var arg = _isMiveniaIntegrated ? "Version (PI) " : "Version (SA) ";
        // The assembly's full name is followed directly by "Version (PI) " or "Version (SA) " and
        // the detail version.
        stringBuilder.Append("Programm-Modul: " + Assembly.GetExecutingAssembly().GetName() + arg + programVersion.DetailVersion + Environment.NewLine);
        stringBuilder.Append("Gesendet von  : ");
        if (!string.IsNullOrEmpty(_txtContactName.Text))
        {
          stringBuilder.Append(_txtContactName.Text + Environment.NewLine);
        }
        else
        {
          stringBuilder.Append("keine Angabe" + Environment.NewLine);
        }
        stringBuilder.Append("Email         : ");
        if (!string.IsNullOrEmpty(_txtContactEmail.Text))
        {
          stringBuilder.Append(_txtContactEmail.Text + Environment.NewLine);
        }
        else
        {
          stringBuilder.Append("keine Angabe" + Environment.NewLine);
        }
        if (_chkContactAllowed.Checked)
        {
          stringBuilder.Append("Kontakt       : erlaubt" + Environment.NewLine);
        }
        else
        {
          stringBuilder.Append("Kontakt       : nicht erlaubt" + Environment.NewLine);
        }
        if (LogManager.IsTraceEnabled)
        {
          stringBuilder.Append("Tracing       : aktiviert." + Environment.NewLine);
        }
        else
        {
          stringBuilder.Append("Tracing       : deaktiviert." + Environment.NewLine);
        }
        if (_chkReproducable.Checked)
        {
          stringBuilder.Append("Reproduzier   : Ja" + Environment.NewLine + Environment.NewLine);
        }
        else
        {
          stringBuilder.Append("Reproduzier   : Nein" + Environment.NewLine + Environment.NewLine);
        }
        if (!string.IsNullOrEmpty(_txtHinweiseZumFehler.Text))
        {
          stringBuilder.Append("Fehlerbeschreibung:" + Environment.NewLine + "-------------------" + Environment.NewLine + _txtHinweiseZumFehler.Text +
                               Environment.NewLine + Environment.NewLine);
        }
        else
        {
          stringBuilder.Append("Fehlerbeschreibung:" + Environment.NewLine + "-------------------" + Environment.NewLine + "keine Angaben." + Environment.NewLine +
                               Environment.NewLine);
        }
        if (!string.IsNullOrEmpty(_txtErwarteterAblauf.Text))
        {
          stringBuilder.Append("Erwarteter Ablauf:" + Environment.NewLine + "------------------" + Environment.NewLine + _txtErwarteterAblauf.Text +
                               Environment.NewLine + Environment.NewLine);
        }
        else
        {
          stringBuilder.Append("Erwarteter Ablauf:" + Environment.NewLine + "------------------" + Environment.NewLine + "keine Angaben." + Environment.NewLine +
                               Environment.NewLine);
        }
        if (!string.IsNullOrEmpty(text2))
        {
          stringBuilder.Append("Fehlerprotokoll: " + Environment.NewLine + "----------------" + Environment.NewLine + text2 + Environment.NewLine +
                               Environment.NewLine);
        }
        else
        {
          stringBuilder.Append("Fehlerprotokoll:" + Environment.NewLine + "----------------" + Environment.NewLine + "Keine Fehler." + Environment.NewLine +
                               Environment.NewLine);
        }
        if (!string.IsNullOrEmpty(text3))
        {
          stringBuilder.Append("Warnungsprotokoll:" + Environment.NewLine + "------------------" + Environment.NewLine + text3 + Environment.NewLine +
                               Environment.NewLine);
        }
        else
        {
          stringBuilder.Append("Warnungsprotokoll:" + Environment.NewLine + "------------------" + Environment.NewLine + "Keine Warnungen." + Environment.NewLine +
                               Environment.NewLine);
        }
        if (!string.IsNullOrEmpty(text4))
        {
          stringBuilder.Append("Infoprotokoll:" + Environment.NewLine + "--------------" + Environment.NewLine + text4 + Environment.NewLine +
                               Environment.NewLine);
        }
        else
        {
          stringBuilder.Append("Infoprotokoll:" + Environment.NewLine + "--------------" + Environment.NewLine + "Keine Informationen." + Environment.NewLine +
                               Environment.NewLine);
        }
        if (!string.IsNullOrEmpty(text))
        {
          stringBuilder.Append("Technisches Protokoll:" + Environment.NewLine + "----------------------" + Environment.NewLine + text + Environment.NewLine +
                               Environment.NewLine);
        }
        else
        {
          stringBuilder.Append("Technisches Protokoll:" + Environment.NewLine + "----------------------" + Environment.NewLine + "Keine Informationen." +
                               Environment.NewLine + Environment.NewLine);
        }
        stringBuilder.Append("mivenia Settings:" + Environment.NewLine + "----------------" + Environment.NewLine);
        stringBuilder.Append(RetrieveMiveniaSettings());
        return stringBuilder.ToString();
      }
    }

    /// <summary>
    /// Returns false on a validation failure and on a send failure, so the caller shows no success
    /// message and _wasSent stays false.
    /// </summary>
    private bool SendData()
    {
      using (LogManager.GetTracer(Logger))
      {
        using (Suspender.ShowSandTimer(this))
        {
          // The contact checkbox starts checked, so with an empty e-mail field the user must
          // either enter an address or uncheck it.
          if (string.IsNullOrEmpty(_txtContactEmail.Text) && _chkContactAllowed.Checked)
          {
            MessageService.ShowInfoBoxPlain("E-Mail-Adresse erforderlich", "Bitte geben Sie fuer eine gewuenschte Rueckmeldung Ihre E-Mail-Adresse an.");
            return false;
          }
          // An empty address is allowed here once contact is unchecked; only a non-empty address
          // is checked with Mailer.IsEmail.
          if (!string.IsNullOrEmpty(_txtContactEmail.Text) && !Mailer.IsEmail(_txtContactEmail.Text))
          {
            MessageService.ShowInfoBoxPlain("E-Mail-Adresse fehlerhaft", "Bitte geben Sie eine gueltige E-Mail-Adresse an.");
            return false;
          }

          // Rebuilt after validation so the report matches exactly what is sent. Name and e-mail
          // are stored in the registry before the send, even if the send then fails.
          txtDiagnosedaten.Text = ErmittleDiagnoseDaten();
          EmailAddressUser = _txtContactEmail.Text;
          UserName = _txtContactName.Text;

          // Runs after the report is built, so the report keeps its own "keine Angaben."
          // placeholder. This text is only the mail body passed to SupportMail.
          if (string.IsNullOrEmpty(_txtHinweiseZumFehler.Text)) _txtHinweiseZumFehler.Text = @"Keine Angaben.";

          // Path.GetTempFileName creates an empty file with a unique name. It is both the zip
          // target and, on failure, the name of the saved copy.
          var tmpFile = Path.GetTempFileName();
          try
          {
            Compressor.CompressContentToFile(txtDiagnosedaten.Text, LogManager.MiveniaTraceFile, tmpFile);
            SupportMail.Send("Diagnose- und Fehlerbericht", _txtHinweiseZumFehler.Text, _txtContactName.Text, _txtContactEmail.Text,
                             _chkContactAllowed.Checked, _chkReproducable.Checked, tmpFile);
          }
          catch (Exception e)
          {
            MessageService.ShowErrorBoxPlain("E-Mail konnte nicht gesendet werden", "Der Bericht wurde nicht gesendet. Sie koennen die Diagnosedaten lokal speichern.\n\n" + e.Message);
            // Lets the user keep the already written zip. If the move succeeds the temp file is
            // gone, and the finally block finds nothing to delete.
            SaveData(tmpFile);
            return false;
          }
          finally
          {
            // Runs after success, after failure and after the fallback save, so the temp zip never
            // remains in the temp folder.
            if (File.Exists(tmpFile)) File.Delete(tmpFile);
          }
          return true;
        }
      }
    }

    /// <summary>
    /// Fallback after a failed send. It moves the given zip, keeping its temp file name, into a
    /// folder the user picks. It returns false on cancel and on any error; errors are logged and
    /// shown as a warning.
    /// </summary>
    private bool SaveData(string tmpFile)
    {
      using (LogManager.GetTracer(Logger))
      {
        _folderBrowserDialog.Description = ResourceManager.GetLabel("zielverzeichnis_fuer_diagnoseinfodatei");
        if (_folderBrowserDialog.ShowDialog() != DialogResult.OK) return false;

        var filename = Path.GetFileName(tmpFile);
        try
        {
          if (_folderBrowserDialog != null && filename != null)
          {

            var path = Path.Combine(_folderBrowserDialog.SelectedPath, filename);
            // File.Move fails when the target exists, so an older file of the same name is removed
            // first.
            if (File.Exists(path)) File.Delete(path);

            File.Move(tmpFile, path);
            return true;
          }
          // Routes a null file name into the same catch block, so it produces the same warning as
          // a failed move.
          throw new Exception("Pfad oder Datei ungültig");
        }
        catch (Exception ex)
        {
          Logger.Error("Fehler beim Speichern: " + ex.Message);
          var strHeadline = ResourceManager.GetLabel("diagnosedaten_speichern");
          var strMessage = ResourceManager.GetMessage("im_angegebnenen_verzeichnis_kann_die_datei_0_nicht_geschrieben_werden_n_nwaehlen_sie_einen_anderen_ordner_und_versuchen_es_bitte_erneut_",
                                                              filename);
          MessageService.ShowWarningBoxPlain(strHeadline, strMessage);
        }
        return false;
      }
    }

    /// <summary>
    /// Offline path. Compresses the report text as currently shown, without rebuilding it, and
    /// saves it as miveniaDiagnose.zip in the chosen folder.
    /// </summary>
    private bool SaveData()
    {
      using (LogManager.GetTracer(Logger))
      {
        // This description is a fixed German text, unlike the resource label used by the other
        // SaveData.
        _folderBrowserDialog.Description = "Zielverzeichnis für Diagnoseinfodatei";
        if (_folderBrowserDialog.ShowDialog() == DialogResult.OK)
        {
          var tmpFile = Path.GetTempFileName();
          // The zip is written before the existence check, so it is created even if the later
          // delete or move fails.
          Compressor.CompressContentToFile(txtDiagnosedaten.Text, LogManager.MiveniaTraceFile, tmpFile);
          var file = _folderBrowserDialog.SelectedPath + "\\miveniaDiagnose.zip";
          // An earlier miveniaDiagnose.zip is deleted first, because File.Move does not overwrite
          // an existing file.
          if (File.Exists(file))
          {
            try
            {
              File.Delete(file);
            }
            catch (Exception ex)
            {
              // A failed delete aborts before the move and returns false, so
              // SendDiagnosticDataToMivenia shows no success box.
              Logger.Error("Fehler beim Speichern: " + ex.Message);
              var strHeadline1 = ResourceManager.GetLabel("diagnosedaten_speichern");
              var strMessage1 = ResourceManager.GetMessage("im_angegebnenen_verzeichnis_kann_die_datei_0_nicht_geschrieben_werden_n_nwaehlen_sie_einen_anderen_ordner_und_versuchen_es_bitte_erneut_",
                                                                   file);
              MessageService.ShowWarningBoxPlain(strHeadline1, strMessage1);
              return false;
            }
          }
          try
          {
            File.Move(tmpFile, file);
          }
          catch (Exception ex)
          {
            Logger.Error("Fehler beim Speichern: " + ex.Message);
            var strHeadline2 = ResourceManager.GetLabel("diagnosedaten_speichern");
            var strMessage2 = ResourceManager.GetMessage("im_angegebnenen_verzeichnis_kann_die_datei_0_nicht_geschrieben_werden_n_nwaehlen_sie_einen_anderen_ordner_und_versuchen_es_bitte_erneut_",
                                                                 file);
            MessageService.ShowWarningBoxPlain(strHeadline2, strMessage2);
            return false;
          }
          return true;
        }
        return false;
      }
    }

    /// <summary>
    /// Releases the designer container, if one was created, before the base dialog disposes itself.
    /// </summary>
    protected override void Dispose(Boolean disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer-generated layout. The pages are added in the order error description, contact,
    /// diagnostic data, which fixes the tab indexes that TabPageMapsEnter switches on. The contact
    /// checkbox starts checked, and the diagnostic text box is read-only, multiline and monospaced
    /// with both scroll bars. The only event wiring here is the Click handlers of the send and exit
    /// buttons.
    /// </summary>
    private void InitializeComponent()
    {
      this._tabControlDiagnoseDatenSenden = new System.Windows.Forms.TabControl();
      this._tabPageErrorDescription = new System.Windows.Forms.TabPage();
      this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
      this._chkReproducable = new System.Windows.Forms.CheckBox();
      this._lblErrorProgramBehaviour = new System.Windows.Forms.Label();
      this._txtErwarteterAblauf = new System.Windows.Forms.TextBox();
      this._txtHinweiseZumFehler = new System.Windows.Forms.TextBox();
      this._lblExpectedBehaviour = new System.Windows.Forms.Label();
      this._tabPageKontakt = new System.Windows.Forms.TabPage();
      this._grpBoxKontaltdaten = new System.Windows.Forms.GroupBox();
      this._chkContactAllowed = new System.Windows.Forms.CheckBox();
      this._txtContactEmail = new System.Windows.Forms.TextBox();
      this._txtContactName = new System.Windows.Forms.TextBox();
      this._lblIhreEmailadresse = new System.Windows.Forms.Label();
      this._lblIhrName = new System.Windows.Forms.Label();
      this._tabPageDiagnoseData = new System.Windows.Forms.TabPage();
      this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
      this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
      this._lblDiagnosedaten = new System.Windows.Forms.Label();
      this._btnSendData = new System.Windows.Forms.Button();
      this.txtDiagnosedaten = new System.Windows.Forms.TextBox();
      this._btnExitApplication = new System.Windows.Forms.Button();
      this._tabControlDiagnoseDatenSenden.SuspendLayout();
      this._tabPageErrorDescription.SuspendLayout();
      this.tableLayoutPanel2.SuspendLayout();
      this._tabPageKontakt.SuspendLayout();
      this._grpBoxKontaltdaten.SuspendLayout();
      this._tabPageDiagnoseData.SuspendLayout();
      this.tableLayoutPanel3.SuspendLayout();
      this.tableLayoutPanel5.SuspendLayout();
      this.SuspendLayout();
      //
      // _tabControlDiagnoseDatenSenden
      //
      this._tabControlDiagnoseDatenSenden.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this._tabControlDiagnoseDatenSenden.Controls.Add(this._tabPageErrorDescription);
      this._tabControlDiagnoseDatenSenden.Controls.Add(this._tabPageKontakt);
      this._tabControlDiagnoseDatenSenden.Controls.Add(this._tabPageDiagnoseData);
      this._tabControlDiagnoseDatenSenden.Location = new System.Drawing.Point(12, 6);
      this._tabControlDiagnoseDatenSenden.Name = "_tabControlDiagnoseDatenSenden";
      this._tabControlDiagnoseDatenSenden.SelectedIndex = 0;
      this._tabControlDiagnoseDatenSenden.Size = new System.Drawing.Size(646, 317);
      this._tabControlDiagnoseDatenSenden.TabIndex = 16;
      //
      // _tabPageErrorDescription
      //
      this._tabPageErrorDescription.BackColor = System.Drawing.Color.Transparent;
      this._tabPageErrorDescription.Controls.Add(this.tableLayoutPanel2);
      this._tabPageErrorDescription.Location = new System.Drawing.Point(4, 22);
      this._tabPageErrorDescription.Name = "_tabPageErrorDescription";
      this._tabPageErrorDescription.Padding = new System.Windows.Forms.Padding(3);
      this._tabPageErrorDescription.Size = new System.Drawing.Size(638, 291);
      this._tabPageErrorDescription.TabIndex = 1;
      this._tabPageErrorDescription.Text = "Fehlerbeschreibung";
      this._tabPageErrorDescription.UseVisualStyleBackColor = true;
      //
      // tableLayoutPanel2
      //
      this.tableLayoutPanel2.BackColor = System.Drawing.Color.Transparent;
      this.tableLayoutPanel2.ColumnCount = 1;
      this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel2.Controls.Add(this._chkReproducable, 0, 4);
      this.tableLayoutPanel2.Controls.Add(this._lblErrorProgramBehaviour, 0, 0);
      this.tableLayoutPanel2.Controls.Add(this._txtErwarteterAblauf, 0, 3);
      this.tableLayoutPanel2.Controls.Add(this._txtHinweiseZumFehler, 0, 1);
      this.tableLayoutPanel2.Controls.Add(this._lblExpectedBehaviour, 0, 2);
      this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 3);
      this.tableLayoutPanel2.Name = "tableLayoutPanel2";
      this.tableLayoutPanel2.Padding = new System.Windows.Forms.Padding(10);
      this.tableLayoutPanel2.RowCount = 5;
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
      this.tableLayoutPanel2.Size = new System.Drawing.Size(632, 285);
      this.tableLayoutPanel2.TabIndex = 0;
      //
      // _chkReproducable
      //
      this._chkReproducable.AutoSize = true;
      this._chkReproducable.Location = new System.Drawing.Point(13, 253);
      this._chkReproducable.Name = "_chkReproducable";
      this._chkReproducable.Size = new System.Drawing.Size(138, 17);
      this._chkReproducable.TabIndex = 15;
      this._chkReproducable.Text = "Fehler ist reproduzierbar";
      this._chkReproducable.UseVisualStyleBackColor = true;
      //
      // _lblErrorProgramBehaviour
      //
      this._lblErrorProgramBehaviour.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this._lblErrorProgramBehaviour.Location = new System.Drawing.Point(13, 10);
      this._lblErrorProgramBehaviour.Name = "_lblErrorProgramBehaviour";
      this._lblErrorProgramBehaviour.Size = new System.Drawing.Size(606, 15);
      this._lblErrorProgramBehaviour.TabIndex = 10;
      this._lblErrorProgramBehaviour.Text = "Beobachtetes, fehlerhaftes Programmverhalten: Bitte  beschreiben Sie, was falsch v" +
          "erlief";
      this._lblErrorProgramBehaviour.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // _txtErwarteterAblauf
      //
      this._txtErwarteterAblauf.Dock = System.Windows.Forms.DockStyle.Fill;
      this._txtErwarteterAblauf.Location = new System.Drawing.Point(13, 158);
      this._txtErwarteterAblauf.Multiline = true;
      this._txtErwarteterAblauf.Name = "_txtErwarteterAblauf";
      this._txtErwarteterAblauf.Size = new System.Drawing.Size(606, 89);
      this._txtErwarteterAblauf.TabIndex = 11;
      //
      // _txtHinweiseZumFehler
      //
      this._txtHinweiseZumFehler.Dock = System.Windows.Forms.DockStyle.Fill;
      this._txtHinweiseZumFehler.Location = new System.Drawing.Point(13, 38);
      this._txtHinweiseZumFehler.Multiline = true;
      this._txtHinweiseZumFehler.Name = "_txtHinweiseZumFehler";
      this._txtHinweiseZumFehler.Size = new System.Drawing.Size(606, 89);
      this._txtHinweiseZumFehler.TabIndex = 9;
      //
      // _lblExpectedBehaviour
      //
      this._lblExpectedBehaviour.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this._lblExpectedBehaviour.Location = new System.Drawing.Point(13, 130);
      this._lblExpectedBehaviour.Name = "_lblExpectedBehaviour";
      this._lblExpectedBehaviour.Size = new System.Drawing.Size(606, 15);
      this._lblExpectedBehaviour.TabIndex = 10;
      this._lblExpectedBehaviour.Text = "Erwartetes Programmverhalten";
      this._lblExpectedBehaviour.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // _tabPageKontakt
      //
      this._tabPageKontakt.BackColor = System.Drawing.Color.Transparent;
      this._tabPageKontakt.Controls.Add(this._grpBoxKontaltdaten);
      this._tabPageKontakt.Location = new System.Drawing.Point(4, 22);
      this._tabPageKontakt.Name = "_tabPageKontakt";
      this._tabPageKontakt.Padding = new System.Windows.Forms.Padding(10);
      this._tabPageKontakt.Size = new System.Drawing.Size(638, 291);
      this._tabPageKontakt.TabIndex = 2;
      this._tabPageKontakt.Text = "Kontaktdaten";
      this._tabPageKontakt.UseVisualStyleBackColor = true;
      //
      // _grpBoxKontaltdaten
      //
      this._grpBoxKontaltdaten.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this._grpBoxKontaltdaten.BackColor = System.Drawing.SystemColors.Control;
      this._grpBoxKontaltdaten.Controls.Add(this._chkContactAllowed);
      this._grpBoxKontaltdaten.Controls.Add(this._txtContactEmail);
      this._grpBoxKontaltdaten.Controls.Add(this._txtContactName);
      this._grpBoxKontaltdaten.Controls.Add(this._lblIhreEmailadresse);
      this._grpBoxKontaltdaten.Controls.Add(this._lblIhrName);
      this._grpBoxKontaltdaten.Location = new System.Drawing.Point(10, 10);
      this._grpBoxKontaltdaten.Name = "_grpBoxKontaltdaten";
      this._grpBoxKontaltdaten.Size = new System.Drawing.Size(612, 268);
      this._grpBoxKontaltdaten.TabIndex = 11;
      this._grpBoxKontaltdaten.TabStop = false;
      this._grpBoxKontaltdaten.Text = "Ihre Kontaktdaten ";
      //
      // _chkContactAllowed
      //
      this._chkContactAllowed.AutoSize = true;
      this._chkContactAllowed.Checked = true;
      this._chkContactAllowed.CheckState = System.Windows.Forms.CheckState.Checked;
      this._chkContactAllowed.Location = new System.Drawing.Point(114, 71);
      this._chkContactAllowed.Name = "_chkContactAllowed";
      this._chkContactAllowed.Size = new System.Drawing.Size(233, 17);
      this._chkContactAllowed.TabIndex = 11;
      this._chkContactAllowed.Text = "Bei Rückfragen und Korrekturen informieren";
      this._chkContactAllowed.UseVisualStyleBackColor = true;
      //
      // _txtContactEmail
      //
      this._txtContactEmail.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this._txtContactEmail.Location = new System.Drawing.Point(114, 48);
      this._txtContactEmail.Name = "_txtContactEmail";
      this._txtContactEmail.Size = new System.Drawing.Size(376, 13);
      this._txtContactEmail.TabIndex = 10;
      //
      // _txtContactName
      //
      this._txtContactName.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this._txtContactName.Location = new System.Drawing.Point(114, 22);
      this._txtContactName.Name = "_txtContactName";
      this._txtContactName.Size = new System.Drawing.Size(376, 13);
      this._txtContactName.TabIndex = 9;
      //
      // _lblIhreEmailadresse
      //
      this._lblIhreEmailadresse.AutoSize = true;
      this._lblIhreEmailadresse.Location = new System.Drawing.Point(6, 48);
      this._lblIhreEmailadresse.Name = "_lblIhreEmailadresse";
      this._lblIhreEmailadresse.Size = new System.Drawing.Size(90, 13);
      this._lblIhreEmailadresse.TabIndex = 8;
      this._lblIhreEmailadresse.Text = "Ihre Emailadresse";
      //
      // _lblIhrName
      //
      this._lblIhrName.AutoSize = true;
      this._lblIhrName.Location = new System.Drawing.Point(7, 22);
      this._lblIhrName.Name = "_lblIhrName";
      this._lblIhrName.Size = new System.Drawing.Size(50, 13);
      this._lblIhrName.TabIndex = 7;
      this._lblIhrName.Text = "Ihr Name";
      //
      // _tabPageDiagnoseData
      //
      this._tabPageDiagnoseData.BackColor = System.Drawing.Color.Transparent;
      this._tabPageDiagnoseData.Controls.Add(this.tableLayoutPanel3);
      this._tabPageDiagnoseData.Location = new System.Drawing.Point(4, 22);
      this._tabPageDiagnoseData.Name = "_tabPageDiagnoseData";
      this._tabPageDiagnoseData.Padding = new System.Windows.Forms.Padding(3);
      this._tabPageDiagnoseData.Size = new System.Drawing.Size(638, 291);
      this._tabPageDiagnoseData.TabIndex = 0;
      this._tabPageDiagnoseData.Text = "Diagnosedaten";
      this._tabPageDiagnoseData.UseVisualStyleBackColor = true;
      //
      // tableLayoutPanel3
      //
      this.tableLayoutPanel3.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tableLayoutPanel3.ColumnCount = 1;
      this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel3.Controls.Add(this.tableLayoutPanel5, 0, 1);
      this.tableLayoutPanel3.Controls.Add(this.txtDiagnosedaten, 0, 0);
      this.tableLayoutPanel3.Location = new System.Drawing.Point(3, 3);
      this.tableLayoutPanel3.Name = "tableLayoutPanel3";
      this.tableLayoutPanel3.RowCount = 2;
      this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
      this.tableLayoutPanel3.Size = new System.Drawing.Size(632, 279);
      this.tableLayoutPanel3.TabIndex = 11;
      //
      // tableLayoutPanel5
      //
      this.tableLayoutPanel5.ColumnCount = 2;
      this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 54.3131F));
      this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 45.6869F));
      this.tableLayoutPanel5.Controls.Add(this._lblDiagnosedaten, 0, 0);
      this.tableLayoutPanel5.Controls.Add(this._btnSendData, 1, 0);
      this.tableLayoutPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel5.Location = new System.Drawing.Point(3, 242);
      this.tableLayoutPanel5.Name = "tableLayoutPanel5";
      this.tableLayoutPanel5.RowCount = 1;
      this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel5.Size = new System.Drawing.Size(626, 34);
      this.tableLayoutPanel5.TabIndex = 10;
      //
      // _lblDiagnosedaten
      //
      this._lblDiagnosedaten.Dock = System.Windows.Forms.DockStyle.Fill;
      this._lblDiagnosedaten.Location = new System.Drawing.Point(3, 0);
      this._lblDiagnosedaten.Name = "_lblDiagnosedaten";
      this._lblDiagnosedaten.Size = new System.Drawing.Size(333, 37);
      this._lblDiagnosedaten.TabIndex = 9;
      this._lblDiagnosedaten.Text = "Die Diagnosedaten wurden im Progrmmlauf ermittelt. Diese werden zusammen mit Ihre" +
          "n Angaben an mivenia gesendet.";
      //
      // _btnSendData
      //
      this._btnSendData.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this._btnSendData.Location = new System.Drawing.Point(342, 3);
      this._btnSendData.Name = "_btnSendData";
      this._btnSendData.Size = new System.Drawing.Size(281, 23);
      this._btnSendData.TabIndex = 10;
      this._btnSendData.Text = "Diagnosedaten an mivenia senden";
      this._btnSendData.UseVisualStyleBackColor = true;
      this._btnSendData.Click += new System.EventHandler(this.BtnSendDataClick);
      //
      // txtDiagnosedaten
      //
      this.txtDiagnosedaten.BackColor = System.Drawing.SystemColors.Control;
      this.txtDiagnosedaten.Dock = System.Windows.Forms.DockStyle.Fill;
      this.txtDiagnosedaten.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
      this.txtDiagnosedaten.Location = new System.Drawing.Point(3, 3);
      this.txtDiagnosedaten.Multiline = true;
      this.txtDiagnosedaten.Name = "txtDiagnosedaten";
      this.txtDiagnosedaten.ReadOnly = true;
      this.txtDiagnosedaten.ScrollBars = System.Windows.Forms.ScrollBars.Both;
      this.txtDiagnosedaten.Size = new System.Drawing.Size(626, 233);
      this.txtDiagnosedaten.TabIndex = 1;
      //
      // _btnExitApplication
      //
      this._btnExitApplication.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
      this._btnExitApplication.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this._btnExitApplication.Location = new System.Drawing.Point(530, 329);
      this._btnExitApplication.Name = "_btnExitApplication";
      this._btnExitApplication.Size = new System.Drawing.Size(128, 23);
      this._btnExitApplication.TabIndex = 18;
      this._btnExitApplication.Text = "Anwendung beenden";
      this._btnExitApplication.UseVisualStyleBackColor = true;
      this._btnExitApplication.Click += new System.EventHandler(this.BtnExitApplicationClick);
      //
      // DlgFinalExceptionHandler
      //
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.SystemColors.Control;
      this.ClientSize = new System.Drawing.Size(670, 364);
      this.Controls.Add(this._btnExitApplication);
      this.Controls.Add(this._tabControlDiagnoseDatenSenden);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "DlgFinalExceptionHandler";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this._tabControlDiagnoseDatenSenden.ResumeLayout(false);
      this._tabPageErrorDescription.ResumeLayout(false);
      this.tableLayoutPanel2.ResumeLayout(false);
      this.tableLayoutPanel2.PerformLayout();
      this._tabPageKontakt.ResumeLayout(false);
      this._grpBoxKontaltdaten.ResumeLayout(false);
      this._grpBoxKontaltdaten.PerformLayout();
      this._tabPageDiagnoseData.ResumeLayout(false);
      this.tableLayoutPanel3.ResumeLayout(false);
      this.tableLayoutPanel3.PerformLayout();
      this.tableLayoutPanel5.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    private System.ComponentModel.IContainer components;
    /// <summary>
    /// Hosts the three pages. Its SelectedIndex and SelectedTab are read and set from the
    /// constructor, the tab Enter handler and HinweisZumFehler.
    /// </summary>
    private System.Windows.Forms.TabControl _tabControlDiagnoseDatenSenden;
    private System.Windows.Forms.TabPage _tabPageKontakt;
    private System.Windows.Forms.GroupBox _grpBoxKontaltdaten;
    private System.Windows.Forms.CheckBox _chkContactAllowed;
    private System.Windows.Forms.TextBox _txtContactEmail;
    private System.Windows.Forms.TextBox _txtContactName;
    private System.Windows.Forms.Label _lblIhreEmailadresse;
    private System.Windows.Forms.Label _lblIhrName;
    private System.Windows.Forms.TabPage _tabPageErrorDescription;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
    private System.Windows.Forms.CheckBox _chkReproducable;
    private System.Windows.Forms.Label _lblErrorProgramBehaviour;
    private System.Windows.Forms.TextBox _txtErwarteterAblauf;
    /// <summary>
    /// Backs HinweisZumFehler. It is shown as the error description in the report, and SendData
    /// passes it as the mail body.
    /// </summary>
    private System.Windows.Forms.TextBox _txtHinweiseZumFehler;
    private System.Windows.Forms.Label _lblExpectedBehaviour;
    private System.Windows.Forms.TabPage _tabPageDiagnoseData;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
    private System.Windows.Forms.Label _lblDiagnosedaten;
    private System.Windows.Forms.Button _btnSendData;
    /// <summary>
    /// Holds the last built report. The offline SaveData compresses this text as shown, and
    /// SendData overwrites it before sending.
    /// </summary>
    private System.Windows.Forms.TextBox txtDiagnosedaten;
    private System.Windows.Forms.Button _btnExitApplication;
  }
}
