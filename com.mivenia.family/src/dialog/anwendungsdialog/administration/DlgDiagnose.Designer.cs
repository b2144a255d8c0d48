using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using com.mivenia.family.dialog.anwendungsdialog.common;
using com.mivenia.family.Properties;
using com.mivenia.framework.authorization.@interface;
using com.mivenia.framework.common;
using com.mivenia.framework.common.compression;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.serializing;
using com.mivenia.framework.gui.controls.helper;
using com.mivenia.framework.gui.dialog;
using com.mivenia.framework.gui.dialog.bausteine;

namespace com.mivenia.family.dialog.anwendungsdialog.administration
{
    public class DlgDiagnose : SimpleDialog
    {
        #region Startup
        public string HinweisZumFehler
        {
            get { return this.tbHinweisZumFehler.Text; }
            set
            {
                log.Debug("Hinweis zum Fehler: " + value);
                cbOnlineDiagnoseDurchfuehren.Checked = false;
                this.tbHinweisZumFehler.Text = value;
                this.tcMainTabControl.SelectedTab = tpDiagnose;
                this.tcData.SelectedTab = tpConfigure;
            }
        }

        private static string EmailAddressUser
        {
            get { return RegistryAccessor.HKCUReadString(ProgramSettingsKey, PropertyEmailAddress); }
            set { RegistryAccessor.HKCUCreateKey(ProgramSettingsKey); RegistryAccessor.HKCUWrite(ProgramSettingsKey, PropertyEmailAddress, value); }
        }

        private static string UserName
        {
            get { return RegistryAccessor.HKCUReadString(ProgramSettingsKey, PropertyUserName); }
            set { RegistryAccessor.HKCUCreateKey(ProgramSettingsKey); RegistryAccessor.HKCUWrite(ProgramSettingsKey, PropertyUserName, value); }
        }

        public DlgDiagnose() : base( ) 
        {
            using (LogManager.GetTracer(log))
            {
                InitializeComponent();

                tableLayoutPanel2.RowCount = 6;
                tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 0));

                cbOnlineDiagnoseDurchfuehren.Name = "DIAGNOSE-ONLINE_DURCHFUEHREN";
                cbOnlineDiagnoseDurchfuehren.Text = "Online-Diagnose durchführen (zum Versenden bitte mit dem Internet verbinden)";
                cbOnlineDiagnoseDurchfuehren.Dock = DockStyle.Top;
                cbOnlineDiagnoseDurchfuehren.Height = 30;
                cbOnlineDiagnoseDurchfuehren.CheckedChanged += cbDiagnoseOnline_CheckedChanged;
                tpDiagnose.Controls.Add(cbOnlineDiagnoseDurchfuehren);

                cbTrace.Checked = LogManager.IsTraceEnabled;

                LanguageChangedEventReaction();

                this.Closing += DlgDiagnose_Closing;
                tvLogSettings.MouseUp += tvLogSettings_MouseUp;
                tcData.SelectedIndexChanged += tcData_SelectIndexChanged;
                this.OnlineStateChanged += DlgDiagnose_OnlineStateChanged;
                Load += DlgDiagnose_Load;
                DialogShown += DlgDiagnose_DialogShown;
                
                LogManager.TraceEnabledChanged += LogManager_TraceEnabledChanged;
                LogManager.HealthChanged += LogManager_HealthChanged;
            }
        }

        private void LogManager_HealthChanged(int countInformations, int countWarnings, int countErrors)
        {
            using (LogManager.GetTracer(log))
            {
                if (IsShown)
                {
                    tcMainTabControl.SelectedIndex = 0;
                }
            }
        }

        private void LogManager_TraceEnabledChanged(bool isTraceEnabled, bool isSizeWarning, bool isSizeError)
        {
            using (LogManager.GetTracer(log))
            {
                cbTrace.Checked = isTraceEnabled;
            }
        }

        private static readonly ILog log;
        private static readonly IDallaNorAuthorizationService UserrightService;
        private const string ProgramSettingsKey = "Software\\VB and VBA Program Settings\\PictureDB\\picdb";
        private const string PropertyEmailAddress = "EmailAddress";
        private const string PropertyUserName = "BenutzerName";

        private readonly FolderBrowserDialog saveFileDialog = new FolderBrowserDialog();
        private readonly CheckBox cbOnlineDiagnoseDurchfuehren = new CheckBox();
        private TreeNode treeNode;

        private readonly string errorfilename = LogManager.ErrorFile;


        private readonly string infofilename = LogManager.InfoFile;


        private readonly string warningfilename = LogManager.WarningFile;

        private readonly string tracefilename = LogManager.DebugFile;

        static DlgDiagnose()
        {
            log = LogManager.GetLogger(typeof(DlgDiagnose));
            LogManager.Tracer tracer = LogManager.GetTracer(log);
            try
            {
                UserrightService = com.mivenia.framework.common.Application.Instanz.GetRootService<IDallaNorAuthorizationService>();
            }
            finally
            {
                if(tracer != null) tracer.Dispose();
            }
        }

        private void DlgDiagnose_DialogShown()
        {
            using (LogManager.GetTracer(log))
            {
                if (UserrightService.CurrentUserRole != "SYSTEM")
                {
                    splitLogSettings.Panel1Collapsed = true;
                    tableLayoutPanel1.Controls.Remove(gbLoggerLevel);
                }
                else
                {
                    SetLogSettings();
                    splitLogSettings.Panel1Collapsed = false;
                    if (!tableLayoutPanel1.Controls.Contains(gbLoggerLevel))
                    {
                        tableLayoutPanel1.Controls.Add(gbLoggerLevel);
                    }
                }

                ReadFile(tracefilename, tbTrace);
                ReadFile(errorfilename, tbErrorLogfile);
                ReadFile(warningfilename, tbWarningLogfile);
                ReadFile(infofilename, tbInfoLogfile);
                SetLogfileSizes();
                Themes.Raise(Theme.Administration);
            }
        }

        private void tvLogSettings_MouseUp(object sender, MouseEventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                if(e.Button != MouseButtons.Right) return;
            
                System.Drawing.Point coordinates = new System.Drawing.Point(e.X, e.Y);
                TreeNode selectedNode = tvLogSettings.GetNodeAt(coordinates);
                if (selectedNode != null)
                {
                    treeNode = selectedNode;
                    tvLogSettings.SelectedNode = selectedNode;
                    cmsLoggerConfiguration.Show(tvLogSettings, coordinates);
                }
            }
        }

        private static void DlgDiagnose_Closing(object sender, CancelEventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                LogManager.StoreLogSettings();
            }
        }

        private void DlgDiagnose_Load(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                tbEMail.Text = EmailAddressUser;
                tbUser.Text = UserName;
                ReadFile(tracefilename, tbTrace);
                ReadFile(errorfilename, tbErrorLogfile);
                ReadFile(warningfilename, tbWarningLogfile);
                ReadFile(infofilename, tbInfoLogfile);

                SenderReset();
            }
        }

        private void SetLogSettings()
        {
            using (LogManager.GetTracer(log))
            {
                tvLogSettings.Nodes.Clear();
                Assembly thisExe = Assembly.GetExecutingAssembly();
                var namespaces = NamespaceInformation.GetAllClasses("com.mivenia.", thisExe);
                foreach (string name in namespaces)
                    AddTreeNode(name, tvLogSettings.Nodes);
                SetNodeImages(tvLogSettings.Nodes);
            }
        }

        #endregion

        #region UI Reactions 
        private void cbDiagnoseOnline_CheckedChanged(object sender, EventArgs e)
        {
            bool isChecked = cbOnlineDiagnoseDurchfuehren.Checked;
            if (isChecked)
            {
                tcData.TabPages.Remove(tpOnlineDiagnose);
                tbOnlineDiagnose.Clear();
            }
            else if (!tcData.TabPages.Contains(tpOnlineDiagnose))
            {
                tcData.TabPages.Add(tpOnlineDiagnose);
            }

            tableLayoutPanel2.SuspendLayout();
            tblSend.SuspendLayout();
            if (isChecked)
            {
                tableLayoutPanel2.RowStyles[5].Height = 40f;
                if (btnSendenSpeichern.Parent != tableLayoutPanel2)
                {
                    tableLayoutPanel2.Controls.Add(btnSendenSpeichern, 0, 5);
                }
            }
            else
            {
                if (btnSendenSpeichern.Parent != tblSend)
                {
                    tblSend.Controls.Add(btnSendenSpeichern, 1, 0);
                }
                tableLayoutPanel2.RowStyles[5].Height = 0f;
            }
            tblSend.ResumeLayout(true);
            tableLayoutPanel2.ResumeLayout(true);

            chkIncludeLogs.Visible = !isChecked;
            tpConfigure.Text = isChecked ? "Anregung / Wunsch" : ResourceManager.GetLabel("ICONS-CAPTION_DLGDIAGNOSE_HINT");
            lblDescription.Text = isChecked ? "Bitte beschreiben Sie Ihre Anregung:" : ResourceManager.GetLabel("ICONS-CAPTION_DLGDIAGNOSE_MESSAGE");
            lblSpecialNote.Text = isChecked ? "Zusätzliche Angaben:" : ResourceManager.GetLabel("ICONS-CAPTION_DLGDIAGNOSE_DATA_WILL_BE_SEND");
            DlgDiagnose_OnlineStateChanged(IsOnline);
        }

        private void DlgDiagnose_OnlineStateChanged(bool bIsOnline)
        {
            using (LogManager.GetTracer(log))
            {
                log.Info("Online: " + bIsOnline.ToString());
                if (cbOnlineDiagnoseDurchfuehren.Checked)
                {
                    btnSendenSpeichern.Text = bIsOnline ? "Absenden" : "Speichern";
                    ControlHelper.HelpText(btnSendenSpeichern, "Sendet die Anregung ab oder speichert sie als Datei");
                    return;
                }
                if (bIsOnline)
                {
                    SetTooltip(btnSendenSpeichern, "Online-Diagnose durchführen und absenden");
                    btnSendenSpeichern.Text = ResourceManager.GetLabel("ICONS-CAPTION_DIAGNOSE_DURCHFUEHREN");
                    return;
                }
                SetTooltip(btnSendenSpeichern, "Online-Diagnose ist auch ohne vorhandene Verbindung zum Internet möglich");
                btnSendenSpeichern.Text = ResourceManager.GetLabel("ICONS-CAPTION_DIAGNOSE_SAVE");
            }
        }

        private void SetLogfileSizes()
        {
            using (LogManager.GetTracer(log))
            {
                bool isCriticalSize = false;
                bool isErrorSize = false;
                long error;
                LogManager.GetFileSize(LogManager.Logfiles.Error, out error, ref isCriticalSize, ref isErrorSize);
                long debug;
                LogManager.GetFileSize(LogManager.Logfiles.Trace,out debug, ref isCriticalSize, ref isErrorSize);
                long warn;
                LogManager.GetFileSize(LogManager.Logfiles.Warning,out warn, ref isCriticalSize, ref isErrorSize);
                long framework;
                LogManager.GetFileSize(LogManager.Logfiles.Information,out framework, ref isCriticalSize, ref isErrorSize);
                long mivenia;
                LogManager.GetFileSize(LogManager.Logfiles.MiveniaTrace,out mivenia, ref isCriticalSize, ref isErrorSize);

                tblLogfiles.SuspendLayout();
                tblLogfiles.Controls.Remove(picWarning);
                tblLogfiles.Controls.Remove(picError);
                tblLogfiles.Controls.Remove(picInfo);
                picWarning.Visible = isCriticalSize && !isErrorSize;
                picError.Visible = isErrorSize;
                picInfo.Visible = !isCriticalSize && !isErrorSize;
                if (picWarning.Visible)
                {
                    tblLogfiles.Controls.Add(picWarning,0,0);
                }
                if (picError.Visible)
                {
                    tblLogfiles.Controls.Add(picError,1,0);
                }
                if (picInfo.Visible)
                {
                    tblLogfiles.Controls.Add(picInfo,2,0);
                }
                lblMessageSizes.Text = ResourceManager.GetMessage("DIAGNOSE-ERROR-FILE-SIZES", framework, mivenia, error, warn, debug);
                tblLogfiles.ResumeLayout();
            }
        }


        private void tcData_SelectIndexChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                if(cbOnlineDiagnoseDurchfuehren.Checked) return;
                if(tcData.SelectedTab != tpOnlineDiagnose) return;

                using(Suspender.ShowSandTimer(this))
                {
                    tbOnlineDiagnose.Text = CreateNewTraceLogContent();
                }
            }
        }

        private void tcMainTabControl_SelectedIndexChanged(object sender, EventArgs eventArgs)
        {
            using (LogManager.GetTracer(log))
            {
                ReadFile(tracefilename, tbTrace);
                ReadFile(errorfilename, tbErrorLogfile);
                ReadFile(warningfilename, tbWarningLogfile);
                ReadFile(infofilename, tbInfoLogfile);
            }
        }

        protected override sealed void LanguageChangedEventReaction()
        {
            using (LogManager.GetTracer(log))
            {
                ResetHelpTexts();

                linkLblToTrace.Text = ResourceManager.GetLabel("ICONS-CAPTION_DIAGNOSE_TO_TRACE"); 
                lblOnlineDiagnose.Text = ResourceManager.GetLabel("ICONS-CAPTION_DIAGNOSE_ONLINE_HINT");
                cbTrace.Text = ResourceManager.GetLabel("ICONS-CAPTION_DIAGNOSE_TRACE_ON");

                tpLogSettings.Text = ResourceManager.GetLabel("ICONS-CAPTION_DIAGNOSE_LOGSETTINGS");
                tpInfoLogfile.Text = ResourceManager.GetLabel("ICONS-CAPTION_DIAGNOSE_INFO");
                tpWarningLogfile.Text = ResourceManager.GetLabel("ICONS-CAPTION_DIAGNOSE_WARNING");
                tpErrorLog.Text = ResourceManager.GetLabel("ICONS-CAPTION_DIAGNOSE_ERROR");
                tpTrace.Text = ResourceManager.GetLabel("ICONS-CAPTION_DIAGNOSE_TRACE");

                gbLogSettings.Text = ResourceManager.GetLabel("ICONS-CAPTION_DIAGNOSE_CONFIGURE");
                gbLogLevel.Text = ResourceManager.GetLabel("ICONS-CAPTION_DIAGNOSE_CONFIGURATION_DETAILS");
                gbLogInfo.Text = ResourceManager.GetLabel("ICONS-CAPTION_DIAGNOSE_DATA");
                gbLogfiles.Text = ResourceManager.GetLabel("ICONS-CAPTION_DIAGNOSE_MESSAGE");
                gbLoggerLevel.Text = ResourceManager.GetLabel("ICONS-CAPTION_DIAGNOSE_MESSAGE_DISTRIBUTION");

                if(cbLogLevel.SelectedItem != null)
                {
                    lblLoggerSelectedLevel.Text = GetLocalizedLoggerLevel(cbLogLevel.SelectedItem.ToString().ToUpper());
                }

                SetLogfileSizes();
                SenderReset();

                btnClearAllLogfiles.Text = ResourceManager.GetLabel("ICONS-CAPTION_DIAGNOSE_LAYOUT");
                tpDiagnose.Text = ResourceManager.GetLabel("ICONS-CAPTION_DIAGNOSE_SEND");
                tpSender.Text = ResourceManager.GetLabel("ICONS-LBL-TXT_DIAGNOSIS_LOGS");
                tpConfigure.Text = ResourceManager.GetLabel("ICONS-CAPTION_DLGDIAGNOSE_HINT");
                tpOnlineDiagnose.Text = ResourceManager.GetLabel("ICONS-CAPTION_DLGDIAGNOSE_MESSAGE_CONTENT");
                gbSenderDaten.Text = ResourceManager.GetLabel("ICONS-CAPTION_DLGDIAGNOSE_SENDER_DATA");
                lblSender.Text = ResourceManager.GetLabel("ICONS-CAPTION_DLGDIAGNOSE_SENDER");
                lblEMail.Text = ResourceManager.GetLabel("ICONS-CAPTION_DLGDIAGNOSE_EMAILADDRESS");
                chkAnswer.Text = ResourceManager.GetLabel("ICONS-CAPTION_DLGDIAGNOSE_REQUEST_ANSWER_YES");
                lblDescription.Text = ResourceManager.GetLabel("ICONS-CAPTION_DLGDIAGNOSE_MESSAGE");
                lblSpecialNote.Text = ResourceManager.GetLabel("ICONS-CAPTION_DLGDIAGNOSE_DATA_WILL_BE_SEND");
                chkIncludeLogs.Text = ResourceManager.GetLabel("ICONS-CAPTION_DLGDIAGNOSE_INCLUDE_LOGFILES");

                cbDiagnoseOnline_CheckedChanged(this, EventArgs.Empty);
                DlgDiagnose_OnlineStateChanged(com.mivenia.framework.common.Application.Instanz.NetworkConnectionAvailability.IsOnline);
                base.LanguageChangedEventReaction();
            }
        }

        private void ResetHelpTexts()
        {
            using (LogManager.GetTracer(log))
            {
                ControlHelper.HelpText(linkLblToTrace, ResourceManager.GetLabel("ICONS-LAB-TXT_HISTORY"));
                ControlHelper.HelpText(btnToDiagnose, ResourceManager.GetLabel("ICONS-LAB-TXT_DIAGNOSIS_DELETE_LOGS"));
                ControlHelper.HelpText(btnClearAllLogfiles, ResourceManager.GetLabel("ICONS-LAB-TXT_DIAGNOSIS_ACTIVE_LOG"));
                ControlHelper.HelpText(cbTrace, ResourceManager.GetLabel("ICONS-LAB-TXT_DIAGNOSIS_DEVELOPMENT_LOG"));
                ControlHelper.HelpText(cbLogLevel, ResourceManager.GetLabel("ICONS-LAB-TXT_DIAGNOSIS_LOG_LEVEL"));
                ControlHelper.HelpText(btnFindInfo, ResourceManager.GetLabel("ICONS-LAB-TXT_DIAGNOSIS_STORE_LOG_LEVEL"));
                ControlHelper.HelpText(btnFindWarning, ResourceManager.GetLabel("ICONS-LAB-TXT_DIAGNOSIS_DELETE_USER_LEVELS"));
                ControlHelper.HelpText(btnFindError, ResourceManager.GetLabel("ICONS-LAB-TXT_DIAGNOSIS_DELETE_DEBUG_LOG"));
                ControlHelper.HelpText(btnFindTrace, ResourceManager.GetLabel("ICONS-LAB-TXT_DIAGNOSIS_FIND_DEBUG_LOG"));
                ControlHelper.HelpText(tbUser, ResourceManager.GetLabel("ICONS-LAB-TXT_DIAGNOSIS_OPERATOR"));
                ControlHelper.HelpText(tbEMail, ResourceManager.GetLabel("ICONS-LAB-TXT_DIAGNOSIS_EMAIL"));
                ControlHelper.HelpText(tbHinweisZumFehler, ResourceManager.GetLabel("ICONS-LAB-TXT_DIAGNOSIS_ERROR_DESC"));
                ControlHelper.HelpText(tbSpecialNote, ResourceManager.GetLabel("ICONS-LAB-TXT_DIAGNOSIS_ED_ADDITIONAL_INFO"));
                ControlHelper.HelpText(btnSaveInfoLogfile, ResourceManager.GetLabel("ICONS-LAB-TXT_DIAGNOSIS_SAVE_INFOLOG"));
                ControlHelper.HelpText(btnSaveErrorLogfile, ResourceManager.GetLabel("ICONS-LAB-TXT_DIAGNOSIS_SAVE_ERRORLOG"));
                ControlHelper.HelpText(btnSaveToTrace, ResourceManager.GetLabel("ICONS-LAB-TXT_DIAGNOSIS_SAVE_DEBUGLOG"));
                ControlHelper.HelpText(btnSaveWarningLogfile, ResourceManager.GetLabel("ICONS-LAB-TXT_DIAGNOSIS_SAVE_WARNINGLOG"));
                ControlHelper.HelpText(btnClearTracelogfile, ResourceManager.GetLabel("ICONS-LAB-TXT_DIAGNOSIS_DEL_DEBUGLOG"));
                ControlHelper.HelpText(btnClearInfoLogfile, ResourceManager.GetLabel("ICONS-LAB-TXT_DIAGNOSIS_DEL_INFOLOG"));
                ControlHelper.HelpText(btnClearWarningLogfile, ResourceManager.GetLabel("ICONS-LAB-TXT_DIAGNOSIS_DEL_WARNINGLOG"));
                ControlHelper.HelpText(btnClearErrorLogfile, ResourceManager.GetLabel("ICONS-LAB-TXT_DIAGNOSIS_DEL_ERRORLOG"));
                ControlHelper.HelpText(tbFindWarning, ResourceManager.GetLabel("ICONS-LAB-TXT_DIAGNOSIS_SEARCH"));
                ControlHelper.HelpText(tbFindError, ResourceManager.GetLabel("ICONS-LAB-TXT_DIAGNOSIS_SEARCH"));
                ControlHelper.HelpText(tbFindInfo, ResourceManager.GetLabel("ICONS-LAB-TXT_DIAGNOSIS_SEARCH"));
                ControlHelper.HelpText(tbFindTrace, ResourceManager.GetLabel("ICONS-LAB-TXT_DIAGNOSIS_SEARCH"));
            }
        }

        private string CreateNewTraceLogContent()
        {
            using (LogManager.GetTracer(log))
            {
                ReadFile(tracefilename, tbTrace);
                ReadFile(errorfilename, tbErrorLogfile);
                ReadFile(warningfilename, tbWarningLogfile);
                ReadFile(infofilename, tbInfoLogfile);

                System.Text.StringBuilder tbcontent = new System.Text.StringBuilder();

                tbcontent.Append("Haupthinweis: " + System.Environment.NewLine + "Diese Datei enthält alle benötigten Informationen des ICONS-DAM!" + System.Environment.NewLine);
                tbcontent.Append("Datum      : " + System.DateTime.Now.ToShortDateString() + System.Environment.NewLine);
                tbcontent.Append("Uhrzeit    : " + System.DateTime.Now.ToShortTimeString() + System.Environment.NewLine);

                ProgramVersion programVersion = new ProgramVersion();

                String extention = (com.mivenia.core.Core.IsMiveniaIntegrated ? " (mivenia)" : " (standalone)");
                tbcontent.Append("Version: " + (Assembly.GetExecutingAssembly().GetName(false)?.ToString()) + extention + programVersion.DetailVersion + System.Environment.NewLine);

                tbcontent.Append("Benutzer: ");
                tbcontent.Append((!string.IsNullOrEmpty(tbUser.Text) ? tbUser.Text + System.Environment.NewLine : "keiner" + System.Environment.NewLine));

                tbcontent.Append("E-Mail: ");
                tbcontent.Append((!String.IsNullOrEmpty(tbEMail.Text) ? tbEMail.Text + System.Environment.NewLine : "keiner" + System.Environment.NewLine));

                tbcontent.Append(chkAnswer.Checked ? "Administrator hat Antwort erbeten." + System.Environment.NewLine : "Administrator möchte keine Antwort." + System.Environment.NewLine);

                tbcontent.Append(cbTrace.Checked ? "Fehlersuch-Protokollierung ist eingeschaltet." + System.Environment.NewLine : "Fehlersuch-Protokollierung ist ausgeschaltet." + System.Environment.NewLine);

                tbcontent.Append(chkIncludeLogs.Checked ? "Online-Diagnose hat zu diesem Meldungstext geführt." + System.Environment.NewLine + System.Environment.NewLine : "" + System.Environment.NewLine + System.Environment.NewLine);

                tbcontent.Append(!string.IsNullOrEmpty(tbHinweisZumFehler.Text) ? "Fehlerbeschreibung: " + System.Environment.NewLine + "----------------------------------" + System.Environment.NewLine + tbHinweisZumFehler.Text + System.Environment.NewLine + System.Environment.NewLine : "Fehlerbeschreibung: " + System.Environment.NewLine + "----------------------------------" + System.Environment.NewLine + "(Kein Hinweis hinterlassen)" + System.Environment.NewLine + System.Environment.NewLine);

                tbcontent.Append(!string.IsNullOrEmpty(tbSpecialNote.Text) ? "Sonstiges: " + System.Environment.NewLine + "-------------------------------" + System.Environment.NewLine + tbSpecialNote.Text + System.Environment.NewLine + System.Environment.NewLine : "Sonstiges: " + System.Environment.NewLine + "-------------------------------" + System.Environment.NewLine + "(Kein Hinweis hinterlassen)" + System.Environment.NewLine + System.Environment.NewLine);

                tbcontent.Append(!string.IsNullOrEmpty(tbErrorLogfile.Text) ? "Errorfile: " + System.Environment.NewLine + "-----------------------------" + System.Environment.NewLine + tbErrorLogfile.Text + System.Environment.NewLine + System.Environment.NewLine : "Errorfile:" + System.Environment.NewLine + "-----------------------------" + System.Environment.NewLine + "(keine Hinweise zu Ausnahmefehlern)" + System.Environment.NewLine + System.Environment.NewLine);

                tbcontent.Append(!string.IsNullOrEmpty(tbWarningLogfile.Text) ? "Warningfile: " + System.Environment.NewLine + "-------------------------------" + System.Environment.NewLine + tbWarningLogfile.Text + System.Environment.NewLine + System.Environment.NewLine : "Warningfile: " + System.Environment.NewLine + "-------------------------------" + System.Environment.NewLine + "(keine Hinweise auf auffällige Situationen)" + System.Environment.NewLine + System.Environment.NewLine);

                tbcontent.Append(!string.IsNullOrEmpty(tbInfoLogfile.Text) ? "Infofile: " + System.Environment.NewLine + "----------------------------" + System.Environment.NewLine + tbInfoLogfile.Text + System.Environment.NewLine + System.Environment.NewLine : "Infofile: " + System.Environment.NewLine + "----------------------------" + System.Environment.NewLine + "(keine Hinweise zu Informationen)" + System.Environment.NewLine + System.Environment.NewLine);

                tbcontent.Append(!string.IsNullOrEmpty(tbTrace.Text) ? "Tracefile: " + System.Environment.NewLine + "------------------------------" + System.Environment.NewLine + tbTrace.Text + System.Environment.NewLine + System.Environment.NewLine : "Tracefile: " + System.Environment.NewLine + "------------------------------" + System.Environment.NewLine + "(keine Hinweise zu Informationen)" + System.Environment.NewLine + System.Environment.NewLine);
                
                tbcontent.Append("Anwendungseinstellungen" + System.Environment.NewLine + "-----------------------------" + System.Environment.NewLine);
                tbcontent.Append(getApplicationSettings());

                return tbcontent.ToString();
            }
        }

        private static string getApplicationSettings()
        {
            using (LogManager.GetTracer(log))
            {
                System.Text.StringBuilder result = new System.Text.StringBuilder();
                try
                {
                    foreach (KeyValuePair<string, string> entry in RegistryAccessor.HKCUReadValues(ProgramSettingsKey))
                    {
                        result.AppendLine(entry.Key + ":" + entry.Value);
                    }
                }
                catch (Exception ex)
                {
                    result.AppendLine("Fehler: " + ex.Message);
                }
                result.AppendLine();

                return result.ToString();
            }
        }

        private static void ReadFile(string pathFile, TextBox destination)
        {
            using (LogManager.GetTracer(log))
            {
                destination.Text = ReadFile(pathFile);
            }
        }

        private static string ReadFile(string pathFile)
        {
            using (LogManager.GetTracer(log))
            {
                if (File.Exists(pathFile))
                {
                    using (StreamReader sr = new StreamReader(
                        new FileStream(pathFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite), System.Text.Encoding.Default))
                    {
                        return sr.ReadToEnd();
                    }
                }
                return "";
            }
        }

        
        private static void SearchText(string textToFind, TextBox txtBox)
        {
            using (LogManager.GetTracer(log))
            {
                txtBox.HideSelection = false;
                int idx = txtBox.Text.IndexOf(textToFind, txtBox.SelectionStart + txtBox.SelectionLength, StringComparison.Ordinal);
                if (idx >= 0)
                {
                    txtBox.SelectionStart = idx;
                    txtBox.SelectionLength = textToFind.Length;
                }
                else
                {
                    idx = txtBox.Text.IndexOf(textToFind, StringComparison.Ordinal);
                    if (idx >= 0)
                    {
                        txtBox.SelectionStart = idx;
                        txtBox.SelectionLength = textToFind.Length;
                    }
                    else
                    {
                        txtBox.SelectionStart = txtBox.SelectionLength = 0;
                        log.Debug("Textsuche ohne Ergebnis!");

                        string strMessage = ResourceManager.GetMessage("DIAGNOSE-MSG-NOT_FOUND", textToFind);
                        string strCaption = ResourceManager.GetLabel("ICONS-CAPTION_DIAGNOSE_SEARCH");
                        MessageService.ShowInfoBoxPlain(strCaption, strMessage);
                    }
                }
                txtBox.ScrollToCaret();
            }
        }

        private void DeleteErrorFile()
        {
            using (LogManager.GetTracer(log))
            {
                LogManager.ClearError();
                log.Info("Error-File gelöscht");
                ReadFile(errorfilename, tbErrorLogfile);
            }
        }

        private void DeleteWarningFile()
        {
            using (LogManager.GetTracer(log))
            {
                LogManager.ClearWarning();
                log.Info("Warning-File gelöscht");
                ReadFile(warningfilename, tbWarningLogfile);
            }
        }

        private void DeleteInfoFile()
        {
            using (LogManager.GetTracer(log))
            {
                LogManager.ClearInfo();
                log.Info("Info-File gelöscht");
                ReadFile(infofilename, tbInfoLogfile);
            }
        }

        private void DeleteTraceFile()
        {
            using (LogManager.GetTracer(log))
            {
                LogManager.ClearDebug();
                log.Info("Trace-File gelöscht");
                ReadFile(tracefilename, tbTrace);
            }
        }

        private void tbFindError_TextChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                btnFindError.Enabled = tbFindError.Text.Length > 0;
            }
        }

        private void tbFindWarning_TextChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                btnFindWarning.Enabled = tbFindWarning.Text.Length > 0;
            }
        }

        private void tbFindInfo_TextChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                btnFindInfo.Enabled = tbFindInfo.Text.Length > 0;
            }
        }

        private void tbFindTrace_TextChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                btnFindTrace.Enabled = tbFindTrace.Text.Length > 0;
            }
        }

        private void btnFindError_Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                SearchText(tbFindError.Text, tbErrorLogfile);
            }
        }

        private void btnFindWarning_Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                SearchText(tbFindWarning.Text, tbWarningLogfile);
            }
        }

        private void btnFindInfo_Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                SearchText(tbFindInfo.Text, tbInfoLogfile);
            }
        }

        private void btnFindTrace_Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                SearchText(tbFindTrace.Text, tbTrace);
            }
        }

        private void cmdSaveErrorFile_Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    LogManager.SaveError(saveFileDialog.SelectedPath);
                    log.Info("Errorfile erfolgreich in Ziel kopiert: " + saveFileDialog.SelectedPath);
                }
            }
        }

        private void cmdSaveWarningFile_Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    LogManager.SaveWarning(saveFileDialog.SelectedPath);
                    log.Info("Warningfile erfolgreich in Ziel kopiert: " + saveFileDialog.SelectedPath);
                }
            }
        }

        private void cmdSaveInfoFile_Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    LogManager.SaveInfo(saveFileDialog.SelectedPath);
                    log.Info("Infofile erfolgreich in Ziel kopiert: " + saveFileDialog.SelectedPath);
                }
            }
        }

        private void cmdSaveTrace_Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    LogManager.SaveDebug(saveFileDialog.SelectedPath);
                    log.Info("Tracefile erfolgreich in Ziel kopiert: " + saveFileDialog.SelectedPath);
                }
            }
        }

        private void cmdDeleteErrorFile_Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                DeleteErrorFile();
            }
        }

        private void cmdDeleteWarningFile_Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                DeleteWarningFile();
            }
        }

        private void cmdDeleteTraceFile_Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                DeleteTraceFile();
            }
        }

        private void cbLogLevel_SelectedIndexChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                if (cbLogLevel.SelectedItem != null && lblLoggerNamespace.Text != "...")
                {
                    LogManager.ConfigureLogger(lblLoggerNamespace.Text, cbLogLevel.SelectedItem.ToString());
                    SetNodeImages(tvLogSettings.Nodes);
                    lblLoggerSelectedLevel.Text = GetLocalizedLoggerLevel(cbLogLevel.SelectedItem.ToString().ToUpper());
                }
            }
        }

        /// <summary>
        /// Setzt in einem Baum aller Knoten, der in nodeStart gefunden wird und ihn komplett durchläuft, jeden Knoten auf den angegebenen level
        /// </summary>
        /// <param name="nodeStart">Der Knoten, der rekursiv bearbeitet wird. </param>
        /// <param name="level">Der zu setzende log-Level.</param>
        private static void ApplyLoggerLevelRecursive(TreeNode nodeStart, string level)
        {
            LogManager.ConfigureLogger(GetLoggerNamespaceFromNode(nodeStart), level);
            foreach (TreeNode childNode in nodeStart.Nodes)
                ApplyLoggerLevelRecursive(childNode, level);
        }

        private void tvLogSettings_AfterSelect(object sender, TreeViewEventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                lblLoggerNamespace.Text = GetLoggerNamespaceFromNode(tvLogSettings.SelectedNode);
                // korrespondierendes Element in der Combobox finden
                switch (tvLogSettings.SelectedNode.SelectedImageIndex)
                {
                    case 5: // ERROR
                        cbLogLevel.Text = "ERROR";
                        break;
                    case 4: // WARN
                        cbLogLevel.Text = "WARN";
                        break;
                    case 3: // DEBUG
                        cbLogLevel.Text = "DEBUG";
                        break;
                    case 2: // INFO
                        cbLogLevel.Text = "INFO";
                        break;
                    default:
                        cbLogLevel.Text = "";
                        break;
                }
            }
        }

        /// <summary>
        /// Liefert den Namespace aus den Nodes mit einem Punkt voneinander abgegrenzt
        /// </summary>
        /// <param name="tn"></param>
        /// <returns></returns>
        private static string GetLoggerNamespaceFromNode(TreeNode tn)
        {
            string nameSpace = tn.Text;
            while (tn.Parent != null)
            {
                TreeNode parentNode = tn.Parent; // Baumknoten nach oben gehen
                tn = parentNode;
                nameSpace = tn.Text + "." + nameSpace;
            }
            return nameSpace;
        }

        private static string GetLocalizedLoggerLevel(string level)
        {
            using (LogManager.GetTracer(log))
            {
                string res;
                switch (level)
                {
                    case "ERROR":
                        res = ResourceManager.GetLabel("ICONS-CB-TXT_DIAGNOSIS_LOGLEVEL_ERROR");
                        break;
                    case "WARN":
                        res = ResourceManager.GetLabel("ICONS-CB-TXT_DIAGNOSIS_LOGLEVEL_WARN");
                        break;
                    case "DEBUG":
                        res = ResourceManager.GetLabel("ICONS-CB-TXT_DIAGNOSIS_LOGLEVEL_DEBUG");
                        break;
                    case "INFO":
                        res = ResourceManager.GetLabel("ICONS-CB-TXT_DIAGNOSIS_LOGLEVEL_INFO");
                        break;
                    default:
                        res = ResourceManager.GetLabel("ICONS-LAB-TXT_DIAGNOSIS_NEUTRAL");
                        break;
                }
                return res;
            }
        }

        private static void SetNodeImages(IEnumerable tnc)
        {
            using (LogManager.GetTracer(log))
            {
                foreach (TreeNode tn in tnc)
                {
                    string loglevel = LogManager.GetLoggerLevel(GetLoggerNamespaceFromNode(tn));

                    int imageIndex;
                    switch (loglevel.ToUpper())
                    {
                        case "ERROR":
                            imageIndex = 5;
                            break;
                        case "WARN":
                            imageIndex = 4;
                            break;
                        case "DEBUG":
                            imageIndex = 3;
                            break;
                        case "INFO":
                            imageIndex = 2;
                            break;
                        default:
                            imageIndex = 0;
                            break;
                    }
                    if (tn.Nodes.Count == 0)
                    {
                        if (imageIndex == 0)
                        {
                            tn.ImageIndex = 1;
                            tn.SelectedImageIndex = 1;
                        }
                        else
                        {
                            tn.ImageIndex = imageIndex;
                            tn.SelectedImageIndex = imageIndex;
                            tn.ToolTipText =GetLocalizedLoggerLevel(loglevel.ToUpper());
                        }
                    }
                    else
                    {
                       if (imageIndex == 0)
                        {
                            tn.ImageIndex = 0;
                            tn.SelectedImageIndex = 0;
                        }
                        else
                        {
                            tn.ImageIndex = imageIndex;
                            tn.SelectedImageIndex = imageIndex;
                            tn.ToolTipText = GetLocalizedLoggerLevel(loglevel.ToUpper());
                        }
                        SetNodeImages(tn.Nodes);
                    }
                }
            }
        }

        private static void AddTreeNode(string cls, TreeNodeCollection tnc)
        {
            using (LogManager.GetTracer(log))
            {
                if (cls.Length == 0) return;

                string nodeName = cls;
                string[] parts = cls.Split('.');
                if (parts.Length > 1)
                {
                    nodeName = parts[0];
                }

                TreeNode node = FindTreeNode(tnc, nodeName);
                if (node != null)
                {
                    if (parts.Length > 1)
                    {
                        AddTreeNode(cls.Substring(nodeName.Length + 1), node.Nodes);
                    }
                }
                else
                {
                    node = tnc.Add(nodeName);
                    if (parts.Length > 1)
                    {
                        AddTreeNode(cls.Substring(nodeName.Length + 1), node.Nodes);
                    }
                }
            }
        }

        private static TreeNode FindTreeNode(IEnumerable tnc, string name)
        {
            using (LogManager.GetTracer(log))
            {
                foreach (TreeNode tn in tnc)
                {
                    if (tn.Text == name) return tn;
                }
                return null;
            }
        }
        #endregion

        #region Sender
        private void cbTrace_CheckedChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                SenderReset();
            }
        }

        private void SenderReset()
        {
            LogManager.IsTraceEnabled = cbTrace.Checked;
            string traceState = cbTrace.Checked ? ResourceManager.GetLabel("ICONS-LAB-TXT_DIAGNOSIS_TRACELOG_ACTIV") : ResourceManager.GetLabel("ICONS-LAB-TXT_DIAGNOSIS_TRACELOG_NOTACTIV");
            lblTracesenderDescription.Text = traceState + System.Environment.NewLine + System.Environment.NewLine + ResourceManager.GetLabel("ICONS-LAB-TXT_DIAGNOSIS_TRACELOG_NOTACTIV_HINT") + System.Environment.NewLine + System.Environment.NewLine + ResourceManager.GetLabel("ICONS-LAB-TXT_DIAGNOSIS_TRACELOG_NOT_SENDED");
        }

        private void cmdDeleteInfoFile_Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                DeleteInfoFile();
            }
        }

        private void btnClearAllLogfiles_Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                DeleteErrorFile();
                DeleteInfoFile();
                DeleteTraceFile();
                DeleteWarningFile();
                LogManager.ClearMiveniaLogfile();
                SetLogfileSizes();
            }
        }

        private void btnToDiagnose_Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                tcMainTabControl.SelectedIndex = tcMainTabControl.TabCount - 1;
            }
        }

        private void btnSendenSpeichern_Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                if (cbOnlineDiagnoseDurchfuehren.Checked)
                {
                    if (SendFeatureRequest())
                    {
                        MessageService.ShowInfoBoxPlain("Anregung / Wunsch", IsOnline ? "Ihre Anregung wurde versendet." : "Ihre Anregung wurde gespeichert.");
                    }
                    return;
                }

                bool success = IsOnline ? SendOnlineDiagnose() : SaveDiagnoseLocally();
                if (!success) return;

                if (IsOnline)
                {
                    if (chkAnswer.Checked)
                    {
                        MessageService.ShowInfoBox("Online-Diagnose", "Die Diagnose wurde versendet. Sie erhalten eine Antwort.");
                        return;
                    }
                    MessageService.ShowInfoBox("Online-Diagnose", "Die Diagnose wurde versendet.");
                    return;
                }
                MessageService.ShowInfoBox("ICONS-CAPTION_DIAGNOSE_SAVE_LOCAL", "Die Diagnose wurde gespeichert.");
            }
        }

        private bool SendFeatureRequest()
        {
            if (string.IsNullOrWhiteSpace(tbHinweisZumFehler.Text))
            {
                MessageService.ShowInfoBoxPlain("Anregung / Wunsch", "Bitte beschreiben Sie Ihre Anregung:");
                tcData.SelectedTab = tpConfigure;
                tbHinweisZumFehler.Focus();
                return false;
            }

            if (chkAnswer.Checked && string.IsNullOrWhiteSpace(tbEMail.Text) || !string.IsNullOrEmpty(tbEMail.Text) && !Mailer.IsEmail(tbEMail.Text))
            {
                MessageService.ShowInfoBoxPlain("E-Mail-Adresse", "Bitte geben Sie eine gültige E-Mail-Adresse an.");
                tcData.SelectedTab = tpSender;
                tbEMail.Focus();
                return false;
            }

            EmailAddressUser = tbEMail.Text;
            UserName = tbUser.Text;

            string request = tbHinweisZumFehler.Text + System.Environment.NewLine + System.Environment.NewLine + "Sonstiges:" + System.Environment.NewLine + tbSpecialNote.Text;

            try
            {
                if (IsOnline)
                {
                    using (Suspender.ShowSandTimer(this))
                    {
                        SupportMail.SendFeatureRequest(request, tbUser.Text, tbEMail.Text, chkAnswer.Checked);
                    }
                    return true;
                }

                using (SaveFileDialog dialog = new SaveFileDialog())
                {
                    dialog.Title = "Speichern";
                    dialog.Filter = "Textdateien (*.txt)|*.txt";
                    dialog.FileName = "Anregung.txt";
                    if (dialog.ShowDialog(this) != DialogResult.OK) return false;

                    File.WriteAllText(dialog.FileName, "Anregung / Wunsch" + System.Environment.NewLine + "Absender: " + tbUser.Text + System.Environment.NewLine + "E-Mail-Adresse: " + tbEMail.Text + System.Environment.NewLine + "Antwort erbeten: " + (chkAnswer.Checked ? "ja" : "nein") + System.Environment.NewLine + System.Environment.NewLine + request, System.Text.Encoding.UTF8);
                    return true;
                }
            }
            catch (Exception ex)
            {
                MessageService.ShowErrorBoxPlain("Fehler beim Speichern", "Die Anregung konnte nicht verarbeitet werden: " + ex.Message);
                return false;
            }
        }

        private bool SendOnlineDiagnose()
        {
            using (LogManager.GetTracer(log))
            {
                using (Suspender.ShowSandTimer(this))
                {
                    if (string.IsNullOrEmpty(tbEMail.Text) && chkAnswer.Checked)
                    {
                        MessageService.ShowInfoBoxPlain("E-Mail-Adresse", "Bitte geben Sie eine E-Mail-Adresse an, damit wir Ihnen antworten können.");
                        return false;
                    }
                    if (!string.IsNullOrEmpty(tbEMail.Text) && !Mailer.IsEmail(tbEMail.Text))
                    {
                        MessageService.ShowInfoBoxPlain("Ungültige E-Mail-Adresse", "Die angegebene E-Mail-Adresse ist ungültig.");
                        return false;
                    }

                    tbOnlineDiagnose.Text = CreateNewTraceLogContent();
                    EmailAddressUser = tbEMail.Text;
                    UserName = tbUser.Text;
                    if (string.IsNullOrEmpty(tbHinweisZumFehler.Text))
                    {
                        tbHinweisZumFehler.Text = "(keine Beschreibung)";
                    }

                    string tmpFile = Path.GetTempFileName();
                    try
                    {
                        Compressor.CompressContentToFile(tbOnlineDiagnose.Text, LogManager.MiveniaTraceFile, tmpFile);
                        SupportMail.Send("Diagnose-Bericht", tbHinweisZumFehler.Text, tbUser.Text, tbEMail.Text, chkAnswer.Checked, chkIncludeLogs.Checked, tmpFile);
                    }
                    catch (Exception ex)
                    {
                        MessageService.ShowErrorBoxPlain("Fehler", "Die Diagnose konnte nicht versendet werden: " + ex.Message);
                        SaveTempFileLocally(tmpFile);
                        return false;
                    }
                    finally
                    {
                        if (File.Exists(tmpFile))
                        {
                            File.Delete(tmpFile);
                        }
                    }
                    return true;
                }
            }
        }

        private bool SaveTempFileLocally(string tmpFile)
        {
            using (LogManager.GetTracer(log))
            {
                saveFileDialog.Description = ResourceManager.GetLabel("ICONS-CAPTION_DIAGNOSE_SELECT_FOLDER");
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    string fileName = Path.GetFileName(tmpFile);
                    try
                    {
                        if (saveFileDialog != null && fileName != null)
                        {
                            string destination = Path.Combine(saveFileDialog.SelectedPath, fileName);
                            if (File.Exists(destination))
                            {
                                File.Delete(destination);
                            }
                            File.Move(tmpFile, destination);
                            return true;
                        }
                        throw new Exception("Kein Zielverzeichnis angegeben");
                    }
                    catch (Exception ex)
                    {
                        log.Error("Fehler beim Speichern der Diagnosedatei: " + ex.Message);
                        string strCaption = ResourceManager.GetLabel("ICONS-CAPTION_DIAGNOSE_SAVE_LOCAL");
                        string strMessage = ResourceManager.GetMessage("DIAGNOSE-MSG-FILE_NOT_SAVED", fileName);
                        MessageService.ShowWarningBoxPlain(strCaption, strMessage);
                    }
                }
                return false;
            }
        }

        private bool SaveDiagnoseLocally()
        {
            using (LogManager.GetTracer(log))
            {
                saveFileDialog.Description = "Bitte wählen Sie das Zielverzeichnis für die Diagnosedatei";
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    string tmpFile = Path.GetTempFileName();
                    Compressor.CompressContentToFile(tbOnlineDiagnose.Text, LogManager.MiveniaTraceFile, tmpFile);
                    string destination = saveFileDialog.SelectedPath + "\\Diagnose.zip";
                    if (File.Exists(destination))
                    {
                        try
                        {
                            File.Delete(destination);
                        }
                        catch (Exception ex)
                        {
                            log.Error("Fehler beim Speichern der Diagnosedatei: " + ex.Message);
                            string strCaption = ResourceManager.GetLabel("ICONS-CAPTION_DIAGNOSE_SAVE_LOCAL");
                            string strMessage = ResourceManager.GetMessage("DIAGNOSE-MSG-FILE_NOT_SAVED", destination);
                            MessageService.ShowWarningBoxPlain(strCaption, strMessage);
                            return false;
                        }
                    }
                    try
                    {
                        File.Move(tmpFile, destination);
                    }
                    catch (Exception ex)
                    {
                        log.Error("Fehler beim Speichern der Diagnosedatei: " + ex.Message);
                        string strCaption = ResourceManager.GetLabel("ICONS-CAPTION_DIAGNOSE_SAVE_LOCAL");
                        string strMessage = ResourceManager.GetMessage("DIAGNOSE-MSG-FILE_NOT_SAVED", destination);
                        MessageService.ShowWarningBoxPlain(strCaption, strMessage);
                        return false;
                    }
                    return true;
                }
                return false;
            }
        }

        private void cmdResetLoggerconfiguration_Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                foreach (TreeNode child in tvLogSettings.Nodes)
                    ApplyLoggerLevelRecursive(child, "null");
                LogManager.ClearLogsettingsFile(false);
                SetNodeImages(tvLogSettings.Nodes);
            }
        }

        private void cmdSetLoggerErrorLevel_Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                ApplyLoggerLevelRecursive(treeNode, "ERROR");
                SetNodeImages(tvLogSettings.Nodes);
                LogManager.StoreLogSettings();
            }
        }

        private void cmdSetLoggerWarnLevel_Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                ApplyLoggerLevelRecursive(treeNode, "WARN");
                SetNodeImages(tvLogSettings.Nodes);
                LogManager.StoreLogSettings();
            }
        }

        private void cmdSetLoggerDebugLevel_Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                ApplyLoggerLevelRecursive(treeNode, "DEBUG");
                SetNodeImages(tvLogSettings.Nodes);
                LogManager.StoreLogSettings();
            }
        }

        private void cmdSetLoggerInfoLevel_Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                ApplyLoggerLevelRecursive(treeNode, "INFO");
                SetNodeImages(tvLogSettings.Nodes);
                LogManager.StoreLogSettings();
            }
        }

        private void cmdSetLoggerUndefLevel_Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                ApplyLoggerLevelRecursive(treeNode, "");
                SetNodeImages(tvLogSettings.Nodes);
                LogManager.StoreLogSettings();
            }
        }

        private void btnResetOwnLoggerLevel_Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                ApplyLoggerLevelRecursive(treeNode, "null");
                SetNodeImages(tvLogSettings.Nodes);
                LogManager.StoreLogSettings();
            }
        }

        private void miShowConfiguration_Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                string loggerConfiguration = LogManager.LogSettingFileName;
                if (!string.IsNullOrEmpty(loggerConfiguration) && File.Exists(loggerConfiguration))
                {
                    string strCaption = ResourceManager.GetLabel("ICONS-CAPTION_DIAGNOSE_HINT");
                    string strMessage = ResourceManager.GetMessage("DIAGNOSE-MSG-LOGGER_CONFIG_NOTE", ReadFile(loggerConfiguration));
                    MessageService.ShowInfoBoxPlain(strCaption, strMessage);
                    return;
                }
                MessageService.ShowInfoBox("ICONS-CAPTION_DIAGNOSE_HINT", "Bis jetzt wurde keine Logging-Konfiguration angelegt.");
            }
        }

        private void linkLblToTrace_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                tcMainTabControl.SelectedTab = tpTrace;
            }
        }

        #endregion

        #region Designer
        private IContainer components;
        private TabControl tcMainTabControl;
        private TabPage tpErrorLog;
        private TextBox tbErrorLogfile;
        private TabPage tpWarningLogfile;
        private TextBox tbWarningLogfile;
        private TabPage tpInfoLogfile;
        private TextBox tbInfoLogfile;
        private TabPage tpTrace;
        private TextBox tbTrace;
        private Button btnFindError;
        private TextBox tbFindError;
        private Button btnSaveErrorLogfile;
        private Button btnClearErrorLogfile;
        private Button btnFindWarning;
        private TextBox tbFindWarning;
        private Button btnSaveWarningLogfile;
        private Button btnClearWarningLogfile;
        private Button btnFindInfo;
        private TextBox tbFindInfo;
        private Button btnSaveInfoLogfile;
        private Button btnClearInfoLogfile;
        private Button btnFindTrace;
        private TextBox tbFindTrace;
        private Button btnSaveToTrace;
        private Button btnClearTracelogfile;
        private TabPage tpLogSettings;
        private GroupBox gbLogInfo;
        private GroupBox gbLoggerLevel;
        private CheckBox cbTrace;
        private GroupBox gbLogSettings;
        private GroupBox gbLogLevel;
        private ComboBox cbLogLevel;
        private Label lblLoggerNamespace;
        private TreeView tvLogSettings;
        private ImageList ilLogLevels;
        private GroupBox gbLogfiles;
        private TabPage tpDiagnose;
        private TabControl tcData;
        private TabPage tpSender;
        private GroupBox gbSenderDaten;
        private CheckBox chkAnswer;
        private TextBox tbEMail;
        private TextBox tbUser;
        private Label lblEMail;
        private Label lblSender;
        private TabPage tpConfigure;
        private TableLayoutPanel tableLayoutPanel2;
        private CheckBox chkIncludeLogs;
        private Label lblDescription;
        private TextBox tbSpecialNote;
        private TextBox tbHinweisZumFehler;
        private Label lblSpecialNote;
        private TabPage tpOnlineDiagnose;
        private Label lblOnlineDiagnose;
        private TextBox tbOnlineDiagnose;
        private Label lblLoggerSelectedLevel;
        private Label lblTracesenderDescription;
        private Button btnToDiagnose;
        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel tblTrace;
        private TableLayoutPanel tblSend;
        private Button btnSendenSpeichern;
        private TableLayoutPanel tblLogfileInfo;
        private TableLayoutPanel tblLogfiles;
        private Label lblMessageSizes;
        private PictureBox picWarning;
        private PictureBox picError;
        private PictureBox picInfo;
        private TableLayoutPanel tblOnlineDiagnose;
        private ContextMenuStrip cmsLoggerConfiguration;
        private ToolStripMenuItem miResetAllLevels;
        private ToolStripMenuItem miSetLevel;
        private ToolStripMenuItem miLevelError;
        private ToolStripMenuItem miLevelWarn;
        private ToolStripMenuItem miLevelDebug;
        private ToolStripMenuItem miLevelInfo;
        private ToolStripMenuItem miShowConfiguration;
        private ToolStripMenuItem miLevelUndefined;
        private ToolStripMenuItem miResetOwnLevel;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator2;
        private SplitContainer splitLogSettings;
        private Button btnClearAllLogfiles;
        private LinkLabel linkLblToTrace;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new com.mivenia.framework.gui.Properties.PlaceholderResourceManager(typeof(DlgDiagnose));
            this.tcMainTabControl = new TabControl();
            this.tpLogSettings = new TabPage();
            this.splitLogSettings = new SplitContainer();
            this.gbLogSettings = new GroupBox();
            this.gbLogLevel = new GroupBox();
            this.cbLogLevel = new ComboBox();
            this.lblLoggerNamespace = new Label();
            this.tvLogSettings = new TreeView();
            this.ilLogLevels = new ImageList(this.components);
            this.gbLogInfo = new GroupBox();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.gbLoggerLevel = new GroupBox();
            this.lblLoggerSelectedLevel = new Label();
            this.tblTrace = new TableLayoutPanel();
            this.btnToDiagnose = new Button();
            this.cbTrace = new CheckBox();
            this.linkLblToTrace = new LinkLabel();
            this.gbLogfiles = new GroupBox();
            this.tblLogfileInfo = new TableLayoutPanel();
            this.lblTracesenderDescription = new Label();
            this.tblLogfiles = new TableLayoutPanel();
            this.picWarning = new PictureBox();
            this.picError = new PictureBox();
            this.lblMessageSizes = new Label();
            this.picInfo = new PictureBox();
            this.btnClearAllLogfiles = new Button();
            this.tpInfoLogfile = new TabPage();
            this.btnFindInfo = new Button();
            this.tbFindInfo = new TextBox();
            this.tbInfoLogfile = new TextBox();
            this.btnSaveInfoLogfile = new Button();
            this.btnClearInfoLogfile = new Button();
            this.tpErrorLog = new TabPage();
            this.btnFindError = new Button();
            this.tbFindError = new TextBox();
            this.tbErrorLogfile = new TextBox();
            this.btnSaveErrorLogfile = new Button();
            this.btnClearErrorLogfile = new Button();
            this.tpWarningLogfile = new TabPage();
            this.btnFindWarning = new Button();
            this.tbFindWarning = new TextBox();
            this.tbWarningLogfile = new TextBox();
            this.btnSaveWarningLogfile = new Button();
            this.btnClearWarningLogfile = new Button();
            this.tpTrace = new TabPage();
            this.btnFindTrace = new Button();
            this.tbFindTrace = new TextBox();
            this.tbTrace = new TextBox();
            this.btnSaveToTrace = new Button();
            this.btnClearTracelogfile = new Button();
            this.tpDiagnose = new TabPage();
            this.tcData = new TabControl();
            this.tpSender = new TabPage();
            this.gbSenderDaten = new GroupBox();
            this.chkAnswer = new CheckBox();
            this.tbEMail = new TextBox();
            this.tbUser = new TextBox();
            this.lblEMail = new Label();
            this.lblSender = new Label();
            this.tpConfigure = new TabPage();
            this.tableLayoutPanel2 = new TableLayoutPanel();
            this.chkIncludeLogs = new CheckBox();
            this.lblDescription = new Label();
            this.tbSpecialNote = new TextBox();
            this.tbHinweisZumFehler = new TextBox();
            this.lblSpecialNote = new Label();
            this.tpOnlineDiagnose = new TabPage();
            this.tblOnlineDiagnose = new TableLayoutPanel();
            this.tblSend = new TableLayoutPanel();
            this.lblOnlineDiagnose = new Label();
            this.btnSendenSpeichern = new Button();
            this.tbOnlineDiagnose = new TextBox();
            this.cmsLoggerConfiguration = new ContextMenuStrip(this.components);
            this.miShowConfiguration = new ToolStripMenuItem();
            this.miSetLevel = new ToolStripMenuItem();
            this.miLevelError = new ToolStripMenuItem();
            this.miLevelWarn = new ToolStripMenuItem();
            this.miLevelDebug = new ToolStripMenuItem();
            this.miLevelInfo = new ToolStripMenuItem();
            this.miLevelUndefined = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.miResetOwnLevel = new ToolStripMenuItem();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.miResetAllLevels = new ToolStripMenuItem();
            this.tcMainTabControl.SuspendLayout();
            this.tpLogSettings.SuspendLayout();
            this.splitLogSettings.Panel1.SuspendLayout();
            this.splitLogSettings.Panel2.SuspendLayout();
            this.splitLogSettings.SuspendLayout();
            this.gbLogSettings.SuspendLayout();
            this.gbLogLevel.SuspendLayout();
            this.gbLogInfo.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.gbLoggerLevel.SuspendLayout();
            this.tblTrace.SuspendLayout();
            this.gbLogfiles.SuspendLayout();
            this.tblLogfileInfo.SuspendLayout();
            this.tblLogfiles.SuspendLayout();
            ((ISupportInitialize)(this.picWarning)).BeginInit();
            ((ISupportInitialize)(this.picError)).BeginInit();
            ((ISupportInitialize)(this.picInfo)).BeginInit();
            this.tpInfoLogfile.SuspendLayout();
            this.tpErrorLog.SuspendLayout();
            this.tpWarningLogfile.SuspendLayout();
            this.tpTrace.SuspendLayout();
            this.tpDiagnose.SuspendLayout();
            this.tcData.SuspendLayout();
            this.tpSender.SuspendLayout();
            this.gbSenderDaten.SuspendLayout();
            this.tpConfigure.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tpOnlineDiagnose.SuspendLayout();
            this.tblOnlineDiagnose.SuspendLayout();
            this.tblSend.SuspendLayout();
            this.cmsLoggerConfiguration.SuspendLayout();
            this.SuspendLayout();
            // 
            // tcMainTabControl
            // 
            this.tcMainTabControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tcMainTabControl.Controls.Add(this.tpLogSettings);
            this.tcMainTabControl.Controls.Add(this.tpInfoLogfile);
            this.tcMainTabControl.Controls.Add(this.tpErrorLog);
            this.tcMainTabControl.Controls.Add(this.tpWarningLogfile);
            this.tcMainTabControl.Controls.Add(this.tpTrace);
            this.tcMainTabControl.Controls.Add(this.tpDiagnose);
            this.tcMainTabControl.Location = new Point(12, 12);
            this.tcMainTabControl.Name = "tcMainTabControl";
            this.tcMainTabControl.SelectedIndex = 0;
            this.tcMainTabControl.Size = new Size(846, 436);
            this.tcMainTabControl.TabIndex = 2;
            this.tcMainTabControl.SelectedIndexChanged += new EventHandler(this.tcMainTabControl_SelectedIndexChanged);
            // 
            // tpLogSettings
            // 
            this.tpLogSettings.BackColor = SystemColors.Control;
            this.tpLogSettings.Controls.Add(this.splitLogSettings);
            this.tpLogSettings.Location = new Point(4, 22);
            this.tpLogSettings.Name = "tpLogSettings";
            this.tpLogSettings.Size = new Size(838, 410);
            this.tpLogSettings.TabIndex = 5;
            this.tpLogSettings.Text = "ICONS-CAPTION_DIAGNOSE_INIT";
            // 
            // splitLogSettings
            // 
            this.splitLogSettings.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.splitLogSettings.Location = new Point(3, 3);
            this.splitLogSettings.Name = "splitLogSettings";
            this.splitLogSettings.Panel1.Controls.Add(this.gbLogSettings);
            this.splitLogSettings.Panel2.Controls.Add(this.gbLogInfo);
            this.splitLogSettings.Size = new Size(832, 404);
            this.splitLogSettings.SplitterDistance = 469;
            this.splitLogSettings.TabIndex = 5;
            // 
            // gbLogSettings
            // 
            this.gbLogSettings.BackColor = SystemColors.Control;
            this.gbLogSettings.Controls.Add(this.gbLogLevel);
            this.gbLogSettings.Controls.Add(this.tvLogSettings);
            this.gbLogSettings.Dock = DockStyle.Fill;
            this.gbLogSettings.Location = new Point(0, 0);
            this.gbLogSettings.Name = "gbLogSettings";
            this.gbLogSettings.Size = new Size(469, 404);
            this.gbLogSettings.TabIndex = 3;
            this.gbLogSettings.TabStop = false;
            this.gbLogSettings.Text = "Logger";
            // 
            // gbLogLevel
            // 
            this.gbLogLevel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.gbLogLevel.Controls.Add(this.cbLogLevel);
            this.gbLogLevel.Controls.Add(this.lblLoggerNamespace);
            this.gbLogLevel.Location = new Point(6, 332);
            this.gbLogLevel.Name = "gbLogLevel";
            this.gbLogLevel.Size = new Size(456, 57);
            this.gbLogLevel.TabIndex = 2;
            this.gbLogLevel.TabStop = false;
            this.gbLogLevel.Text = "Log-Level";
            // 
            // cbLogLevel
            // 
            this.cbLogLevel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.cbLogLevel.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbLogLevel.FormattingEnabled = true;
            this.cbLogLevel.Items.AddRange(new object[] {
            "",
            "INFO",
            "DEBUG",
            "WARN",
            "ERROR"});
            this.cbLogLevel.Location = new Point(11, 25);
            this.cbLogLevel.Name = "cbLogLevel";
            this.cbLogLevel.Size = new Size(118, 21);
            this.cbLogLevel.TabIndex = 1;
            this.cbLogLevel.SelectedIndexChanged += new EventHandler(this.cbLogLevel_SelectedIndexChanged);
            // 
            // lblLoggerNamespace
            // 
            this.lblLoggerNamespace.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.lblLoggerNamespace.AutoSize = true;
            this.lblLoggerNamespace.Location = new Point(135, 29);
            this.lblLoggerNamespace.Name = "lblLoggerNamespace";
            this.lblLoggerNamespace.Size = new Size(16, 13);
            this.lblLoggerNamespace.TabIndex = 12;
            this.lblLoggerNamespace.Text = "...";
            // 
            // tvLogSettings
            // 
            this.tvLogSettings.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tvLogSettings.BorderStyle = BorderStyle.None;
            this.tvLogSettings.ImageIndex = 0;
            this.tvLogSettings.ImageList = this.ilLogLevels;
            this.tvLogSettings.Location = new Point(6, 19);
            this.tvLogSettings.Name = "tvLogSettings";
            this.tvLogSettings.SelectedImageIndex = 0;
            this.tvLogSettings.ShowNodeToolTips = true;
            this.tvLogSettings.Size = new Size(456, 307);
            this.tvLogSettings.TabIndex = 1;
            this.tvLogSettings.AfterSelect += new TreeViewEventHandler(this.tvLogSettings_AfterSelect);
            // 
            // ilLogLevels
            // 
            for (int i = 0; i < 6; i++) this.ilLogLevels.Images.Add(new Bitmap(16, 16));
            this.ilLogLevels.TransparentColor = Color.Transparent;
            this.ilLogLevels.Images.SetKeyName(0, "Namespace");
            this.ilLogLevels.Images.SetKeyName(1, "Class");
            this.ilLogLevels.Images.SetKeyName(2, "Info");
            this.ilLogLevels.Images.SetKeyName(3, "Debug");
            this.ilLogLevels.Images.SetKeyName(4, "Warn");
            this.ilLogLevels.Images.SetKeyName(5, "Error");
            // 
            // gbLogInfo
            // 
            this.gbLogInfo.Controls.Add(this.tableLayoutPanel1);
            this.gbLogInfo.Dock = DockStyle.Fill;
            this.gbLogInfo.Location = new Point(0, 0);
            this.gbLogInfo.Name = "gbLogInfo";
            this.gbLogInfo.Size = new Size(359, 404);
            this.gbLogInfo.TabIndex = 4;
            this.gbLogInfo.TabStop = false;
            this.gbLogInfo.Text = "Protokollierung";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.gbLoggerLevel, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.tblTrace, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.gbLogfiles, 0, 1);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(3, 16);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 78F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 66.54135F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 33.45864F));
            this.tableLayoutPanel1.Size = new Size(353, 385);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // gbLoggerLevel
            // 
            this.gbLoggerLevel.Controls.Add(this.lblLoggerSelectedLevel);
            this.gbLoggerLevel.Dock = DockStyle.Fill;
            this.gbLoggerLevel.Location = new Point(6, 288);
            this.gbLoggerLevel.Margin = new Padding(6);
            this.gbLoggerLevel.Name = "gbLoggerLevel";
            this.gbLoggerLevel.Padding = new Padding(6);
            this.gbLoggerLevel.Size = new Size(341, 91);
            this.gbLoggerLevel.TabIndex = 11;
            this.gbLoggerLevel.TabStop = false;
            this.gbLoggerLevel.Text = "Log-Level des Loggers";
            // 
            // lblLoggerSelectedLevel
            // 
            this.lblLoggerSelectedLevel.Dock = DockStyle.Fill;
            this.lblLoggerSelectedLevel.Location = new Point(6, 19);
            this.lblLoggerSelectedLevel.Name = "lblLoggerSelectedLevel";
            this.lblLoggerSelectedLevel.Size = new Size(329, 66);
            this.lblLoggerSelectedLevel.TabIndex = 0;
            this.lblLoggerSelectedLevel.Text = "-";
            // 
            // tblTrace
            // 
            this.tblTrace.ColumnCount = 2;
            this.tblTrace.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tblTrace.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 30F));
            this.tblTrace.Controls.Add(this.btnToDiagnose, 1, 0);
            this.tblTrace.Controls.Add(this.cbTrace, 0, 0);
            this.tblTrace.Controls.Add(this.linkLblToTrace, 0, 1);
            this.tblTrace.Dock = DockStyle.Fill;
            this.tblTrace.Location = new Point(3, 3);
            this.tblTrace.Name = "tblTrace";
            this.tblTrace.Padding = new Padding(5);
            this.tblTrace.RowCount = 2;
            this.tblTrace.RowStyles.Add(new RowStyle());
            this.tblTrace.RowStyles.Add(new RowStyle());
            this.tblTrace.Size = new Size(347, 72);
            this.tblTrace.TabIndex = 0;
            // 
            // btnToDiagnose
            // 
            this.btnToDiagnose.AutoSize = true;
            this.btnToDiagnose.Dock = DockStyle.Fill;
            this.btnToDiagnose.FlatAppearance.BorderColor = SystemColors.Control;
            this.btnToDiagnose.FlatAppearance.BorderSize = 0;
            this.btnToDiagnose.FlatStyle = FlatStyle.Flat;
            this.btnToDiagnose.Image = Resources.Adresse_16;
            this.btnToDiagnose.Location = new Point(315, 8);
            this.btnToDiagnose.Name = "btnToDiagnose";
            this.btnToDiagnose.Size = new Size(24, 22);
            this.btnToDiagnose.TabIndex = 15;
            this.btnToDiagnose.UseVisualStyleBackColor = true;
            this.btnToDiagnose.Click += new EventHandler(this.btnToDiagnose_Click);
            // 
            // cbTrace
            // 
            this.cbTrace.AutoSize = true;
            this.cbTrace.Location = new Point(8, 8);
            this.cbTrace.Name = "cbTrace";
            this.cbTrace.Size = new Size(111, 17);
            this.cbTrace.TabIndex = 1;
            this.cbTrace.Text = "Trace aktiv";
            this.cbTrace.UseVisualStyleBackColor = true;
            this.cbTrace.CheckedChanged += new EventHandler(this.cbTrace_CheckedChanged);
            // 
            // linkLblToTrace
            // 
            this.linkLblToTrace.AutoSize = true;
            this.linkLblToTrace.Location = new Point(8, 33);
            this.linkLblToTrace.Name = "linkLblToTrace";
            this.linkLblToTrace.Size = new Size(119, 13);
            this.linkLblToTrace.TabIndex = 16;
            this.linkLblToTrace.TabStop = true;
            this.linkLblToTrace.Text = "Fehlerbericht";
            this.linkLblToTrace.TextAlign = ContentAlignment.MiddleCenter;
            this.linkLblToTrace.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLblToTrace_LinkClicked);
            // 
            // gbLogfiles
            // 
            this.gbLogfiles.Controls.Add(this.tblLogfileInfo);
            this.gbLogfiles.Dock = DockStyle.Fill;
            this.gbLogfiles.Location = new Point(6, 84);
            this.gbLogfiles.Margin = new Padding(6);
            this.gbLogfiles.Name = "gbLogfiles";
            this.gbLogfiles.Padding = new Padding(6);
            this.gbLogfiles.Size = new Size(341, 192);
            this.gbLogfiles.TabIndex = 12;
            this.gbLogfiles.TabStop = false;
            this.gbLogfiles.Text = "Protokolldateien";
            // 
            // tblLogfileInfo
            // 
            this.tblLogfileInfo.ColumnCount = 1;
            this.tblLogfileInfo.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tblLogfileInfo.Controls.Add(this.lblTracesenderDescription, 0, 0);
            this.tblLogfileInfo.Controls.Add(this.tblLogfiles, 0, 1);
            this.tblLogfileInfo.Controls.Add(this.btnClearAllLogfiles, 0, 2);
            this.tblLogfileInfo.Dock = DockStyle.Fill;
            this.tblLogfileInfo.Location = new Point(6, 19);
            this.tblLogfileInfo.Name = "tblLogfileInfo";
            this.tblLogfileInfo.RowCount = 3;
            this.tblLogfileInfo.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tblLogfileInfo.RowStyles.Add(new RowStyle(SizeType.Absolute, 31F));
            this.tblLogfileInfo.RowStyles.Add(new RowStyle(SizeType.Absolute, 29F));
            this.tblLogfileInfo.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tblLogfileInfo.Size = new Size(329, 167);
            this.tblLogfileInfo.TabIndex = 0;
            this.tblLogfileInfo.Visible = false;
            // 
            // lblTracesenderDescription
            // 
            this.lblTracesenderDescription.Dock = DockStyle.Fill;
            this.lblTracesenderDescription.Location = new Point(3, 0);
            this.lblTracesenderDescription.Name = "lblTracesenderDescription";
            this.lblTracesenderDescription.Size = new Size(323, 107);
            this.lblTracesenderDescription.TabIndex = 0;
            this.lblTracesenderDescription.Text = "...";
            // 
            // tblLogfiles
            // 
            this.tblLogfiles.ColumnCount = 4;
            this.tblLogfiles.ColumnStyles.Add(new ColumnStyle());
            this.tblLogfiles.ColumnStyles.Add(new ColumnStyle());
            this.tblLogfiles.ColumnStyles.Add(new ColumnStyle());
            this.tblLogfiles.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tblLogfiles.Controls.Add(this.picWarning, 0, 0);
            this.tblLogfiles.Controls.Add(this.picError, 1, 0);
            this.tblLogfiles.Controls.Add(this.lblMessageSizes, 3, 0);
            this.tblLogfiles.Controls.Add(this.picInfo, 2, 0);
            this.tblLogfiles.Dock = DockStyle.Fill;
            this.tblLogfiles.Location = new Point(3, 110);
            this.tblLogfiles.Name = "tblLogfiles";
            this.tblLogfiles.RowCount = 1;
            this.tblLogfiles.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tblLogfiles.Size = new Size(323, 25);
            this.tblLogfiles.TabIndex = 1;
            this.tblLogfiles.Visible = false;
            // 
            // picWarning
            // 
            this.picWarning.BackgroundImageLayout = ImageLayout.None;
            this.picWarning.Dock = DockStyle.Fill;
            this.picWarning.Image = Resources.Warning_16;
            this.picWarning.Location = new Point(3, 3);
            this.picWarning.Name = "picWarning";
            this.picWarning.Size = new Size(18, 19);
            this.picWarning.TabIndex = 1;
            this.picWarning.TabStop = false;
            this.picWarning.Visible = false;
            // 
            // picError
            // 
            this.picError.BackgroundImageLayout = ImageLayout.None;
            this.picError.Dock = DockStyle.Fill;
            this.picError.Image = Resources.Error_16;
            this.picError.Location = new Point(27, 3);
            this.picError.Name = "picError";
            this.picError.Size = new Size(18, 19);
            this.picError.TabIndex = 15;
            this.picError.TabStop = false;
            this.picError.Visible = false;
            // 
            // lblMessageSizes
            // 
            this.lblMessageSizes.AutoSize = true;
            this.lblMessageSizes.Dock = DockStyle.Fill;
            this.lblMessageSizes.Location = new Point(75, 0);
            this.lblMessageSizes.Name = "lblMessageSizes";
            this.lblMessageSizes.Size = new Size(245, 25);
            this.lblMessageSizes.TabIndex = 0;
            this.lblMessageSizes.Text = "...";
            // 
            // picInfo
            // 
            this.picInfo.Dock = DockStyle.Fill;
            this.picInfo.Image = Resources.Info_16;
            this.picInfo.Location = new Point(51, 3);
            this.picInfo.Name = "picInfo";
            this.picInfo.Size = new Size(18, 19);
            this.picInfo.TabIndex = 16;
            this.picInfo.TabStop = false;
            // 
            // btnClearAllLogfiles
            // 
            this.btnClearAllLogfiles.AutoSize = true;
            this.btnClearAllLogfiles.BackColor = SystemColors.GradientInactiveCaption;
            this.btnClearAllLogfiles.Dock = DockStyle.Fill;
            this.btnClearAllLogfiles.FlatAppearance.BorderColor = SystemColors.Control;
            this.btnClearAllLogfiles.FlatAppearance.BorderSize = 0;
            this.btnClearAllLogfiles.FlatStyle = FlatStyle.Flat;
            this.btnClearAllLogfiles.Image = Resources.Delete;
            this.btnClearAllLogfiles.ImageAlign = ContentAlignment.MiddleRight;
            this.btnClearAllLogfiles.Location = new Point(3, 141);
            this.btnClearAllLogfiles.Name = "btnClearAllLogfiles";
            this.btnClearAllLogfiles.Size = new Size(323, 23);
            this.btnClearAllLogfiles.TabIndex = 15;
            this.btnClearAllLogfiles.Text = "Alle Protokolldateien löschen";
            this.btnClearAllLogfiles.TextAlign = ContentAlignment.MiddleLeft;
            this.btnClearAllLogfiles.UseVisualStyleBackColor = false;
            this.btnClearAllLogfiles.Click += new EventHandler(this.btnClearAllLogfiles_Click);
            // 
            // tpInfoLogfile
            // 
            this.tpInfoLogfile.BackColor = SystemColors.Control;
            this.tpInfoLogfile.Controls.Add(this.btnFindInfo);
            this.tpInfoLogfile.Controls.Add(this.tbFindInfo);
            this.tpInfoLogfile.Controls.Add(this.tbInfoLogfile);
            this.tpInfoLogfile.Controls.Add(this.btnSaveInfoLogfile);
            this.tpInfoLogfile.Controls.Add(this.btnClearInfoLogfile);
            this.tpInfoLogfile.Location = new Point(4, 22);
            this.tpInfoLogfile.Name = "tpInfoLogfile";
            this.tpInfoLogfile.Size = new Size(838, 410);
            this.tpInfoLogfile.TabIndex = 2;
            this.tpInfoLogfile.Text = "Info";
            // 
            // btnFindInfo
            // 
            this.btnFindInfo.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnFindInfo.AutoSize = true;
            this.btnFindInfo.Enabled = false;
            this.btnFindInfo.FlatAppearance.BorderColor = SystemColors.Control;
            this.btnFindInfo.FlatAppearance.BorderSize = 0;
            this.btnFindInfo.FlatStyle = FlatStyle.Flat;
            this.btnFindInfo.Image = Resources.Find_16;
            this.btnFindInfo.Location = new Point(727, 385);
            this.btnFindInfo.Name = "btnFindInfo";
            this.btnFindInfo.Size = new Size(31, 24);
            this.btnFindInfo.TabIndex = 16;
            this.btnFindInfo.UseVisualStyleBackColor = true;
            this.btnFindInfo.Click += new EventHandler(this.btnFindInfo_Click);
            // 
            // tbFindInfo
            // 
            this.tbFindInfo.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tbFindInfo.Location = new Point(6, 387);
            this.tbFindInfo.Name = "tbFindInfo";
            this.tbFindInfo.Size = new Size(715, 20);
            this.tbFindInfo.TabIndex = 15;
            this.tbFindInfo.TextChanged += new EventHandler(this.tbFindInfo_TextChanged);
            // 
            // tbInfoLogfile
            // 
            this.tbInfoLogfile.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tbInfoLogfile.BackColor = SystemColors.Control;
            this.tbInfoLogfile.Font = new Font("Courier New", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.tbInfoLogfile.Location = new Point(6, 6);
            this.tbInfoLogfile.Multiline = true;
            this.tbInfoLogfile.Name = "tbInfoLogfile";
            this.tbInfoLogfile.ScrollBars = ScrollBars.Both;
            this.tbInfoLogfile.Size = new Size(826, 373);
            this.tbInfoLogfile.TabIndex = 2;
            this.tbInfoLogfile.WordWrap = false;
            // 
            // btnSaveInfoLogfile
            // 
            this.btnSaveInfoLogfile.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnSaveInfoLogfile.AutoSize = true;
            this.btnSaveInfoLogfile.FlatAppearance.BorderColor = SystemColors.Control;
            this.btnSaveInfoLogfile.FlatAppearance.BorderSize = 0;
            this.btnSaveInfoLogfile.FlatStyle = FlatStyle.Flat;
            this.btnSaveInfoLogfile.Image = Resources.Save_16;
            this.btnSaveInfoLogfile.Location = new Point(764, 385);
            this.btnSaveInfoLogfile.Name = "btnSaveInfoLogfile";
            this.btnSaveInfoLogfile.Size = new Size(31, 24);
            this.btnSaveInfoLogfile.TabIndex = 14;
            this.btnSaveInfoLogfile.UseVisualStyleBackColor = true;
            this.btnSaveInfoLogfile.Click += new EventHandler(this.cmdSaveInfoFile_Click);
            // 
            // btnClearInfoLogfile
            // 
            this.btnClearInfoLogfile.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnClearInfoLogfile.AutoSize = true;
            this.btnClearInfoLogfile.FlatAppearance.BorderColor = SystemColors.Control;
            this.btnClearInfoLogfile.FlatAppearance.BorderSize = 0;
            this.btnClearInfoLogfile.FlatStyle = FlatStyle.Flat;
            this.btnClearInfoLogfile.Image = Resources.Delete;
            this.btnClearInfoLogfile.Location = new Point(801, 385);
            this.btnClearInfoLogfile.Name = "btnClearInfoLogfile";
            this.btnClearInfoLogfile.Size = new Size(31, 24);
            this.btnClearInfoLogfile.TabIndex = 13;
            this.btnClearInfoLogfile.UseVisualStyleBackColor = true;
            this.btnClearInfoLogfile.Click += new EventHandler(this.cmdDeleteInfoFile_Click);
            // 
            // tpErrorLog
            // 
            this.tpErrorLog.BackColor = SystemColors.Control;
            this.tpErrorLog.Controls.Add(this.btnFindError);
            this.tpErrorLog.Controls.Add(this.tbFindError);
            this.tpErrorLog.Controls.Add(this.tbErrorLogfile);
            this.tpErrorLog.Controls.Add(this.btnSaveErrorLogfile);
            this.tpErrorLog.Controls.Add(this.btnClearErrorLogfile);
            this.tpErrorLog.Location = new Point(4, 22);
            this.tpErrorLog.Name = "tpErrorLog";
            this.tpErrorLog.Padding = new Padding(3);
            this.tpErrorLog.Size = new Size(838, 410);
            this.tpErrorLog.TabIndex = 0;
            this.tpErrorLog.Text = "Error";
            // 
            // btnFindError
            // 
            this.btnFindError.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnFindError.AutoSize = true;
            this.btnFindError.Enabled = false;
            this.btnFindError.FlatAppearance.BorderColor = SystemColors.Control;
            this.btnFindError.FlatAppearance.BorderSize = 0;
            this.btnFindError.FlatStyle = FlatStyle.Flat;
            this.btnFindError.Image = Resources.Find_16;
            this.btnFindError.Location = new Point(727, 382);
            this.btnFindError.Name = "btnFindError";
            this.btnFindError.Size = new Size(31, 24);
            this.btnFindError.TabIndex = 12;
            this.btnFindError.UseVisualStyleBackColor = true;
            this.btnFindError.Click += new EventHandler(this.btnFindError_Click);
            // 
            // tbFindError
            // 
            this.tbFindError.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tbFindError.Location = new Point(6, 384);
            this.tbFindError.Name = "tbFindError";
            this.tbFindError.Size = new Size(715, 20);
            this.tbFindError.TabIndex = 11;
            this.tbFindError.TextChanged += new EventHandler(this.tbFindError_TextChanged);
            // 
            // tbErrorLogfile
            // 
            this.tbErrorLogfile.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tbErrorLogfile.BackColor = SystemColors.Control;
            this.tbErrorLogfile.Font = new Font("Courier New", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.tbErrorLogfile.Location = new Point(6, 6);
            this.tbErrorLogfile.Multiline = true;
            this.tbErrorLogfile.Name = "tbErrorLogfile";
            this.tbErrorLogfile.ScrollBars = ScrollBars.Both;
            this.tbErrorLogfile.Size = new Size(826, 370);
            this.tbErrorLogfile.TabIndex = 2;
            this.tbErrorLogfile.WordWrap = false;
            // 
            // btnSaveErrorLogfile
            // 
            this.btnSaveErrorLogfile.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnSaveErrorLogfile.AutoSize = true;
            this.btnSaveErrorLogfile.FlatAppearance.BorderColor = SystemColors.Control;
            this.btnSaveErrorLogfile.FlatAppearance.BorderSize = 0;
            this.btnSaveErrorLogfile.FlatStyle = FlatStyle.Flat;
            this.btnSaveErrorLogfile.Image = Resources.Save_16;
            this.btnSaveErrorLogfile.Location = new Point(764, 382);
            this.btnSaveErrorLogfile.Name = "btnSaveErrorLogfile";
            this.btnSaveErrorLogfile.Size = new Size(31, 24);
            this.btnSaveErrorLogfile.TabIndex = 10;
            this.btnSaveErrorLogfile.UseVisualStyleBackColor = true;
            this.btnSaveErrorLogfile.Click += new EventHandler(this.cmdSaveErrorFile_Click);
            // 
            // btnClearErrorLogfile
            // 
            this.btnClearErrorLogfile.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnClearErrorLogfile.AutoSize = true;
            this.btnClearErrorLogfile.FlatAppearance.BorderColor = SystemColors.Control;
            this.btnClearErrorLogfile.FlatAppearance.BorderSize = 0;
            this.btnClearErrorLogfile.FlatStyle = FlatStyle.Flat;
            this.btnClearErrorLogfile.Image = Resources.Delete;
            this.btnClearErrorLogfile.Location = new Point(801, 382);
            this.btnClearErrorLogfile.Name = "btnClearErrorLogfile";
            this.btnClearErrorLogfile.Size = new Size(31, 24);
            this.btnClearErrorLogfile.TabIndex = 9;
            this.btnClearErrorLogfile.UseVisualStyleBackColor = true;
            this.btnClearErrorLogfile.Click += new EventHandler(this.cmdDeleteErrorFile_Click);
            // 
            // tpWarningLogfile
            // 
            this.tpWarningLogfile.BackColor = SystemColors.Control;
            this.tpWarningLogfile.Controls.Add(this.btnFindWarning);
            this.tpWarningLogfile.Controls.Add(this.tbFindWarning);
            this.tpWarningLogfile.Controls.Add(this.tbWarningLogfile);
            this.tpWarningLogfile.Controls.Add(this.btnSaveWarningLogfile);
            this.tpWarningLogfile.Controls.Add(this.btnClearWarningLogfile);
            this.tpWarningLogfile.Location = new Point(4, 22);
            this.tpWarningLogfile.Name = "tpWarningLogfile";
            this.tpWarningLogfile.Padding = new Padding(3);
            this.tpWarningLogfile.Size = new Size(838, 410);
            this.tpWarningLogfile.TabIndex = 1;
            this.tpWarningLogfile.Text = "Warning";
            // 
            // btnFindWarning
            // 
            this.btnFindWarning.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnFindWarning.AutoSize = true;
            this.btnFindWarning.Enabled = false;
            this.btnFindWarning.FlatAppearance.BorderColor = SystemColors.Control;
            this.btnFindWarning.FlatAppearance.BorderSize = 0;
            this.btnFindWarning.FlatStyle = FlatStyle.Flat;
            this.btnFindWarning.Image = Resources.Find_16;
            this.btnFindWarning.Location = new Point(727, 382);
            this.btnFindWarning.Name = "btnFindWarning";
            this.btnFindWarning.Size = new Size(31, 24);
            this.btnFindWarning.TabIndex = 16;
            this.btnFindWarning.UseVisualStyleBackColor = true;
            this.btnFindWarning.Click += new EventHandler(this.btnFindWarning_Click);
            // 
            // tbFindWarning
            // 
            this.tbFindWarning.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tbFindWarning.Location = new Point(6, 384);
            this.tbFindWarning.Name = "tbFindWarning";
            this.tbFindWarning.Size = new Size(715, 20);
            this.tbFindWarning.TabIndex = 15;
            this.tbFindWarning.TextChanged += new EventHandler(this.tbFindWarning_TextChanged);
            // 
            // tbWarningLogfile
            // 
            this.tbWarningLogfile.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tbWarningLogfile.BackColor = SystemColors.Control;
            this.tbWarningLogfile.Font = new Font("Courier New", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.tbWarningLogfile.Location = new Point(6, 6);
            this.tbWarningLogfile.Multiline = true;
            this.tbWarningLogfile.Name = "tbWarningLogfile";
            this.tbWarningLogfile.ScrollBars = ScrollBars.Both;
            this.tbWarningLogfile.Size = new Size(826, 370);
            this.tbWarningLogfile.TabIndex = 2;
            this.tbWarningLogfile.WordWrap = false;
            // 
            // btnSaveWarningLogfile
            // 
            this.btnSaveWarningLogfile.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnSaveWarningLogfile.AutoSize = true;
            this.btnSaveWarningLogfile.FlatAppearance.BorderColor = SystemColors.Control;
            this.btnSaveWarningLogfile.FlatAppearance.BorderSize = 0;
            this.btnSaveWarningLogfile.FlatStyle = FlatStyle.Flat;
            this.btnSaveWarningLogfile.Image = Resources.Save_16;
            this.btnSaveWarningLogfile.Location = new Point(764, 382);
            this.btnSaveWarningLogfile.Name = "btnSaveWarningLogfile";
            this.btnSaveWarningLogfile.Size = new Size(31, 24);
            this.btnSaveWarningLogfile.TabIndex = 14;
            this.btnSaveWarningLogfile.UseVisualStyleBackColor = true;
            this.btnSaveWarningLogfile.Click += new EventHandler(this.cmdSaveWarningFile_Click);
            // 
            // btnClearWarningLogfile
            // 
            this.btnClearWarningLogfile.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnClearWarningLogfile.AutoSize = true;
            this.btnClearWarningLogfile.FlatAppearance.BorderColor = SystemColors.Control;
            this.btnClearWarningLogfile.FlatAppearance.BorderSize = 0;
            this.btnClearWarningLogfile.FlatStyle = FlatStyle.Flat;
            this.btnClearWarningLogfile.Image = Resources.Delete;
            this.btnClearWarningLogfile.Location = new Point(801, 382);
            this.btnClearWarningLogfile.Name = "btnClearWarningLogfile";
            this.btnClearWarningLogfile.Size = new Size(31, 24);
            this.btnClearWarningLogfile.TabIndex = 13;
            this.btnClearWarningLogfile.UseVisualStyleBackColor = true;
            this.btnClearWarningLogfile.Click += new EventHandler(this.cmdDeleteWarningFile_Click);
            // 
            // tpTrace
            // 
            this.tpTrace.BackColor = SystemColors.Control;
            this.tpTrace.Controls.Add(this.btnFindTrace);
            this.tpTrace.Controls.Add(this.tbFindTrace);
            this.tpTrace.Controls.Add(this.tbTrace);
            this.tpTrace.Controls.Add(this.btnSaveToTrace);
            this.tpTrace.Controls.Add(this.btnClearTracelogfile);
            this.tpTrace.Location = new Point(4, 22);
            this.tpTrace.Name = "tpTrace";
            this.tpTrace.Size = new Size(838, 410);
            this.tpTrace.TabIndex = 3;
            this.tpTrace.Text = "Trace";
            // 
            // btnFindTrace
            // 
            this.btnFindTrace.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnFindTrace.AutoSize = true;
            this.btnFindTrace.Enabled = false;
            this.btnFindTrace.FlatAppearance.BorderColor = SystemColors.Control;
            this.btnFindTrace.FlatAppearance.BorderSize = 0;
            this.btnFindTrace.FlatStyle = FlatStyle.Flat;
            this.btnFindTrace.Image = Resources.Find_16;
            this.btnFindTrace.Location = new Point(727, 385);
            this.btnFindTrace.Name = "btnFindTrace";
            this.btnFindTrace.Size = new Size(31, 24);
            this.btnFindTrace.TabIndex = 20;
            this.btnFindTrace.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btnFindTrace.UseVisualStyleBackColor = true;
            this.btnFindTrace.Click += new EventHandler(this.btnFindTrace_Click);
            // 
            // tbFindTrace
            // 
            this.tbFindTrace.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tbFindTrace.Location = new Point(6, 387);
            this.tbFindTrace.Name = "tbFindTrace";
            this.tbFindTrace.Size = new Size(715, 20);
            this.tbFindTrace.TabIndex = 19;
            this.tbFindTrace.TextChanged += new EventHandler(this.tbFindTrace_TextChanged);
            // 
            // tbTrace
            // 
            this.tbTrace.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tbTrace.BackColor = SystemColors.Control;
            this.tbTrace.Font = new Font("Courier New", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.tbTrace.Location = new Point(6, 6);
            this.tbTrace.Multiline = true;
            this.tbTrace.Name = "tbTrace";
            this.tbTrace.ScrollBars = ScrollBars.Both;
            this.tbTrace.Size = new Size(826, 373);
            this.tbTrace.TabIndex = 2;
            this.tbTrace.WordWrap = false;
            // 
            // btnSaveToTrace
            // 
            this.btnSaveToTrace.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnSaveToTrace.AutoSize = true;
            this.btnSaveToTrace.FlatAppearance.BorderColor = SystemColors.Control;
            this.btnSaveToTrace.FlatAppearance.BorderSize = 0;
            this.btnSaveToTrace.FlatStyle = FlatStyle.Flat;
            this.btnSaveToTrace.Image = Resources.Save_16;
            this.btnSaveToTrace.Location = new Point(764, 385);
            this.btnSaveToTrace.Name = "btnSaveToTrace";
            this.btnSaveToTrace.Size = new Size(31, 24);
            this.btnSaveToTrace.TabIndex = 18;
            this.btnSaveToTrace.UseVisualStyleBackColor = true;
            this.btnSaveToTrace.Click += new EventHandler(this.cmdSaveTrace_Click);
            // 
            // btnClearTracelogfile
            // 
            this.btnClearTracelogfile.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnClearTracelogfile.AutoSize = true;
            this.btnClearTracelogfile.FlatAppearance.BorderColor = SystemColors.Control;
            this.btnClearTracelogfile.FlatAppearance.BorderSize = 0;
            this.btnClearTracelogfile.FlatStyle = FlatStyle.Flat;
            this.btnClearTracelogfile.Image = Resources.Delete;
            this.btnClearTracelogfile.Location = new Point(801, 385);
            this.btnClearTracelogfile.Name = "btnClearTracelogfile";
            this.btnClearTracelogfile.Size = new Size(31, 24);
            this.btnClearTracelogfile.TabIndex = 17;
            this.btnClearTracelogfile.UseVisualStyleBackColor = true;
            this.btnClearTracelogfile.Click += new EventHandler(this.cmdDeleteTraceFile_Click);
            // 
            // tpDiagnose
            // 
            this.tpDiagnose.BackColor = SystemColors.Control;
            this.tpDiagnose.Controls.Add(this.tcData);
            this.tpDiagnose.Location = new Point(4, 22);
            this.tpDiagnose.Name = "tpDiagnose";
            this.tpDiagnose.Padding = new Padding(10);
            this.tpDiagnose.Size = new Size(838, 410);
            this.tpDiagnose.TabIndex = 6;
            this.tpDiagnose.Text = "Diagnose";
            // 
            // tcData
            // 
            this.tcData.Controls.Add(this.tpSender);
            this.tcData.Controls.Add(this.tpConfigure);
            this.tcData.Controls.Add(this.tpOnlineDiagnose);
            this.tcData.Dock = DockStyle.Fill;
            this.tcData.Location = new Point(10, 10);
            this.tcData.Name = "tcData";
            this.tcData.SelectedIndex = 0;
            this.tcData.Size = new Size(818, 390);
            this.tcData.TabIndex = 15;
            // 
            // tpSender
            // 
            this.tpSender.BackColor = SystemColors.Control;
            this.tpSender.Controls.Add(this.gbSenderDaten);
            this.tpSender.Location = new Point(4, 22);
            this.tpSender.Name = "tpSender";
            this.tpSender.Padding = new Padding(10);
            this.tpSender.Size = new Size(810, 364);
            this.tpSender.TabIndex = 2;
            this.tpSender.Text = "Absender";
            // 
            // gbSenderDaten
            // 
            this.gbSenderDaten.BackColor = SystemColors.Control;
            this.gbSenderDaten.Controls.Add(this.chkAnswer);
            this.gbSenderDaten.Controls.Add(this.tbEMail);
            this.gbSenderDaten.Controls.Add(this.tbUser);
            this.gbSenderDaten.Controls.Add(this.lblEMail);
            this.gbSenderDaten.Controls.Add(this.lblSender);
            this.gbSenderDaten.Dock = DockStyle.Fill;
            this.gbSenderDaten.Location = new Point(10, 10);
            this.gbSenderDaten.Name = "gbSenderDaten";
            this.gbSenderDaten.Size = new Size(790, 344);
            this.gbSenderDaten.TabIndex = 11;
            this.gbSenderDaten.TabStop = false;
            this.gbSenderDaten.Text = "Absenderdaten";
            // 
            // chkAnswer
            // 
            this.chkAnswer.AutoSize = true;
            this.chkAnswer.Checked = true;
            this.chkAnswer.CheckState = CheckState.Checked;
            this.chkAnswer.Location = new Point(114, 71);
            this.chkAnswer.Name = "chkAnswer";
            this.chkAnswer.Size = new Size(233, 17);
            this.chkAnswer.TabIndex = 11;
            this.chkAnswer.Text = "Antwort erbeten";
            this.chkAnswer.UseVisualStyleBackColor = true;
            // 
            // tbEMail
            // 
            this.tbEMail.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tbEMail.BorderStyle = BorderStyle.None;
            this.tbEMail.Location = new Point(114, 48);
            this.tbEMail.Name = "tbEMail";
            this.tbEMail.Size = new Size(662, 13);
            this.tbEMail.TabIndex = 10;
            // 
            // tbUser
            // 
            this.tbUser.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tbUser.BorderStyle = BorderStyle.None;
            this.tbUser.Location = new Point(114, 22);
            this.tbUser.Name = "tbUser";
            this.tbUser.Size = new Size(662, 13);
            this.tbUser.TabIndex = 9;
            // 
            // lblEMail
            // 
            this.lblEMail.AutoSize = true;
            this.lblEMail.Location = new Point(6, 48);
            this.lblEMail.Name = "lblEMail";
            this.lblEMail.Size = new Size(90, 13);
            this.lblEMail.TabIndex = 8;
            this.lblEMail.Text = "E-Mail-Adresse:";
            // 
            // lblSender
            // 
            this.lblSender.AutoSize = true;
            this.lblSender.Location = new Point(7, 22);
            this.lblSender.Name = "lblSender";
            this.lblSender.Size = new Size(50, 13);
            this.lblSender.TabIndex = 7;
            this.lblSender.Text = "Name:";
            // 
            // tpConfigure
            // 
            this.tpConfigure.BackColor = SystemColors.Control;
            this.tpConfigure.Controls.Add(this.tableLayoutPanel2);
            this.tpConfigure.Location = new Point(4, 22);
            this.tpConfigure.Name = "tpConfigure";
            this.tpConfigure.Padding = new Padding(3);
            this.tpConfigure.Size = new Size(810, 364);
            this.tpConfigure.TabIndex = 1;
            this.tpConfigure.Text = "Hinweis";
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.BackColor = SystemColors.Control;
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.chkIncludeLogs, 0, 4);
            this.tableLayoutPanel2.Controls.Add(this.lblDescription, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.tbSpecialNote, 0, 3);
            this.tableLayoutPanel2.Controls.Add(this.tbHinweisZumFehler, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.lblSpecialNote, 0, 2);
            this.tableLayoutPanel2.Dock = DockStyle.Fill;
            this.tableLayoutPanel2.Location = new Point(3, 3);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.Padding = new Padding(10);
            this.tableLayoutPanel2.RowCount = 5;
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 50.19659F));
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 49.80341F));
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel2.Size = new Size(804, 358);
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // chkIncludeLogs
            // 
            this.chkIncludeLogs.AutoSize = true;
            this.chkIncludeLogs.Location = new Point(13, 330);
            this.chkIncludeLogs.Name = "chkIncludeLogs";
            this.chkIncludeLogs.Size = new Size(138, 15);
            this.chkIncludeLogs.TabIndex = 15;
            this.chkIncludeLogs.Text = "Protokolldateien anhängen";
            this.chkIncludeLogs.UseVisualStyleBackColor = true;
            // 
            // lblDescription
            // 
            this.lblDescription.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblDescription.Location = new Point(13, 10);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new Size(778, 15);
            this.lblDescription.TabIndex = 10;
            this.lblDescription.Text = "Beschreibung";
            this.lblDescription.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // tbSpecialNote
            // 
            this.tbSpecialNote.BorderStyle = BorderStyle.None;
            this.tbSpecialNote.Dock = DockStyle.Fill;
            this.tbSpecialNote.Location = new Point(13, 192);
            this.tbSpecialNote.Multiline = true;
            this.tbSpecialNote.Name = "tbSpecialNote";
            this.tbSpecialNote.Size = new Size(778, 132);
            this.tbSpecialNote.TabIndex = 11;
            // 
            // tbHinweisZumFehler
            // 
            this.tbHinweisZumFehler.BorderStyle = BorderStyle.None;
            this.tbHinweisZumFehler.Dock = DockStyle.Fill;
            this.tbHinweisZumFehler.Location = new Point(13, 33);
            this.tbHinweisZumFehler.Multiline = true;
            this.tbHinweisZumFehler.Name = "tbHinweisZumFehler";
            this.tbHinweisZumFehler.Size = new Size(778, 133);
            this.tbHinweisZumFehler.TabIndex = 9;
            // 
            // lblSpecialNote
            // 
            this.lblSpecialNote.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblSpecialNote.Location = new Point(13, 169);
            this.lblSpecialNote.Name = "lblSpecialNote";
            this.lblSpecialNote.Size = new Size(778, 15);
            this.lblSpecialNote.TabIndex = 10;
            this.lblSpecialNote.Text = "Zusätzliche Hinweise";
            this.lblSpecialNote.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // tpOnlineDiagnose
            // 
            this.tpOnlineDiagnose.BackColor = SystemColors.Control;
            this.tpOnlineDiagnose.Controls.Add(this.tblOnlineDiagnose);
            this.tpOnlineDiagnose.Location = new Point(4, 22);
            this.tpOnlineDiagnose.Name = "tpOnlineDiagnose";
            this.tpOnlineDiagnose.Padding = new Padding(3);
            this.tpOnlineDiagnose.Size = new Size(810, 364);
            this.tpOnlineDiagnose.TabIndex = 0;
            this.tpOnlineDiagnose.Text = "Online-Diagnose";
            // 
            // tblOnlineDiagnose
            // 
            this.tblOnlineDiagnose.ColumnCount = 1;
            this.tblOnlineDiagnose.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tblOnlineDiagnose.Controls.Add(this.tblSend, 0, 1);
            this.tblOnlineDiagnose.Controls.Add(this.tbOnlineDiagnose, 0, 0);
            this.tblOnlineDiagnose.Dock = DockStyle.Fill;
            this.tblOnlineDiagnose.Location = new Point(3, 3);
            this.tblOnlineDiagnose.Name = "tblOnlineDiagnose";
            this.tblOnlineDiagnose.RowCount = 2;
            this.tblOnlineDiagnose.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tblOnlineDiagnose.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            this.tblOnlineDiagnose.Size = new Size(804, 358);
            this.tblOnlineDiagnose.TabIndex = 11;
            // 
            // tblSend
            // 
            this.tblSend.ColumnCount = 2;
            this.tblSend.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50.87719F));
            this.tblSend.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 49.12281F));
            this.tblSend.Controls.Add(this.lblOnlineDiagnose, 0, 0);
            this.tblSend.Controls.Add(this.btnSendenSpeichern, 1, 0);
            this.tblSend.Dock = DockStyle.Fill;
            this.tblSend.Location = new Point(3, 321);
            this.tblSend.Name = "tblSend";
            this.tblSend.RowCount = 1;
            this.tblSend.RowStyles.Add(new RowStyle());
            this.tblSend.Size = new Size(798, 34);
            this.tblSend.TabIndex = 10;
            // 
            // lblOnlineDiagnose
            // 
            this.lblOnlineDiagnose.Dock = DockStyle.Fill;
            this.lblOnlineDiagnose.Location = new Point(3, 0);
            this.lblOnlineDiagnose.Name = "lblOnlineDiagnose";
            this.lblOnlineDiagnose.Size = new Size(399, 34);
            this.lblOnlineDiagnose.TabIndex = 9;
            this.lblOnlineDiagnose.Text = "Diagnose-Informationen";
            // 
            // btnSendenSpeichern
            // 
            this.btnSendenSpeichern.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.btnSendenSpeichern.Location = new Point(408, 3);
            this.btnSendenSpeichern.Name = "btnSendenSpeichern";
            this.btnSendenSpeichern.Size = new Size(387, 28);
            this.btnSendenSpeichern.TabIndex = 10;
            this.btnSendenSpeichern.Text = "Diagnose durchführen";
            this.btnSendenSpeichern.UseVisualStyleBackColor = true;
            this.btnSendenSpeichern.Click += new EventHandler(this.btnSendenSpeichern_Click);
            // 
            // tbOnlineDiagnose
            // 
            this.tbOnlineDiagnose.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tbOnlineDiagnose.BackColor = SystemColors.Control;
            this.tbOnlineDiagnose.Font = new Font("Courier New", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.tbOnlineDiagnose.Location = new Point(3, 3);
            this.tbOnlineDiagnose.Multiline = true;
            this.tbOnlineDiagnose.Name = "tbOnlineDiagnose";
            this.tbOnlineDiagnose.ReadOnly = true;
            this.tbOnlineDiagnose.ScrollBars = ScrollBars.Both;
            this.tbOnlineDiagnose.Size = new Size(798, 312);
            this.tbOnlineDiagnose.TabIndex = 1;
            // 
            // cmsLoggerConfiguration
            // 
            this.cmsLoggerConfiguration.Items.AddRange(new ToolStripItem[] {
            this.miShowConfiguration,
            this.miSetLevel,
            this.toolStripSeparator2,
            this.miResetAllLevels});
            this.cmsLoggerConfiguration.Name = "cmsLoggerConfiguration";
            this.cmsLoggerConfiguration.Size = new Size(198, 76);
            // 
            // miShowConfiguration
            // 
            this.miShowConfiguration.Image = Resources.Configure_16;
            this.miShowConfiguration.Name = "miShowConfiguration";
            this.miShowConfiguration.Size = new Size(197, 22);
            this.miShowConfiguration.Text = "Konfiguration anzeigen";
            this.miShowConfiguration.Click += new EventHandler(this.miShowConfiguration_Click);
            // 
            // miSetLevel
            // 
            this.miSetLevel.DropDownItems.AddRange(new ToolStripItem[] {
            this.miLevelError,
            this.miLevelWarn,
            this.miLevelDebug,
            this.miLevelInfo,
            this.miLevelUndefined,
            this.toolStripSeparator1,
            this.miResetOwnLevel});
            this.miSetLevel.Name = "miSetLevel";
            this.miSetLevel.Size = new Size(197, 22);
            this.miSetLevel.Text = "Log-Level setzen";
            // 
            // miLevelError
            // 
            this.miLevelError.Image = Resources.Messages_16;
            this.miLevelError.Name = "miLevelError";
            this.miLevelError.Size = new Size(115, 22);
            this.miLevelError.Text = "Error";
            this.miLevelError.Click += new EventHandler(this.cmdSetLoggerErrorLevel_Click);
            // 
            // miLevelWarn
            // 
            this.miLevelWarn.Image = Resources.Info_16;
            this.miLevelWarn.Name = "miLevelWarn";
            this.miLevelWarn.Size = new Size(115, 22);
            this.miLevelWarn.Text = "Warn";
            this.miLevelWarn.Click += new EventHandler(this.cmdSetLoggerWarnLevel_Click);
            // 
            // miLevelDebug
            // 
            this.miLevelDebug.Image = Resources.Warning_16;
            this.miLevelDebug.Name = "miLevelDebug";
            this.miLevelDebug.Size = new Size(115, 22);
            this.miLevelDebug.Text = "Debug";
            this.miLevelDebug.Click += new EventHandler(this.cmdSetLoggerDebugLevel_Click);
            // 
            // miLevelInfo
            // 
            this.miLevelInfo.Image = Resources.Error_16;
            this.miLevelInfo.Name = "miLevelInfo";
            this.miLevelInfo.Size = new Size(115, 22);
            this.miLevelInfo.Text = "Info";
            this.miLevelInfo.Click += new EventHandler(this.cmdSetLoggerInfoLevel_Click);
            // 
            // miLevelUndefined
            // 
            this.miLevelUndefined.Name = "miLevelUndefined";
            this.miLevelUndefined.Size = new Size(115, 22);
            this.miLevelUndefined.Text = "Kein Level";
            this.miLevelUndefined.Click += new EventHandler(this.cmdSetLoggerUndefLevel_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(112, 6);
            // 
            // miResetOwnLevel
            // 
            this.miResetOwnLevel.Image = Resources.Delete;
            this.miResetOwnLevel.Name = "miResetOwnLevel";
            this.miResetOwnLevel.Size = new Size(115, 22);
            this.miResetOwnLevel.Text = "Zurücksetzen";
            this.miResetOwnLevel.Click += new EventHandler(this.btnResetOwnLoggerLevel_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(194, 6);
            // 
            // miResetAllLevels
            // 
            this.miResetAllLevels.Image = Resources.Delete;
            this.miResetAllLevels.Name = "miResetAllLevels";
            this.miResetAllLevels.Size = new Size(197, 22);
            this.miResetAllLevels.Text = "Alle Level zurücksetzen";
            this.miResetAllLevels.Click += new EventHandler(this.cmdResetLoggerconfiguration_Click);
            // 
            // DlgDiagnose
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(870, 460);
            this.Controls.Add(this.tcMainTabControl);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgDiagnose";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.tcMainTabControl.ResumeLayout(false);
            this.tpLogSettings.ResumeLayout(false);
            this.splitLogSettings.Panel1.ResumeLayout(false);
            this.splitLogSettings.Panel2.ResumeLayout(false);
            this.splitLogSettings.ResumeLayout(false);
            this.gbLogSettings.ResumeLayout(false);
            this.gbLogLevel.ResumeLayout(false);
            this.gbLogLevel.PerformLayout();
            this.gbLogInfo.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.gbLoggerLevel.ResumeLayout(false);
            this.tblTrace.ResumeLayout(false);
            this.tblTrace.PerformLayout();
            this.gbLogfiles.ResumeLayout(false);
            this.tblLogfileInfo.ResumeLayout(false);
            this.tblLogfileInfo.PerformLayout();
            this.tblLogfiles.ResumeLayout(false);
            this.tblLogfiles.PerformLayout();
            ((ISupportInitialize)(this.picWarning)).EndInit();
            ((ISupportInitialize)(this.picError)).EndInit();
            ((ISupportInitialize)(this.picInfo)).EndInit();
            this.tpInfoLogfile.ResumeLayout(false);
            this.tpInfoLogfile.PerformLayout();
            this.tpErrorLog.ResumeLayout(false);
            this.tpErrorLog.PerformLayout();
            this.tpWarningLogfile.ResumeLayout(false);
            this.tpWarningLogfile.PerformLayout();
            this.tpTrace.ResumeLayout(false);
            this.tpTrace.PerformLayout();
            this.tpDiagnose.ResumeLayout(false);
            this.tcData.ResumeLayout(false);
            this.tpSender.ResumeLayout(false);
            this.gbSenderDaten.ResumeLayout(false);
            this.gbSenderDaten.PerformLayout();
            this.tpConfigure.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.tpOnlineDiagnose.ResumeLayout(false);
            this.tblOnlineDiagnose.ResumeLayout(false);
            this.tblOnlineDiagnose.PerformLayout();
            this.tblSend.ResumeLayout(false);
            this.cmsLoggerConfiguration.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
