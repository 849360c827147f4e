/*
 * An arrow-headed shape whose line passes through a list of vertices. Each read of
 * DefiningGeometry rebuilds the path from Points into the pathgeo, pathfigLine and polysegLine
 * members inherited from ArrowLineBase. It then hands back the base class's geometry.
 */
using System.Windows;
using System.Windows.Media;

namespace SkeletalAge
{
    /// <summary>
    /// A specialized shape that renders an arrow-head line.
    /// </summary>
    public class ArrowPolyline : ArrowLineBase
    {
        #region Dependency Properties
        public static readonly DependencyProperty PointsProperty =
            DependencyProperty.Register("Points", typeof(PointCollection), typeof(ArrowPolyline),
                new FrameworkPropertyMetadata(null,
                    FrameworkPropertyMetadataOptions.AffectsMeasure));

        /// <summary>
        /// The vertices of the polyline.
        /// </summary>
        public PointCollection Points
        {
            get { return (PointCollection)GetValue(PointsProperty); }
            set { SetValue(PointsProperty, value); }
        }
        #endregion

        public ArrowPolyline()
        {
            // The registered default is null, so each instance gets its own empty collection here.
            Points = new PointCollection();
        }

        #region Geometry Method
        
        protected override Geometry DefiningGeometry
        {
            get
            {
                // Clearing first stops figures from earlier reads from piling up; with no points,
                // no figure is added.
                pathgeo.Figures.Clear();

                if (Points.Count > 0)
                {
                    // For Points (0,0), (5,5), (10,0) the figure starts at (0,0) and the segment
                    // holds (5,5) and (10,0).
                    pathfigLine.StartPoint = Points[0];
                    polysegLine.Points.Clear();
                    for (int i = 1; i < Points.Count; i++)
                         polysegLine.Points.Add(Points[i] );
                    pathgeo.Figures.Add(pathfigLine);
                }
                
                return base.DefiningGeometry;
            }
        }
        #endregion
    }

 
}
