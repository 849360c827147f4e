/*
 * Draws an ArrowLine's geometry on the adorner layer over the adorned element. The fill is a faint
 * green and the outline uses a pen whose colour follows IsTurnedOn. The caller supplies the arrow
 * at construction, and OnRender reads Arrow.ArrowGeometry each time WPF renders the adorner.
 */
using System.Windows.Documents;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
namespace SkeletalAge
{
    public class ArrowAdorner : Adorner
    {
        private bool _isTurnedOn = false;
        public bool IsTurnedOn
        {
            get
            {
                return _isTurnedOn;
            }
            // Swapping the pen does not itself request a redraw, so red (on) or navy (off) shows
            // the next time OnRender runs.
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
        public ArrowLine Arrow;
        public System.Windows.Media.Pen renderPen;	// The pen used to draw this adorner.
       
        #region Constructor
        public ArrowAdorner(UIElement adornedElement, ArrowLine arrow)
            : base(adornedElement)
        {
            Arrow = arrow;
            // Running the setter here gives renderPen the navy pen before the first render.
            IsTurnedOn = false;
  
        }
        #endregion

        #region Render
        protected override void OnRender(DrawingContext drawingContext)
        {
            SolidColorBrush brushCircle = new SolidColorBrush(Colors.Green);
            brushCircle.Opacity = 0.2;
            
            drawingContext.DrawGeometry( brushCircle, renderPen, Arrow.ArrowGeometry );

        }
        #endregion
    }
}
