using System;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.dialog.anwendungsdialog.navigation;
using com.mivenia.family.service.navigation;
using com.mivenia.family.service.navigation.hierarchies;
using com.mivenia.family.service.navigation.infos;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.gui.command;

namespace com.mivenia.family.dialog.anwendungsdialog.main
{
	/// <summary>
	/// Members the pieces of the main window call but none of them holds, written from their callers.
	/// </summary>
	public sealed partial class Hauptdialog
	{
		#region command names
		private const string START_VIEW = "NavigateHome";
		private const string NAVIGATE_HISTORY_BACK = "NavigateBack";
		private const string NAVIGATE_HISTORY_FORWARD = "NavigateForward";
		private const string RESTful_NAVIGATE = "MiveniaWeb";
		private const string RESTful_HOME = "BrowserHome";
		private const string RESTful_NAVIGATE_HISTORY_BACK = "BrowserBack";
		private const string RESTful_NAVIGATE_HISTORY_FORWARD = "BrowserNext";
		private const string RESTful_SHOW_BROWSER = "BrowserExtern";
		private const string RESTful_REFRESH = "BrowserRefresh";
		private const string RESTful_SHOW_MESSAGEBOX = "ShowMessageBoxManager";
		private const string RESTful_CONNECTED = "DatabaseConnected";
		private const string RESTful_OFFLINE = "DatabaseOffline";
		private const string RESTful_FORCE_CONNECTED = "DatabaseForceConnected";
		private const string RESTful_FORCE_OFFLINE = "DatabaseForceOffline";
		private const string INFOBOX_NAMES = "ShowAllFirstNames";
		private const string INFOBOX_LASTNAMES = "ShowAllLastNames";
		private const string NavigationMessage = "Navigation {0} Schritt(e) vorwärts";
		#endregion

		private delegate void ReadGedcomFileDelegate();

		[DllImport("user32.dll")]
		private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

		/// <summary>
		/// Repaints the window of the handle with its children at once, as the Win32 call of that name
		/// does; done through WinForms, as user32 has no such entry under Mono.
		/// </summary>
		private static bool RedrawWindow(IntPtr hWnd, IntPtr updateRect, IntPtr updateRegion, uint flags)
		{
			Control control = Control.FromHandle(hWnd);
			if (control == null)
			{
				return false;
			}
			control.Invalidate(true);
			control.Update();
			return true;
		}

		/// <summary>
		/// Click handler of one hierarchy option of the navigation tree's context menu.
		/// </summary>
		private sealed class HierarchyOptionClickHandler
		{
			public HierarchyOptionItem innerItem;

			public void OnClick(object sender, EventArgs e)
			{
				innerItem.OnOptionChange(innerItem.HierarchyOption);
			}
		}

		/// <summary>
		/// Builds the navigation, wires the background workers, sets the command states and binds the ribbon.
		/// </summary>
		private void DialogInit()
		{
			using (LogManager.GetTracer(log))
			{
				CreateTreeView();
				InitializeIoData();
				SetCommandStates();
				InitOtherRibbonMenus();
				// commands the pieces and dialogs look up under hidden names (undo and redo state, reading and importing, the person dialog's save)
				foreach (int id in new[] { 103217, 77640, 83769, 83764, 12088, 4511, 4493, 103387, 7033 })
				{
					AddCommandWithoutInvoker(hg.hqn(id));
				}
				_btnRestMessages.Click += OnMessageBoxManagerClick;
			}
		}

		private void ToggleNavigationTree()
		{
			_leftPanelSplitContainer.Panel1Collapsed = !_leftPanelSplitContainer.Panel1Collapsed;
			toggleShowNavigationTreeToolStripMenuItem.Checked = !_leftPanelSplitContainer.Panel1Collapsed;
		}

		private void RibbonAppOnResize(object sender, EventArgs e)
		{
			OnOfflineViewResize(sender, e);
		}

		private void ToolStripOnSizeChanged(object sender, EventArgs e)
		{
			if (_menuStrip.Visible)
			{
				// only the rows that show a strip count: a dialog's strips stay in the panel, hidden, once it is left
				int rows = _toolstripContainerLeft.TopToolStripPanel.Rows.Where(r => r.Controls.Any(c => c.Visible)).Sum(r => r.Bounds.Height);
				_mainViewSplitContainer2.SplitterDistance = _menuStrip.Height + rows;
			}
		}

		private void ToolStripOnLocationChanged(object sender, EventArgs e)
		{
			// the main tool strip keeps the first place of its row
			_toolstripContainerRight.Location = new Point(0, 0);
		}

		/// <summary>
		/// The person tree is hidden (false) while a file is read into it; the completion of the read shows it again.
		/// </summary>
		private void ExecuteBackgroundWorker(bool treeVisible)
		{
			treeViewPersons.Visible = treeVisible;
		}

		/// <summary>
		/// Reads the file named in m_FileToOpen on the read worker.
		/// </summary>
		private void OpenFileFileMenu()
		{
			if (!_locThread.IsBusy)
			{
				_locThread.RunWorkerAsync();
			}
		}

		private void ResetMenu()
		{
			showMenuToolStripMenuItem.Checked = _menuStrip.Visible;
			showRibbonToolStripMenuItem.Checked = _mainRibbon.Visible;
		}

		/// <summary>
		/// The person tree draws its nodes itself only to keep them in the system's colours; the
		/// node's colour is left alone, as setting it here would paint the node again.
		/// </summary>
		private static void PersonTree_DrawNode(object sender, DrawTreeNodeEventArgs e)
		{
			e.DrawDefault = true;
		}

		private void PersonTree_MouseHover(object sender, EventArgs e)
		{
			TreeNode node = treeViewPersons.GetNodeAt(treeViewPersons.PointToClient(Cursor.Position));
			if (node?.Tag is PersonNodeInfo info)
			{
				SetSpecialTooltip(treeViewPersons, _personService.TooltipForPerson(info.Person));
			}
		}

		/// <summary>
		/// The picture-database tools are only usable while the database is connected.
		/// </summary>
		private void DisableMenuItems()
		{
			foreach (ToolStripItem item in modulesToolStrip.Items)
			{
				item.Enabled = IsDbConnected;
			}
			deleteAllDatariesToolStripMenuItem.Enabled = IsDbConnected;
		}

		private void SettingsService_ChangedSettings()
		{
			_personService.UpdateSettings();
		}

		private void CreateLRUMenuItemsInFileMenu()
		{
			int index = fileToolStripMenuItem.DropDownItems.IndexOf(saveAsToolStripMenuItem) + 1;
			fileToolStripMenuItem.DropDownItems.Insert(index, recentOnlineFilesToolStripMenuItem);
			fileToolStripMenuItem.DropDownItems.Insert(index, recentFilesToolStripMenuItem);
		}

		private void ShowDialogInfoTimerTick(object sender, EventArgs e)
		{
			_showDialogInfoTimer.Enabled = false;
			OnCurrentDialogChanged();
		}

		private void SetPersonTabImages()
		{
			_dialogTabControl.ImageList = personTreeImageList;
			_personTabPage.ImageKey = PersonTreeIcons.Names;
			tabNames.ImageKey = PersonTreeIcons.LastNames;
		}

		private void HideModules()
		{
			modulesToolStrip.Visible = false;
		}

		private void MessageService_CountStatusbarMessagesChanged(int nMessages)
		{
			GetCommand("StatusausgabeLoeschen").Status = nMessages > 0 ? CommandStatus.Enabled : CommandStatus.Disabled;
		}

		/// <summary>
		/// Shows the persons by their home locations in the person tree.
		/// </summary>
		private void ConnectLocationsOTTEXTEHomeLocations(int mode)
		{
			log.Info("Wohnorte der Personen, Modus " + mode);
			_personService.ShowPersonInSection(PersonTreeSection.Locations);
		}

		/// <summary>
		/// Shows the families by their home locations in the person tree.
		/// </summary>
		private void ConnectLocationsOTTEXTEHomeLocationsOfFamilies(int mode)
		{
			log.Info("Wohnorte der Familien, Modus " + mode);
			_personService.ShowPersonInSection(PersonTreeSection.Families);
		}

		private static bool PersonHasName(IPersonData person)
		{
			return !string.IsNullOrEmpty(person.Name);
		}
	}
}
