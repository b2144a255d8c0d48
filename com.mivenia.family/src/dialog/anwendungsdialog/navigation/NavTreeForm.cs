using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using com.mivenia.family.dialog.management;
using com.mivenia.family.service.interfaces;
using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.validation;
using com.mivenia.framework.common.services.interfaces;
using com.mivenia.framework.authorization.@interface;
using com.mivenia.framework.gui.dialog;
using com.mivenia.framework.gui.service;
using com.mivenia.framework.gui.service.interfaces;


namespace com.mivenia.family.dialog.anwendungsdialog.navigation
{
public partial class NavTreeForm : System.Windows.Forms.Form {
	
	/// <summary>
	/// The global logger
	/// </summary>
	private static readonly ILog LOG = LogManager.GetLogger(typeof(NavTreeForm));
    
	/// <summary>
	/// DialogSelectedEvent des NavigatorsDialogs
	/// </summary>
	public event DialogSelectedEvent DialogSelected;
	
	/// <summary>
	/// auslösen von DialogSelectedEvent
	/// </summary>
	/// <param name="dlg">gewählter Dialog</param>
	private void OnDialogSelected(DialogBase dlg) {
		if(DialogSelected!=null)
			DialogSelected(dlg);
	}
	
	/// <summary>
	/// Runtime-Kontext in  Designer erkennen (z.B. für Designer-Support in C#)
	/// </summary>
	protected static bool IsRunningInDesigner {
		get { return DesignerEnvironment.IsRunningInDesigner; }
	}
	
	/// <summary>
	/// Konstruktor NavTreeForm
	/// </summary>
	public NavTreeForm() {
		using (LogManager.GetTracer(LOG)) {
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
			this.Load += new EventHandler(NavTreeForm_Load);
			this.tv.AfterSelect += new TreeViewEventHandler(tv_AfterSelect);
			
			// Services nur zur Laufzeit (nicht im Designer) holen
			if (!IsRunningInDesigner) {
				// der Resource-Manager ist ein Root-Service
				resourceManager = com.mivenia.framework.common.Application.Instanz.GetRootService<IResourceManager>();
				resourceManager.LanguageChangedEvent += OnLanguageChanged;
				this.Disposed += (s, e) => resourceManager.LanguageChangedEvent -= OnLanguageChanged;

				// Services are fetched only at runtime. In the designer these fields stay null.
				applicationStatusFacilityService = DialogManagerBase.Instanz.GetService<IApplicationStatusFacilityService>();
				
				DallaNorAuthorizationService = com.mivenia.framework.common.Application.Instanz.GetRootService<IDallaNorAuthorizationService>();
				// The authorization service is optional here. Without it, no rebuild follows
				// authorization changes.
				if (DallaNorAuthorizationService != null) {
					DallaNorAuthorizationService.AuthorizationChanged += OnAuthorizationChanged;
					this.Disposed += (s, e) => DallaNorAuthorizationService.AuthorizationChanged -= OnAuthorizationChanged;
				}
			}
		}
	}


	void NavTreeForm_Load(object sender, EventArgs e)
	{
		// alle Knoten expandieren 
		tv.ExpandAll();
		// the nodes show their labels from the start, not only after a change of the language
		if (!IsRunningInDesigner) OnLanguageChanged();
		
		// die Knoten des Designers werden in den Schattenbaum übernommen
		shadow = new ShadowTree();
		// The designer nodes are copied once. Roots are passed with a null parent so that they
		// become top-level entries of the shadow tree.
		foreach (TreeNode tn in tv.Nodes) {
			// noch nicht verankert
			FillShadowBeyond(tn, null);
		}
		// At this point the count services are not yet fetched, so the count refresh inside
		// returns early. The call at the next step supplies the counts.
		UpdateShadowTreeNodes();

		if (!IsRunningInDesigner) {
			
			PersonService = DialogManagerBase.Instanz.GetService<IPersonService>();
			LocationService = DialogManagerBase.Instanz.GetService<ILocationService>();
			// Runs after both services are assigned. Both null checks must pass before any label
			// gets a count.
			CascadingUpdateShadowTreeNodes();
			
			// Bei jeder Veränderung der Personenzanzahl müssen die 
			// Label der TreeNodes im UI geupdatet werden
			PersonService.CountChanged += OnPersonCountChanged;
			LocationService.CountChanged += OnLocationCountChanged;
			
			// Unsubscribes from the count services, which were subscribed only at runtime, so the
			// disposed form is not called back.
			this.Disposed += NavTreeForm_Disposed;
		}
	}
	
	#region Zeilenbasierter Label Update

	void NavTreeForm_Disposed(object sender, EventArgs e)
	{
		PersonService.CountChanged -= OnPersonCountChanged;
		LocationService.CountChanged -= OnLocationCountChanged;
	}
	
	void OnPersonCountChanged(int count)
	{
		UpdateLabel("Personadmin","personadmin", count);
	}
	
	void OnLocationCountChanged(int count)
	{
		UpdateLabel("Ortadmin","ortadmin", count);
	}

	void UpdateLabel(string nodeName, string label, int count)
	{
		// A disposed form has no handle left for BeginInvoke and no nodes worth updating, so late
		// count events are dropped.
		if (this.IsDisposed || this.Disposing) return;
			
		// CountChanged may arrive on a worker thread. BeginInvoke queues the same call on the GUI
		// thread, and that call then finds InvokeRequired false.
		if (this.InvokeRequired) {
			// von GUI-Thread aus aufrufen
			this.BeginInvoke(new System.Action(()=>{
				UpdateLabel(nodeName,label,count);
		    }));
			return;
		}
		// aus gewohnter GUI-Umgebung sind wir schon wieder am GUI-Thread
		
		UpdateTreeNodeLabels(nodeName, label, count);
	}

	void CascadingUpdateShadowTreeNodes() {
		if (PersonService == null) return;
		if (LocationService == null) return;
		
		UpdateTreeNodeLabels("Personadmin","personadmin", PersonService.CountPersons);
		UpdateTreeNodeLabels("Ortadmin","ortadmin", LocationService.Count);
	}

	void UpdateTreeNodeLabels(string nodeName, string label, int count)
	{
		// Find searches recursively by node Name. No match leaves the labels unchanged.
		foreach (TreeNode tn in tv.Nodes.Find(nodeName, true)) {
			// Label anpassen
			string text = string.Format("{0} ({1})",resourceManager.GetLabel(label).TrimEnd(),count);
			if(tn.Text!=text) {
				tn.Text = text;
			}
		}
	}
	
	#endregion
	
	/// <summary>
	/// kopiert den TreeView in den Schattenbaum
	/// </summary>
	/// <param name="tn">der TreeNode</param>
	/// <param name="beyond">der Eltern-Knoten - kann "null" sein, dann ist tn ein Wurzel-Element</param>
	private void FillShadowBeyond(TreeNode tn, TreeNode beyond) {
		// aktuellen Knoten einfügen
		shadow.AddNode(GetDialogNameFromNode(tn), beyond != null ? GetDialogNameFromNode(beyond) : null, tn.Text, tn.Name, tn.ImageKey, tn.SelectedImageKey);
		// Kind-Knoten ebenso einsortieren
		foreach(TreeNode kind in tn.Nodes) {
			FillShadowBeyond(kind, tn);
		}
	}
	/// <summary>
	/// berechnet für einen bestimmten TreeNode den Dialognamen aus dem Tag
	/// </summary>
	/// <param name="tn">der TreeNode</param>
	/// <returns>der Dialogname</returns>
	private static string GetDialogNameFromNode(TreeNode tn) {
		if(tn==null) return string.Empty;
		string tag = (string)tn.Tag;
		// Only the first letter is upper-cased, so the tag "personadmin" yields "Personadmin".
		// This is the dialog name and the shadow-tree id.
		return tag.Substring(0,1).ToUpper()+tag.Substring(1);
	}
	/// <summary>
	/// Name des aktuell gewählten Dialogs
	/// </summary>
	public TreeNode CurrentTreeNode {
		get {
			using (LogManager.GetTracer(LOG)) {
				return m_CurrentTreeNode;
			}
		}
		set {
			using (LogManager.GetTracer(LOG)) {
				// ignorieren, wenn gerade die Werte initialisiert werden
				m_InDataUpdate = true;
				this.tv.SelectedNode = value;
				m_CurrentTreeNode = value;
				m_InDataUpdate = false;
			}
		}
	}
	/// <summary>
	/// die ImageList des NavigatorsDialogs
	/// </summary>
	public ImageList ListImages {
		get {
			using (LogManager.GetTracer(LOG)) {
				return imageList;
			}
		}
		set {
			using (LogManager.GetTracer(LOG)) {
				imageList = value;
			}
		}
	}
	/// <summary>
	/// Dialog im Navigatorbaum aktiv/passiv darstellen
	/// </summary>
	/// <param name="dialogName">der Name des Dialogs</param>
	/// <param name="bEnabled">true = aktiv / false = passiv</param>
	public void ChangeDialogEnabling(string dialogName, bool bEnabled) {
		using (LogManager.GetTracer(LOG)) {
			TreeNode[] found = tv.Nodes.Find(dialogName, true);
			if (found.Length == 0) return;
			TreeNode tn = found[0];
			string readyImageKey = tn.Name;
			if (bEnabled) {
				tn.ForeColor = Color.Black;
				// ImageKey immer wiederherstellen um änderungen vorzubeugen
				tn.ImageKey = readyImageKey;
			} else {
				tn.ForeColor = Color.LightGray;
				// The disabled image key is derived from the node Name, so "Details" becomes
				// "Details_disabled". Enabling always resets the key to the Name.
				tn.ImageKey = readyImageKey+"_disabled";
			}
		}
	}
	/// <summary>
	/// färbt den Baum-Knoten eines Dialogs gemäß dem höchsten Schweregrad seiner Meldungen
	/// </summary>
	/// <param name="d">der Dialog</param>
	public void ChangeDialogAdvice(DialogBase d) {
		using (LogManager.GetTracer(LOG)) {
			if (DialogManagerBase.Instanz.IsDialogEnabled(d)==false) {
				return;
			}
			string sDialogName = DialogManagerBase.Instanz.GetDialogName(d);
			// Find returns an empty array when the dialog has no node. Returning here keeps the
			// lookup below from indexing an empty result.
			if (tv.Nodes.Find(sDialogName, true).Length == 0) {
				// nicht ändern falls nicht im Baum enthalten
				return;
			}
			Severity maxSeverity = applicationStatusFacilityService.GetMaximalSeverity(d);
			
			TreeNode tn = tv.Nodes.Find(sDialogName,true)[0];
			// Severities not listed leave colour and tooltip unchanged.
			switch (maxSeverity) {
				case Severity.None:
					tn.ForeColor = Color.Black;
					tn.ToolTipText = "";
					break;
				case Severity.Info:
					tn.ForeColor = Color.RoyalBlue;
					tn.ToolTipText = resourceManager.GetLabel("TOOLTIP_INFO_MESSAGE");
					break;
				case Severity.Warning:
					tn.ForeColor = Color.Goldenrod;
					tn.ToolTipText = resourceManager.GetLabel("TOOLTIP_WARNING_MESSAGE");
					break;
				case Severity.Error:
					tn.ForeColor = Color.Firebrick;
					tn.ToolTipText = resourceManager.GetLabel("TOOLTIP_ERROR_MESSAGE");
					break;
			}
		}
	} 	
	
	/// <summary>
	/// Setzt die Auswahl im NavigatorsDialog auf den vorher ausgewählten
	/// Dialog zurück, ohne das Event DialogSelected auszulösen.
	/// </summary>
	public void UndoLastChange() {
		using (LogManager.GetTracer(LOG)) {
			// Selecting the stored node again through the property keeps the flag set, so the
			// previous dialog returns without a new DialogSelected.
			CurrentTreeNode = m_CurrentTreeNode;
		}
	}
	
	/// <summary>
	/// Dialogname-String in das TreeView selektieren
	/// </summary>
	/// <param name="dialogName">der Name des Dialogs</param>
	public void SetDialog(string dialogName) {
		using (LogManager.GetTracer(LOG)) {
			// "General" has no node. Selection is cleared instead, and the stored current node
			// stays null.
			if(dialogName=="General") {
				// der Pseudo-Dialog hat keinen Baum-Eintrag, wird allerdings gebraucht/erwartet
				CurrentTreeNode = null;
				return;
			}
			TreeNode[] tn = tv.Nodes.Find(dialogName,true);
			if(tn.Length!=0) {
				// When several nodes share the name, the first match found is selected.
				CurrentTreeNode = tn[0];
			} else {
				LOG.Warn("Dialog '"+dialogName+"' ist nicht im Navigator-Baum vorhanden");
				CurrentTreeNode = null;
			}
			// gerade ausgewählten Knoten merken (wird ggf. beim nächsten Mal zurückgeholt)
			m_CurrentTreeNode = tv.SelectedNode;
		}
	}
	/// <summary>
	/// liefert die Dialognamen aller Knoten des Navigatorbaums
	/// </summary>
	/// <returns>Liste der Dialognamen</returns>
	public List<string> GetDialogNamesFromTreeView()
	{
		using (LogManager.GetTracer(LOG)) {
			List<string> lstTreeNodes = new List<string>();
			
			foreach (TreeNode node in tv.Nodes) {
				// Children are collected before their group, so the result for the first group
				// ends with "Browser", "Startseite".
				if (node.Nodes.Count>0) {
					FillTreeNodeTag(lstTreeNodes, node.Nodes);
				}
				// Gruppierungsnamen/Labelnamen hinzufügen
				string sNodeTagName = GetDialogNameFromNode(node);
				lstTreeNodes.Add(sNodeTagName);
			}
			return lstTreeNodes;
		}
	}
	
	/// <summary>
	/// rekursives Sammeln der Dialognamen der Kind-Knoten
	/// </summary>
	/// <param name="lstNodes">die Liste, wo die Dialognamen eingetragen werden</param>
	/// <param name="nodes">die Kind-Knoten</param>
	static void FillTreeNodeTag(List<string> lstNodes, TreeNodeCollection nodes)
	{
		using (LogManager.GetTracer(LOG)) {
			foreach (TreeNode tn in nodes) {
				if (tn.Nodes.Count>0) {
					FillTreeNodeTag(lstNodes, tn.Nodes);
				}
				string sNodeTagName = GetDialogNameFromNode(tn);
				lstNodes.Add(sNodeTagName);
			}
		}
	}
	
	#region Delayed Registrierung der Authorisierung

	/// <summary>
	/// baut den Baum aus dem Schattenbaum neu auf und blendet nicht sichtbare Knoten aus
	/// </summary>
	void UpdateShadowTreeNodes()
	{
		using (LogManager.GetTracer(LOG)) {
			string selectedDialogName = null;
			if (tv.SelectedNode != null) {
				selectedDialogName = GetDialogNameFromNode(tv.SelectedNode);
			}
			// Clearing the nodes drops the selection. The selected dialog name is therefore saved
			// beforehand and looked up again after the rebuild.
			tv.Nodes.Clear();
			
			foreach (var nodeId in shadow.GetNodeIds(null))
			{
				AddToTree(nodeId, tv.Nodes);
			}
			
			tv.ExpandAll();
			CascadingUpdateShadowTreeNodes();
			
			if (!string.IsNullOrEmpty(selectedDialogName)) {
				// es gab vorher eine Auswahl im Navigationsbaum 
				// selektiere diese noch einmal, wenn sie wieder sichtbar ist
				var newNode = tv.Nodes.Find(selectedDialogName,true).FirstOrDefault();
				if (newNode != null) {
					CurrentTreeNode = newNode;
				}
			}
		}
	}

	void AddToTree(string nodeId, TreeNodeCollection nodes) {
		// The visibility check runs before the node is added. Children are added only through this
		// recursion, so hiding a group also hides its whole subtree.
		if (DallaNorAuthorizationService != null && !DallaNorAuthorizationService.IsDialogVisible(nodeId)) return;
		
		var fromShadow = shadow.FindNode(nodeId);
		if (fromShadow == null) return;
		
		var treeNode = new TreeNode(fromShadow.Item.Text){
			ImageKey = fromShadow.Item.ImageKey,
			Name = fromShadow.Item.Name,
			SelectedImageKey = fromShadow.Item.SelectedImageKey,
			Tag = fromShadow.Item.Id,
		};
		nodes.Add(treeNode);

		foreach (var childId in shadow.GetNodeIds(nodeId))
		{
			AddToTree(childId, treeNode.Nodes);
		}

	}
	
	#endregion

	#region LanguageChangedEvent

	/// <summary>
	/// Reaktion auf das LanguageChanged-Event des Resource Managers
	/// </summary>
	void OnLanguageChanged()
	{
		// alle bekannten Nodes neu benamsen
		foreach (TreeNode tn in tv.Nodes) {
			UpdateNodeLabelsRecursive(tn);
		}
		// Renaming replaces the counted labels with plain ones, so the counts are appended again
		// afterwards.
		CascadingUpdateShadowTreeNodes();
	}

	/// <summary>
	/// rekursives Aktualisieren des Knoten-Labels
	/// </summary>
	/// <param name="tn">Knoten, dessen Kinder rekursiv benamst werden soll</param>
	void UpdateNodeLabelsRecursive(TreeNode tn) {
		// After a rebuild, Tag holds the capitalised shadow id. Lower-casing it restores the
		// resource key, for example "Personadmin" becomes "personadmin".
		foreach(TreeNode kind in tn.Nodes) {
			UpdateNodeLabelsRecursive(kind);
		}
		// Text aus dem Tag setzen
		tn.Text = resourceManager.GetLabel(((string)tn.Tag).Trim().ToLower());
	}

	#endregion

	#region Behandlung von Dialogaufruf bei Klick

	/// <summary>
	/// Wenn ein TreeNode ausgewählt wird (Click-Ereignis), muss der entsprechende Dialog
	/// aufgerufen werden.<br/>
	/// 
	/// Hinweis: bei vorgegebener Selektion (m_InDataUpdate) soll der Dialog in
	/// der Maske nicht aufgerufen werden.
	/// </summary>
	/// <param name="sender">Auslöser</param>
	/// <param name="e">Argumente</param>
	void tv_AfterSelect(object sender, TreeViewEventArgs e) {
		using (LogManager.GetTracer(LOG)) {
			// Only selections made by the user lead to a dialog lookup. Selections from
			// CurrentTreeNode or SetDialog pass through silently.
			if (m_InDataUpdate==false) {
				LOG.Debug("Navigator wählt TreeNode aus" + e.Node.Text);
				LOG.Debug("TreeNode Tag: " + e.Node.Tag?.ToString());
				if(e.Node.Tag==null) LOG.Error("TreeNode: " + e.Node.Text + " hat keinen Tag");
				string tag = GetDialogNameFromNode(e.Node);
				DialogBase d = DialogManager.Instance.GetDialog(tag);
				OnDialogSelected(d);
			}
		}
	}

	#endregion
	
	#region Unterstützung von dynamisch veränderter Authorisierung
	
	/// <summary>
	/// Every authorization change rebuilds the whole visible tree from the shadow tree, and the
	/// earlier selection is kept when it is still visible.
	/// </summary>
	void OnAuthorizationChanged(object sender, EventArgs eventArgs)
	{
		// man könnte auch innerhalb von UpdateShadowTreeNodes
		// für jeden Knoten die Sichtbarkeit festlegen.
		// Um die Übersicht zu wahren vorerst ein kompletter
		// frischer Baum
		UpdateShadowTreeNodes();
	}
	
	#endregion
	
	/// <summary>
	/// der Resource-Manager
	/// </summary>
	readonly IResourceManager resourceManager;
	
	/// <summary>
	/// Service für den zentralen Anwendungsstatus
	/// </summary>
	readonly IApplicationStatusFacilityService applicationStatusFacilityService;
	
	/// <summary>
	/// Service für die Authorisierung
	/// </summary>
	readonly IDallaNorAuthorizationService DallaNorAuthorizationService;
	
	/// <summary>
	/// aktuell gewählter Dialog
	/// </summary>
	TreeNode m_CurrentTreeNode;
	
	/// <summary>
	/// true=der Baum wird geändert
	/// </summary>
	bool m_InDataUpdate = false;
	
	/// <summary>
	/// Schattenbaum mit allen Knoten des Designers
	/// </summary>
	ShadowTree shadow;
	
	/// <summary>
	/// Service für Personen
	/// </summary>
	IPersonService PersonService;
	
	/// <summary>
	/// Service für Orte
	/// </summary>
	ILocationService LocationService;
}
}
