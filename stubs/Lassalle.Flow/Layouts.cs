// Stand-in for AddFlow: the tree, hierarchic and orthogonal layouts, each a simple placement of the nodes by levels.
using System;
using System.Drawing;
using System.Linq;

namespace Lassalle.Flow
{
    internal static class Levels
    {
        /// <summary>
        /// Puts each visible node one level after the origins of its links (longest path), a node that only starts
        /// links just before their nearest end, centres each level,
        /// and grows the levels in the direction given: 0 north, 1 east, 2 south, 3 west; or on rings around the first level.
        /// </summary>
        internal static void Place(AddFlow flow, int direction, float layerGap, float vertexGap, SizeF margin, bool radial = false)
        {
            var nodes = flow.All.OfType<Node>().Where(n => !n.Hidden).ToList();
            if (nodes.Count == 0) return;
            var links = flow.VisibleLinks().Where(l => l.Org != l.Dst).ToList();
            var level = nodes.ToDictionary(n => n, n => 0);
            bool changed = true;
            for (int round = 0; changed && round < nodes.Count; round++)
            {
                changed = false;
                foreach (var link in links.Where(l => level[l.Dst] <= level[l.Org]))
                {
                    level[link.Dst] = level[link.Org] + 1;
                    changed = true;
                }
            }
            // a node with outgoing links only moves on to the level just before the nearest of its link ends
            foreach (var node in nodes.Where(n => links.Any(l => l.Org == n) && !links.Any(l => l.Dst == n)))
            {
                level[node] = links.Where(l => l.Org == node).Min(l => level[l.Dst]) - 1;
            }
            var layers = nodes.GroupBy(n => level[n]).OrderBy(g => g.Key).Select(g => g.ToList()).ToList();
            float width = nodes.Max(n => n.Size.Width), height = nodes.Max(n => n.Size.Height);
            bool vertical = direction % 2 == 0;
            float step = (vertical ? width : height) + vertexGap, layer = (vertical ? height : width) + layerGap;
            int widest = layers.Max(l => l.Count), last = layers.Count - 1;
            float centre = (last + 1) * layer + Math.Max(width, height) / 2;
            for (int lv = 0; lv <= last; lv++)
            {
                for (int i = 0; i < layers[lv].Count; i++)
                {
                    var node = layers[lv][i];
                    if (radial)
                    {
                        double r = (lv == 0 && layers[0].Count == 1 ? 0 : lv + 1) * layer, angle = 2 * Math.PI * i / layers[lv].Count;
                        node.Location = new PointF(margin.Width + centre + (float)(r * Math.Cos(angle)) - node.Size.Width / 2,
                            margin.Height + centre + (float)(r * Math.Sin(angle)) - node.Size.Height / 2);
                        continue;
                    }
                    float along = (i + (widest - layers[lv].Count) / 2f) * step;
                    float across = (direction == 0 || direction == 3 ? last - lv : lv) * layer;
                    node.Location = vertical
                        ? new PointF(margin.Width + along, margin.Height + across)
                        : new PointF(margin.Width + across, margin.Height + along);
                }
            }
        }
    }
}

namespace Lassalle.Flow.Layout.Tree
{
    public enum Orientation { North, East, South, West }
    public enum DrawingStyle { Simple, Radial, TopToBottom }

    public class TFlowException : Exception
    {
        public TFlowException(string message) : base(message) { }
    }

    public class TFlow
    {
        public DrawingStyle DrawingStyle { get; set; }
        public Orientation Orientation { get; set; }
        public float LayerDistance { get; set; }
        public float VertexDistance { get; set; }

        /// <summary>Places the nodes as a tree; a node with more than one incoming link makes it no tree.</summary>
        public void Layout(AddFlow flow)
        {
            if (flow.VisibleLinks().GroupBy(l => l.Dst).Any(g => g.Count() > 1))
            {
                throw new TFlowException("The diagram is no tree: a node has more than one incoming link.");
            }
            Levels.Place(flow, (int)Orientation, LayerDistance, VertexDistance, new SizeF(20, 20), DrawingStyle == DrawingStyle.Radial);
        }
    }
}

namespace Lassalle.Flow.Layout.Hierarchic
{
    public enum Orientation { North, East, South, West }

    public class HFlow
    {
        public SizeF MarginSize { get; set; }
        public Orientation Orientation { get; set; }
        public float VertexDistance { get; set; }
        public float LayerDistance { get; set; }
        public float LayerWidth { get; set; }

        public void Layout(AddFlow flow) => Levels.Place(flow, (int)Orientation, LayerDistance, VertexDistance, MarginSize);
    }
}

namespace Lassalle.Flow.Layout.Orthogonal
{
    public enum Orientation { N, E, S, W, South = S }

    public class OFlow
    {
        public SizeF MarginSize { get; set; }
        public Orientation Orientation { get; set; }
        public SizeF GridSize { get; set; }
        public int NodeSizeRatio { get; set; }

        /// <summary>Places the nodes by levels, one grid cell apart.</summary>
        public void Layout(AddFlow flow) => Levels.Place(flow, (int)Orientation, GridSize.Height, GridSize.Width, MarginSize);
    }
}
