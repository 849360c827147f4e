/*
 * Draws a translucent pink square with a fixed navy cross as an adorner over another element.
 * IsTurnedOn swaps renderPen between red and navy 0.2-wide pens, and OnRender rebuilds all
 * geometry from Origin each time it runs.
 */
using System.Windows.Documents;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;

namespace SkeletalAge
{
    /// <summary>
    /// A 20 by 20 square with a cross through its centre, placed with Origin as its top-left
    /// corner.
    /// </summary>
    public class OrientationMarkAdorner : Adorner
    {
        /// <summary>
        /// Read on every render, so a moved point shows only after the next redraw; the cross meets
        /// at Origin plus (10, 10).
        /// </summary>
        public LMPoint Origin;
        public System.Windows.Media.Pen renderPen;	// The pen that outlines the square.

        private bool _isTurnedOn = false;
        public bool IsTurnedOn
        {
            get
            {
                return _isTurnedOn;
            }
            set
            {
                _isTurnedOn = value;
                if (_isTurnedOn)
                {
                    this.renderPen = new System.Windows.Media.Pen(
                        new SolidColorBrush(System.Windows.Media.Colors.Red), 0.2);
                }
                else
                { this.renderPen = new System.Windows.Media.Pen(
                    new SolidColorBrush(System.Windows.Media.Colors.Navy), 0.2); }
            }
        }
        #region Constructor
        public OrientationMarkAdorner(UIElement adornedElement,
            LMPoint origin)
            : base(adornedElement)
        {
            this.Origin = origin;
            // Sets renderPen to the Navy pen so the first render already has an outline.
            IsTurnedOn = false;
            
        }
        #endregion
        public string Text;
        #region Render
        protected override void OnRender(DrawingContext drawingContext)
        {
            #region Orientation mark
            // Draw the square itself
            SolidColorBrush sb = new SolidColorBrush(Colors.Pink);
            sb.Opacity = 0.1;
            drawingContext.DrawRectangle(sb, renderPen ,new Rect(Origin.X,Origin.Y,20,20));

            // Left point
            Point spoint = new Point(Origin.X , Origin.Y+ 10);
            // Horizontal arm through the centre: with Origin (5, 5) it runs from (5, 15) to (25,
            // 15).
            Point epoint = new Point(Origin.X + 20, Origin.Y+10);

            // Vertical arm at X plus 10, spanning the square's full height.
            Point spoint1 = new Point(Origin.X + 10, Origin.Y);
            Point epoint1 = new Point(Origin.X + 10, Origin.Y + 20);

            // Stays navy whatever IsTurnedOn is, and is twice as wide as the outline pen.
            System.Windows.Media.Pen crossPen = new System.Windows.Media.Pen(new SolidColorBrush(Colors.Navy), 0.4);
            drawingContext.DrawLine(crossPen, spoint, epoint);
            drawingContext.DrawLine(crossPen, spoint1, epoint1);
            #endregion

            // Text reaches the tooltip only here, so a changed Text shows after the next render.
            this.ToolTip = Text;
        }
        #endregion
    }
}
