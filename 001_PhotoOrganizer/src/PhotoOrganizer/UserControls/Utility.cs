using System.Drawing;
using System.Drawing.Drawing2D;

namespace PhotoOrganizer.UserControls
{
    /// <summary>
    /// Drawing helpers of the result controls.
    /// </summary>
    public static class Utility
    {
        /// <summary>
        /// Draws the outline of a rectangle whose corners are rounded with the given radius.
        /// </summary>
        public static void DrawRoundedRectangle(Graphics g, Pen pen, int x, int y, int width, int height, int radius)
        {
            if (width <= 0 || height <= 0)
                return;
            int d = System.Math.Max(1, System.Math.Min(radius * 2, System.Math.Min(width, height)));
            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddArc(x, y, d, d, 180, 90);
                path.AddArc(x + width - d, y, d, d, 270, 90);
                path.AddArc(x + width - d, y + height - d, d, d, 0, 90);
                path.AddArc(x, y + height - d, d, d, 90, 90);
                path.CloseFigure();
                g.DrawPath(pen, path);
            }
        }
    }
}
