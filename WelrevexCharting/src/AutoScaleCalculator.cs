/*
 * Turns a data range into an axis span split into a fixed number of rounded major steps, and keeps
 * the previous span until the data moves far enough to need a new one. Interval asks NeedsRescale
 * whether the data has left the stored last span. On a rescale it picks a step of 1, 2, 5 or 10
 * times a power of ten and fits it against the configured Minimum and Maximum limits. It can
 * smooth the step through a MedianFilter over past steps, then centres the span on a rounded
 * midpoint and stores it as the new last span.
 */
using System;

namespace Welrevex.Charting
{
    public class AutoScaleCalculator : IAutoScaleAxisCalculator
    {

        double lastMinimum, lastMaximum;
        MedianFilter filter;

        bool filterEnable = true;

        private const double Hysteresis = 0.05;

        /// <summary>
        /// The given bounds seed the last span that the first NeedsRescale call compares against,
        /// and the filter keeps up to 8 past steps.
        /// </summary>
        public AutoScaleCalculator(double min, double max)

        {
            lastMinimum = min;
            lastMaximum = max;
            filter = new MedianFilter(8);
        }

        #region IAutoScaleAxisCalculator Members
        public bool Filter
        {
            get { return filterEnable; }
            set { this.filterEnable = value; }
        }

        public double Maximum
        {
            get;
            set;
        }
        public double Minimum
        {
            get;
            set;
        }
        public int Intervals
        {
            get;
            set;
        }
        public double LastMaximum
        {
            get { return lastMaximum; }
        }

        public double LastMinimum
        {
            get { return lastMinimum; }
        }
      
        public double MinimumRange { get; set; }

        public double ScaleTrigger { get; set; }

        /// <summary>
        /// Divides the data range before it is split into Intervals, so a value of 0.5 gives a span
        /// about twice as wide as the data before rounding.
        /// </summary>
        public double RescaleTargetRange { get; set; }
        #endregion

        public bool NeedsRescale(double minimum, double maximum)
        {
            double lastRange = lastMaximum - lastMinimum;
            double range = maximum - minimum;

            // Rescales when data crosses inward margins of the current span or its range leaves
            // the band around half of it; with ScaleTrigger 0.2, lastRange 100, minimum below
            // lastMinimum+10 triggers.
            return (
                minimum < lastMinimum + lastRange * (ScaleTrigger / 2) ||
                maximum > lastMaximum - lastRange * (ScaleTrigger / 2) ||
                range < (lastRange) * (0.5 - ScaleTrigger / 2) ||
                range > (lastRange) * (0.5 + ScaleTrigger / 2));
        }
        /// <summary>
        /// When a rescale is needed, data 0 to 100 with RescaleTargetRange 0.5 and Intervals 10
        /// gives a first step of 20. If no limit case applies and the step passes through
        /// unchanged, centre 50 rounds to 100 and the result is 0 to 200.
        /// </summary>
        public Tuple<double, double> Interval(double minimum, double maximum)
        {
            double range = maximum - minimum;
            if (NeedsRescale(minimum, maximum))
            {
                double majorTickInterval;
                double magnitude = range / RescaleTargetRange / Intervals;
                double rangeMean = minimum + (maximum - minimum) / 2;
                majorTickInterval = roundSignificantDigits(magnitude);

                // The cases are tried in order. First, a data-centred span that passes both limits
                // is replaced by the limits themselves. Second comes a step span wider than the
                // limits, then a span below Minimum only, then one above Maximum only. The 0.8
                // factor widens the chosen span by a quarter before rounding: span 80 with 10
                // intervals gives a step of 10.
                if (((rangeMean - majorTickInterval * Intervals / 2)) < Minimum
                   && ((rangeMean + majorTickInterval * Intervals / 2)) > Maximum)
                {
                    magnitude = (Maximum - Minimum) / (0.8 * Intervals);
                    rangeMean = Minimum + (Maximum - Minimum) / 2;
                }
                else if (majorTickInterval * Intervals > Maximum - Minimum)
                {
                    magnitude = (maximum - minimum) / (0.8 * Intervals);
                    rangeMean = (maximum + minimum) / 2;
                }
                else if ((rangeMean - majorTickInterval * Intervals / 2) < Minimum)
                {
                    magnitude = (maximum - Minimum) / (0.8 * Intervals);
                    rangeMean = Minimum + (maximum - Minimum) / 2;
                }
                else if ((rangeMean + majorTickInterval * Intervals / 2) > Maximum)
                {
                    magnitude = (Maximum - minimum) / (0.8 * Intervals);
                    rangeMean = minimum + (Maximum - minimum) / 2;
                }

                // If no case matched, magnitude is unchanged and this repeats the earlier
                // rounding.
                majorTickInterval = roundSignificantDigits(magnitude);
                if (majorTickInterval < this.MinimumRange) { majorTickInterval = this.MinimumRange; }
                // The filter works on whole steps, so steps below 1 reach it as 1.
                if (Filter) { majorTickInterval = filter.Filter((int)Math.Ceiling(majorTickInterval)); }

                // Centre is rounded to the nearest multiple of 100; 1249 gives 1200, 1250 gives
                // 1300, -1249 gives -1200.
                double roundedMean = Math.Floor((rangeMean + 50) / 100) * 100;
                // The cast truncates toward zero, so fractional bounds lose their fraction: -12.5
                // becomes -12.
                double _minimum = (int)(roundedMean - (majorTickInterval * (Intervals / 2.0)));
                double _maximum = (int)(roundedMean + (majorTickInterval * (Intervals / 2.0)));
                lastMinimum = _minimum;
                lastMaximum = _maximum;

                return new Tuple<double, double>(_minimum, _maximum);
            }
            else
            {
                return new Tuple<double, double>(lastMinimum, lastMaximum);
            }
        }

        /// <summary>
        /// Expects a positive value, rounds its leading figure, then snaps that figure to 1, 2, 5
        /// or 10 times its power of ten. For example, 37 gives 4 and then 20, 96 gives 10 and then
        /// 100, and 7.6 gives 8 and then 5.
        /// </summary>
        private double roundSignificantDigits(double value)
        {
            double roundExponent = Math.Floor(Math.Log10(value));
            double roundBase = Math.Pow(10, roundExponent);

            double roundAdjust = (int)(value / roundBase + 0.5);
            if (roundAdjust >= 10)
            {
                roundAdjust = 10;
            }
            else if (roundAdjust >= 5)
            {
                roundAdjust = 5;
            }
            else if (roundAdjust >= 2)
            {
                roundAdjust = 2;
            }
            else
            {
                roundAdjust = 1;
            }
            return roundAdjust * roundBase;
        }

    }
}
