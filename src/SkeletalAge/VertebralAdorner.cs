/*
 * Draws one Vertebra's construction lines and name label over the adorned element. OnRender reads
 * V's derived geometry on each pass and draws a label box and name at the far end of the extended
 * PI–AI line, and that line as a double-headed arrow. It also draws red drops from AS and PS to
 * their projections, the blue midline, and a red segment between the stored PM and AM. Every read
 * of V recomputes through MathLib, so the drawing follows the current landmark points.
 */
using System.Windows.Documents;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;

namespace SkeletalAge
{
    public class VertebralAdorner : Adorner
    {
        public Vertebra V;
        private bool _isTurnedOn = false;
        public bool IsTurnedOn
        {
            get
            {
                return _isTurnedOn;
            }
            // The pen chosen here outlines only the label box. OnRender draws the lines with a
            // pen of its own.
            set
            {
                _isTurnedOn = value;
                if (_isTurnedOn)
                {
                    this.renderPen = new System.Windows.Media.Pen(
                        new SolidColorBrush(System.Windows.Media.Colors.Green), 1);
                }
                else
                { this.renderPen = new System.Windows.Media.Pen(
                    new SolidColorBrush(System.Windows.Media.Colors.HotPink), 1); }
            }
        }
        public string Text;
        public System.Windows.Media.Pen renderPen;	// The pen that outlines the label box.
        public Point Origin;
        #region Constructor
        public VertebralAdorner(UIElement adornedElement, Vertebra v)
            : base(adornedElement)
        {
            this.V = v;
            // Sets renderPen to the HotPink pen so the first render already outlines the label box.
            IsTurnedOn = false;
        }
        #endregion

        #region Render
        protected override void OnRender(DrawingContext drawingContext)
        {
            // Setting the tooltip here means it shows whatever Text holds at the latest render.
            this.ToolTip = this.Text;
            #region DrawAdornerOnOriginPoint
            SolidColorBrush brushCircle;

            brushCircle = new SolidColorBrush(Colors.Pink);
            SolidColorBrush brushText = new SolidColorBrush(Colors.Blue);
            brushCircle.Opacity = 0.8;

            // Draw the name text
            Point lowLineEnd =
                V.LowLineDraw.End;

            // The name starts 6 units right of and below the box's top-left corner, which sits at
            // the end of the low line.
            Point textPoint = new Point(lowLineEnd.X + 6, lowLineEnd.Y + 6);



            drawingContext.DrawRectangle(brushCircle, this.renderPen, 
                new Rect(lowLineEnd.X, lowLineEnd.Y, 10, 10));
            // V.Name must be non-null here, since FormattedText rejects null text.
            FormattedText ft = new FormattedText(
                V.Name, new System.Globalization.CultureInfo("en-us"),
                FlowDirection.LeftToRight,
                new Typeface("Cambria"),
                13,
                brushText);
            drawingContext.DrawText(ft, textPoint);


            #endregion
            #region Horizontal
            // The ArrowLine only builds arrow geometry from the end points and ArrowEnds.
            // DrawGeometry paints that geometry with linePen and the pink brush, not with the
            // Stroke set here.
            ArrowLine lowLineArrow = new ArrowLine();
            lowLineArrow.Stroke = System.Windows.Media.Brushes.Red;
            lowLineArrow.StrokeThickness = 0.6;

            lowLineArrow.X1 = V.LowLineDraw.Start.X;
            lowLineArrow.Y1 = V.LowLineDraw.Start.Y;
            lowLineArrow.X2 = V.LowLineDraw.End.X;
            lowLineArrow.Y2 = V.LowLineDraw.End.Y;
            lowLineArrow.ArrowEnds = ArrowEnds.Both;

            System.Windows.Media.Pen linePen = new System.Windows.Media.Pen(new SolidColorBrush(Colors.Red), 0.6);
            drawingContext.DrawGeometry(brushCircle, linePen, 
                lowLineArrow.ArrowGeometry);
            #endregion

            #region Vertical short lines: AS to ISOLL
            // This segment and the next run from AS and PS to their projections on the PI–AI line,
            // showing the heights Vertebra measures.
            Point os = new Point(V.AS.X, V.AS.Y);
            Point oe = new Point(V.ASShadowOnLL.X, V.ASShadowOnLL.Y);

            linePen = new System.Windows.Media.Pen(new SolidColorBrush(Colors.Red), 0.6);
            drawingContext.DrawLine(linePen, os, oe);

            #endregion

            #region ISOLL to PS
            os = new Point(V.PS.X, V.PS.Y);
            oe = new Point(V.PSShadowOnLL.X,
                V.PSShadowOnLL.Y);

            linePen = new System.Windows.Media.Pen(new SolidColorBrush(Colors.Red), 0.6);
            drawingContext.DrawLine(linePen, os, oe);
            #endregion

            #region Draw H' Line: Vertebra Midline
            
            // The midline ends at the midpoint of AS and its projection and starts where it meets
            // the PS perpendicular.
            linePen = new System.Windows.Media.Pen(new SolidColorBrush(Colors.Blue), 0.6);

            drawingContext.DrawLine(linePen, V.MidLineInternal.Start, 
                V.MidLineInternal.End);
            #endregion

            #region Draw AP distance
            linePen = new System.Windows.Media.Pen(new SolidColorBrush(Colors.Red), 0.6);
            // Unlike the midline, this uses the PM and AM properties as set by the caller, the
            // same pair Vertebra measures its AP length between.
            drawingContext.DrawLine(linePen, new Point(V.PM.X, V.PM.Y),
                new Point(V.AM.X, V.AM.Y));
            #endregion

        }
        #endregion
    }
}
