/*
 * Checks the interval AutoScaleCalculator chooses: how a new span is sized and centred from the
 * data range, when data inside the current span keeps it, and how very small ranges are widened.
 */
using System;
using Welrevex.Charting;
using Xunit;

public class ChartingTests
{
    [Fact]
    public void IntervalKeepsTheSpanUntilTheDataLeavesIt()
    {
        var calc = new AutoScaleCalculator(-100, 100) { Minimum = -10000, Maximum = 10000, Intervals = 10, ScaleTrigger = 0.6, RescaleTargetRange = 0.8, MinimumRange = 1, Filter = false };
        // range 400 over 0.8 and 10 intervals gives a 50 step around 1200.
        var first = calc.Interval(1000, 1400);
        Assert.Equal(950, first.Item1);
        Assert.Equal(1450, first.Item2);
        // 1100 to 1300 lies inside 950 to 1450, so the same interval comes back.
        Assert.Equal(first, calc.Interval(1100, 1300));
    }

    [Fact]
    public void IntervalHoldsInsideItsTriggerCentresBelowZeroAndKeepsAWidth()
    {
        var calc = new AutoScaleCalculator(950, 1450) { Intervals = 10, ScaleTrigger = 0.2 };
        // 1075 to 1325 stays inside the 950 to 1450 span under a 0.2 trigger, so no rescale is
        // needed.
        Assert.False(calc.NeedsRescale(1075, 1325));

        calc = new AutoScaleCalculator(-100, 100) { Minimum = -10000, Maximum = 10000, Intervals = 10, ScaleTrigger = 0.6, RescaleTargetRange = 0.8, Filter = false };
        // Mirrors the first test below zero: a range of 400 around -1200 gives -1450 to -950.
        Assert.Equal(new Tuple<double, double>(-1450, -950), calc.Interval(-1400, -1000));

        // A step below one reaches the whole-step filter as one, not zero.
        calc = new AutoScaleCalculator(-100, 100) { Minimum = -10000, Maximum = 10000, Intervals = 10, ScaleTrigger = 0.6, RescaleTargetRange = 0.8 };
        Assert.Equal(new Tuple<double, double>(-5, 5), calc.Interval(0, 2));
    }
}
