// Stand-in for AddFlow: writes the diagram as a plain SVG of boxes with their text and lines.
using System.Drawing;
using System.Globalization;
using System.Xml.Linq;

namespace Lassalle.Flow.SVG
{
    /// <summary>
    /// Exports a simplified picture. Each visible link is one straight line between node centres,
    /// and each visible node is a filled rectangle with centred text. Shapes, arrows, line styles
    /// and images are left out.
    /// </summary>
    public static class SVGFlow
    {
        private static readonly XNamespace Svg = "http://www.w3.org/2000/svg";

        public static XDocument FlowToSVG(AddFlow flow)
        {
            var extent = flow.Extent;
            var svg = new XElement(Svg + "svg", Number("width", extent.Width + 10), Number("height", extent.Height + 10));
            foreach (var link in flow.VisibleLinks())
            {
                PointF a = AddFlow.Centre(link.Org), b = AddFlow.Centre(link.Dst);
                svg.Add(new XElement(Svg + "line", Number("x1", a.X), Number("y1", a.Y), Number("x2", b.X), Number("y2", b.Y),
                    new XAttribute("stroke", Colour(link.DrawColor)), Number("stroke-width", link.DrawWidth)));
            }
            foreach (var node in flow.VisibleNodes())
            {
                var r = node.Rect;
                svg.Add(new XElement(Svg + "rect", Number("x", r.X), Number("y", r.Y), Number("width", r.Width), Number("height", r.Height),
                    new XAttribute("fill", Colour(node.DrawColor))));
                svg.Add(new XElement(Svg + "text", Number("x", r.X + r.Width / 2), Number("y", r.Y + r.Height / 2),
                    new XAttribute("text-anchor", "middle"), new XAttribute("dominant-baseline", "middle"),
                    Number("font-size", (node.Font ?? flow.Font).SizeInPoints * 4 / 3), new XAttribute("fill", Colour(node.TextColor)), node.Text));
            }
            return new XDocument(svg);
        }

        private static XAttribute Number(string name, float value) => new XAttribute(name, value.ToString(CultureInfo.InvariantCulture));

        private static string Colour(Color c) => $"#{c.R:X2}{c.G:X2}{c.B:X2}";
    }
}
