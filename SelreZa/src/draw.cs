/*
 * Adds a red outlined ellipse of the given size to a canvas, placing its top-left corner at (x,
 * y).
 */
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace SelreZa
{
    internal class draw
    {
        public static void circle(int x, int y, int width, int height, Canvas cv)
        {
            
            Ellipse myEllipse = new Ellipse
            {
                Width = width,
                Height = height,
                Stroke = Brushes.Red,
                StrokeThickness = 6
            };
            cv.Children.Add(myEllipse);
            // Canvas.Left and Canvas.Top are double-valued attached properties, so the ints are
            // cast before SetValue.
            myEllipse.SetValue(Canvas.LeftProperty, (double)x);
            myEllipse.SetValue(Canvas.TopProperty, (double)y);

        }
    }
    
}
