// Stands in for the ProgressODoom control library, which no registry serves: a small working
// replacement with only the members that OnekeyCleaner calls.
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ProgressODoom
{
    public enum ProgressType { Smooth }

    /// <summary>A progress bar drawn by its painters, with its Text centred over it.</summary>
    public class ProgressBarEx : Control
    {
        private int value;

        public ProgressBarEx()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        public GradientBackgroundPainter BackgroundPainter { get; set; }
        public StyledBorderPainter BorderPainter { get; set; }
        public BarberPoleProgressPainter ProgressPainter { get; set; }
        public int Maximum { get; set; } = 100;
        public int Minimum { get; set; }
        public int ProgressPadding { get; set; }
        // Kept only: the bar is drawn Smooth, without a percentage.
        public ProgressType ProgressType { get; set; }
        public bool ShowPercentage { get; set; }
        public int MarqueePercentage { get; set; }
        public int MarqueeSpeed { get; set; }
        public int MarqueeStep { get; set; }

        public int Value
        {
            get { return value; }
            set { this.value = value; Invalidate(); }
        }

        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle bounds = ClientRectangle;
            if (BackgroundPainter != null)
                BackgroundPainter.Paint(e.Graphics, bounds);
            Rectangle inner = Rectangle.Inflate(bounds, -ProgressPadding, -ProgressPadding);
            if (ProgressPainter != null && Maximum > Minimum)
            {
                inner.Width = inner.Width * (Value - Minimum) / (Maximum - Minimum);
                ProgressPainter.Paint(e.Graphics, inner);
            }
            if (BorderPainter != null)
                BorderPainter.Paint(e.Graphics, bounds);
            using (StringFormat centred = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            using (Brush text = new SolidBrush(ForeColor))
                e.Graphics.DrawString(Text, Font, text, bounds, centred);
        }
    }

    /// <summary>Fills the background with a vertical gradient from TopColor to BottomColor.</summary>
    public class GradientBackgroundPainter
    {
        public Color TopColor { get; set; }
        public Color BottomColor { get; set; }
        // Kept only: no gloss is drawn.
        public object GlossPainter { get; set; }

        internal void Paint(Graphics g, Rectangle bounds)
        {
            using (Brush brush = new LinearGradientBrush(bounds, TopColor, BottomColor, LinearGradientMode.Vertical))
                g.FillRectangle(brush, bounds);
        }
    }

    /// <summary>Draws a Border3D border round the bounds.</summary>
    public class StyledBorderPainter
    {
        public Border3DStyle Border3D { get; set; }

        internal void Paint(Graphics g, Rectangle bounds)
        {
            ControlPaint.DrawBorder3D(g, bounds, Border3D);
        }
    }

    /// <summary>Fills the progress with diagonal stripes of Color on a lighter ground.</summary>
    public class BarberPoleProgressPainter
    {
        public Color Color { get; set; }
        // Kept only: no gloss or progress border is drawn.
        public object GlossPainter { get; set; }
        public StyledBorderPainter ProgressBorderPainter { get; set; }

        internal void Paint(Graphics g, Rectangle bounds)
        {
            if (bounds.Width <= 0 || bounds.Height <= 0)
                return;
            int stripe = bounds.Height / 2 + 1;
            GraphicsState state = g.Save();
            g.SetClip(bounds, CombineMode.Intersect);
            using (Brush ground = new SolidBrush(ControlPaint.LightLight(Color)))
            using (Brush pole = new SolidBrush(Color))
            {
                g.FillRectangle(ground, bounds);
                for (int x = bounds.Left - bounds.Height; x < bounds.Right; x += 2 * stripe)
                    g.FillPolygon(pole, new[] {
                        new Point(x, bounds.Bottom), new Point(x + stripe, bounds.Bottom),
                        new Point(x + stripe + bounds.Height, bounds.Top), new Point(x + bounds.Height, bounds.Top) });
            }
            g.Restore(state);
        }
    }
}
