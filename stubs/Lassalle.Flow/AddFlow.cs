// Stand-in for AddFlow: the diagram control; keeps nodes and links, draws them as boxes and lines, zooms, selects, undoes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace Lassalle.Flow
{
    public class AddFlow : ScrollableControl
    {
        internal readonly List<Item> All = new List<Item>();
        private readonly Stack<List<Action[]>> undos = new Stack<List<Action[]>>();
        private readonly Stack<List<Action[]>> redos = new Stack<List<Action[]>>();
        private readonly ToolTip tip = new ToolTip();
        private List<Action[]> action;
        private int actionDepth;
        private bool replaying;
        private Zoom zoom = new Zoom(1f, 1f);
        private Point downPoint;
        private Point movePoint;
        private PointF lastPoint;
        private Node dragNode;
        private bool pressed;
        private bool moving;
        private string shownTip;

        public AddFlow()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
        }

        public event EventHandler<AfterAddNodeEventArgs> AfterAddNode;
        public event EventHandler<BeforeAddLinkEventArgs> BeforeAddLink;
        public event EventHandler<AfterAddLinkEventArgs> AfterAddLink;

        public Node DefNodeProp { get; } = new Node(0, 0, 0, 0);
        public Link DefLinkProp { get; } = new Link(null, null);
        public Grid Grid { get; } = new Grid();
        public Grid PageGrid { get; } = new Grid();
        public ImageCollection Images { get; } = new ImageCollection();
        public bool MultiSel { get; set; }
        public bool CanDrawNode { get; set; }
        public bool CanDrawLink { get; set; }
        public bool CanLabelEdit { get; set; }
        public bool CanStretchLink { get; set; }
        public bool DisplayHandles { get; set; }
        public CycleMode CycleMode { get; set; }
        public CursorSetting CursorSetting { get; set; }
        public HandleSize SelectionHandleSize { get; set; }
        public HandleSize LinkHandleSize { get; set; }
        public ScrollbarsDisplayMode ScrollbarsDisplayMode { get; set; }
        public MouseAction MouseAction { get; set; }
        public Item PointedItem { get; private set; }
        public bool SkipUndo { get; set; }

        public ItemCollection Items => new ItemCollection(this, () => All);
        public NodeCollection Nodes => new NodeCollection(this);
        public ItemCollection SelectedItems => new ItemCollection(this, () => All.Where(i => i.Selected));
        public IEnumerator Enumerator(Type type) => new ItemEnumerator(All, type);

        public Item SelectedItem
        {
            get { return All.FirstOrDefault(i => i.Selected); }
            set { foreach (var item in All) item.Selected = item == value; }
        }

        public Zoom Zoom
        {
            get { return zoom; }
            set { zoom = value; Changed(); }
        }

        /// <summary>Size from the origin to the right and bottom edges of the visible nodes.</summary>
        public SizeF Extent
        {
            get
            {
                var nodes = VisibleNodes().ToList();
                return nodes.Count == 0 ? SizeF.Empty : new SizeF(nodes.Max(n => n.Rect.Right), nodes.Max(n => n.Rect.Bottom));
            }
        }

        public void ResetZoom() => Zoom = new Zoom(1f, 1f);

        public void ZoomRectangle(RectangleF rect)
        {
            if (rect.Width <= 0 || rect.Height <= 0 || ClientSize.Width <= 0 || ClientSize.Height <= 0) return;
            float z = Math.Min(ClientSize.Width / rect.Width, ClientSize.Height / rect.Height);
            Zoom = new Zoom(z, z);
            AutoScrollPosition = new Point((int)(rect.X * z), (int)(rect.Y * z));
        }

        public Point PointToAddFlow(Point point) => Point.Round(ToFlow(point));

        public void DeleteSel()
        {
            BeginAction(0);
            foreach (var item in All.Where(i => i.Selected).ToList()) RemoveItem(item);
            EndAction();
        }

        /// <summary>
        /// The three flags are ignored here, and the result is a bitmap of the visible items on a
        /// white background, sized to Extent plus 10 pixels each way, unlike AddFlow, whose export
        /// gives a metafile.
        /// </summary>
        public Image ExportMetafile(bool flag1, bool flag2, bool flag3)
        {
            var size = Size.Ceiling(Extent);
            var image = new Bitmap(size.Width + 10, size.Height + 10);
            using (var g = Graphics.FromImage(image))
            {
                g.Clear(Color.White);
                DrawItems(g, false);
            }
            return image;
        }

        #region Undo
        public bool CanUndo => undos.Count > 0;
        public bool CanRedo => redos.Count > 0;

        /// <summary>Changes up to the matching EndAction are undone as one step.</summary>
        public void BeginAction(int code)
        {
            if (actionDepth++ == 0) action = new List<Action[]>();
        }

        public void EndAction()
        {
            if (actionDepth == 0 || --actionDepth > 0) return;
            if (action.Count > 0)
            {
                undos.Push(action);
                redos.Clear();
            }
        }

        public void Undo() => Replay(undos, redos, 0);
        public void Redo() => Replay(redos, undos, 1);

        private void Replay(Stack<List<Action[]>> from, Stack<List<Action[]>> to, int way)
        {
            if (from.Count == 0) return;
            var steps = from.Pop();
            replaying = true;
            try
            {
                foreach (var step in way == 0 ? Enumerable.Reverse(steps) : steps) step[way]();
            }
            finally
            {
                replaying = false;
            }
            to.Push(steps);
            Changed();
        }

        internal void Record(Action undo, Action redo)
        {
            Changed();
            if (SkipUndo || replaying) return;
            if (actionDepth > 0)
            {
                action.Add(new[] { undo, redo });
                return;
            }
            undos.Push(new List<Action[]> { new[] { undo, redo } });
            redos.Clear();
        }
        #endregion

        #region Items
        internal void AddItem(Item item)
        {
            item.Flow = this;
            All.Add(item);
            Record(() => All.Remove(item), () => All.Add(item));
        }

        /// <summary>Removes an item; a node takes its links along, and its children where RemoveChildren is set.</summary>
        internal void RemoveItem(Item item)
        {
            if (!All.Contains(item)) return;
            BeginAction(0);
            if (item is Node node)
            {
                foreach (var link in All.OfType<Link>().Where(l => l.Org == node || l.Dst == node).ToList()) RemoveItem(link);
                if (node.RemoveChildren) foreach (var child in node.Children) RemoveItem(child);
            }
            All.Remove(item);
            Record(() => All.Add(item), () => All.Remove(item));
            EndAction();
        }

        /// <summary>Moves an item to the given place in the drawing order (the items after it are drawn over it).</summary>
        internal void MoveItem(Item item, int index)
        {
            int old = All.IndexOf(item);
            index = Math.Max(0, Math.Min(All.Count - 1, index));
            if (old < 0 || old == index) return;
            All.RemoveAt(old);
            All.Insert(index, item);
            Record(() => MoveItem(item, old), () => MoveItem(item, index));
        }

        internal IEnumerable<Node> VisibleNodes() => All.OfType<Node>().Where(n => !n.Hidden);
        internal IEnumerable<Link> VisibleLinks() => All.OfType<Link>().Where(l => !l.Org.Hidden && !l.Dst.Hidden);
        internal static PointF Centre(Node node) => new PointF(node.Rect.X + node.Rect.Width / 2, node.Rect.Y + node.Rect.Height / 2);

        private void Changed()
        {
            var extent = Extent;
            AutoScrollMinSize = Size.Round(new SizeF(extent.Width * zoom.X, extent.Height * zoom.Y));
            Invalidate();
        }

        private Item HitTest(PointF p)
        {
            Item node = VisibleNodes().LastOrDefault(n => n.Rect.Contains(p));
            return node ?? VisibleLinks().LastOrDefault(l => l.Selectable && Distance(p, Centre(l.Org), Centre(l.Dst)) <= 4 / zoom.X + l.DrawWidth);
        }

        private static float Distance(PointF p, PointF a, PointF b)
        {
            float dx = b.X - a.X, dy = b.Y - a.Y, length = dx * dx + dy * dy;
            float t = length == 0 ? 0 : Math.Max(0, Math.Min(1, ((p.X - a.X) * dx + (p.Y - a.Y) * dy) / length));
            float x = a.X + t * dx - p.X, y = a.Y + t * dy - p.Y;
            return (float)Math.Sqrt(x * x + y * y);
        }

        private PointF ToFlow(Point client) => new PointF((client.X - AutoScrollPosition.X) / zoom.X, (client.Y - AutoScrollPosition.Y) / zoom.Y);
        #endregion

        #region Drawing
        /// <summary>Draws links as lines, then nodes as boxes with their image and text, in diagram units.</summary>
        internal void DrawItems(Graphics g, bool showSelection)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;
            foreach (var link in VisibleLinks())
            {
                using (var pen = new Pen(link.DrawColor, link.DrawWidth) { DashStyle = link.DashStyle })
                {
                    g.DrawLine(pen, Centre(link.Org), Centre(link.Dst));
                }
            }
            using (var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            {
                foreach (var node in VisibleNodes())
                {
                    var r = node.Rect;
                    var text = r;
                    using (var brush = new SolidBrush(node.DrawColor)) g.FillRectangle(brush, r);
                    var image = node.ImageIndex >= 0 && node.ImageIndex < Images.Count ? Images[node.ImageIndex] : null;
                    if (image != null)
                    {
                        float top = r.Height * 2 / 3, scale = Math.Min(r.Width / image.Width, top / image.Height);
                        g.DrawImage(image, r.X + (r.Width - image.Width * scale) / 2, r.Y, image.Width * scale, image.Height * scale);
                        text = new RectangleF(r.X, r.Y + top, r.Width, r.Height - top);
                    }
                    using (var brush = new SolidBrush(node.TextColor)) g.DrawString(node.Text, node.Font ?? Font, brush, text, format);
                    if (showSelection && node.Selected)
                    {
                        using (var pen = new Pen(SystemColors.Highlight, 3 / zoom.X)) g.DrawRectangle(pen, r.X, r.Y, r.Width, r.Height);
                    }
                }
            }
        }

        private void DrawGrid(Graphics g, Grid grid, RectangleF area)
        {
            if (!grid.Draw || grid.Size.Width * zoom.X < 4 || grid.Size.Height * zoom.Y < 4) return;
            using (var pen = new Pen(grid.Color, 1 / zoom.X) { DashStyle = DashStyle.Dot })
            {
                for (float x = area.Left - area.Left % grid.Size.Width; x < area.Right; x += grid.Size.Width) g.DrawLine(pen, x, area.Top, x, area.Bottom);
                for (float y = area.Top - area.Top % grid.Size.Height; y < area.Bottom; y += grid.Size.Height) g.DrawLine(pen, area.Left, y, area.Right, y);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            var state = g.Save();
            g.TranslateTransform(AutoScrollPosition.X, AutoScrollPosition.Y);
            g.ScaleTransform(zoom.X, zoom.Y);
            PointF from = ToFlow(Point.Empty), to = ToFlow(new Point(ClientSize));
            var area = RectangleF.FromLTRB(from.X, from.Y, to.X, to.Y);
            DrawGrid(g, Grid, area);
            DrawGrid(g, PageGrid, area);
            DrawItems(g, true);
            g.Restore(state);
            if (pressed && dragNode != null && CanDrawLink) g.DrawLine(Pens.Gray, downPoint, movePoint);
            if (pressed && dragNode == null && CanDrawNode) g.DrawRectangle(Pens.Gray, Rectangle.FromLTRB(Math.Min(downPoint.X, movePoint.X), Math.Min(downPoint.Y, movePoint.Y), Math.Max(downPoint.X, movePoint.X), Math.Max(downPoint.Y, movePoint.Y)));
            base.OnPaint(e);
        }

        protected override void OnScroll(ScrollEventArgs se)
        {
            Invalidate();
            base.OnScroll(se);
        }
        #endregion

        #region Mouse
        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            downPoint = movePoint = e.Location;
            lastPoint = ToFlow(e.Location);
            PointedItem = HitTest(lastPoint);
            bool toggle = MultiSel && (ModifierKeys & Keys.Control) != 0;
            if (toggle && PointedItem != null) PointedItem.Selected = !PointedItem.Selected;
            else if (!toggle && (PointedItem == null || !PointedItem.Selected)) SelectedItem = PointedItem;
            // a hidden group can't be pointed at: a press on one of its nodes takes the group and all its nodes
            if (!toggle && PointedItem is Node member && member.Parent != null && member.Parent.Hidden && All.Contains(member.Parent))
            {
                member.Parent.Selected = true;
                foreach (var child in member.Parent.Children) child.Selected = true;
            }
            if (e.Button == MouseButtons.Left)
            {
                pressed = true;
                dragNode = PointedItem as Node;
                moving = dragNode != null && !CanDrawLink;
                if (moving) BeginAction(0);
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            var p = ToFlow(e.Location);
            PointedItem = HitTest(p);
            if (PointedItem?.Tooltip != shownTip)
            {
                shownTip = PointedItem?.Tooltip;
                tip.SetToolTip(this, shownTip);
            }
            if (moving)
            {
                foreach (var node in All.OfType<Node>().Where(n => n.Selected).ToList())
                {
                    node.Location = new PointF(node.Location.X + p.X - lastPoint.X, node.Location.Y + p.Y - lastPoint.Y);
                }
                lastPoint = p;
            }
            movePoint = e.Location;
            if (pressed) Invalidate();
            base.OnMouseMove(e);
        }

        /// <summary>Ends a move, or adds the link or node the user drew and raises its events.</summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && pressed)
            {
                pressed = false;
                var p = ToFlow(e.Location);
                if (moving)
                {
                    moving = false;
                    EndAction();
                }
                else if (dragNode != null && CanDrawLink && HitTest(p) is Node dst)
                {
                    var before = new BeforeAddLinkEventArgs(dragNode, dst);
                    BeforeAddLink?.Invoke(this, before);
                    if (!before.Cancel.Cancel) AfterAddLink?.Invoke(this, new AfterAddLinkEventArgs(dragNode.OutLinks.Add(dst)));
                }
                else if (dragNode == null && CanDrawNode && Math.Abs(e.X - downPoint.X) + Math.Abs(e.Y - downPoint.Y) > 4)
                {
                    var start = ToFlow(downPoint);
                    var node = Nodes.Add(Math.Min(start.X, p.X), Math.Min(start.Y, p.Y), Math.Abs(p.X - start.X), Math.Abs(p.Y - start.Y));
                    AfterAddNode?.Invoke(this, new AfterAddNodeEventArgs(node));
                }
                dragNode = null;
                Invalidate();
            }
            base.OnMouseUp(e);
        }

        /// <summary>Keeps the scroll position where a wheel handler marked the event handled (it zooms instead).</summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            var position = AutoScrollPosition;
            base.OnMouseWheel(e);
            if ((e as HandledMouseEventArgs)?.Handled == true) AutoScrollPosition = new Point(-position.X, -position.Y);
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing) tip.Dispose();
            base.Dispose(disposing);
        }
    }
}
