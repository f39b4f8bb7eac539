// Plain stand-in for the chart renderer of System.Windows.Forms.DataVisualization, whose Mono
// build throws NotImplementedException as soon as a chart area or series is added. It keeps the
// points of each series and draws the enabled series as plain lines, on screen and into an image.
// Only the members that the program calls are here.
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class Chart : Control
    {
        private static readonly Color[] colors = { Color.RoyalBlue, Color.OrangeRed, Color.SeaGreen, Color.Purple };

        public List<ChartArea> ChartAreas { get; } = new List<ChartArea>();
        public List<Series> Series { get; } = new List<Series>();

        public Chart()
        {
            BackColor = Color.White;
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Draw(e.Graphics, ClientRectangle);
        }

        public void SaveImage(string imageFileName, ImageFormat format)
        {
            using (Bitmap bitmap = new Bitmap(Math.Max(Width, 320), Math.Max(Height, 240)))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.White);
                Draw(g, new Rectangle(0, 0, bitmap.Width, bitmap.Height));
                bitmap.Save(imageFileName, format);
            }
        }

        /// <summary>
        /// Draws only a gray frame and one line with point markers per enabled series; the
        /// library's Chart also draws axes, labels, grid lines and a legend, and none of those
        /// appear here.
        /// </summary>
        private void Draw(Graphics g, Rectangle bounds)
        {
            Rectangle plot = Rectangle.Inflate(bounds, -30, -20);
            if (plot.Width <= 0 || plot.Height <= 0) return;
            g.DrawRectangle(Pens.Gray, plot);
            List<PointF> all = Series.Where(s => s.Enabled).SelectMany(s => s.Points).ToList();
            if (all.Count == 0) return;
            float minX = Math.Min(0, all.Min(p => p.X)), maxX = all.Max(p => p.X);
            float minY = Math.Min(0, all.Min(p => p.Y)), maxY = all.Max(p => p.Y);
            float spanX = maxX > minX ? maxX - minX : 1, spanY = maxY > minY ? maxY - minY : 1;
            for (int i = 0; i < Series.Count; i++)
            {
                if (!Series[i].Enabled || Series[i].Points.Count == 0) continue;
                PointF[] points = Series[i].Points
                    .Select(p => new PointF(plot.Left + (p.X - minX) / spanX * plot.Width, plot.Bottom - (p.Y - minY) / spanY * plot.Height))
                    .ToArray();
                using (Pen pen = new Pen(colors[i % colors.Length], 2))
                {
                    if (points.Length > 1) g.DrawLines(pen, points);
                    foreach (PointF p in points) g.DrawEllipse(pen, p.X - 3, p.Y - 3, 6, 6);
                }
            }
        }
    }

    /// <summary>
    /// CursorX, ScaleView and ScrollBar only store their flags and nothing reads them, so user
    /// selection, zooming and scroll-bar placement do nothing here, unlike the library, where they
    /// enable those features.
    /// </summary>
    public class ChartArea
    {
        public Cursor CursorX { get; } = new Cursor();
        public Axis AxisX { get; } = new Axis();
    }

    public class Cursor
    {
        public bool IsUserEnabled { get; set; }
        public bool IsUserSelectionEnabled { get; set; }
    }

    public class Axis
    {
        public AxisScaleView ScaleView { get; } = new AxisScaleView();
        public AxisScrollBar ScrollBar { get; } = new AxisScrollBar();
    }

    public class AxisScaleView
    {
        public bool Zoomable { get; set; }
    }

    public class AxisScrollBar
    {
        public bool IsPositionedInside { get; set; }
    }

    public class Series
    {
        public bool Enabled { get; set; } = true;
        public DataPointCollection Points { get; } = new DataPointCollection();
    }

    public class DataPointCollection : List<PointF>
    {
        public void AddXY(double xValue, double yValue)
        {
            Add(new PointF((float)xValue, (float)yValue));
        }
    }
}
