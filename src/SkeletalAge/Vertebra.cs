/*
 * Holds six landmark points and derives measurements from them with MathLib. Everything is
 * measured against the line through PI and AI: AS and PS are projected onto it, heights are their
 * distances to those projections, and a midline parallel to it is built for drawing. Derived
 * values are recomputed on every access, so they follow any later change to the points.
 */
using System;
using System.Windows;

namespace SkeletalAge
{
    [Serializable()]
    public class Vertebra
    {
        private LMPoint _as;
        public LMPoint AS
        {
            get
            {
                return _as;
            }
            set
            {
                _as = value;
            }
        }
        
        private LMPoint _ai;
        public LMPoint AI
        {
            get
            {
                return _ai;
            }
            set
            {
                _ai = value;
            }
        } 
        
        private LMPoint _ps;
        public LMPoint PS
        {
            get
            {
                return _ps;
            }
            set
            {
                _ps = value;
            }
        }
        private LMPoint _pi;
        public LMPoint PI
        {
            get
            {
                return _pi;
            }
            set
            {
                _pi = value;
            }
        }
        private LMPoint _am;
        public LMPoint AM
        {
            get
            {
                return _am;
            }
            set
            {
                _am = value;
            }
        }
        private LMPoint _pm;
        public LMPoint PM
        {
            get
            {
                return _pm;
            }
            set
            {
                _pm = value;
            }
        }
        /// <summary>
        /// Perpendicular distance from AS to the PI–AI line, taken as the length from AS to its
        /// projection.
        /// </summary>
        private double AH
        {
            get
            {
                return MathLib.GetDistance(new Point(AS.X, AS.Y), new Point(ASShadowOnLL.X, ASShadowOnLL.Y));
            }
        }

        private double PH
        {
            get
            {
                return MathLib.GetDistance(new Point(PS.X, PS.Y), new Point(PSShadowOnLL.X, PSShadowOnLL.Y));
            }
        }

        /// <summary>
        /// Uses the stored PM and AM properties, not GetPM or GetAM, so it changes only when a
        /// caller sets those two points.
        /// </summary>
        private double AP
        {
            get
            {
                return MathLib.GetDistance(new Point(PM.X, PM.Y), new Point(AM.X, AM.Y));
            }
        }

        public double AHPHRatio
        {
            get
            {
                // A PH of zero yields infinity or NaN under double division, not an exception.
                return this.AH / this.PH;
            }
        }

        public double AHAPRatio
        {
            get 
            { 
                return this.AH / this.AP; 
            }
        }
        public MathLib.GLine MidLineInternal
        {
            get
            {
                // Takes the midpoint of AS and its projection and passes a parallel to PI–AI
                // through it. That parallel is met with the line through PS and its projection;
                // Start is the meeting point and End is the midpoint.
                LMPoint am = GetAM();
                MathLib.GLine parallelMidLine = MathLib.ParallelLineFrom2PointsAndPivot(new Point(PI.X, PI.Y),
                    new Point(AI.X, AI.Y), new Point(am.X, am.Y));
                Point ip = MathLib.IntersectionPoint2Lines(parallelMidLine.Start, parallelMidLine.End,
                    new Point(PSShadowOnLL.X, PSShadowOnLL.Y), new Point(PS.X, PS.Y));

                return new MathLib.GLine { Start = ip, End = new Point(am.X, am.Y) };
            }
        }

        public MathLib.GLine MidLineDraw 
        { 
            get 
            {
                // Lengthens the midline by 20 units at each end, while the low line below is
                // lengthened by 30.
                return MathLib.ExtendLine(MidLineInternal.Start, MidLineInternal.End,
                    20, 20);
            }
        }
        public MathLib.GLine LowLineDraw
        {
            get 
            {
                return MathLib.ExtendLine(new Point(PI.X, PI.Y),
                    new Point(AI.X, AI.Y), 30, 30);
            }
        }
        public LMPoint ASShadowOnLL
        {
            get
            {
                Point asShadow =  MathLib.PointShadowOnLine(new Point(PI.X, PI.Y),new Point(AI.X, AI.Y),
                    new Point(AS.X, AS.Y));
                return new LMPoint(asShadow.X, asShadow.Y);
            }
        }
        public LMPoint PSShadowOnLL
        {
            get
            {
                Point psShadow = MathLib.PointShadowOnLine(new Point(PI.X, PI.Y), new Point(AI.X, AI.Y),
                    new Point(PS.X, PS.Y));
                return new LMPoint(psShadow.X, psShadow.Y);
            }
        }
		private string _name;
		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			} 
		}
        /// <summary>
        /// Midpoint of AS and its projection; for AS (4,10) over a projection at (4,0) it returns
        /// (4,5). This neither reads nor sets the AM property.
        /// </summary>
        public LMPoint GetAM()
        {
            return new LMPoint((AS.X + ASShadowOnLL.X) / 2,
                                (AS.Y + ASShadowOnLL.Y) / 2);
        }

        /// <summary>
        /// Returns where the midline meets the line through PS and its projection; the PM property
        /// is left untouched.
        /// </summary>
        public LMPoint GetPM()
        { 
            return new LMPoint(this.MidLineInternal.Start.X, 
                this.MidLineInternal.Start.Y);
        }
    }
}
