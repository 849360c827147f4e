/*
 * Static 2D geometry helpers that intersect two lines, build a parallel through a pivot, lengthen
 * a segment at both ends, measure distance and drop a perpendicular onto a line. They keep no
 * state and return new Point or GLine values. Vertebra chains them to derive projections, lengths
 * and drawable lines from its landmark points.
 */
using System;
using System.Linq;
using System.Windows;

namespace SkeletalAge
{
    public class MathLib
    {
        /// <summary>
        /// Treats a–b and c–d as infinite lines and returns a + r·(b − a). For a=(0,0), b=(2,0),
        /// c=(1,−1), d=(1,1), denom is −4, num is −2, r is 0.5 and the result is (1,0).
        /// </summary>
        static public Point IntersectionPoint2Lines(Point a, Point b, Point c, Point d)
        {
            //scale for a and b.

            Point p = new Point();
            double r, s;
            double denom;
            double num;
            denom = a.X * (d.Y - c.Y) + b.X * (c.Y - d.Y) + d.X * (b.Y - a.Y) + c.X * (a.Y - b.Y);
            // Parallel or coincident lines make denom zero, and the fixed point (10000000,
            // 10000000) is returned instead of a division.
            if (denom == 0)
            {
                p.X = 10000000;
                p.Y = 10000000;
                return p;
            }
            num = a.X * (d.Y - c.Y) + c.X * (a.Y - d.Y) + d.X * (c.Y - a.Y);
            r = num / denom;
            num = -(a.X * (c.Y - b.Y)) + b.X * (a.Y - c.Y) + c.X * (b.Y - a.Y);
            s = num / denom;
            p.X = a.X + r * (b.X - a.X);
            p.Y = a.Y + r * (b.Y - a.Y);
            return p;
        }

        /// <summary>
        /// Returns a segment on the line through pivot parallel to start–end. D·x + B·y + G = 0
        /// shares the input line's slope, and G places pivot on it.
        /// </summary>
        public static GLine ParallelLineFrom2PointsAndPivot(
            Point start, Point end, Point pivot )
        {
            // Solved by elimination
            GLine ret = new GLine();
            double A, B, C, D;
            A = (end.Y - start.Y);
            B = (start.X - end.X);
            C = start.Y * (end.X - start.X) - start.X * (end.Y - start.Y);
            D = A;
            double G;
            double X, Y, Z, L;

            G = -D * pivot.X - B * pivot.Y;

            // Steep input keeps start.Y and end.Y and solves for x, dividing by the Y change D;
            // otherwise the X values stay and B divides. X and Z hold Y values, while Y and L hold
            // X values. For start (0,0), end (10,0) and pivot (5,3), G is 30 and the result runs
            // from (0,3) to (10,3).
            if (Math.Abs(start.X - end.X) < Math.Abs(start.Y - end.Y))
            {
                X = start.Y;
                Z = end.Y;
                Y = -B / D * X - G / D;
                L = -B / D * Z - G / D;
                
            }
            else
            {
                Y = start.X;
                L = end.X;
                X = -D / B * Y - G / B;
                Z = -D / B * L - G / B;
            }
            ret.Start.X = Y;
            ret.End.X = L;
            ret.Start.Y = X;
            ret.End.Y = Z;
            return ret;
        }

        public struct GLine
        {
            public Point Start;
            public Point End;
        }

        /// <summary>
        /// Moves start back by amountBefore and end forward by amountAfter along the segment's
        /// direction. For (0,0) to (3,4) with 5 and 5, cos is 0.6, sin is 0.8 and the result runs
        /// from (−3,−4) to (6,8).
        /// </summary>
        public static GLine ExtendLine(Point start, Point end, 
            double amountBefore, double amountAfter)
        {
            GLine ret = new GLine();

            double angle;

            // A vertical segment would divide by zero, so an angle near π/2 is used, giving cos
            // near 0 and sin near 1.
            if (start.X == end.X) angle = 1.571; 
            else 
            angle = Math.Atan((end.Y - start.Y) / (end.X - start.X));

            //from bottom up to top
            if (end.Y >= start.Y)
            {
                //from left to right
                if (start.X <= end.X)
                {
                    // For a non-vertical segment the Atan angle keeps cos positive, so a start
                    // left of end subtracts at start and adds at end, and the other branches flip
                    // those signs. The outer Y test changes the choice only when start.X equals
                    // end.X.
                    start.X = start.X - amountBefore * Math.Cos(angle);
                    start.Y = start.Y - amountBefore * Math.Sin(angle);

                    end.X = end.X + amountAfter * Math.Cos(angle);
                    end.Y = end.Y + amountAfter * Math.Sin(angle);
                }
                else
                {
                    start.X = start.X + amountBefore * Math.Cos(angle);
                    start.Y = start.Y + amountBefore * Math.Sin(angle);

                    end.X = end.X - amountAfter * Math.Cos(angle);
                    end.Y = end.Y - amountAfter * Math.Sin(angle);
                }
            }
            //from top down to bottom
            else
            {
                //from left to right
                if (start.X < end.X)
                {
                    start.X = start.X - amountBefore * Math.Cos(angle);
                    start.Y = start.Y - amountBefore * Math.Sin(angle);

                    end.X = end.X + amountAfter * Math.Cos(angle);
                    end.Y = end.Y + amountAfter * Math.Sin(angle);
                }
                else
                {
                    start.X = start.X + amountBefore * Math.Cos(angle);
                    start.Y = start.Y + amountBefore * Math.Sin(angle);

                    end.X = end.X - amountAfter * Math.Cos(angle);
                    end.Y = end.Y - amountAfter * Math.Sin(angle);
                }
            }



            ret.Start.X = start.X;
            ret.Start.Y = start.Y;
            ret.End.X = end.X;
            ret.End.Y = end.Y;

            return ret;
        }

        /// <summary>
        /// Returns the distance between two points.
        /// </summary>
        /// <param name="point1"></param>
        /// <param name="point2"></param>
        /// <returns></returns>
        public static double GetDistance(Point point1, Point point2)
        {
            double x = point2.X - point1.X;
            double y = point2.Y - point1.Y;

            return Math.Sqrt(x * x + y * y);
        }
        /// <summary>
        /// Returns the foot of the perpendicular from point to the infinite line through lineStart
        /// and lineEnd. For the line (0,0)–(10,0) and point (4,3) the result is (4,0).
        /// </summary>
        public static Point PointShadowOnLine(Point lineStart, Point lineEnd, 
            Point point)
        {
            //====================================================================================
            // The perpendicular L2 from the point P0
            // to the straight line L1: ax+by+c=0 is:
            // d1=-b;
            // d2=a;
            // c1=b*x0-a*y0;
            // Their intersection is (X,Y)
            //X = (b * (b * x0 - a * y0) - a * c) / (a * a + b * b);
            //Y = (a * (-b * x0 + a * y0) - b * c) / (a * a + b * b);
            //====================================================================================

            double a = lineEnd.Y - lineStart.Y;
            double b = lineStart.X - lineEnd.X;
            double c = lineStart.Y * (lineEnd.X - lineStart.X) - lineStart.X * (lineEnd.Y - lineStart.Y);
            double d1, d2, v1, X, Y;
            d1 = b;
            d2 = -a;
            v1 = -d1 * point.X - d2 * point.Y;
            // With d1 = b and d2 = −a, this divisor is a² + b², the squared segment length. It is
            // near zero only when the two line points almost coincide, and then 0.00001 divides
            // instead.
            if (Math.Abs(d1 * b - d2 * a) < 0.00001)
            {
                Y = (v1 * a - c * d1) / 0.00001;
            }
            else
            {
                Y = (v1 * a - c * d1) / (d1 * b - d2 * a);
            }
            // For a horizontal line a is near zero, so X is solved from the perpendicular line
            // instead.
            if (Math.Abs(a) < 0.00001)
            {
                X = -d2 / d1 * Y - v1 / d1;
            }
            else
            {
                X = -b / a * Y - c / a;
            }

            return new Point(X, Y);
        }
    }
}
