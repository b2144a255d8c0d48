using System;
using System.Collections.Generic;
using System.Diagnostics;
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
			using (LogManager.GetTracer(dlf))
			{
				if (askUser)
				{
					var messageService = DialogManagerBase.Instanz.GetService<IMessageService>();
					if (messageService != null)
					{
						var result = messageService.ShowQuestionBoxPlain(DialogBase.ResourceManager.GetLabel("mnuGenealogieGrafikLoeschen"), DialogBase.ResourceManager.GetLabel("ZuLoeschendeElemente"));
						// Only an explicit NO cancels; with no message service the diagram is
						// cleared without asking.
						if (result == com.mivenia.framework.gui.message.xmessagebox.MessageResult.NO)
						{
							return;
						}
					}
				}
				try
				{
					//Vorsicht: AUch die Verknüpfung mit dem Datenbestand ist weg: Das heisst, dass im Anschluss IMMER neu geladen werden muss, wenn der DLG popupt!
					foreach (Item it in dli.Items)
					{
						it.Selected = true;
					}
					dli.DeleteSel();
					dli.Images.Clear();
					// The selected node, the start person and the tracked dictionaries are all
					// reset so that no reference to a deleted node survives.
					dky = null;
					dkx = null;
					dkw = null;
					dlp.Enabled = false;

					dkq.Clear();
					dkv.Clear();
					dkt.Clear();
					dku.Clear();
					dkr.Clear();
					dks.Clear();
					dli.SelectedItem = null;
					dli.ResetZoom();
					dli.Refresh();
				}
				catch (Exception e)
				{
					dlf.Error("Fehler beim Leeren: " + e.Message);
				}
			}
		}

		///<summary>
		///Zoomt so, dass die gesamte Grafik sichtbar ist.
		///</summary>
		public void ZoomAll()
		{
			var all = new RectangleF(new PointF(0, 0), dli.Extent);
			dli.ZoomRectangle(all);
		}
	
		/// <summary>
		/// Löscht die aktuell im Control dargestellten Elemente
		/// (und wirft sie aus dem internen Speicher).
		/// </summary>
		/// <param name="sender">Aufrufer des Handlers</param>
		/// <param name="e">Methodenargumente</param>
		[CommandHandler("GrafikLoeschen")]
		public void clearGrafixHandler(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(dlf))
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
			using (LogManager.GetTracer(dlf))
			{
				List<Node> visibleNodes = new List<Node>();
				foreach (Node n in dli.Nodes)
				{
					if (n.Hidden) continue;
					visibleNodes.Add(n);
					if (dkt.ContainsKey(n)) continue;

					//Knoten ist wieder da: Person aus den Ablagen für entfernte Knoten zurückholen
					IPerson p = dku[n];
					dkt[n] = p;
					dku.Remove(n);
					// The person-to-node entry moves back from dks to dkr, so a person sits in
					// exactly one of the two maps at a time.
					dkr[p] = dks[p];
					dks.Remove(p);
					if (!dkq.Contains(p)) dkq.Add(p);
				}

				// Removals are collected first and applied after the loop, because removing keys
				// from dkt while enumerating dkt.Keys would throw.
				List<Node> tmpLst = new List<Node>();
				foreach (Node n in dkt.Keys)
				{
					if (!visibleNodes.Contains(n))
					{
						//Knoten ist weg: Person in die Ablagen für entfernte Knoten verschieben
						IPerson p = dkt[n];
						dku[n] = p;
						tmpLst.Add(n);
						dks[p] = n;
						if (dkq.Contains(p)) dkq.Remove(p);
					}
				}
				foreach (Node n in tmpLst)
				{
					dkt.Remove(n);
				}
				tmpLst.Clear();

				// Group nodes in dkv that were undone away are dropped the same way, again in two
				// passes so dkv is not changed during enumeration.
				foreach (Node n in dkv)
				{
					if (!visibleNodes.Contains(n)) tmpLst.Add(n);
				}
				foreach (Node n in tmpLst)
				{
					dkv.Remove(n);
				}

				// After the sync every visible node maps to exactly one person in dkt; a visible
				// node with no person breaks this rule.
				Assert.AssertTrue(visibleNodes.Count == dkt.Count,"Konsistenzbedingung Node-Liste verletzt"); 
				if (!dkq.Contains(dkw)) dkw = null; //Startperson nicht mehr dargestellt: freigeben
				// The selected node is released when it is hidden, so later size handlers do not
				// read a node that is no longer shown.
				if (!visibleNodes.Contains(dky)) dky = null;
			}
		}

		///<summary>
		/// Eine Aktion wird rückgängig gemacht; anschließend werden die Zuordnungen
		/// zwischen Personen und Knoten abgeglichen.
		///</summary>
		[CommandHandler("UndoAction", true)]
		public void undoGrafixHandler(object sender, System.EventArgs e)
		{
			using (LogManager.GetTracer(dlf))
			{
				// Undo can bring back or hide nodes without going through this class, so the
				// person maps must be resynced right after it.
				dli.Undo();
				CheckNodeConsistency();
				refreshSelectedObject();
			}
		}

		[CommandHandler("RedoAction", true)]
		public void redoGrafixHandler(object sender, System.EventArgs e)
		{
			using (LogManager.GetTracer(dlf))
			{
				dli.Redo();
				CheckNodeConsistency();
				refreshSelectedObject();
			}
		}

		///<summary>
		///Das Raster wird ein- bzw. ausgeblendet.
		///</summary>
		[CommandHandler("GrafikRasteranzeigen")]
		public void grafikRasteranzeigenHandler(object sender, System.EventArgs e)
		{
			using (LogManager.GetTracer(dlf))
			{
				this.dkp = !this.dkp;
				dli.Grid.Draw = this.dkp;
				dli.PageGrid.Draw = this.dkp;
				dli.Refresh();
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
				dli.Nodes.Remove(node);
			}

			//Gruppenknoten aus der Liste entfernen
			foreach (var node in tmp)
			{
				this.dkv.Remove(node);
			}
		}

		[CommandHandler("GrafikObjectsUngroup")]
		public void grafikObjectsUngroupHandler(object sender, System.EventArgs e)
		{
			using (LogManager.GetTracer(dlf))
			{
				//Skip undo
				using (UndoManager.SkipOperations(this.dli))
				{
					this.RemoveGroupNodes(SelectedGroupNodes);
				}
			}
		}

		[CommandHandler("GrafikObjectsGroup")]
		public void grafikObjectsGroupHandler(object sender, System.EventArgs e)
		{
			using (LogManager.GetTracer(dlf))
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
				using (UndoManager.SkipOperations(this.dli))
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
					dli.Nodes.Add(newNode);

					// expand node and set new Parent
					foreach (var node in SelectedNodes)
					{
						node.Parent = newNode;
						node.Logical = false;
					}

					dli.SelectedItem = newNode;

					// Liste erweitern
					this.dkv.Add(newNode);
				}
			}
		}

		[CommandHandler("GrafikObjekteVerkleinern")]
		public void grafikObjekteVerkleinernHandler(object sender, System.EventArgs e)
		{
			using (LogManager.GetTracer(dlf))
			{
				if (CountNodes > 0)
				{
					// The new size is based on the selected node dky, not on each node, and
					// becomes a square; a width of 100 gives 70×70 here and 150×150 when
					// enlarging. dky must not be null when CountNodes > 0.
					var size = this.dky.Size.Width * 0.7f;

					using (UndoManager.CombineOperations(dli))
					{
						foreach (Node n in SelectedNodes)
						{
							n.Size = new SizeF(size, size);
						}
					}
				}
			}
		}

		[CommandHandler("GrafikObjekteVergroessern")]
		public void grafikObjekteVergroessernHandler(object sender, System.EventArgs e)
		{
			using (LogManager.GetTracer(dlf))
			{
				if (CountNodes > 0)
				{
					var size = this.dky.Size.Width * 1.5f;

					using (UndoManager.CombineOperations(dli))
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
			get { return this.dla; }
			set
			{
				this.dla = value;
				// All three layout orientations are set together, so each layout engine follows
				// the last direction chosen.
				switch (value)
				{
					case Orientierung.Nord:
						this.dlb = Lassalle.Flow.Layout.Tree.Orientation.North;
						this.dlc = Lassalle.Flow.Layout.Hierarchic.Orientation.North;
						this.dld = Lassalle.Flow.Layout.Orthogonal.Orientation.N;
						break;
					case Orientierung.Ost:
						this.dlb = Lassalle.Flow.Layout.Tree.Orientation.East;
						this.dlc = Lassalle.Flow.Layout.Hierarchic.Orientation.East;
						this.dld = Lassalle.Flow.Layout.Orthogonal.Orientation.E;
						break;
					case Orientierung.Sued:
						this.dlb = Lassalle.Flow.Layout.Tree.Orientation.South;
						this.dlc = Lassalle.Flow.Layout.Hierarchic.Orientation.South;
						this.dld = Lassalle.Flow.Layout.Orthogonal.Orientation.S;
						break;
					case Orientierung.West:
						this.dlb = Lassalle.Flow.Layout.Tree.Orientation.West;
						this.dld = Lassalle.Flow.Layout.Orthogonal.Orientation.W;
						this.dlc = Lassalle.Flow.Layout.Hierarchic.Orientation.West;
						break;
					default:
						throw new ArgumentOutOfRangeException("Bad orientation");
				}
			}
		}

		public void SwitchToOrientation(Orientierung orientierung)
		{
			using (LogManager.GetTracer(dlf))
			{
				this.layoutTree(Lassalle.Flow.Layout.Tree.DrawingStyle.Simple, orientierung);
			}
		}

		private void layoutTree(Lassalle.Flow.Layout.Tree.DrawingStyle ds, Orientierung orientierung)
		{
			// do nothing if no node in flow
			if (dli.Nodes.Count == 0)
				return;
			this.MapOrientierung = orientierung;
			using (UndoManager.CombineOperations(dli))
			{
				float maxwidth = 0;
				float maxheight = 0;
				foreach (Node node in dli.Nodes)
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
					if ((this.dlb == Lassalle.Flow.Layout.Tree.Orientation.North)
						|| (this.dlb == Lassalle.Flow.Layout.Tree.Orientation.South))
					{
						tFlow.LayerDistance = maxheight;
						tFlow.VertexDistance = maxwidth / 2;
					}
					else
					{
						tFlow.LayerDistance = maxwidth;
						tFlow.VertexDistance = maxheight / 2;
					}
					tFlow.Orientation = this.dlb;
				}

				try
				{
					tFlow.Layout(dli);
				}
				catch (TFlowException ex)
				{
					dlf.Info("Die Mitglieder der Gesamtheit werden nach folgendem Fehler hierarchisch angeordnet: " + ex.Message);
					// change into hierarchie layout
					this.layoutStep(orientierung);
				}
			}
		}

		private void layoutStep(Orientierung orientierung)
		{
			// do nothing if no node in flow
			if (dli.Nodes.Count == 0)
				return;

			this.MapOrientierung = orientierung;
			HFlow hFlow = new HFlow();
			using (UndoManager.CombineOperations(dli))
			{
				hFlow.MarginSize = new SizeF(48, 48);
				hFlow.Orientation = this.dlc;
				hFlow.VertexDistance = 50;
				hFlow.LayerDistance = 50;
				hFlow.LayerWidth = 50;

				hFlow.Layout(dli);
			}
		}

		private void layoutOrthogonal(Orientierung orientierung)
		{
			// do nothing if no node in flow
			if (dli.Nodes.Count == 0)
				return;

			this.MapOrientierung = orientierung;
			OFlow orthogonalFlow = new OFlow();
			using (UndoManager.CombineOperations(dli))
			{
				orthogonalFlow.MarginSize = new SizeF(100, 100);
				orthogonalFlow.Orientation = this.dld;
				orthogonalFlow.GridSize = new SizeF(80, 80);
				orthogonalFlow.NodeSizeRatio = 100;

				orthogonalFlow.Layout(dli);
			}
		}

		#region Layoutroutinen
		[CommandHandler("GrafikLayoutTreeNorth")]
		public void HandlerLayoutTreeNord(object sender, System.EventArgs e)
		{
			using (LogManager.GetTracer(dlf))
			{
				this.layoutTree(DrawingStyle.Simple, Orientierung.Nord);
			}
		}

		[CommandHandler("GrafikLayoutTreeEast")]
		public void HandlerLayoutTreeEast(object sender, System.EventArgs e)
		{
			using (LogManager.GetTracer(dlf))
			{
				this.layoutTree(DrawingStyle.Simple, Orientierung.Ost);
			}
		}

		[CommandHandler("GrafikLayoutTreeSouth")]
		public void HandlerLayoutTreeSouth(object sender, System.EventArgs e)
		{
			using (LogManager.GetTracer(dlf))
			{
				this.layoutTree(DrawingStyle.Simple, Orientierung.Sued);
			}
		}

		[CommandHandler("GrafikLayoutTreeWest")]
		public void HandlerLayoutTreeWest(object sender, System.EventArgs e)
		{
			using (LogManager.GetTracer(dlf))
			{
				this.layoutTree(DrawingStyle.Simple, Orientierung.West);
			}
		}

		[CommandHandler("GrafikLayoutRadial")]
		public void HandlerLayoutRadial(object sender, System.EventArgs e)
		{
			using (LogManager.GetTracer(dlf))
			{
				this.layoutTree(DrawingStyle.Radial, this.MapOrientierung);
			}
		}

		[CommandHandler("GrafikLayoutHorizontal")]
		public void HandlerLayoutHorizontal(object sender, System.EventArgs e)
		{
			using (LogManager.GetTracer(dlf))
			{
				this.layoutStep(MapOrientierung);
			}
		}

		[CommandHandler("GrafikLayoutOrthogonal")]
		public void HandlerLayoutOrthogonal(object sender, System.EventArgs e)
		{
			using (LogManager.GetTracer(dlf))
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

				using (UndoManager.CombineOperations(dli))
				{
					foreach (Node node in SelectedNodes)
					{
						node.ZOrder = maxZOrder;
					}
				}

				dli.Refresh();
			}
		}

		[CommandHandler("GrafikOrderForward")]
		public void orderForwardHandler(object sender, System.EventArgs e)
		{
			int size = CountNodes;

			if (size > 0)
			{
				using (UndoManager.CombineOperations(dli))
				{
					foreach (Node node in SelectedNodes)
					{
						int zOrder = node.ZOrder;
						node.ZOrder = (zOrder + 1);
					}
				}

				dli.Refresh();
			}
		}

		[CommandHandler("GrafikOrderBack")]
		public void orderBackHandler(object sender, System.EventArgs e)
		{
			int size = CountNodes;

			if (size > 0)
			{
				using (UndoManager.CombineOperations(dli))
				{
					foreach (Node node in SelectedNodes)
					{
						// Sending to the back sets z-order 0; z-orders of other nodes are not
						// changed.
						node.ZOrder = 0;
					}
				}

				dli.Refresh();
			}
		}

		[CommandHandler("GrafikOrderBackward")]
		public void orderBackwardHandler(object sender, System.EventArgs e)
		{
			int size = CountNodes;

			if (size > 0)
			{
				using (UndoManager.CombineOperations(dli))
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

				dli.Refresh();
			}
		}
		#endregion

		#region Align Node
		[CommandHandler("GrafikAlingBottom")]
		public void alingnBottomHandler(object sender, System.EventArgs e)
		{
			// Find out the max y in nodes.
			float max = 0;
			foreach (Node node in SelectedNodes)
				if (max < node.Location.Y)
					max = node.Location.Y;

			// Make undo-able. Adjust new y for nodes.
			using (UndoManager.CombineOperations(dli))
			{
				foreach (Node node in SelectedNodes)
					node.Location = new PointF(node.Location.X, max);
			}
			dli.Refresh();
		}

		[CommandHandler("GrafikAlingCenterHorizontal")]
		public void alingnCenterHorizontalHandler(object sender, System.EventArgs e)
		{
			// http://www.lassalle-technologies.com/flow/sdk/developerguide/dg2.htm#flow_producing_diagram_aligning_nodes
			Size fcSize = this.dli.Size;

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

			using (UndoManager.CombineOperations(dli))
			{
				foreach (Node node in SelectedNodes)
					node.Location = new PointF(middle, node.Location.Y);
			}
			dli.Refresh();
		}

		[CommandHandler("GrafikAlingCenterVertical")]
		public void alingnCenterVerticalHandler(object sender, System.EventArgs e)
		{
			// http://www.lassalle-technologies.com/flow/sdk/developerguide/dg2.htm#flow_producing_diagram_aligning_nodes
			Size fcSize = this.dli.Size;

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

			using (UndoManager.CombineOperations(dli))
			{
				foreach (Node node in SelectedNodes)
					node.Location = new PointF(node.Location.X, middle);
			}
			dli.Refresh();
		}
		#endregion

		#region export
		[CommandHandler("GrafikSpeichernAlsBild")]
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

			if (cd.ShowDialog() == DialogResult.OK)
			{
				// The diagram is exported as a metafile and then saved in the format chosen in the
				// filter.
				Image i = dli.ExportMetafile(false, true, true);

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

		[CommandHandler("GrafikSpeichernAlsWektorgrafik")]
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
				SVGFlow.FlowToSVG(dli).Save(savefd.FileName);
				// open image in browser etc.
				System.Diagnostics.Process.Start(savefd.FileName);
			}
		}
		#endregion
	}
}
