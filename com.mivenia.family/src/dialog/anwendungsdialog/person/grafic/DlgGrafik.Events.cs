/*
 * Shows persons as nodes in the mFlow diagram, and links between them as family relations. The
 * constructor fills the command arrays, sets up the diagram and hooks its events. Load fetches the
 * services and registers the dialog as IDiagramService. Mouse handlers track currentNode and
 * currentLink and show the matching context menu, and UpdateCommandStates enables or disables
 * commands from the selection. Dragging in a person adds a node. Drawing a link first records the
 * relation on the persons in _addFlow_BeforeAddLink, then styles the link in
 * _addFlow_AfterAddLink. All handlers share the person/node dictionaries below.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using com.mivenia.family.businessobjects.person;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.person.verwandschaft;
using com.mivenia.family.businessobjects.person.verwandschaft.eltern;
using com.mivenia.family.businessobjects.person.verwandschaft.geschwister;
using com.mivenia.family.businessobjects.person.verwandschaft.kinder;
using com.mivenia.family.businessobjects.person.verwandschaft.partner;
using com.mivenia.family.dialog.anwendungsdialog.common;
using com.mivenia.family.service.interfaces;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.gui.command;
using com.mivenia.framework.gui.dialog;
using com.mivenia.framework.gui.dialog.bausteine;
using com.mivenia.framework.gui.service.Interfaces;
using Lassalle.Flow;
using Lassalle.Flow.Layout.Tree;
using Lassalle.PrnFlow;

namespace com.mivenia.family.dialog.anwendungsdialog.person.grafic
{
	public partial class DlgGrafik : SimpleDialog, IDiagramService
	{
		/// <summary>
		/// Stays SizeF.Empty when printing could not be set up in the constructor.
		/// </summary>
		private SizeF         _pageSize                     = SizeF.Empty;
		/// <summary>
		/// Persons with a node in the diagram. _addFlow_DragEnter refuses to drop a person already
		/// listed here, and RemoveNode takes the person out again.
		/// </summary>
		private readonly List<IPerson>              _shownPersons        = new List<IPerson>();
		/// <summary>
		/// This map and _personsByNode are kept in step as a two-way map for shown persons. The
		/// link handlers and RemoveNode use the Node-to-person indexer, which throws for a node
		/// that is not registered.
		/// </summary>
		private readonly Dictionary<IPerson, Node>  _nodesByPerson       = new Dictionary<IPerson, Node>();
		/// <summary>
		/// These two maps receive the pairs that RemoveNode takes out of the shown maps.
		/// </summary>
		private readonly Dictionary<IPerson, Node>  _groupNodesByPerson  = new Dictionary<IPerson, Node>();
		private readonly Dictionary<Node, IPerson>  _personsByNode       = new Dictionary<Node, IPerson>();
		private readonly Dictionary<Node, IPerson>  _groupPersonsByNode  = new Dictionary<Node, IPerson>();
		/// <summary>
		/// A selected node found in this list counts as a group node, which disables the command
		/// "GrafikGroupObjects".
		/// </summary>
		private readonly List<Node>                 _rememberedNodes     = new List<Node>();

		public DlgGrafik()
		{
			using ( LogManager.GetTracer( logger ) )
			{
				InitializeComponent();
				// The three command lists are copied back to back into COMMANDS_MAP, node
				// commands first. COMMANDS_MAP must be at least as long as the three together,
				// and COMMANDS_ALL as long as general plus diagram commands, or CopyTo throws.
				COMMANDS_TREE.CopyTo( COMMANDS_MAP, 0 );
				COMMANDS_HIERRARCHIC.CopyTo( COMMANDS_MAP, COMMANDS_TREE.Length );
				COMMANDS_ORTHOGONAL.CopyTo( COMMANDS_MAP, COMMANDS_TREE.Length + COMMANDS_HIERRARCHIC.Length );
				COMMANDS_COMMON.CopyTo( COMMANDS_ALL, 0 );
				COMMANDS_MAP.CopyTo( COMMANDS_ALL, COMMANDS_COMMON.Length );
				// the menu goes to the main window; the authorization votes the controls visible, so it is voted hidden
				ControlState.Visibility.Vote( GetType(), _menuStrip, false );
				Load               += DlgGrafik_Load;
				// Printing is optional. If PrnFlow cannot be created or cannot read a page size,
				// prnFlow is set to null and the dialog still opens without printing.
				try
				{
					prnFlow = new PrnFlow();
					_pageSize = prnFlow.GetPageSize( mFlow );
				}
				catch ( Exception ex )
				{
					prnFlow = null;
					logger.Warn( "Drucken nicht verfügbar" + ex.Message );
				}

				// AllowDrop is needed for the drag handlers to fire. Because CanDrawNode is false,
				// the mouse handlers reset MouseAction to Select rather than None.
				mFlow.AllowDrop         = true;
				mFlow.AutoScroll        = true;
				mFlow.MultiSel          = true;
				mFlow.CanDrawNode       = false;
				mFlow.CanDrawLink       = false;
				mFlow.CanLabelEdit      = false;
				mFlow.CanStretchLink    = true;
				mFlow.DisplayHandles    = false;
				mFlow.CycleMode         = CycleMode.Off;
				mFlow.CursorSetting     = CursorSetting.Default;
				mFlow.SelectionHandleSize = HandleSize.Medium;
				mFlow.ScrollbarsDisplayMode = ScrollbarsDisplayMode.Auto;
				mFlow.LinkHandleSize    = HandleSize.Small;
				mFlow.DefNodeProp.AutoSize = Lassalle.Flow.AutoSize.GrowOnly;
				mFlow.DefNodeProp.Shape = new Shape( ShapeStyle.Ellipse, ShapeOrientation.None );
				mFlow.DefNodeProp.Alignment = Alignment.MiddleCenter;
				mFlow.DefNodeProp.Shape.Style = ShapeStyle.Circle;
				mFlow.DefLinkProp.ArrowOrg = new Arrow( ArrowStyle.None, ArrowSize.Min, ArrowAngle.Acute, true );
				mFlow.DefLinkProp.Line  = new Line( LineStyle.StraightLines, false, true, false );
				mFlow.DefLinkProp.Rigid =  false;
				mFlow.DefLinkProp.Selectable = true;
				mFlow.DefLinkProp.Stretchable = true;
				mFlow.Grid.Style = GridStyle.Dot;
				mFlow.Grid.Color = Color.Silver;
				mFlow.Grid.Size = new Size( 20, 20 );
				mFlow.PageGrid.Size = new Size( 451, 696 );
				mFlow.PageGrid.Style = GridStyle.Dot;
				mFlow.PageGrid.Color = Color.Chocolate;
				// The handlers are wired in the constructor, but the services they use are fetched
				// only in DlgGrafik_Load.
				mFlow.DoubleClick    += _addFlow_DoubleClick;
				mFlow.MouseUp        += _addFlow_MouseUp;
				mFlow.DragDrop       += _addFlow_DragDrop;
				mFlow.DragEnter      += _addFlow_DragEnter;
				mFlow.MouseDown      += _addFlow_MouseDown;
				mFlow.MouseEnter     += _addFlow_MouseEnter;
				mFlow.MouseWheel     += _addFlow_MouseWheel;
				mFlow.AfterAddNode   += _addFlow_AfterAddNode;
				mFlow.BeforeAddLink  += _addFlow_BeforeAddLink;
				mFlow.AfterAddLink   += _addFlow_AfterAddLink;
			}


		}


		private void DlgGrafik_Load( object sender, EventArgs e )
		{
			using ( LogManager.GetTracer( logger ) )
			{
				ApplyToolTips();
				personService = GetService<IPersonService>();
				toolStripService = GetService<IToolStripService>();
				menuService = GetService<IMenuService>();
				// Other dialogs can reach this diagram through the parent dialog once it is
				// registered here.
				ParentDialog.RegisterService<IDiagramService>( this );
				// The root image service is only a fallback, used when no image service has been
				// set already.
				if ( imageService == null )
				{
					imageService = com.mivenia.framework.common.Application.Instanz.GetRootService<IImageService>();
				}


				FillRelationChoices();
				cbSelection.Text = ResourceManager.GetLabel( "AssistentTreeControl.DsplayMap" );
				// The tool menu exists only while the dialog is shown: it is added on show and
				// removed on hide or close.
				DialogShown += DlgGrafik_DialogShown;
				DialogHiddenOrClosed +=  DlgGrafik_DialogHiddenOrClosed;
			}
		}

		protected override void ApplyToolTips()
		{
			using ( LogManager.GetTracer( logger ) )
			{
				tsmiNode2.ToolTipText = ResourceManager.GetLabel( "DlgGrafik.ContextMenu.DeleteNode.ToollTipText" );
				SetTooltip( cbOption, "DlgGrafik.ButtonTooltip.Modus" );
				SetTooltip( cbSelection, "DlgGrafik.ButtonTooltip.RootPerson" );
			}
		}


		/// <summary>
		/// Focus is taken on mouse enter so that wheel events reach the diagram.
		/// </summary>
		private void _addFlow_MouseEnter(object sender, System.EventArgs e)
		{
			mFlow.Focus();
		}
		private void _addFlow_MouseWheel( object sender, MouseEventArgs e)
		{
			// The event is marked handled before the zero-delta check, so the wheel is treated as
			// handled in every case.
			HandledMouseEventArgs hme = e as HandledMouseEventArgs;
			if(hme!=null)hme.Handled = true;
			if(e.Delta == 0)return;
			// Each wheel notch scales the zoom by 1.3. With a standard delta of 120, one notch up
			// takes zoom 1.0 to 1.3, and two notches down (-240) take it to 1/1.69, about 0.59.
			var multiplicator   = Math.Pow( 1.3, ( (double) e.Delta ) / SystemInformation.MouseWheelScrollDelta );
			var currentZoomX =  mFlow.Zoom.X;
			var currentZoomY =  mFlow.Zoom.Y;
			// Each axis is clamped to the range 0.01 to 10, so repeated scrolling stops at these
			// limits.
			float newZoomX      = (float) Math.Max( 0.01, Math.Min( 10, currentZoomX * multiplicator ));
			float newZoomY      = (float) Math.Max( 0.01, Math.Min( 10, currentZoomY * multiplicator ));
			mFlow.Zoom            = new Zoom( newZoomX, newZoomY );
		}

		/// <summary>
		/// Runs after the relation has been recorded in _addFlow_BeforeAddLink. It sets a tooltip
		/// with the detailed relation text and draws the link 2 wide.
		/// </summary>
		private void _addFlow_AfterAddLink( object sender, AfterAddLinkEventArgs e )
		{
			Node        org             = e.Link.Org;
			Node        dst             = e.Link.Dst;
			// Both ends must be registered person nodes, or this lookup throws.
			IPerson     personOrg       = _personsByNode[ org ];
			IPerson     personDst       = _personsByNode[ dst ];
			var         relation        = personOrg.DescribRelationToPerson( personDst as Person );
			// Without a known relation the tooltip is empty and the link keeps its default style.
			string      relationstring  = relation != null ? relation.Detailed : string.Empty;
			e.Link.Tooltip = relationstring;
			e.Link.DrawWidth = 2;
			// Only these two relation texts get special styling: a blue link with a filled open
			// arrow at the origin.
			switch ( relationstring )
			{
				case "Die ich H":
				case "Die H ich":
					e.Link.DrawColor = Color.Blue;
					e.Link.ArrowOrg.Style  = ArrowStyle.ArrowOpen;
					e.Link.ArrowOrg.Filled = true;
					break;
			}
		}

		/// <summary>
		/// Turns a link drawn from org to dst into a relation of the kind held in beziehung.
		/// Cancelling stops the link from being added, so a link exists only where the relation was
		/// accepted.
		/// </summary>
		private void _addFlow_BeforeAddLink( object sender, BeforeAddLinkEventArgs e )
		{
			Node org = e.Org;
			Node dst = e.Dst;
			// A link from a node to itself is always refused.
			if ( org == dst )
			{
				e.Cancel.Cancel = true;
				return;
			}
			IPerson personOrg       = _personsByNode[ org ];
			IPerson personDst       = _personsByNode[ dst ];
			// The relation reads from origin to destination: with Kind, org becomes a child of
			// dst. Each case stores the relative on personDst with personOrg in the given role.
			switch ( beziehung )
			{
				case Beziehung.Undefiniert:
					e.Cancel.Cancel = true;
					return;
				case Beziehung.Kind:
					if(!personOrg.CanBeChildOf(personDst, RelationRoleContext.Normal))
					{
						e.Cancel.Cancel = true;
						return;
					}
					personDst.AddRelative( personOrg, Kind.Objekt );
					return;
				case Beziehung.Partner:
					if(!personOrg.CanBePartnerOf(personDst))
					{
						e.Cancel.Cancel = true;
						return;
					}
					personDst.AddRelative( personOrg, PartnerBase.PartnerObjekt );
					return;
				case Beziehung.Eltern:
					if(!personOrg.CanBeParentOf(personDst, RelationRoleContext.Normal))
					{
						e.Cancel.Cancel = true;
						return;
					}
					personDst.AddRelative( personOrg, Eltern.Objekt );
					return;
				case Beziehung.Geschwister:
					if(!personOrg.CanBeSiblingOf(personDst))
					{
						e.Cancel.Cancel = true;
						return;
					}
					personDst.AddRelative( personOrg, Geschwister.GeschwisterObjekt );
					return;
				// Friends have no check, so any two different persons can be linked this way.
				case Beziehung.Freund:
					personOrg.AddFriend( personDst );
					return;
				// A Beziehung value with no case here throws instead of adding a link.
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Every new node is given a fixed size of 80 by 80.
		/// </summary>
		private static void _addFlow_AfterAddNode( object sender, AfterAddNodeEventArgs e )
		{
			e.Node.Size = new SizeF( 80f, 80f );
		}
		private void _addFlow_MouseUp( object sender, MouseEventArgs e )
		{
			// A zoom action stays active; any other action is reset after the click.
			if ( mFlow.MouseAction != MouseAction.Zoom )
			{
				mFlow.MouseAction = mFlow.CanDrawNode ? MouseAction.None : MouseAction.Select;
			}

			// With nothing selected, ShowContextMenu gets null, and neither menu opens.
			if ( CountSelectedNodes == 0 && CountSelectedLinks == 0 )
			{
				ShowContextMenu( e, null );
				return;
			}

			UpdateCommandStates( );

			// A current link takes priority over a current node when choosing the menu.
			if ( currentLink != null )
			{
				ShowContextMenu( e, currentLink );
				return;
			}
			if ( currentNode != null ) ShowContextMenu( e, currentNode );
		}

		/// <summary>
		/// Opens a menu only for the right button, at the click position within mFlow. Links get
		/// cmsToolStrip and nodes get cmsNode; any other item gets nothing.
		/// </summary>
		private void ShowContextMenu( MouseEventArgs e, Item item )
		{
			if ( e.Button == MouseButtons.Right )
			{

				int x  = e.X;
				int y = e.Y;
				var  currentPosition = new Point(x,y);
				if ( item is Link )
				{
					cmsToolStrip.Show( mFlow, currentPosition );
				}

				if ( item is Node  )
				{
					cmsNode.Show( mFlow, currentPosition );
				}
			}
		}
		private void mnuOpenPerson_Click( object sender, EventArgs e )
		{
			OpenSelectedPerson();
		}

		/// <summary>
		/// The node must be registered in _personsByNode if it is still in the diagram, or the
		/// lookup below throws.
		/// </summary>
		private void RemoveNode( Node node)
		{
			// Links attached to the node are removed before the node itself, and each removal is
			// guarded by Contains so a link already gone is skipped. The node's link lists are copied first,
			// since each removal from the diagram changes them.
			foreach ( Link link in node.OutLinks.Cast<Link>().ToList() )
			{
				if(mFlow.Items.Contains(link))mFlow.Items.Remove(link);
			}
			foreach ( Link link in node.InLinks.Cast<Link>().ToList() )
			{
				if ( mFlow.Items.Contains( link ) ) mFlow.Items.Remove( link );
			}
			if(mFlow.Items.Contains(node))
			{
				mFlow.Items.Remove(node);
				IPerson person =  _personsByNode[ node ];
				_personsByNode.Remove( node );
				_nodesByPerson.Remove( person );
				// the person goes to the stores for removed nodes, as after an undo: no longer shown, and Rückgängig brings the box back
				_groupPersonsByNode[ node ] = person;
				_groupNodesByPerson[ person ] = node;
				_shownPersons.Remove( person );
			}
		}

		private void mnuDeleteNode_Click( object sender, EventArgs e )
		{
			if(currentNode==null)return;
			// Removing the node and its links is combined into one undo step.
			using ( UndoManager.CombineOperations( mFlow ) )
			{
				Node illuminatedNote =  currentNode;
				RemoveNode(illuminatedNote);
				// Selection and currentNode are cleared so that later handlers do not refer to the
				// removed node.
				mFlow.SelectedItem = null;
				currentNode              =  null;
				mFlow.Refresh();
				UpdateCommandStates();
			}
		}

		private void mnuDeleteLink_Click( object sender, EventArgs e )
		{
			mFlow.Items.Remove( currentLink );
			mFlow.Refresh();
		}

		private void _addFlow_DoubleClick( object sender, EventArgs e )
		{
			OpenSelectedPerson();
		}

		/// <summary>
		/// A node with a registered person reports that person as selected. Otherwise the current
		/// node's text is made into a new Person, which is reported as new.
		/// </summary>
		private void OpenSelectedPerson()
		{
			if ( PersonRecentlySelected != null )
			{
				personService.OnPersonSelected( PersonRecentlySelected as Person );
			}
			else
			{
				if ( currentNode != null)
				{
					var neuePerson = new Person();
					FillPersonFromNode( neuePerson, currentNode );
					personService.OnNewPersonSelected( neuePerson );
				}
			}
		}

		/// <summary>
		/// First the action button and the undo/redo state are refreshed, then the command
		/// statuses.
		/// </summary>
		private void UpdateCommandStates()
		{
			UpdateDiagramInfo();
			UpdateUndoRedoState();
			// On an empty diagram every command is enabled. Otherwise all are enabled as well, then
			// those the selection does not allow are disabled.
			if ( mFlow.Items.Count == 0 )
			{
				foreach ( var cmd in COMMANDS_ALL )
				{
					GetCommand( cmd ).Status = CommandStatus.Enabled;
				}
				// This return comes before cbOption is updated, so on an empty diagram cbOption
				// keeps its last state.
				return;
			}
			foreach ( var cmd in COMMANDS_ALL )
			{
				GetCommand( cmd ).Status = CommandStatus.Enabled;
			}

			if ( CountSelectedGroupNodes > 0 )
				GetCommand( "GrafikGroupObjects" ).Status = CommandStatus.Disabled;
			// With no selected node, the hierarchic and orthogonal commands are disabled. With one
			// node, only the orthogonal commands are. With two or more nodes, all stay enabled.
			// Tree commands are never disabled here.
			switch ( CountSelectedNodes )
			{
				case 0:

					foreach ( var cmd in COMMANDS_HIERRARCHIC )
					{
						GetCommand( cmd ).Status = CommandStatus.Disabled;
					}

					foreach ( var cmd in COMMANDS_ORTHOGONAL )
					{
						GetCommand( cmd ).Status = CommandStatus.Disabled;
					}

					break;
				case 1:
					foreach ( var cmd in COMMANDS_ORTHOGONAL )
					{
						GetCommand( cmd ).Status = CommandStatus.Disabled;
					}

					break;
			}

			cbOption.Enabled = PersonRecentlySelected != null;
		}


		/// <summary>
		/// Records the item under the mouse as the current link or node. Clicking empty space
		/// leaves both unchanged.
		/// </summary>
		private void _addFlow_MouseDown( object sender, MouseEventArgs e )
		{
			if ( mFlow.MouseAction != MouseAction.Zoom )
			{
				mFlow.MouseAction     = mFlow.CanDrawNode ? MouseAction.None : MouseAction.Select;
			}
			var item         = mFlow.PointedItem;
			if(item is Link)
			{
				// Only one link is marked red at a time: the previous current link goes back to
				// black.
				if(currentLink!=null)currentLink.DrawColor = Color.Black;
				currentLink        = item as Link;
				currentLink.DrawColor = Color.Red;
				currentNode = null;
			}
			if(item is Node)
			{
				currentLink = null;
				currentNode = item as Node;
			}

			UpdateCommandStates();
		}
		/// <summary>
		/// A drop is allowed only for a dragged person who is not yet shown, so each person gets at
		/// most one node.
		/// </summary>
		private void _addFlow_DragEnter( object sender, DragEventArgs e )
		{
			IPerson person = DragHelper.GetPerson( e );
			if ( person != null )
			{
				if ( _shownPersons.Contains( person ) == false )
				{
					e.Effect = DragDropEffects.Move;
				}
				else
				{
					e.Effect = DragDropEffects.None;
				}
			}
			else
			{
				e.Effect = DragDropEffects.None;
			}
		}

		/// <summary>
		/// The drop adds the person without checking _shownPersons again; that check is done only
		/// in _addFlow_DragEnter.
		/// </summary>
		private void _addFlow_DragDrop( object sender, DragEventArgs e )
		{
			IPerson person = DragHelper.GetPerson( e );
			if ( person != null )
			{
				// DragEventArgs.X and Y are screen coordinates, and they are passed on unchanged.
				AddNodeForPerson( person, e.X, e.Y );
			}
		}

		/// <summary>
		/// Counts every node in the diagram, not the entries of _shownPersons.
		/// </summary>
		public int NumberShownPersons => CountNodes;


		/// <summary>
		/// These counts enumerate the diagram again on each read.
		/// </summary>
		private int CountNodes => Nodes.Count();
		private int CountSelectedNodes => SelectedNodes.Count();
		private int CountSelectedLinks => SelectedLinks.Count();
		private int CountSelectedGroupNodes => SelectedGroupNodes.Count();

		/// <summary>
		/// Yields only those selected nodes that are in _rememberedNodes, lazily on each
		/// enumeration.
		/// </summary>
		private IEnumerable<Node> SelectedGroupNodes
		{
			get
			{
				foreach ( var node in SelectedNodes )
				{
					if ( _rememberedNodes.Contains( node ) )
					{
						yield return node;
					}
				}
			}
		}

		/// <summary>
		/// Wraps the diagram's non-generic enumerator over Node items so that LINQ can be used on
		/// them.
		/// </summary>
		private IEnumerable<Node> Nodes
		{
			get
			{
				IEnumerator nodes = mFlow.Enumerator( typeof( Node ) );
				while ( nodes.MoveNext() )
				{
					yield return (Node) nodes.Current;
				}
			}
		}

		private IEnumerable<Node> SelectedNodes
		{
			get
			{
				ItemEnumerator nodes = mFlow.SelectedItems.GetEnumerator( typeof( Node ) );
				while ( nodes.MoveNext() )
				{
					yield return (Node) nodes.Current;
				}
			}
		}

		private IEnumerable<Link> SelectedLinks
		{
			get
			{
				ItemEnumerator links = mFlow.SelectedItems.GetEnumerator( typeof( Link ) );
				while ( links.MoveNext() )
				{
					yield return (Link) links.Current;
				}
			}
		}

		/// <summary>
		/// Null when there is no current node, or when the current node has no registered person.
		/// </summary>
		private IPerson PersonRecentlySelected => currentNode == null? null :  _personsByNode.ContainsKey( currentNode ) ? _personsByNode[ currentNode ] : null;

		/// <summary>
		/// Makes previousNode the current node, so that ShowAncestors starts from it.
		/// </summary>
		public void ShowAncestorsOfLastAddedPerson()
		{
			currentNode = previousNode;
			ShowAncestors();
		}

		/// <summary>
		/// Adds parents for the current person and then for each selected person node, all as one
		/// undo step. If the current node has no person, nothing happens, even for selected nodes.
		/// </summary>
		private void ShowAncestors()
		{
			// The node count is taken before the additions, so the layout runs only if nodes were
			// added.
			int before = CountNodes;
			using ( UndoManager.CombineOperations( mFlow ) )
			{
				if ( PersonRecentlySelected != null )
				{
					ShowParentsOfPerson( PersonRecentlySelected, true );
					// Ancestors are also added for every other selected node; a selected group
					// container has no person in _personsByNode and is skipped.
					foreach ( var node in SelectedNodes )
					{
						if ( !_personsByNode.TryGetValue( node, out IPerson person ) ) continue;
						ShowParentsOfPerson( person, true );

					}
					if(CountNodes>before)layoutTree( DrawingStyle.TopToBottom, MapOrientierung );
				}
			}
		}

		public void ShowDescendantsOfLastAddedPerson()
		{
			currentNode = previousNode;
			ShowDescendants();
		}

		/// <summary>
		/// Works like ShowAncestors, but adds children and lays out only when the node count grew.
		/// </summary>
		private void ShowDescendants()
		{
			int before = CountNodes;
			using ( UndoManager.CombineOperations( mFlow ) )
			{
				if ( PersonRecentlySelected != null )
				{
					ShowChildrenOfPerson( PersonRecentlySelected, true );
					// A selected group container is not registered in _personsByNode and is
					// skipped.
					foreach ( var node in SelectedNodes )
					{
						if ( !_personsByNode.TryGetValue( node, out IPerson person ) ) continue;
						ShowChildrenOfPerson( person, true );

					}

					if ( CountNodes > before ) layoutTree( DrawingStyle.TopToBottom,MapOrientierung );
				}
			}
		}

		private void DlgGrafik_DialogShown()
		{
			AddToolMenu();
		}

		private void DlgGrafik_DialogHiddenOrClosed()
		{
			RemoveToolMenu();
		}

		/// <summary>
		/// The action button expands the person of the selected node, so it is usable only while one is selected.
		/// </summary>
		private void UpdateDiagramInfo()
		{
			btnAction.Enabled = PersonRecentlySelected != null;
		}

		/// <summary>
		/// Takes the node's text as the new person's name: the last word is the last name, the words before are the given names.
		/// </summary>
		private static void FillPersonFromNode( Person person, Node node )
		{
			// Example: "Anna Maria Schmidt" gives Vornamen "Anna Maria" and Nachname "Schmidt".
			// "Anna" gives Vornamen "Anna" and an empty Nachname. Blank text gives both empty.
			string text = node.Text.Trim();
			int lastSpace = text.LastIndexOf( ' ' );
			person.Vornamen = lastSpace < 0 ? text : text.Substring( 0, lastSpace );
			person.Nachname = lastSpace < 0 ? string.Empty : text.Substring( lastSpace + 1 );
		}
	}
}
