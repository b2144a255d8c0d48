/*
 * Keeps running totals of the error, warning and info messages that dialogs report, and raises a
 * count-changed event whenever a total moves. Callers report through NoticeAdviceStatus. It
 * resolves the reporting dialog to the dialog that owns its counts, replaces that dialog's earlier
 * count in the map for the severity, and moves the total by the difference. Each severity also
 * keeps a list of dialogs in the order they first reported. The list drives the NextXxxDialog
 * cycling and the dialog count in the tooltips, while the maps drive GetMaximalSeverity. The
 * tooltip properties turn the totals into text using labels from the shared resource manager.
 */
using System;
using System.Collections.Generic;
using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.services.interfaces;
using com.mivenia.framework.gui.dialog;
using com.mivenia.framework.gui.dialog.Bausteine;
using com.mivenia.framework.gui.dialog.bausteine;
using com.mivenia.framework.gui.service.interfaces;
using com.mivenia.framework.common.validation;

namespace com.mivenia.framework.gui.service
{
	public class ApplicationStatusFacilityService : IApplicationStatusFacilityService
	{
		/// <summary>
		/// Static, so every construction outside the designer reassigns the same shared instance;
		/// the tooltip properties read their labels through it and depend on it having been set.
		/// </summary>
		protected static IResourceManager ResourceManager;

		public ApplicationStatusFacilityService() 
		{

			// In the designer the application root service lookup is skipped, so the resource
			// manager keeps whatever value it already had.
			if(!IsRunningInDesigner) 
			{
				ResourceManager      = common.Application.Instanz.GetRootService<IResourceManager>();
			}
		}

		/// <summary>
		/// Dialogs whose last reported error count was nonzero, in the order they first reported;
		/// used for navigation and for the dialog count in the tooltip.
		/// </summary>
		private readonly List<DialogBase> _lstErrorDialogs = new List<DialogBase>();
		/// <summary>
		/// Last error count reported per dialog; _nErrors stays equal to the sum of its values
		/// because each report subtracts the old value before adding the new one.
		/// </summary>
		private readonly Dictionary<DialogBase,int> _mapDialog2CountErrors = new Dictionary<DialogBase, int>();
		private int _nErrors;

		/// <summary>
		/// Same bookkeeping as the error fields, for warnings.
		/// </summary>
		private readonly List<DialogBase> _lstWarningDialogs = new List<DialogBase>();
		private readonly Dictionary<DialogBase,int> _mapDialog2CountWarnings = new Dictionary<DialogBase, int>();
		private int _nWarnings;

		/// <summary>
		/// Same bookkeeping as the error fields, for infos.
		/// </summary>
		private readonly List<DialogBase> _lstInfoDialogs = new List<DialogBase>();
		private readonly Dictionary<DialogBase, int> _mapDialog2CountInfos = new Dictionary<DialogBase, int>();
		private int _nInfos;

		protected static bool IsRunningInDesigner => common.DesignerEnvironment.IsRunningInDesigner;

		#region Events

		public event CountErrorsChangedEvent CountErrorsChanged;

		public event CountWarningsChangedEvent CountWarningsChanged;

        public event CountInfosChangedEvent CountInfosChanged;

        /// <summary>
        /// Passes the dialog that caused the change and the new application-wide total, not that
        /// dialog's own count; nothing happens when no handler is attached.
        /// </summary>
        public void OnCountErrorsChanged(DialogBase dialogSource, int nErrors)
		{
			using (LogManager.GetTracer(Logger))
			{
				if (CountErrorsChanged != null)
				{
					CountErrorsChanged(dialogSource, nErrors);
				}
			}
		}

        public void OnCountWarningsChanged(DialogBase dialogSource, int nWarnings)
		{
			using (LogManager.GetTracer(Logger))
			{
				if (CountWarningsChanged != null)
				{
					CountWarningsChanged(dialogSource, nWarnings);
				}
			}
		}

        public void OnCountInfosChanged(DialogBase dialogSource, int nInfos)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (CountInfosChanged != null)
                {
                    CountInfosChanged(dialogSource, nInfos);
                }
            }
        }

        private static readonly ILog Logger = LogManager.GetLogger(typeof (ApplicationStatusFacilityService));
		#endregion

		#region Properties

		public int CountErrors
		{
			get { return _nErrors; }
		}

        public int CountInfos
        {
            get { return _nInfos; }
        }

        public int CountWarnings
		{
			get { return _nWarnings; }
		}

		/// <summary>
		/// Puts the count phrase before the dialog phrase: 3 errors over 2 dialogs gives 3, label
		/// fehler_auf, 2, label dialogen, joined by spaces; a single error uses ein_fehler_auf with
		/// no number. With no errors the result is an empty string.
		/// </summary>
		public string ErrorToolTip 
		{
			get 
			{
				using (LogManager.GetTracer(Logger))
				{
					string szErrorTooltip = "";
					if (_nErrors > 0) 
					{
						if (_nErrors > 1) 
						{
							szErrorTooltip = _nErrors + " " + ResourceManager.GetLabel("fehler_auf");
						} 
						else 
						{
							szErrorTooltip = ResourceManager.GetLabel("ein_fehler_auf");
						}
						// With one listed dialog the singular label is appended with no number.
						if (_lstErrorDialogs.Count > 1) 
						{
							szErrorTooltip = szErrorTooltip + " " + _lstErrorDialogs.Count + " " + ResourceManager.GetLabel("dialogen");
						} 
						else 
						{
							szErrorTooltip = szErrorTooltip + " " + ResourceManager.GetLabel("einem_dialog");
						}
					}
					return szErrorTooltip;
				}
			}
		}

		/// <summary>
		/// Built the same way as ErrorToolTip, from the warning total, the warning list and the
		/// warning labels.
		/// </summary>
		public string WarningToolTip 
		{
			get 
			{
				using (LogManager.GetTracer(Logger))
				{
					string szWarningTooltip = "";
					if (_nWarnings > 0) 
					{
						if (_nWarnings > 1) 
						{
							szWarningTooltip = _nWarnings + " " + ResourceManager.GetLabel("warnungen_auf");
						} 
						else 
						{
							szWarningTooltip = ResourceManager.GetLabel("eine_warnung_auf");
						}
						if (_lstWarningDialogs.Count > 1) 
						{
							szWarningTooltip = szWarningTooltip + " " + _lstWarningDialogs.Count + " " + ResourceManager.GetLabel("dialogen");
						} 
						else 
						{
							szWarningTooltip = szWarningTooltip + " " + ResourceManager.GetLabel("einem_dialog");
						}
					}
					return szWarningTooltip;
				}
			}
		}

        /// <summary>
        /// Built the same way as ErrorToolTip, from the info total, the info list and the info
        /// labels.
        /// </summary>
        public string InfoToolTip
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    string szInfoTooltip = "";
                    if (_nInfos > 0)
                    {
                        if (_nInfos > 1)
                        {
                            szInfoTooltip = _nInfos + " " + ResourceManager.GetLabel("informationen_auf");
                        }
                        else
                        {
                            szInfoTooltip = ResourceManager.GetLabel("eine_information_auf");
                        }
                        if (_lstInfoDialogs.Count > 1)
                        {
                            szInfoTooltip = szInfoTooltip + " " + _lstInfoDialogs.Count + " " + ResourceManager.GetLabel("dialogen");
                        }
                        else
                        {
                            szInfoTooltip = szInfoTooltip + " " + ResourceManager.GetLabel("einem_dialog");
                        }
                    }
                    return szInfoTooltip;
                }
            }
        }

        #endregion

		#region Methods

        /// <summary>
        /// Records that a dialog now has count messages of the given severity and replaces whatever
        /// it reported before, so callers pass absolute counts, not increments.
        /// </summary>
        public void NoticeAdviceStatus(DialogBase dlgInput, Severity severity, int count)
        {
            using (LogManager.GetTracer(Logger))
            {
                DialogBase dlg;
                // Info panels and wizards keep their own counts; any other dialog is counted under
                // its ComplexParent, so reports from different children of one parent replace each
                // other's count.
                if (dlgInput is InfoPanelDialog || dlgInput is WizardDialog)
                {
                    dlg = dlgInput;
                }
                else
                {
                    dlg = dlgInput.ComplexParent;
                }
                switch (severity)
                {
                    case Severity.fatal:
                        int nErroresPrev = _nErrors;
                        // A dialog already in the map first has its old count taken out of the
                        // total; a new dialog is appended to the list, so navigation visits
                        // dialogs in first-report order.
                        if (_mapDialog2CountErrors.ContainsKey(dlg))
                        {
                            _nErrors -= _mapDialog2CountErrors[dlg];
                        }
                        else
                        {
                            _lstErrorDialogs.Add(dlg);
                        }
                        _mapDialog2CountErrors[dlg] = count;
                        _nErrors += count;
                        // A zero count removes the dialog from both the list and the map, so
                        // navigation and GetMaximalSeverity only see dialogs with errors. Example:
                        // the total is 5 and this dialog had 2; with a new count of 0 the total
                        // becomes 5 - 2 + 0 = 3, the dialog is dropped and the event fires with 3.
                        if (count == 0)
                        {
                            _lstErrorDialogs.Remove(dlg);
                            _mapDialog2CountErrors.Remove(dlg);
                        }
                        // The log entry and the event only happen when the total actually changes,
                        // so reporting the same count again raises nothing.
                        if (nErroresPrev != _nErrors)
                        {
                            if (_nErrors > 0)
                            {
                                Logger.Info("Auf Dialog " + dlg.Name + " gibt es " + _nErrors + " Fehler.");
                            }
                            OnCountErrorsChanged(dlg, _nErrors);
                        }
                        break;
                    // Same steps as the fatal case, applied to the info fields.
                    case Severity.info:
                        int nInfoPrev = _nInfos;
                        if (_mapDialog2CountInfos.ContainsKey(dlg))
                        {
                            _nInfos -= _mapDialog2CountInfos[dlg];
                        }
                        else
                        {
                            _lstInfoDialogs.Add(dlg);
                        }
                        _mapDialog2CountInfos[dlg] = count;
                        _nInfos += count;
                        if (count == 0)
                        {
                            _lstInfoDialogs.Remove(dlg);
                            _mapDialog2CountInfos.Remove(dlg);
                        }
                        if (nInfoPrev != _nInfos)
                        {
                            if (_nInfos > 0)
                            {
                                Logger.Info("Auf Dialog " + dlg.Name + " gibt es " + _nInfos + " Informationen.");
                            }
                            OnCountInfosChanged(dlg, _nInfos);
                        }
                        break;
                    // Same steps as the fatal case, applied to the warning fields.
                    case Severity.warning:
                        int nWarningsPrev = _nWarnings;
                        if (_mapDialog2CountWarnings.ContainsKey(dlg))
                        {
                            _nWarnings -= _mapDialog2CountWarnings[dlg];
                        }
                        else
                        {
                            _lstWarningDialogs.Add(dlg);
                        }
                        _mapDialog2CountWarnings[dlg] = count;
                        _nWarnings += count;
                        if (count == 0)
                        {
                            _lstWarningDialogs.Remove(dlg);
                            _mapDialog2CountWarnings.Remove(dlg);
                        }
                        if (nWarningsPrev != _nWarnings)
                        {
                            if (_nWarnings > 0)
                            {
                                Logger.Info("Auf Dialog " + dlg.Name + " gibt es " + _nWarnings + " Warnungen.");
                            }
                            OnCountWarningsChanged(dlg, _nWarnings);
                        }
                        break;
                    // Any other severity, such as ok, is logged as an error and changes no state.
                    default:
                        Logger.Error("Wrong Severity in call to ApplicationStatusFacility: " + severity);
                        break;
                }
            }
        }

        /// <summary>
        /// Returns the entry after dlg, wrapping to the first entry when dlg is the last entry or
        /// not in the list. A null dlg gives the first entry and an empty list gives null. Example:
        /// for the list [A, B, C], dlg C gives A.
        /// </summary>
        private static DialogBase NextItem(List<DialogBase> lstItems, DialogBase dlg)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (lstItems.Count == 0)
                {
                    return null;
                }
                if (dlg == null)
                {
                    return lstItems[0];
                }
                bool found = false;
                foreach (DialogBase item in lstItems)
                {
                    if (found)
                    {
                        return item;
                    }
                    if (item.Equals(dlg))
                    {
                        found = true;
                    }
                }
                return lstItems[0];
            }
        }

        public DialogBase NextErrorDialog(DialogBase dlg)
        {
            using (LogManager.GetTracer(Logger))
            {
                return NextItem(_lstErrorDialogs, dlg);
            }
        }

        public DialogBase NextWarningDialog(DialogBase dlg)
        {
            using (LogManager.GetTracer(Logger))
            {
                return NextItem(_lstWarningDialogs, dlg);
            }
        }

        public DialogBase NextInfoDialog(DialogBase dlg)
        {
            using (LogManager.GetTracer(Logger))
            {
                return NextItem(_lstInfoDialogs, dlg);
            }
        }

        /// <summary>
        /// Checks errors, then warnings, then infos, so the highest severity with a recorded count
        /// wins; zero reports remove map entries, so an entry means a nonzero count. The dialog is
        /// looked up as given, without the ComplexParent step used when reporting.
        /// </summary>
        public Severity GetMaximalSeverity(DialogBase dlg)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (_mapDialog2CountErrors.ContainsKey(dlg))
                {
                    return com.mivenia.framework.common.validation.Severity.fatal;
                }
                else if (_mapDialog2CountWarnings.ContainsKey(dlg))
                {
                    return com.mivenia.framework.common.validation.Severity.warning;
                }
                else if (_mapDialog2CountInfos.ContainsKey(dlg))
                {
                    return com.mivenia.framework.common.validation.Severity.info;
                }
                else
                {
                    return com.mivenia.framework.common.validation.Severity.ok;
                }
            }
        }

        #endregion
    }
}
