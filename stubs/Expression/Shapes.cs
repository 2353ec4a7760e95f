// Stand-ins for two shapes of a designer SDK that no registry here serves
// (Microsoft.Expression.Shapes.Arc and RegularPolygon), with the members the window uses.
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Microsoft.Expression.Shapes
{
    /// <summary>
    /// The part of a ring from StartAngle to EndAngle, in degrees clockwise from twelve o'clock,
    /// ArcThickness wide, in the box its Width and Height give.
    /// </summary>
    public class Arc : Shape
    {
        public static readonly DependencyProperty StartAngleProperty = Register("StartAngle", 0d);
        public static readonly DependencyProperty EndAngleProperty = Register("EndAngle", 90d);
        public static readonly DependencyProperty ArcThicknessProperty = Register("ArcThickness", 0d);

        private static DependencyProperty Register(string name, double value)
        {
            return DependencyProperty.Register(name, typeof(double), typeof(Arc),
                new FrameworkPropertyMetadata(value, FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsRender));
        }

        public double StartAngle
        {
            get { return (double)GetValue(StartAngleProperty); }
            set { SetValue(StartAngleProperty, value); }
        }

        public double EndAngle
        {
            get { return (double)GetValue(EndAngleProperty); }
            set { SetValue(EndAngleProperty, value); }
        }

        public double ArcThickness
        {
            get { return (double)GetValue(ArcThicknessProperty); }
            set { SetValue(ArcThicknessProperty, value); }
        }

        protected override Geometry DefiningGeometry
        {
            get
            {
                double width = double.IsNaN(Width) ? 0 : Width, height = double.IsNaN(Height) ? 0 : Height;
                Point centre = new Point(width / 2, height / 2);
                double outer = Math.Min(width, height) / 2, inner = Math.Max(outer - ArcThickness, 0);
                // Both angles are taken modulo 360, and the arc runs clockwise from start to end;
                // equal angles draw nothing.
                double start = (StartAngle % 360 + 360) % 360, end = (EndAngle % 360 + 360) % 360;
                if (end < start) end += 360;
                end = Math.Min(end, start + 359.99);
                bool large = end - start > 180;
                PathFigure ring = new PathFigure { StartPoint = On(centre, outer, start), IsClosed = true };
                ring.Segments.Add(new ArcSegment(On(centre, outer, end), new Size(outer, outer), 0, large, SweepDirection.Clockwise, true));
                ring.Segments.Add(new LineSegment(On(centre, inner, end), true));
                ring.Segments.Add(new ArcSegment(On(centre, inner, start), new Size(inner, inner), 0, large, SweepDirection.Counterclockwise, true));
                return new PathGeometry(new[] { ring });
            }
        }

        private static Point On(Point centre, double radius, double degrees)
        {
            double radians = degrees * Math.PI / 180;
            return new Point(centre.X + radius * Math.Sin(radians), centre.Y - radius * Math.Cos(radians));
        }
    }

    /// <summary>
    /// A regular polygon. Nothing sets a point count, so it is drawn as a square filling its box.
    /// </summary>
    public class RegularPolygon : Shape
    {
        public RegularPolygon()
        {
            Stretch = Stretch.Fill;
        }

        protected override Geometry DefiningGeometry
        {
            get { return new RectangleGeometry(new Rect(0, 0, 1, 1)); }
        }
    }
}
