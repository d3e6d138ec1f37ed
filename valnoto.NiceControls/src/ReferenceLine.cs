/*
 * Holds one reference line for a Graph2D in plain public fields; the two factory methods fill them
 * for a vertical or a horizontal line.
 */
using System.Drawing;

namespace valnoto.NiceControls
{
    /// <summary>
    /// A horizontal or vertical line drawn across a Graph2D at a given value,
    /// with an optional label.
    /// </summary>
    public class ReferenceLine
    {
        public enum Direction { Horizontal, Vertical }
        public enum HorizAlign { left, center, right }
        public enum VertAlign { top, center, bottom }

        /// <summary>
        /// An x for a vertical line and a y for a horizontal one.
        /// </summary>
        public double value;
        public string label;
        public Color color;
        public Direction direction;
        public HorizAlign horizAlign;
        public VertAlign vertAlign;

        /// <summary>
        /// Sets only vertAlign; horizAlign keeps its default, left.
        /// </summary>
        public static ReferenceLine VerticalLine(double x, string label, VertAlign align, Color color)
        {
            ReferenceLine l = new ReferenceLine();
            l.direction = Direction.Vertical;
            l.value = x;
            l.label = label;
            l.vertAlign = align;
            l.color = color;
            return l;
        }

        /// <summary>
        /// Sets only horizAlign; vertAlign keeps its default, top.
        /// </summary>
        public static ReferenceLine HorizontalLine(double y, string label, HorizAlign align, Color color)
        {
            ReferenceLine l = new ReferenceLine();
            l.direction = Direction.Horizontal;
            l.value = y;
            l.label = label;
            l.horizAlign = align;
            l.color = color;
            return l;
        }
    }
}
