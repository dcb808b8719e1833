using System;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.LogPlot;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.StateFactories
{
    /// <summary>
    /// Step provider to allow control of the step size for LogPlot Limit X arrays
    /// </summary>
    public class LogPlotLimitXStepProvider : INumericStepProvider, INumericStepProvider<double>
    {
        /// <summary>
        /// Read on every step, so knob changes follow the current start and stop offsets instead of
        /// the values seen at construction.
        /// </summary>
        private IDataDictionary _data;
        private double _multiplier;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">Datadictionary to allow for finding frequency offset</param>
        /// <param name="multiplier">Amount to adjust the RPG step</param>
        public LogPlotLimitXStepProvider(IDataDictionary data, double multiplier)
        {
            _data = data;
            _multiplier = multiplier;
        }

        /// <summary>
        /// Gets the next value from this provider given a current value.
        /// Implement a custom step provider to control how the value of a numeric changes when incremented
        /// Implementation is to move a multiplied value along a exponential (log) scale
        /// </summary>
        /// <param name="curVal">Current value</param>
        /// <param name="count">Count.</param>
        /// <returns>double - the next (or previous) value.</returns>
        public double GetNextValue(double curVal, int count)
        {
            // NaN marks an unset point; passing it through keeps a step from producing a value out
            // of nothing.
            if (double.IsNaN(curVal))
                return curVal;

            //Current Start and Stop limits, the log10 between them, and the multiplier.
            var range = _data.SafeGet<IFrequencyParameter>(NameStrings.StartOffset).Value;
            double stop = _data.SafeGet<IFrequencyParameter>(NameStrings.StopOffset).Value;
            // The step is a fixed fraction of the plotted decades. For start 10 Hz, stop 10 MHz
            // and multiplier 0.1, logDiff = 0.1 * 6 = 0.6 decade per count.
            var logDiff = _multiplier * (Math.Log10(stop) - Math.Log10(range));

            //Current position, and what the next number will be.
            var curLog = System.Math.Log10(curVal);
            // Count may be negative to step down. From 1 kHz (log 3) with logDiff 0.6 and count 1,
            // the result is 10^3.6, about 3981 Hz.
            var postCurrent = curLog + (count * logDiff);

            //Convert it back from being a log and return it.
            return System.Math.Pow(10, postCurrent);
        }
    }
}
