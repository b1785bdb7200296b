/*
 * Draws a horizontal line in the foreground colour across the vertical middle of the control; at
 * the default 100 by 10 size the line runs at y = 5.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ControlLibrary
{
    /// <summary>
    /// 直线控件: 以前景色横穿控件画一条线
    /// </summary>
    public class UILine : Control
    {
        public UILine()
        {
            // The whole control is repainted on resize because the line's position depends on
            // Height.
            ResizeRedraw = true;
        }

        protected override Size DefaultSize
        {
            get { return new Size(100, 10); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Pen pen = new Pen(ForeColor))
            {
                e.Graphics.DrawLine(pen, 0, Height / 2, Width, Height / 2);
            }
        }
    }
}
