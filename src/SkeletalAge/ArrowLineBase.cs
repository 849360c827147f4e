using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace SkeletalAge
{
    /// <summary>
    /// A shape whose subclass builds its line in pathfigLine and polysegLine and adds it to
    /// pathgeo; this base then adds the arrowheads at the ends that ArrowEnds names.
    /// </summary>
    public abstract class ArrowLineBase : Shape
    {
        private const double HeadLength = 8;    // Length of each side of an arrowhead.
        private const double HeadAngle = 22.5;  // Degrees between each side and the line.

        protected PathGeometry pathgeo = new PathGeometry();
        protected PathFigure pathfigLine = new PathFigure();
        protected PolyLineSegment polysegLine = new PolyLineSegment();

        #region Dependency Properties
        public static readonly DependencyProperty ArrowEndsProperty =
            DependencyProperty.Register("ArrowEnds", typeof(ArrowEnds), typeof(ArrowLineBase),
                new FrameworkPropertyMetadata(ArrowEnds.End,
                    FrameworkPropertyMetadataOptions.AffectsMeasure));

        /// <summary>
        /// The ends of the line that get an arrowhead.
        /// </summary>
        public ArrowEnds ArrowEnds
        {
            get { return (ArrowEnds)GetValue(ArrowEndsProperty); }
            set { SetValue(ArrowEndsProperty, value); }
        }
        #endregion

        public ArrowLineBase()
        {
            pathfigLine.Segments.Add(polysegLine);
        }

        #region Geometry Method
        protected override Geometry DefiningGeometry
        {
            get
            {
                // A line needs at least two points to give its ends a direction.
                int count = polysegLine.Points.Count;
                if (pathgeo.Figures.Contains(pathfigLine) && count > 0)
                {
                    if ((ArrowEnds & ArrowEnds.Start) == ArrowEnds.Start)
                        pathgeo.Figures.Add(ArrowHead(polysegLine.Points[0], pathfigLine.StartPoint));
                    if ((ArrowEnds & ArrowEnds.End) == ArrowEnds.End)
                        pathgeo.Figures.Add(ArrowHead(
                            count > 1 ? polysegLine.Points[count - 2] : pathfigLine.StartPoint,
                            polysegLine.Points[count - 1]));
                }
                return pathgeo;
            }
        }

        /// <summary>
        /// The two sides of an arrowhead at tip, pointing away from the point before it.
        /// </summary>
        private PathFigure ArrowHead(Point before, Point tip)
        {
            Vector back = before - tip;
            back.Normalize();
            back *= HeadLength;

            Matrix turn = Matrix.Identity;
            turn.Rotate(HeadAngle);
            PathFigure head = new PathFigure();
            head.StartPoint = tip + back * turn;
            head.Segments.Add(new LineSegment(tip, true));
            turn.Rotate(-2 * HeadAngle);
            head.Segments.Add(new LineSegment(tip + back * turn, true));
            return head;
        }
        #endregion
    }
}
