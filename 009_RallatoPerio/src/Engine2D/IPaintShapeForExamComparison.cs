/*
 * A shape that draws itself on a GDI+ Graphics using the caller's pen and brush.
 */
using System.Drawing;

namespace Rallato.Perio.Engine2D
{
    internal interface IPaintShapeForExamComparison
    {
        // Methods
        void Draw(Graphics g, Pen DrawPen, Brush DrawBrush);
    }
}
