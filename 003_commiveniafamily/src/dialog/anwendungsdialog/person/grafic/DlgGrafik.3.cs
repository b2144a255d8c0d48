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
using com.mivenia.framework.common;
using com.mivenia.framework.common.collections;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.services.interfaces;
using com.mivenia.framework.gui.command;
using com.mivenia.framework.gui.dialog;
using com.mivenia.framework.gui.dialog.bausteine;
using com.mivenia.framework.gui.service.Interfaces;
using Lassalle.Flow;
using Lassalle.Flow.Layout.Hierarchic;
using Lassalle.Flow.Layout.Tree;
using Lassalle.PrnFlow;

namespace com.mivenia.family.dialog.anwendungsdialog.person.grafic
{
	public partial class DlgGrafik : SimpleDialog, IDiagramService
	{
		private SizeF         _pageSize                     = SizeF.Empty;
		private readonly List<IPerson>              _shownPersons        = new List<IPerson>();
		private readonly Dictionary<IPerson, Node>  _nodesByPerson       = new Dictionary<IPerson, Node>();
		private readonly Dictionary<IPerson, Node>  _groupNodesByPerson  = new Dictionary<IPerson, Node>();
		private readonly Dictionary<Node, IPerson>  _personsByNode       = new Dictionary<Node, IPerson>();
		private readonly Dictionary<Node, IPerson>  _groupPersonsByNode  = new Dictionary<Node, IPerson>();
		private readonly List<Node>                 _rememberedNodes     = new List<Node>();

		public DlgGrafik()
		{
			using ( LogManager.GetTracer( _log ) )
			{
				InitializeComponent();
				// The three command lists are copied back to back into _diagramCommands, node
				// commands first. _diagramCommands must be at least as long as the three together,
				// and _allCommands as long as general plus diagram commands, or CopyTo throws.
				_nodeCommands.CopyTo( _diagramCommands, 0 );
				_selectionCommands.CopyTo( _diagramCommands, _nodeCommands.Length );
				_multiSelectionCommands.CopyTo( _diagramCommands, _nodeCommands.Length + _selectionCommands.Length );
				_generalCommands.CopyTo( _allCommands, 0 );
				_diagramCommands.CopyTo( _allCommands, _generalCommands.Length );
				_menuStrip.Visible =  false;
				Load               += DlgGrafik_Load;
				// Printing is optional. If PrnFlow cannot be created or cannot read a page size,
				// _prnFlow is set to null and the dialog still opens without printing.
				try
				{
					_prnFlow = new PrnFlow();
					_pageSize = _prnFlow.GetPageSize( _addFlow );
				}
				catch ( Exception ex )
				{
					_prnFlow = null;
					_log.Warn( "Drucken nicht verfügbar" + ex.Message );
				}

				_addFlow.AllowDrop         = true;
				_addFlow.AutoScroll        = true;
				_addFlow.MultiSel          = true;
				_addFlow.CanDrawNode       = false;
				_addFlow.CanDrawLink       = false;
				_addFlow.CanLabelEdit      = false;
				_addFlow.CanStretchLink    = true;
				_addFlow.DisplayHandles    = false;
				_addFlow.CycleMode         = CycleMode.Off;
				_addFlow.CursorSetting     = CursorSetting.Default;
				_addFlow.SelectionHandleSize = HandleSize.Medium;
				_addFlow.ScrollbarsDisplayMode = ScrollbarsDisplayMode.Auto;
				_addFlow.LinkHandleSize    = HandleSize.Small;
				_addFlow.DefNodeProp.AutoSize = Lassalle.Flow.AutoSize.GrowOnly;
				_addFlow.DefNodeProp.Shape = new Shape( ShapeStyle.Ellipse, ShapeOrientation.None );
				_addFlow.DefNodeProp.Alignment = Alignment.MiddleCenter;
				_addFlow.DefNodeProp.Shape.Style = ShapeStyle.Circle;
				_addFlow.DefLinkProp.ArrowOrg = new Arrow( ArrowStyle.None, ArrowSize.Min, ArrowAngle.Acute, true );
				_addFlow.DefLinkProp.Line  = new Line( LineStyle.StraightLines, false, true, false );
				_addFlow.DefLinkProp.Rigid =  false;
				_addFlow.DefLinkProp.Selectable = true;
				_addFlow.DefLinkProp.Stretchable = true;
				_addFlow.Grid.Style = GridStyle.Dot;
				_addFlow.Grid.Color = Color.Silver;
				_addFlow.Grid.Size = new Size( 20, 20 );
				_addFlow.PageGrid.Size = new Size( 451, 696 );
				_addFlow.PageGrid.Style = GridStyle.Dot;
				_addFlow.PageGrid.Color = Color.Chocolate;
				_addFlow.DoubleClick    += _addFlow_DoubleClick;
				_addFlow.MouseUp        += _addFlow_MouseUp;
				_addFlow.DragDrop       += _addFlow_DragDrop;
				_addFlow.DragEnter      += _addFlow_DragEnter;
				_addFlow.MouseDown      += _addFlow_MouseDown;
				_addFlow.MouseEnter     += _addFlow_MouseEnter;
				_addFlow.MouseWheel     += _addFlow_MouseWheel;
				_addFlow.AfterAddNode   += _addFlow_AfterAddNode;
				_addFlow.BeforeAddLink  += _addFlow_BeforeAddLink;
				_addFlow.AfterAddLink   += _addFlow_AfterAddLink;
			}


		}


		private void DlgGrafik_Load( object sender, EventArgs e )
		{
			using ( LogManager.GetTracer( _log ) )
			{
				ApplyToolTips();
				_personService = GetService<IPersonService>();
				_toolStripService = GetService<IToolStripService>();
				_menuService = GetService<IMenuService>();
				// The dialog registers itself as IDiagramService with its parent only on Load, so
				// other parts can reach it through that service only after the dialog has loaded.
				ParentDialog.RegisterService<IDiagramService>( this );
				if ( _imageService == null )
				{
					_imageService = com.mivenia.framework.common.Application.Instanz.GetRootService<IImageService>();
				}


				cmbRootPerson.Text = ResourceManager.GetLabel( "AssistentTreeControl.DsplayMap" );
				DialogShown += OnDialogShown;
				DialogHiddenOrClosed +=  OnDialogHiddenOrClosed;
			}
		}

		protected override void ApplyToolTips()
		{
			using ( LogManager.GetTracer( _log ) )
			{
				mnuAssistant.Text = ResourceManager.GetLabel( "Person.Befehle.EingabeAssistent" );
				mnuArrange.Text = ResourceManager.GetLabel( "DlgGrafik.Befehle.Arrange" );
				mnuArrangeOnGrid.Text = ResourceManager.GetLabel( "DlgGrafik.Befehle.ArrangeOnGrid" );
				mnuAnswer.Text = ResourceManager.GetLabel( "DlgGrafik.Befehle.AnswerIt" );
				mnuPrint.Text = ResourceManager.GetLabel( "DlgGrafik.Befehle.Drucken" );
				mnuRefresh.Text = ResourceManager.GetLabel( "ApplicationBefehle.Refresh" );
				mnuZoomToFit.Text = ResourceManager.GetLabel( "DlgGrafik.Befehle.ZoomToFit" );
				mnuDeleteLinkToParent.ToolTipText = ResourceManager.GetLabel( "DlgGrafik.ContextMenu.DeleteLinkToParent.ToollTipText" );
				mnuDeleteLinkToPartner.ToolTipText = ResourceManager.GetLabel( "DlgGrafik.ContextMenu.DeleteLinkToPartner.ToollTipText" );
				mnuDeleteNode.ToolTipText = ResourceManager.GetLabel( "DlgGrafik.ContextMenu.DeleteNode.ToollTipText" );
				mnuDeleteLinkToAnswer.ToolTipText = ResourceManager.GetLabel( "DlgGrafik.ContextMenu.DeleteLinkToAnswer.ToollTipText" );
				mnuDeleteLinkToSibling.ToolTipText = ResourceManager.GetLabel( "DlgGrafik.ContextMenu.DeleteLinkToSibling.ToollTipText" );
				mnuDeleteLinkToChild.ToolTipText = ResourceManager.GetLabel( "DlgGrafik.ContextMenu.DeleteLinkToChild.ToollTipText" );
				mnuDeleteLinkToFriend.ToolTipText = ResourceManager.GetLabel( "DlgGrafik.ContextMenu.DeleteLinkToFriend.ToollTipText" );
				btnArrange.ToolTipText = ResourceManager.GetLabel( "DlgGrafik.ButtonTooltip.Arrange" );
				btnGrid.ToolTipText = ResourceManager.GetLabel( "DlgGrafik.ButtonTooltip.Grid" );
				btnAnswer.ToolTipText = ResourceManager.GetLabel( "DlgGrafik.ButtonTooltip.Answer" );
				btnZoomToFit.ToolTipText = ResourceManager.GetLabel( "DlgGrafik.ButtonTooltip.ZoomToFit" );
				btnPrint.ToolTipText = ResourceManager.GetLabel( "DlgGrafik.ButtonTooltip.Drucken" );
				splitAnswer.ToolTipText = ResourceManager.GetLabel( "DlgGrafik.SplitButton.ToolTipAnswer" );
				splitAddPerson.ToolTipText = ResourceManager.GetLabel( "DlgGrafik.SplitButton.ToolTipAddPerson" );
				SetTooltip( cmbModus, "DlgGrafik.ButtonTooltip.Modus" );
				SetTooltip( cmbRootPerson, "DlgGrafik.ButtonTooltip.RootPerson" );
			}
		}


		private void _addFlow_MouseEnter(object sender, System.EventArgs e)
		{
			_addFlow.Focus();
		}
		private void _addFlow_MouseWheel( object sender, MouseEventArgs e)
		{
			// Tell the wheel sender the event is consumed so the diagram does not also scroll
			// while the wheel zooms.
			HandledMouseEventArgs hme = e as HandledMouseEventArgs;
			if(hme!=null)hme.Handled = true;
			if(e.Delta == 0)return;
			// Each wheel notch scales the zoom by 1.3: one notch up (Delta equal to
			// MouseWheelScrollDelta) gives 1.3, one down gives 1/1.3, about 0.77, and a two-notch
			// delta gives 1.69.
			var multiplicator   = Math.Pow( 1.3, ( (double) e.Delta ) / SystemInformation.MouseWheelScrollDelta );
			var currentZoomX =  _addFlow.Zoom.X;
			var currentZoomY =  _addFlow.Zoom.Y;
			// Zoom is clamped to the range 0.01 to 10 on both axes, so zooming past either end
			// stops at the limit. With X at 9 and one notch up, 9 × 1.3 = 11.7 is cut to 10.
			float newZoomX      = (float) Math.Max( 0.01, Math.Min( 10, currentZoomX * multiplicator ));
			float newZoomY      = (float) Math.Max( 0.01, Math.Min( 10, currentZoomY * multiplicator ));
			_addFlow.Zoom            = new Zoom( newZoomX, newZoomY );
		}

		private void _addFlow_AfterAddLink( object sender, AfterAddLinkEventArgs e )
		{
			Node        org             = e.Link.Org;
			Node        dst             = e.Link.Dst;
			IPerson     personOrg       = _personsByNode[ org ];
			IPerson     personDst       = _personsByNode[ dst ];
			// The relation text becomes the link tooltip. With no relation found it is empty, and
			// the link keeps the default look.
			var         relation        = personOrg.DescribRelationToPerson( personDst as Person );
			string      relationstring  = relation != null ? relation.Detailed : string.Empty;
			e.Link.Tooltip = relationstring;
			e.Link.DrawWidth = 2;
			// Only the two matching relation texts get blue links with a filled arrow at the
			// origin. Every other link stays in the default style at width 2.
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

		private void _addFlow_BeforeAddLink( object sender, BeforeAddLinkEventArgs e )
		{
			Node org = e.Org;
			Node dst = e.Dst;
			// A link from a node to itself is refused before any person lookup, so no person ever
			// gets a relation to themselves.
			if ( org == dst )
			{
				e.Cancel.Cancel = true;
				return;
			}
			// Both ends must be registered in _personsByNode, or the indexer throws. Group nodes
			// are kept in a separate map and are not looked up here.
			IPerson personOrg       = _personsByNode[ org ];
			IPerson personDst       = _personsByNode[ dst ];
			// The relation is written to the persons here, before the link is drawn. A cancelled
			// link leaves the persons unchanged, and a link that passes is recorded even if it is
			// later removed from the diagram.
			switch ( _linkRelation )
			{
				// With no relation mode chosen, no link may be drawn.
				case Beziehung.Undefiniert:
					e.Cancel.Cancel = true;
					return;
				case Beziehung.Kind:
					if(!personOrg.CanBeChildOf(personDst, RelationRoleContext.Subjekt))
					{
						e.Cancel.Cancel = true;
						return;
					}
					// The drawn direction is origin to destination, so with Kind the origin person
					// becomes the child and is added to the destination person.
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
					if(!personOrg.CanBeParentOf(personDst, RelationRoleContext.Subjekt))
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
				// Friend links go through AddFriend and skip any eligibility check, so any two
				// different persons can be linked as friends.
				case Beziehung.Freund:
					personOrg.AddFriend( personDst );
					return;
				// A Beziehung value not handled above throws, so every new relation kind needs its
				// own case here.
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		private static void _addFlow_AfterAddNode( object sender, AfterAddNodeEventArgs e )
		{
			e.Node.Size = new SizeF( 80f, 80f );
		}
		private void _addFlow_MouseUp( object sender, MouseEventArgs e )
		{
			// While zoom mode is active it stays on. Otherwise each mouse press or release resets
			// the action to Select, or to None when node drawing is allowed.
			if ( _addFlow.MouseAction != MouseAction.Zoom )
			{
				_addFlow.MouseAction = _addFlow.CanDrawNode ? MouseAction.None : MouseAction.Select;
			}

			// With nothing selected, only the empty-space case is passed on. ShowContextMenu shows
			// no menu for a null item, and the command states are not updated.
			if ( CountSelectedNodes == 0 && CountSelectedLinks == 0 )
			{
				ShowContextMenu( e, null );
				return;
			}

			UpdateCommandStates( );

			// A selected link takes priority over a selected node for the context menu.
			if ( _selectedLink != null )
			{
				ShowContextMenu( e, _selectedLink );
				return;
			}
			if ( _selectedNode != null ) ShowContextMenu( e, _selectedNode );
		}

		private void ShowContextMenu( MouseEventArgs e, Item item )
		{
			if ( e.Button == MouseButtons.Right )
			{

				int x  = e.X;
				int y = e.Y;
				var  currentPosition = new Point(x,y);
				if ( item is Link )
				{
					ctxLink.Show( _addFlow, currentPosition );
				}

				if ( item is Node  )
				{
					ctxNode.Show( _addFlow, currentPosition );
				}
			}
		}
		private void mnuOpenPerson_Click( object sender, EventArgs e )
		{
			OpenSelectedPerson();
		}

		private void RemoveNode( Node node)
		{
			// Links attached to the node are removed before the node itself, and each removal is
			// guarded by Contains so a link already gone is skipped.
			foreach ( Link link in node.OutLinks )
			{
				if(_addFlow.Items.Contains(link))_addFlow.Items.Remove(link);
			}
			foreach ( Link link in node.InLinks )
			{
				if ( _addFlow.Items.Contains( link ) ) _addFlow.Items.Remove( link );
			}
			// The person maps are cleaned up only when the node was still in the diagram. The
			// lookup throws if the node is missing from _personsByNode.
			if(_addFlow.Items.Contains(node))
			{
				_addFlow.Items.Remove(node);
				IPerson person =  _personsByNode[ node ];
				_personsByNode.Remove( node );
				_nodesByPerson.Remove( person );
			}
		}

		private void mnuDeleteNode_Click( object sender, EventArgs e )
		{
			if(_selectedNode==null)return;
			// The node and its links are removed as one combined undo operation.
			using ( UndoManager.CombineOperations( _addFlow ) )
			{
				Node illuminatedNote =  _selectedNode;
				RemoveNode(illuminatedNote);
				_addFlow.SelectedItem = null;
				_selectedNode              =  null;
				_addFlow.Refresh();
				UpdateCommandStates();
			}
		}

		private void mnuDeleteLink_Click( object sender, EventArgs e )
		{
			_addFlow.Items.Remove( _selectedLink );
			_addFlow.Refresh();
		}

		private void _addFlow_DoubleClick( object sender, EventArgs e )
		{
			OpenSelectedPerson();
		}

		private void OpenSelectedPerson()
		{
			// A node with a known person opens that person. A node without one opens a new,
			// unsaved person filled from the node's contents.
			if ( PersonRecentlySelected != null )
			{
				_personService.OnPersonSelected( PersonRecentlySelected as Person );
			}
			else
			{
				if ( _selectedNode != null)
				{
					var neuePerson = new Person();
					FillPersonFromNode( neuePerson, _selectedNode );
					_personService.OnNewPersonSelected( neuePerson );
				}
			}
		}

		private void UpdateCommandStates()
		{
			UpdateDiagramInfo();
			// On an empty diagram every command is enabled. Otherwise all are disabled first, then
			// re-enabled according to what is selected.
			if ( _addFlow.Items.Count == 0 )
			{
				foreach ( var cmd in _allCommands )
				{
					GetCommand( cmd ).Status = CommandStatus.Enabled;
				}
				return;
			}
			foreach ( var cmd in _allCommands )
			{
				GetCommand( cmd ).Status = CommandStatus.Disabled;
			}

			// Combine is offered only when no group node is part of the selection.
			if ( CountSelectedGroupNodes == 0 )
				GetCommand( "bfCombine" ).Status = CommandStatus.Enabled;
			switch ( CountSelectedNodes )
			{
				case 0:

					foreach ( var cmd in _selectionCommands )
					{
						GetCommand( cmd ).Status = CommandStatus.Enabled;
					}

					foreach ( var cmd in _multiSelectionCommands )
					{
						GetCommand( cmd ).Status = CommandStatus.Enabled;
					}

					break;
				case 1:
					foreach ( var cmd in _multiSelectionCommands )
					{
						GetCommand( cmd ).Status = CommandStatus.Enabled;
					}

					break;
			}

			cmbModus.Enabled = PersonRecentlySelected != null;
			// Refresh always ends up disabled whenever the diagram has items, whatever the
			// selection.
			GetCommand( "Refresh" ).Status = CommandStatus.Disabled;
		}


		private void _addFlow_MouseDown( object sender, MouseEventArgs e )
		{
			if ( _addFlow.MouseAction != MouseAction.Zoom )
			{
				_addFlow.MouseAction     = _addFlow.CanDrawNode ? MouseAction.None : MouseAction.Select;
			}
			var item         = _addFlow.PointedItem;
			if(item is Link)
			{
				// Only one link is highlighted red at a time; the link marked before is reset to
				// black.
				if(_selectedLink!=null)_selectedLink.DrawColor = Color.Black;
				_selectedLink        = item as Link;
				_selectedLink.DrawColor = Color.Red;
				_selectedNode = null;
			}
			if(item is Node)
			{
				_selectedLink = null;
				_selectedNode = item as Node;
			}

			UpdateCommandStates();
		}
		private void _addFlow_DragEnter( object sender, DragEventArgs e )
		{
			IPerson person = DragHelper.GetPerson( e );
			if ( person != null )
			{
				// A drop is accepted only for a person not already in _shownPersons, so the same
				// person cannot be dragged in twice.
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

		private void _addFlow_DragDrop( object sender, DragEventArgs e )
		{
			IPerson person = DragHelper.GetPerson( e );
			if ( person != null )
			{
				AddPersonNode( person, e.X, e.Y );
			}
		}

		public int NumberShownPersons => CountNodes;


		private int CountNodes => Nodes.Count();
		private int CountSelectedNodes => SelectedNodes.Count();
		private int CountSelectedLinks => SelectedLinks.Count();
		private int CountSelectedGroupNodes => SelectedGroupNodes.Count();

		private IEnumerable<Node> SelectedGroupNodes
		{
			get
			{
				foreach ( var node in SelectedNodes )
				{
					if ( _groupPersonsByNode.ContainsKey( node ) )
					{
						yield return node;
					}
				}
			}
		}

		private IEnumerable<Node> Nodes
		{
			get
			{
				// Goes through all diagram items but yields only nodes. CountNodes walks this
				// whole list on every call.
				IEnumerator nodes = _addFlow.Enumerator( typeof( Node ) );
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
				ItemEnumerator nodes = _addFlow.SelectedItems.GetEnumerator( typeof( Node ) );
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
				ItemEnumerator links = _addFlow.SelectedItems.GetEnumerator( typeof( Link ) );
				while ( links.MoveNext() )
				{
					yield return (Link) links.Current;
				}
			}
		}

		/// <summary>
		/// Null when no node is selected or the selected node has no person, for example a group
		/// node.
		/// </summary>
		private IPerson PersonRecentlySelected => _selectedNode == null? null :  _personsByNode.ContainsKey( _selectedNode ) ? _personsByNode[ _selectedNode ] : null;

		public void ShowAncestorsOfLastAddedPerson()
		{
			// Works from the node added last, replacing the current selection. If nothing has been
			// added yet, that node is null and nothing happens.
			_selectedNode = _lastAddedNode;
			ShowAncestors();
		}

		private void ShowAncestors()
		{
			// The node count is taken before expanding, so the tree is laid out again only when
			// new nodes were actually added.
			int before = CountNodes;
			using ( UndoManager.CombineOperations( _addFlow ) )
			{
				if ( PersonRecentlySelected != null )
				{
					AddAncestors( PersonRecentlySelected, true );
					// Ancestors are also added for every other selected node, and each of those
					// must have a person in _personsByNode.
					foreach ( var node in SelectedNodes )
					{
						IPerson person     = _personsByNode[node];
						AddAncestors( person, true );

					}
					if(CountNodes>before)ArrangeTree( DrawingStyle.TopToBottom, MapOrientierung );
				}
			}
		}

		public void ShowDescendantsOfLastAddedPerson()
		{
			_selectedNode = _lastAddedNode;
			ShowDescendants();
		}

		private void ShowDescendants()
		{
			int before = CountNodes;
			using ( UndoManager.CombineOperations( _addFlow ) )
			{
				if ( PersonRecentlySelected != null )
				{
					AddDescendants( PersonRecentlySelected, true );
					// Each selected node must be registered in _personsByNode, or the lookup
					// throws.
					foreach ( var node in SelectedNodes )
					{
						IPerson person     = _personsByNode[ node ];
						AddDescendants( person, true );

					}

					if ( CountNodes > before ) ArrangeTree( DrawingStyle.TopToBottom,MapOrientierung );
				}
			}
		}
	}
}
