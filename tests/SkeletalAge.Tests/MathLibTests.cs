/*
 * Runs MathLib's point and line helpers on small cases whose answers can be worked out by hand,
 * and compares each coordinate through AssertNear.
 */
using System.Windows;
using Xunit;

namespace SkeletalAge.Tests
{
    public class MathLibTests
    {
        /// <summary>
        /// With a precision of 3, Assert.Equal rounds both values to three decimals before
        /// comparing them.
        /// </summary>
        private static void AssertNear(double x, double y, Point p)
        {
            Assert.Equal(x, p.X, 3);
            Assert.Equal(y, p.Y, 3);
        }

        /// <summary>
        /// One case per direction: down-right, down-left, up-right, up-left; each end moves 5 out.
        /// </summary>
        [Theory]
        [InlineData(0, 0, 3, 4, -3, -4, 6, 8)]
        [InlineData(3, 0, 0, 4, 6, -4, -3, 8)]
        [InlineData(0, 4, 3, 0, -3, 8, 6, -4)]
        [InlineData(3, 4, 0, 0, 6, 8, -3, -4)]
        public void ExtendLineMovesBothEndsOutward(double x1, double y1, double x2, double y2,
            double ex1, double ey1, double ex2, double ey2)
        {
            // For the first row, (0,0)–(3,4) is 5 long with direction (0.6, 0.8), so moving each
            // end 5 outward gives (-3,-4) and (6,8).
            MathLib.GLine line = MathLib.ExtendLine(new Point(x1, y1), new Point(x2, y2), 5, 5);

            AssertNear(ex1, ey1, line.Start);
            AssertNear(ex2, ey2, line.End);
        }

        [Fact]
        public void ShadowOnHorizontalLine()
        {
            // The foot of the perpendicular from (4,3) onto the x axis is (4,0).
            AssertNear(4, 0, MathLib.PointShadowOnLine(new Point(0, 0), new Point(10, 0), new Point(4, 3)));
        }

        [Fact]
        public void ParallelLinesDoNotIntersect()
        {
            Point p = MathLib.IntersectionPoint2Lines(new Point(0, 0), new Point(2, 0),
                new Point(0, 1), new Point(2, 1));

            // Parallel lines are expected to return this far-off point rather than throw.
            AssertNear(10000000, 10000000, p);
        }

        [Fact]
        public void ParallelLineThroughPivotOnBothAxes()
        {
            // The copy keeps the ends' x values 0 and 10 and moves to the pivot's y of 3; the
            // vertical case moves to the pivot's x of 3.
            MathLib.GLine horizontal = MathLib.ParallelLineFrom2PointsAndPivot(new Point(0, 0),
                new Point(10, 0), new Point(5, 3));
            MathLib.GLine vertical = MathLib.ParallelLineFrom2PointsAndPivot(new Point(0, 0),
                new Point(0, 10), new Point(3, 5));

            AssertNear(0, 3, horizontal.Start);
            AssertNear(10, 3, horizontal.End);
            AssertNear(3, 0, vertical.Start);
            AssertNear(3, 10, vertical.End);
        }
    }
}
