/*
 * Keeps a sliding window of at most capacity recent values and draws them, with pace edges and
 * marks, on each paint. Callers read Count to place edges and marks at absolute indices, then call
 * Add with the values. Add trims the window, drops edges and marks that fell out of it, and asks
 * for a repaint. OnPaint rescales Y from the window's extremes every time and maps absolute
 * indices to X, so a full window spans the plot width.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Welrevex.Charting;

namespace HealthSensorPlatform.View
{
    /// <summary>
    /// A scrolling line plot drawn with GDI+ (Mono's Chart control cannot draw a chart area). The
    /// Y axis comes from AutoScaleCalculator, which works on the values times Unit; pace edges
    /// are drawn as vertical lines (red rising, blue falling) and marks as circles.
    /// </summary>
    public class Plot : Control
    {
        string title;
        int capacity;
        double unit;
        AutoScaleCalculator scale;
        List<double> values = new List<double>();
        /// <summary>
        /// Absolute index of values[0]; it grows as Add drops old values, so indices stay stable
        /// across trims.
        /// </summary>
        long first;
        List<KeyValuePair<double, bool>> paceEdges = new List<KeyValuePair<double, bool>>();
        List<long> marks = new List<long>();

        public Plot(string title, int capacity, double unit, double minimumRange, double limit)
        {
            this.title = title;
            this.capacity = capacity;
            this.unit = unit;
            scale = new AutoScaleCalculator(-limit, limit) { Minimum = -limit, Maximum = limit, Intervals = 10, MinimumRange = minimumRange, ScaleTrigger = 0.2, RescaleTargetRange = 0.5 };
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
            BackColor = Color.White;
        }

        /// <summary>
        /// Index the next added value gets.
        /// </summary>
        public long Count
        {
            get { return first + values.Count; }
        }

        public void Add(double[] data)
        {
            values.AddRange(data);
            if (values.Count > capacity)
            {
                // Example: with capacity 640, 600 values held and 100 added, the 700 values exceed
                // capacity by 60, so first moves up 60 and the 60 oldest values are removed.
                first += values.Count - capacity;
                values.RemoveRange(0, values.Count - capacity);
                paceEdges.RemoveAll(p => p.Key < first);
                marks.RemoveAll(m => m < first);
            }
            // Only Add repaints, so pace edges and marks added on their own appear with the next
            // Add.
            Invalidate();
        }

        public void AddPaceEdge(double index, bool rising)
        {
            paceEdges.Add(new KeyValuePair<double, bool>(index, rising));
        }

        public void AddMark(long index)
        {
            marks.Add(index);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            g.DrawString(title, Font, Brushes.Black, 60, 2);
            // DrawLines needs at least two points.
            if (values.Count < 2)
            {
                return;
            }
            double min = double.MaxValue, max = double.MinValue;
            foreach (double value in values)
            {
                min = Math.Min(min, value * unit);
                max = Math.Max(max, value * unit);
            }
            // The scale works on values times unit and its result is divided back. With unit 1000
            // and a returned axis of -1000 to 1000, low and high become -1 and 1.
            Tuple<double, double> axis = scale.Interval(min, max);
            double low = axis.Item1 / unit, high = axis.Item2 / unit;
            // A flat axis would divide by zero in y, so the span is widened to one scaled unit,
            // 0.001 when unit is 1000.
            if (high <= low)
            {
                high = low + 1 / unit;
            }
            Rectangle area = new Rectangle(60, 18, Width - 70, Height - 26);
            Func<double, float> y = v => (float)(area.Bottom - (v - low) / (high - low) * area.Height);
            // Index first falls on the left edge and first + capacity - 1 on the right, so only a
            // full window reaches across the plot.
            Func<double, float> x = i => (float)(area.Left + (i - first) * area.Width / (capacity - 1));
            for (int tick = 0; tick <= 10; tick += 2)
            {
                double value = low + (high - low) * tick / 10;
                g.DrawLine(Pens.Gainsboro, area.Left, y(value), area.Right, y(value));
                g.DrawString(value.ToString("0.###"), Font, Brushes.DimGray, 2, y(value) - 7);
            }
            g.DrawRectangle(Pens.Gray, area);
            g.SetClip(area);
            PointF[] points = new PointF[values.Count];
            for (int i = 0; i < values.Count; i++)
            {
                points[i] = new PointF(x(first + i), y(values[i]));
            }
            g.DrawLines(Pens.SeaGreen, points);
            foreach (KeyValuePair<double, bool> edge in paceEdges)
            {
                g.DrawLine(edge.Value ? Pens.Red : Pens.Blue, x(edge.Key), area.Top, x(edge.Key), area.Bottom);
            }
            foreach (long mark in marks)
            {
                // Each mark must lie between first and Count - 1 to index points; Add has already
                // dropped the older ones.
                PointF point = points[mark - first];
                g.DrawEllipse(Pens.Purple, point.X - 4, point.Y - 4, 8, 8);
            }
        }
    }
}
