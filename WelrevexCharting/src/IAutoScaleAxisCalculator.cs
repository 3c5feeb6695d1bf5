/*
 * Declares an auto-scaling axis calculator: configurable limits, tick count and rescale
 * thresholds, the last computed span, and Interval, which maps a data range to an axis range.
 */
using System;

namespace Welrevex.Charting
{
    internal interface IAutoScaleAxisCalculator
    {
        // ---- CONFIGURATION
        double Maximum { get; set; }
        double Minimum { get; set; }

        // ---- CONFIGURATION
        int Intervals { get; set; }
        double LastMaximum { get; }
        double LastMinimum { get; }
        double MinimumRange { get; set; }
        double ScaleTrigger { get; set; }
        double RescaleTargetRange { get; set; }

        // ---- FUNCTIONS
        Tuple<double, double> Interval(double dataMinimum, double dataMaximum);
    }
}
