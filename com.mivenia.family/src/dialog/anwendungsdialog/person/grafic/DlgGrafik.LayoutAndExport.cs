using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Lassalle.Flow;
using Lassalle.Flow.Layout.Hierarchic;
using Lassalle.Flow.Layout.Orthogonal;
using Lassalle.Flow.Layout.Tree;
using Lassalle.Flow.SVG;
using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.services.interfaces;
using com.mivenia.framework.gui.command;
using com.mivenia.framework.gui.dialog;
using com.mivenia.framework.gui.dialog.bausteine;
using com.mivenia.framework.gui.service;
using com.mivenia.framework.gui.service.interfaces;
using com.mivenia.family.businessobjects.person.interfaces;

namespace com.mivenia.family.dialog.anwendungsdialog.person.grafic
{
	/// <summary>
	/// Zusammenfassung für DlgGrafik.
	/// </summary>
	public partial class DlgGrafik: SimpleDialog, IDiagramService, IDialogService, IApplicationService
	{
		public void Clear(bool askUser)
		{
			using (LogManager.GetTracer(logger))
			{
				if (askUser)
				{
					var messageService = DialogManagerBase.Instanz.GetService<IMessageService>();
					if (messageService != null)
					{
						var result = messageService.ShowQuestionBoxPlain(DialogBase.ResourceManager.GetLabel("mnuGenealogieGrafikLoeschen"), DialogBase.ResourceManager.GetLabel("ZuLoeschendeElemente"));
						// Only an explicit NO cancels; with no message service the diagram is
						// cleared without asking.
						if (result == com.mivenia.framework.gui.message.xmessagebox.MessageResult.No)
						{
							return;
						}
					}
				}
				try
				{
					//Vorsicht: AUch die Verknüpfung mit dem Datenbestand ist weg: Das heisst, dass im Anschluss IMMER neu geladen werden muss, wenn der DLG popupt!
					foreach (Item it in mFlow.Items)
					{
						it.Selected = true;
					}
					mFlow.DeleteSel();
					mFlow.Images.Clear();
					// The selected node, the start person and the tracked dictionaries are all
					// reset so that no reference to a deleted node survives.
					currentNode = null;
					currentLink = null;
					currentPerson = null;
					btnAction.Enabled = false;

					_shownPersons.Clear();
					_rememberedNodes.Clear();
					_personsByNode.Clear();
					_groupPersonsByNode.Clear();
					_nodesByPerson.Clear();
					_groupNodesByPerson.Clear();
					mFlow.SelectedItem = null;
					mFlow.ResetZoom();
					mFlow.Refresh();
				}
				catch (Exception e)
				{
					logger.Error("Fehler beim Leeren: " + e.Message);
				}
			}
		}

		///<summary>
		///Zoomt so, dass die gesamte Grafik sichtbar ist.
		///</summary>
		public void ZoomAll()
		{
			var all = new RectangleF(new PointF(0, 0), mFlow.Extent);
			mFlow.ZoomRectangle(all);
		}
	
		/// <summary>
		/// Löscht die aktuell im Control dargestellten Elemente
		/// (und wirft sie aus dem internen Speicher).
		/// </summary>
		/// <param name="sender">Aufrufer des Handlers</param>
		/// <param name="e">Methodenargumente</param>
		[CommandHandler("GrafikClose")]
		public void clearGrafixHandler(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(logger))
			{
				Clear(true);
			}
		}

		/// <summary>
		/// Gleicht die Zuordnungen zwischen Personen und Knoten
		/// mit den im Flowcontrol sichtbaren Knoten ab.
		/// </summary>
		private void CheckNodeConsistency()
		{
			using (LogManager.GetTracer(logger))
			{
				List<Node> visibleNodes = new List<Node>();
				foreach (Node n in mFlow.Nodes)
				{
					if (n.Hidden) continue;
					visibleNodes.Add(n);
					if (_personsByNode.ContainsKey(n)) continue;

					//Knoten ist wieder da: Person aus den Ablagen für entfernte Knoten zurückholen
					IPerson p = _groupPersonsByNode[n];
					_personsByNode[n] = p;
					_groupPersonsByNode.Remove(n);
					// The person-to-node entry moves back from _groupNodesByPerson to _nodesByPerson, so a person sits in
					// exactly one of the two maps at a time.
					_nodesByPerson[p] = _groupNodesByPerson[p];
					_groupNodesByPerson.Remove(p);
					if (!_shownPersons.Contains(p)) _shownPersons.Add(p);
				}

				// Removals are collected first and applied after the loop, because removing keys
				// from _personsByNode while enumerating _personsByNode.Keys would throw.
				List<Node> tmpLst = new List<Node>();
				foreach (Node n in _personsByNode.Keys)
				{
					if (!visibleNodes.Contains(n))
					{
						//Knoten ist weg: Person in die Ablagen für entfernte Knoten verschieben
						IPerson p = _personsByNode[n];
						_groupPersonsByNode[n] = p;
						tmpLst.Add(n);
						_groupNodesByPerson[p] = n;
						_nodesByPerson.Remove(p);
						if (_shownPersons.Contains(p)) _shownPersons.Remove(p);
					}
				}
				foreach (Node n in tmpLst)
				{
					_personsByNode.Remove(n);
				}
				tmpLst.Clear();

				// Group nodes in _rememberedNodes that were undone away are dropped the same way, again in two
				// passes so _rememberedNodes is not changed during enumeration. A group container is always
				// hidden, so it counts as gone only when it is no longer in the diagram.
				foreach (Node n in _rememberedNodes)
				{
					if (!mFlow.Items.Contains(n)) tmpLst.Add(n);
				}
				foreach (Node n in tmpLst)
				{
					_rememberedNodes.Remove(n);
				}

				// After the sync every visible node maps to exactly one person in _personsByNode; a visible
				// node with no person breaks this rule.
				Assert.AssertTrue(visibleNodes.Count == _personsByNode.Count,"Konsistenzbedingung Node-Liste verletzt"); 
				if (!_shownPersons.Contains(currentPerson)) currentPerson = null; //Startperson nicht mehr dargestellt: freigeben
				// The selected node is released when it is hidden, so later size handlers do not
				// read a node that is no longer shown.
				if (!visibleNodes.Contains(currentNode)) currentNode = null;
			}
		}

		///<summary>
		/// Eine Aktion wird rückgängig gemacht; anschließend werden die Zuordnungen
		/// zwischen Personen und Knoten abgeglichen.
		///</summary>
		[CommandHandler("UndoAction", true)]
		public void undoGrafixHandler(object sender, System.EventArgs e)
		{
			using (LogManager.GetTracer(logger))
			{
				// Undo can bring back or hide nodes without going through this class, so the
				// person maps must be resynced right after it.
				mFlow.Undo();
				CheckNodeConsistency();
				refreshSelectedObject();
			}
		}

		[CommandHandler("RedoAction", true)]
		public void redoGrafixHandler(object sender, System.EventArgs e)
		{
			using (LogManager.GetTracer(logger))
			{
				mFlow.Redo();
				CheckNodeConsistency();
				refreshSelectedObject();
			}
		}

		/// <summary>
		/// A link taken away by undo or redo is no longer the selected one; the command states follow the diagram.
		/// </summary>
		private void refreshSelectedObject()
		{
			if (currentLink != null && !mFlow.Items.Contains(currentLink)) currentLink = null;
			UpdateCommandStates();
			mFlow.Refresh();
		}

		///<summary>
		///Das Raster wird ein- bzw. ausgeblendet.
		///</summary>
		[CommandHandler("GrafikShowRaster")]
		public void grafikRasteranzeigenHandler(object sender, System.EventArgs e)
		{
			using (LogManager.GetTracer(logger))
			{
				this.initialized = !this.initialized;
				mFlow.Grid.Draw = this.initialized;
				mFlow.PageGrid.Draw = this.initialized;
				mFlow.Refresh();
			}
		}

		/// <summary>
		/// dissolve an group node
		/// </summary>
		/// <param name="lst"></param>
		public void RemoveGroupNodes(IEnumerable<Node> lst)
		{
			var tmp = new List<Node>();
			foreach (var node in lst)
			{
				foreach (Node personNode in node.Children)
				{
					// Child person nodes become logical again before their hidden group container
					// is removed.
					personNode.Logical = true;
				}

				tmp.Add(node);
				mFlow.Nodes.Remove(node);
			}

			//Gruppenknoten aus der Liste entfernen
			foreach (var node in tmp)
			{
				this._rememberedNodes.Remove(node);
			}
		}

		[CommandHandler("GrafikObjectUngroup")]
		public void grafikObjectsUngroupHandler(object sender, System.EventArgs e)
		{
			using (LogManager.GetTracer(logger))
			{
				//Skip undo
				using (UndoManager.SkipOperations(this.mFlow))
				{
					this.RemoveGroupNodes(SelectedGroupNodes);
				}
			}
		}

		[CommandHandler("GrafikGroupObjects")]
		public void grafikObjectsGroupHandler(object sender, System.EventArgs e)
		{
			using (LogManager.GetTracer(logger))
			{
				// only group if it is more then 1 node
				if (CountSelectedNodes <= 1)
				{
					return;
				}

				// create new node
				float x1 = 0;
				float y1 = 0;
				float x2 = 0;
				float y2 = 0;
				bool first = true;

				//Skip undo
				using (UndoManager.SkipOperations(this.mFlow))
				{
					// grab the outer node coordinates
					foreach (var node1 in SelectedNodes)
					{
						var rect = node1.Rect;

						if (first)
						{
							first = false;

							x1 = rect.Left;
							y1 = rect.Top;

							x2 = rect.Left + rect.Width;
							y2 = rect.Top + rect.Height;
						}
						else
						{
							if (rect.Left < x1)
							{
								x1 = rect.Left;
							}

							if (rect.Top < y1)
							{
								y1 = rect.Top;
							}

							if (rect.Right > x2)
							{
								x2 = rect.Right;
							}

							if (rect.Bottom > y2)
							{
								y2 = rect.Bottom;
							}
						}
					}

					// The group box is the bounding rectangle of the selection, e.g. boxes at
					// (10,10,50,50) and (100,40,50,50) give (10,10,140,80).
					var myNode = new Node(x1, y1, x2 - x1, y2 - y1);
					// The container is hidden and not resizable, so only its child person nodes
					// are drawn and handled.
					myNode.Hidden = true;
					myNode.XSizeable = false;
					myNode.YSizeable = false;
					// With RemoveChildren off, deleting the group leaves the person nodes in
					// place.
					myNode.RemoveChildren = false;
					myNode.Logical = false;
					myNode.Shape.Style = ShapeStyle.RectangleGlass;

					// create new node container
					var newNode = myNode;

					// add the node
					mFlow.Nodes.Add(newNode);

					// expand node and set new Parent
					foreach (var node in SelectedNodes)
					{
						node.Parent = newNode;
						node.Logical = false;
					}

					mFlow.SelectedItem = newNode;

					// Liste erweitern
					this._rememberedNodes.Add(newNode);
				}
			}
		}

		[CommandHandler("GrafikObjectShrink")]
		public void grafikObjekteVerkleinernHandler(object sender, System.EventArgs e)
		{
			using (LogManager.GetTracer(logger))
			{
				if (currentNode != null)
				{
					// The new size is based on the selected node currentNode, not on each node, and
					// becomes a square; a width of 100 gives 70×70 here and 150×150 when
					// enlarging. A deleted or undone node leaves no currentNode.
					var size = this.currentNode.Size.Width * 0.7f;

					using (UndoManager.CombineOperations(mFlow))
					{
						foreach (Node n in SelectedNodes)
						{
							n.Size = new SizeF(size, size);
						}
					}
				}
			}
		}

		[CommandHandler("GrafikObjectExpand")]
		public void grafikObjekteVergroessernHandler(object sender, System.EventArgs e)
		{
			using (LogManager.GetTracer(logger))
			{
				if (currentNode != null)
				{
					var size = this.currentNode.Size.Width * 1.5f;

					using (UndoManager.CombineOperations(mFlow))
					{
						foreach (Node n in SelectedNodes)
						{
							n.Size = new SizeF(size, size);
						}
					}
				}
			}
		}

		private Orientierung MapOrientierung
		{
			get { return this.orientierung; }
			set
			{
				this.orientierung = value;
				// All three layout orientations are set together, so each layout engine follows
				// the last direction chosen.
				switch (value)
				{
					case Orientierung.Nord:
						this.treeOrientation = Lassalle.Flow.Layout.Tree.Orientation.North;
						this.hierarchicOrientation = Lassalle.Flow.Layout.Hierarchic.Orientation.North;
						this.orthogonalOrientation = Lassalle.Flow.Layout.Orthogonal.Orientation.N;
						break;
					case Orientierung.Ost:
						this.treeOrientation = Lassalle.Flow.Layout.Tree.Orientation.East;
						this.hierarchicOrientation = Lassalle.Flow.Layout.Hierarchic.Orientation.East;
						this.orthogonalOrientation = Lassalle.Flow.Layout.Orthogonal.Orientation.E;
						break;
					case Orientierung.Sued:
						this.treeOrientation = Lassalle.Flow.Layout.Tree.Orientation.South;
						this.hierarchicOrientation = Lassalle.Flow.Layout.Hierarchic.Orientation.South;
						this.orthogonalOrientation = Lassalle.Flow.Layout.Orthogonal.Orientation.S;
						break;
					case Orientierung.West:
						this.treeOrientation = Lassalle.Flow.Layout.Tree.Orientation.West;
						this.orthogonalOrientation = Lassalle.Flow.Layout.Orthogonal.Orientation.W;
						this.hierarchicOrientation = Lassalle.Flow.Layout.Hierarchic.Orientation.West;
						break;
					default:
						throw new ArgumentOutOfRangeException("Bad orientation");
				}
			}
		}

		public void SwitchToOrientation(Orientierung orientierung)
		{
			using (LogManager.GetTracer(logger))
			{
				this.layoutTree(Lassalle.Flow.Layout.Tree.DrawingStyle.Simple, orientierung);
			}
		}

		private void layoutTree(Lassalle.Flow.Layout.Tree.DrawingStyle ds, Orientierung orientierung)
		{
			// do nothing if no node in flow
			if (mFlow.Nodes.Count == 0)
				return;
			this.MapOrientierung = orientierung;
			using (UndoManager.CombineOperations(mFlow))
			{
				float maxwidth = 0;
				float maxheight = 0;
				foreach (Node node in mFlow.Nodes)
				{
					maxwidth = Math.Max(maxwidth, node.Size.Width);
					maxheight = Math.Max(maxheight, node.Size.Height);
				}
				TFlow tFlow = new TFlow();
				tFlow.DrawingStyle = ds;

				// just a few custom settings
				if (tFlow.DrawingStyle == DrawingStyle.Radial)
				{
					// The radial layout ignores orientation and spaces rings three node heights
					// apart; 40 high gives 120.
					tFlow.LayerDistance = 3 * maxheight;
				}
				else
				{
					// In vertical trees the layers stack along the height, so layer spacing uses
					// the tallest node; horizontal trees swap width and height.
					if ((this.treeOrientation == Lassalle.Flow.Layout.Tree.Orientation.North)
						|| (this.treeOrientation == Lassalle.Flow.Layout.Tree.Orientation.South))
					{
						tFlow.LayerDistance = maxheight;
						tFlow.VertexDistance = maxwidth / 2;
					}
					else
					{
						tFlow.LayerDistance = maxwidth;
						tFlow.VertexDistance = maxheight / 2;
					}
					tFlow.Orientation = this.treeOrientation;
				}

				try
				{
					tFlow.Layout(mFlow);
				}
				catch (TFlowException ex)
				{
					logger.Info("Die Mitglieder der Gesamtheit werden nach folgendem Fehler hierarchisch angeordnet: " + ex.Message);
					// change into hierarchie layout
					this.layoutStep(orientierung);
				}
			}
		}

		private void layoutStep(Orientierung orientierung)
		{
			// do nothing if no node in flow
			if (mFlow.Nodes.Count == 0)
				return;

			this.MapOrientierung = orientierung;
			HFlow hFlow = new HFlow();
			using (UndoManager.CombineOperations(mFlow))
			{
				hFlow.MarginSize = new SizeF(48, 48);
				hFlow.Orientation = this.hierarchicOrientation;
				hFlow.VertexDistance = 50;
				hFlow.LayerDistance = 50;
				hFlow.LayerWidth = 50;

				hFlow.Layout(mFlow);
			}
		}

		private void layoutOrthogonal(Orientierung orientierung)
		{
			// do nothing if no node in flow
			if (mFlow.Nodes.Count == 0)
				return;

			this.MapOrientierung = orientierung;
			OFlow orthogonalFlow = new OFlow();
			using (UndoManager.CombineOperations(mFlow))
			{
				orthogonalFlow.MarginSize = new SizeF(100, 100);
				orthogonalFlow.Orientation = this.orthogonalOrientation;
				orthogonalFlow.GridSize = new SizeF(80, 80);
				orthogonalFlow.NodeSizeRatio = 100;

				orthogonalFlow.Layout(mFlow);
			}
		}

		#region Layoutroutinen
		[CommandHandler("GrafikLayoutTreeNorth")]
		public void HandlerLayoutTreeNord(object sender, System.EventArgs e)
		{
			using (LogManager.GetTracer(logger))
			{
				this.layoutTree(DrawingStyle.Simple, Orientierung.Nord);
			}
		}

		[CommandHandler("GrafikLayoutTreeEast")]
		public void HandlerLayoutTreeEast(object sender, System.EventArgs e)
		{
			using (LogManager.GetTracer(logger))
			{
				this.layoutTree(DrawingStyle.Simple, Orientierung.Ost);
			}
		}

		[CommandHandler("GrafikLayoutTreeSouth")]
		public void HandlerLayoutTreeSouth(object sender, System.EventArgs e)
		{
			using (LogManager.GetTracer(logger))
			{
				this.layoutTree(DrawingStyle.Simple, Orientierung.Sued);
			}
		}

		[CommandHandler("GrafikLayoutTreeWest")]
		public void HandlerLayoutTreeWest(object sender, System.EventArgs e)
		{
			using (LogManager.GetTracer(logger))
			{
				this.layoutTree(DrawingStyle.Simple, Orientierung.West);
			}
		}

		[CommandHandler("GrafikLayoutTreeRadial")]
		public void HandlerLayoutRadial(object sender, System.EventArgs e)
		{
			using (LogManager.GetTracer(logger))
			{
				this.layoutTree(DrawingStyle.Radial, this.MapOrientierung);
			}
		}

		[CommandHandler("GrafikLayoutTreeHorizontal")]
		public void HandlerLayoutHorizontal(object sender, System.EventArgs e)
		{
			using (LogManager.GetTracer(logger))
			{
				this.layoutStep(MapOrientierung);
			}
		}

		[CommandHandler("GrafikLayoutTreeOrthogonal")]
		public void HandlerLayoutOrthogonal(object sender, System.EventArgs e)
		{
			using (LogManager.GetTracer(logger))
			{
				this.layoutOrthogonal(MapOrientierung);
			}
		}
		#endregion

		#region Orderings
		[CommandHandler("GrafikOrderFront")]
		public void orderFrontHandler(object sender, System.EventArgs e)
		{
			int size = CountNodes;

			if (size > 0)
			{
				int maxZOrder = 0;

				foreach (Node node in this.Nodes)
				{
					// All nodes get the highest z-order found, so several selected nodes end up on
					// one level together with the former top node.
					maxZOrder = (maxZOrder > node.ZOrder) ? maxZOrder : node.ZOrder;
				}

				using (UndoManager.CombineOperations(mFlow))
				{
					foreach (Node node in SelectedNodes)
					{
						node.ZOrder = maxZOrder;
					}
				}

				mFlow.Refresh();
			}
		}

		[CommandHandler("GrafikOrderForward")]
		public void orderForwardHandler(object sender, System.EventArgs e)
		{
			int size = CountNodes;

			if (size > 0)
			{
				using (UndoManager.CombineOperations(mFlow))
				{
					foreach (Node node in SelectedNodes)
					{
						int zOrder = node.ZOrder;
						node.ZOrder = (zOrder + 1);
					}
				}

				mFlow.Refresh();
			}
		}

		[CommandHandler("GrafikOrderBack")]
		public void orderBackHandler(object sender, System.EventArgs e)
		{
			int size = CountNodes;

			if (size > 0)
			{
				using (UndoManager.CombineOperations(mFlow))
				{
					foreach (Node node in SelectedNodes)
					{
						// Sending to the back sets z-order 0; z-orders of other nodes are not
						// changed.
						node.ZOrder = 0;
					}
				}

				mFlow.Refresh();
			}
		}

		[CommandHandler("GrafikOrderBackward")]
		public void orderBackwardHandler(object sender, System.EventArgs e)
		{
			int size = CountNodes;

			if (size > 0)
			{
				using (UndoManager.CombineOperations(mFlow))
				{
					foreach (Object item in SelectedNodes)
					{
						if (item is Node)
						{
							Node node1 = (Node)item;

							// Z-order never drops below 0.
							if (node1.ZOrder > 0)
							{
								int zOrder1 = node1.ZOrder;
								node1.ZOrder = (zOrder1 - 1);
							}
						}
					}
				}

				mFlow.Refresh();
			}
		}
		#endregion

		#region Align Node
		[CommandHandler("GrafikAlingButton")]
		public void alingnBottomHandler(object sender, System.EventArgs e)
		{
			// Find out the max y in nodes.
			float max = 0;
			foreach (Node node in SelectedNodes)
				if (max < node.Location.Y)
					max = node.Location.Y;

			// Make undo-able. Adjust new y for nodes.
			using (UndoManager.CombineOperations(mFlow))
			{
				foreach (Node node in SelectedNodes)
					node.Location = new PointF(node.Location.X, max);
			}
			mFlow.Refresh();
		}

		[CommandHandler("GrafikAlingCenteredHorizontal")]
		public void alingnCenterHorizontalHandler(object sender, System.EventArgs e)
		{
			// http://www.lassalle-technologies.com/flow/sdk/developerguide/dg2.htm#flow_producing_diagram_aligning_nodes
			Size fcSize = this.mFlow.Size;

			// The left bound starts at the control width, so a node further right than that still
			// cannot raise the left value above it.
			float left = fcSize.Width;
			float right = 0;
			foreach (Node node in SelectedNodes)
			{
				if (right < node.Location.X + node.Rect.Width)
					right = node.Location.X + node.Rect.Width;
				if (left > node.Location.X)
					left = node.Location.X;
			}
			float middle = (left + right) / 2;

			using (UndoManager.CombineOperations(mFlow))
			{
				foreach (Node node in SelectedNodes)
					node.Location = new PointF(middle - node.Rect.Width / 2, node.Location.Y);
			}
			mFlow.Refresh();
		}

		[CommandHandler("GrafikAlingCenteredVertical")]
		public void alingnCenterVerticalHandler(object sender, System.EventArgs e)
		{
			// http://www.lassalle-technologies.com/flow/sdk/developerguide/dg2.htm#flow_producing_diagram_aligning_nodes
			Size fcSize = this.mFlow.Size;

			float top = fcSize.Height;
			float bottom = 0;
			foreach (Node node in SelectedNodes)
			{
				if (bottom < node.Location.Y + node.Rect.Height)
					bottom = node.Location.Y + node.Rect.Height;
				if (top > node.Location.Y)
					top = node.Location.Y;
			}
			float middle = (top + bottom) / 2;

			using (UndoManager.CombineOperations(mFlow))
			{
				foreach (Node node in SelectedNodes)
					node.Location = new PointF(node.Location.X, middle - node.Rect.Height / 2);
			}
			mFlow.Refresh();
		}
		#endregion

		#region export
		[CommandHandler("GrafikExportAsImage")]
		public void grafikSpeichernAlsBildHandler(object sender, System.EventArgs e)
		{
			SaveFileDialog cd = new SaveFileDialog();
			cd.Title = DialogBase.ResourceManager.GetLabel("GrafikSpeichernAlsBildUeberschrift");
			cd.DefaultExt = "png";
			cd.AddExtension = true;
			cd.Filter =
				"BMP (*.bmp)|*.bmp|"
				+ "EMF (*.emf)|*.emf|"
				+ "EXIF (*.exf)|*.exf|"
				+ "GIF (*.gif)|*.gif|"
				+ "ICO (*.ico)|*.ico|"
				+ "JPG (*.jpg)|*.jpg|"
				+ "PNG (*.png)|*.png|"
				+ "TIFF (*.tif)|*.tif|"
				+ "WMF (*.wmf)|*.wmf|"
				+ "Alle Dateien (*.*)|*.*";
			// the dialog opens on PNG, the format of its default extension
			cd.FilterIndex = 7;

			if (cd.ShowDialog() == DialogResult.OK)
			{
				// The diagram is exported as a metafile and then saved in the format chosen in the
				// filter.
				Image i = mFlow.ExportMetafile(false, true, true);

				System.Drawing.Imaging.ImageFormat imageFormat = System.Drawing.Imaging.ImageFormat.Bmp;

				// FilterIndex counts from 1 in the filter order; "all files" (10) keeps the BMP
				// default whatever extension is typed.
				switch (cd.FilterIndex)
				{
					case 1:
						imageFormat = System.Drawing.Imaging.ImageFormat.Bmp;
						break;
					case 2:
						imageFormat = System.Drawing.Imaging.ImageFormat.Emf;
						break;
					case 3:
						imageFormat = System.Drawing.Imaging.ImageFormat.Exif;
						break;
					case 4:
						imageFormat = System.Drawing.Imaging.ImageFormat.Gif;
						break;
					case 5:
						imageFormat = System.Drawing.Imaging.ImageFormat.Icon;
						break;
					case 6:
						imageFormat = System.Drawing.Imaging.ImageFormat.Jpeg;
						break;
					case 7:
						imageFormat = System.Drawing.Imaging.ImageFormat.Png;
						break;
					case 8:
						imageFormat = System.Drawing.Imaging.ImageFormat.Tiff;
						break;
					case 9:
						imageFormat = System.Drawing.Imaging.ImageFormat.Wmf;
						break;
				}

				i.Save(cd.FileName, imageFormat);
			}
		}

		[CommandHandler("GrafikExportAsVector")]
		public void grafikSpeichernAlsWektorgrafikHandler(object sender, System.EventArgs e)
		{

			SaveFileDialog savefd = new SaveFileDialog();
			savefd.Title = DialogBase.ResourceManager.GetLabel("GrafikSpeichernAlsWektorgrafikUeberschrift");
			savefd.DefaultExt = "svg";
			savefd.AddExtension = true;
			savefd.Filter = "*.svg|*.svg";

			if (savefd.ShowDialog() == DialogResult.OK)
			{
				// The saved SVG is then opened with the program registered for .svg files.
				SVGFlow.FlowToSVG(mFlow).Save(savefd.FileName);
				// open image in browser etc.
				Io.OpenWithDesktop(savefd.FileName);
			}
		}
		#endregion
	}
}
