/*
 * Marks a single landmark point on the adorned element with a small circle, outlined red when
 * IsTurnedOn is true and navy otherwise. OnRender reads Origin and Text on every pass, so the
 * circle and tooltip follow their latest values.
 */
using System.Windows.Documents;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;

namespace SkeletalAge
{
    public class VertebralPointAdorner : Adorner
    {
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
                        new SolidColorBrush(System.Windows.Media.Colors.Red), 1);
                }
                else
                { this.renderPen = new System.Windows.Media.Pen(
                    new SolidColorBrush(System.Windows.Media.Colors.Navy), 1); }
            }
        }
        public string Text;
        public System.Windows.Media.Pen renderPen;	// The pen used to draw this adorner.
        public LMPoint Origin;	        // The point at which to center the visual.
        #region Constructor
        public VertebralPointAdorner(UIElement adornedElement, 
            LMPoint origin)
            : base(adornedElement)
        {
            this.Origin = origin;
            // Runs the setter so renderPen already holds the navy pen at the first render.
            IsTurnedOn = false;
        }
        #endregion

        #region Render
        protected override void OnRender(DrawingContext drawingContext)
        {
            #region DrawCircle
            SolidColorBrush brushCircle = new SolidColorBrush(Colors.Green);
            brushCircle.Opacity = 0.2;
            // A circle of radius 3 centred on Origin, filled green at 20% opacity.
            drawingContext.DrawEllipse(brushCircle, this.renderPen, new Point(this.Origin.X, Origin.Y), 3, 3);


            #endregion

            this.ToolTip = this.Text;
        }
        #endregion
    }
}
