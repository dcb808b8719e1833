using BriroDor.InstInterfaces;
using BriroDor.Measurements.LogPlot;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.StateFactories
{
    /// <summary>
    /// Step provider to allow control of the step size for LogPlot Limit Y arrays
    /// </summary>
    public class LogPlotLimitYStepProvider : INumericStepProvider, INumericStepProvider<double>
    {
        private IDataDictionary _state;
        private double _multiplier;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">Datadictionary to allow for finding the Y scale per division</param>
        /// <param name="multiplier">Amount to adjust the RPG step</param>
        public LogPlotLimitYStepProvider(IDataDictionary data, double multiplier)
        {
            // Kept so the step size follows the Y scale per division at the moment of each step.
            _state = data;
            _multiplier = multiplier;
        }

        /// <summary>
        /// Gets the next value from this provider given a current value.
        /// </summary>
        /// <param name="curVal">Current value</param>
        /// <param name="count">Count.</param>
        /// <returns>double - the next (or previous) value.</returns>
        public double GetNextValue(double curVal, int count)
        {
            // NaN is the default of an unset upper bound and is passed through unchanged.
            if (double.IsNaN(curVal))
                return curVal;

            // With 10 dB per division and multiplier 0.1, each count moves the value by 1 dB; a
            // count of -3 moves it down by 3 dB.
            var scaleFactor = _multiplier * _state.SafeGet<IRelativeAmplitudeParameter>("YScalePerDiv").Value;
            return curVal + (count * scaleFactor);
        }
    }
}
