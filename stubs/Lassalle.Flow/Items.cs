// Stand-in for AddFlow: the diagram's items (nodes, links), their settings, collections and event arguments.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

namespace Lassalle.Flow
{
    /// <summary>
    /// Nodes and links are plain objects that belong to no diagram until added. After that, their
    /// children, links and drawing order are read live from the owning AddFlow's item list. Copies
    /// made from the default node or link get their own shape, arrows and line. Each enum holds
    /// only the few members this program uses, far fewer than AddFlow's.
    /// </summary>
    public enum ShapeStyle { Ellipse, Circle, RectangleGlass }
    public enum ShapeOrientation { None }
    public enum AutoSize { GrowOnly }
    public enum Alignment { MiddleCenter }
    public enum ArrowStyle { None, Arrow, ArrowOpen }
    public enum ArrowSize { Min }
    public enum ArrowAngle { Acute }
    public enum LineStyle { StraightLines, Spline }
    public enum Jump { Arc }
    public enum GridStyle { Dot }
    public enum CycleMode { Off }
    public enum CursorSetting { Default }
    public enum HandleSize { Small, Medium }
    public enum ScrollbarsDisplayMode { Auto }
    public enum MouseAction { None, Select, Selection, Zoom }

    public abstract class Item
    {
        internal AddFlow Flow;
        private bool selected;
        private Color drawColor = Color.Black;

        public bool Selected
        {
            get { return selected; }
            set { selected = value; Flow?.Invalidate(); }
        }

        public Color DrawColor
        {
            get { return drawColor; }
            set { drawColor = value; Flow?.Invalidate(); }
        }

        public string Tooltip { get; set; }
        public Font Font { get; set; }
    }

    public class Node : Item
    {
        private PointF location;
        private SizeF size;

        public Node(float x, float y, float width, float height)
        {
            location = new PointF(x, y);
            size = new SizeF(width, height);
        }

        public string Text { get; set; } = "";
        public Color TextColor { get; set; } = Color.Black;
        public AutoSize AutoSize { get; set; }
        public Alignment Alignment { get; set; }
        public Shape Shape { get; set; } = new Shape(ShapeStyle.Ellipse, ShapeOrientation.None);
        public bool Hidden { get; set; }
        public bool Logical { get; set; } = true;
        public bool XSizeable { get; set; } = true;
        public bool YSizeable { get; set; } = true;
        public bool RemoveChildren { get; set; } = true;
        public Node Parent { get; set; }
        public int ImageIndex { get; set; } = -1;
        public RectangleF Rect => new RectangleF(location, size);

        public PointF Location
        {
            get { return location; }
            set { var old = location; location = value; Flow?.Record(() => Location = old, () => Location = value); }
        }

        public SizeF Size
        {
            get { return size; }
            set { var old = size; size = value; Flow?.Record(() => Size = old, () => Size = value); }
        }

        /// <summary>The place in the drawing order: the index among the diagram's items; setting it moves the node there.</summary>
        public int ZOrder
        {
            get { return Flow == null ? 0 : Flow.All.IndexOf(this); }
            set { Flow?.MoveItem(this, value); }
        }

        public IEnumerable<Node> Children => Flow == null ? new List<Node>() : Flow.All.OfType<Node>().Where(n => n.Parent == this).ToList();
        public LinkCollection OutLinks => new LinkCollection(this, true);
        public LinkCollection InLinks => new LinkCollection(this, false);

        internal Node Copy(float x, float y, float width, float height)
        {
            var node = (Node)MemberwiseClone();
            node.Flow = null;
            node.Shape = Shape.Copy();
            node.location = new PointF(x, y);
            node.size = new SizeF(width, height);
            return node;
        }
    }

    public class Link : Item
    {
        internal Link(Node org, Node dst)
        {
            Org = org;
            Dst = dst;
        }

        public Node Org { get; private set; }
        public Node Dst { get; private set; }
        public int DrawWidth { get; set; } = 1;
        public Arrow ArrowOrg { get; set; } = new Arrow(ArrowStyle.None, ArrowSize.Min, ArrowAngle.Acute, false);
        public Arrow ArrowDst { get; set; } = new Arrow(ArrowStyle.None, ArrowSize.Min, ArrowAngle.Acute, false);
        public Line Line { get; set; } = new Line(LineStyle.StraightLines, false, false, false);
        public Jump Jump { get; set; }
        public bool Rigid { get; set; }
        public DashStyle DashStyle { get; set; }
        public bool Selectable { get; set; } = true;
        public bool Stretchable { get; set; } = true;
        public bool OwnerDraw { get; set; }

        internal Link Copy(Node org, Node dst)
        {
            var link = (Link)MemberwiseClone();
            link.Flow = null;
            link.Org = org;
            link.Dst = dst;
            link.ArrowOrg = ArrowOrg.Copy();
            link.ArrowDst = ArrowDst.Copy();
            link.Line = Line.Copy();
            return link;
        }
    }

    public class Arrow
    {
        /// <summary>
        /// This stub stores only the style and fill, so the size and angle passed here are dropped.
        /// </summary>
        public Arrow(ArrowStyle style, ArrowSize size, ArrowAngle angle, bool filled)
        {
            Style = style;
            Filled = filled;
        }

        public ArrowStyle Style { get; set; }
        public bool Filled { get; set; }
        internal Arrow Copy() => (Arrow)MemberwiseClone();
    }

    public class Line
    {
        /// <summary>
        /// Only the style is kept; the three flags are dropped in this stub.
        /// </summary>
        public Line(LineStyle style, bool flag1, bool flag2, bool flag3)
        {
            Style = style;
        }

        public LineStyle Style { get; set; }
        internal Line Copy() => (Line)MemberwiseClone();
    }

    public class Shape
    {
        /// <summary>
        /// The orientation is dropped in this stub; only the style is kept.
        /// </summary>
        public Shape(ShapeStyle style, ShapeOrientation orientation)
        {
            Style = style;
        }

        public ShapeStyle Style { get; set; }
        internal Shape Copy() => (Shape)MemberwiseClone();
    }

    public class Zoom
    {
        public Zoom(float x, float y)
        {
            X = x;
            Y = y;
        }

        public float X { get; }
        public float Y { get; }
    }

    public class Grid
    {
        public bool Draw { get; set; }
        public GridStyle Style { get; set; }
        public Color Color { get; set; } = Color.Silver;
        public Size Size { get; set; } = new Size(20, 20);
    }

    public class ItemCollection : IEnumerable
    {
        internal readonly AddFlow Flow;
        private readonly Func<IEnumerable<Item>> items;

        internal ItemCollection(AddFlow flow, Func<IEnumerable<Item>> items)
        {
            Flow = flow;
            this.items = items;
        }

        public int Count => items().Count();
        public bool Contains(Item item) => items().Contains(item);
        public void Remove(Item item) => Flow.RemoveItem(item);
        public IEnumerator GetEnumerator() => items().ToList().GetEnumerator();
        public ItemEnumerator GetEnumerator(Type type) => new ItemEnumerator(items(), type);
    }

    public class NodeCollection : ItemCollection
    {
        internal NodeCollection(AddFlow flow) : base(flow, () => flow.All.OfType<Node>()) { }

        public Node Add(float x, float y, float width, float height)
        {
            var node = Flow.DefNodeProp.Copy(x, y, width, height);
            Flow.AddItem(node);
            return node;
        }

        public void Add(Node node) => Flow.AddItem(node);
    }

    public class LinkCollection : ItemCollection
    {
        private readonly Node node;
        private readonly bool outgoing;

        internal LinkCollection(Node node, bool outgoing)
            : base(node.Flow, () => node.Flow == null ? new List<Link>() : node.Flow.All.OfType<Link>().Where(l => (outgoing ? l.Org : l.Dst) == node))
        {
            this.node = node;
            this.outgoing = outgoing;
        }

        public Link Add(Node other)
        {
            var link = outgoing ? Flow.DefLinkProp.Copy(node, other) : Flow.DefLinkProp.Copy(other, node);
            Flow.AddItem(link);
            return link;
        }
    }

    public class ImageCollection : List<Image>
    {
        public new int Add(Image image)
        {
            base.Add(image);
            return Count - 1;
        }
    }

    /// <summary>Walks a copy of the items of one type, so the diagram may change meanwhile.</summary>
    public class ItemEnumerator : IEnumerator
    {
        private readonly IEnumerator items;

        internal ItemEnumerator(IEnumerable<Item> items, Type type)
        {
            this.items = items.Where(type.IsInstanceOfType).ToList().GetEnumerator();
        }

        public object Current => items.Current;
        public bool MoveNext() => items.MoveNext();
        public void Reset() => items.Reset();
    }

    public class AfterAddNodeEventArgs : EventArgs
    {
        internal AfterAddNodeEventArgs(Node node) { Node = node; }
        public Node Node { get; }
    }

    public class BeforeAddLinkEventArgs : EventArgs
    {
        internal BeforeAddLinkEventArgs(Node org, Node dst) { Org = org; Dst = dst; }
        public Node Org { get; }
        public Node Dst { get; }
        public CancelEventArgs Cancel { get; } = new CancelEventArgs();
    }

    public class AfterAddLinkEventArgs : EventArgs
    {
        internal AfterAddLinkEventArgs(Link link) { Link = link; }
        public Link Link { get; }
    }
}
