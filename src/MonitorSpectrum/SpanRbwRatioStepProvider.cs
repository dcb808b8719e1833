using System;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

using BriroDor.Measurements;
using Keysight.SA.Hooks;

namespace BriroDor.Measurements.MonitorSpectrum
{
    /// <summary>
    /// This class is used by the Span RBW ratio parameter step  provider.
    /// For each step, it will call the CommonPPDSequence.NextVal function to get the next value.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class SpanRbwRatioStepProvider : INumericStepProvider<double>
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public SpanRbwRatioStepProvider() : base()
        {
        }
        #endregion

        #region Private Constant
        private static readonly double resolution = 1.0;
        #endregion

        #region INumericStepProvider<double> Members

        /// <summary>
        /// Called by the Span RBW ratio parameter, for the step provider configuration. 
        /// This function will call the CommonPPDSequence.NextVal function to get the next value.
        /// </summary>
        /// <param name="curVal">current Span RBW ratio value </param>
        /// <param name="stepCount">stepCount</param>
        /// <returns>next Span RBW ratio value</returns>
        public double GetNextValue(double curVal, int stepCount)
        {
            // A stepCount of zero counts as stepping up.
            StepDirection sd = (stepCount < 0)? StepDirection.Down : StepDirection.Up; //If less than zero, we assume we're stepping down; otherwise, assume we're stepping up
            // Only the sign of stepCount is used, so a multi-step request still moves a single
            // three-per-decade step.
            return CommonPPDSequence.NextVal(curVal, resolution, CommonPPDSequence.threePPD, sd);
        }

        #endregion
    }
}
