/*
 * Stands in for the Solnetro.WPF library: draws an arc of the ellipse inscribed in a rectangle.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace Solnetro.WPF
{
    public static class DrawingContextEx
    {
        /// <summary>
        /// Draws the arc of the ellipse inscribed in <paramref name="rect"/>. Angles are in
        /// radians, 0 pointing right; a positive sweep runs clockwise on screen.
        /// </summary>
        public static void DrawArcR(this DrawingContext dc, Brush brush, Pen pen, Rect rect, double start, double sweep)
        {
            var center = new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
            var radius = new Size(rect.Width / 2, rect.Height / 2);
            // An arc segment whose ends meet draws nothing, so a full turn is the whole ellipse.
            if (Math.Abs(sweep) >= 2 * Math.PI)
            {
                dc.DrawEllipse(brush, pen, center, radius.Width, radius.Height);
                return;
            }

            var geometry = new StreamGeometry();
            using (var ctx = geometry.Open())
            {
                ctx.BeginFigure(PointAt(center, radius, start), brush != null, false);
                ctx.ArcTo(PointAt(center, radius, start + sweep), radius, 0, Math.Abs(sweep) > Math.PI,
                    sweep >= 0 ? SweepDirection.Clockwise : SweepDirection.Counterclockwise, true, false);
            }
            geometry.Freeze();
            dc.DrawGeometry(brush, pen, geometry);
        }

        private static Point PointAt(Point center, Size radius, double angle)
        {
            return new Point(center.X + radius.Width * Math.Cos(angle), center.Y + radius.Height * Math.Sin(angle));
        }
    }
}
