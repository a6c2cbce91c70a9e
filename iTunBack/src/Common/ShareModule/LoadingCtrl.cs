/*
 * Draws a spinning indicator with a caption under it. A timer moves a step counter forward every
 * 100 ms and invalidates the control. OnPaint turns that counter into a transparency for each
 * spoke, so the darkest spoke appears to rotate.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using WUL.Ctrls;

namespace iTunBack.Common.ShareModule
{
    /// <summary>
    /// 加载中的动画控件
    /// A spinner of twelve spokes, drawn in code and turned by a timer, with the Tips text below it.
    /// </summary>
    public class LoadingCtrl : GUserControl
    {
        private const int SpokeCount = 12;
        private Timer timer;
        private int step = 0;
        private string tips = string.Empty;

        public LoadingCtrl()
        {
            timer = new Timer();
            // Twelve steps of 100 ms make one full turn every 1.2 seconds.
            timer.Interval = 100;
            timer.Tick += new EventHandler(timer_Tick);
            timer.Start();
        }

        public string Tips
        {
            get { return tips; }
            set
            {
                tips = value ?? string.Empty;
                Invalidate();
            }
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            step = (step + 1) % SpokeCount;
            // The step keeps moving while the control is hidden; only the repaint is skipped.
            if (Visible)
            {
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            // The spinner's centre sits 15 px above the middle, which leaves room for the caption
            // 25 px below it.
            PointF center = new PointF(Width / 2f, Height / 2f - 15);
            // The spoke at the current step is darkest; the ones behind it fade out.
            for (int i = 0; i < SpokeCount; i++)
            {
                double angle = 2 * Math.PI * i / SpokeCount;
                // d = (step - i + 12) % 12 is how far spoke i trails the current step, and alpha =
                // 255 - d*200/12 with integer division. So d=0 gives 255, d=1 gives 239 and d=11
                // gives 72.
                int alpha = 255 - ((step - i + SpokeCount) % SpokeCount) * 200 / SpokeCount;
                using (Pen pen = new Pen(Color.FromArgb(alpha, 80, 80, 80), 3))
                {
                    pen.StartCap = pen.EndCap = LineCap.Round;
                    g.DrawLine(pen, center.X + (float)(7 * Math.Cos(angle)), center.Y + (float)(7 * Math.Sin(angle)),
                        center.X + (float)(15 * Math.Cos(angle)), center.Y + (float)(15 * Math.Sin(angle)));
                }
            }
            TextRenderer.DrawText(g, tips, Font, new Rectangle(0, (int)center.Y + 25, Width, Font.Height + 4), ForeColor,
                TextFormatFlags.HorizontalCenter);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The timer runs from construction until this point.
                timer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
