using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

using BriroDor.Measurements;

namespace BriroDor.Measurements.MonitorSpectrum
{
    /// <summary>
    /// This class is used by the video bandwidth ratio parameter step  provider.
    /// For each step, it will call the CommonPPDSequence.NextVal function to get the next value.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class VbwRbwRatioStepProvider : INumericSequenceProvider<double>
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public VbwRbwRatioStepProvider() : base()
        {
        }
        #endregion

        #region Private Constant
        private static readonly double resolution = 1.0;
        #endregion

        #region INumericStepProvider<double> Members

        /// <summary>
        /// Called by the VBW RBW ratio parameter, for the step provider 
        /// configuration. This function will call the CommonPPDSequence.NextVal
        /// function to get the next value.
        /// </summary>
        /// <param name="currentValue">current VbwRbwRatio value </param>
        /// <param name="stepCount">stepCount</param>
        /// <returns>next VbwRbwRatio value </returns>
        public double GetNextValue(double currentValue, int stepCount)
        {
            // A stepCount of zero counts as stepping up.
            StepDirection sd = (stepCount < 0)? StepDirection.Down : StepDirection.Up; //If less than zero, we assume we're stepping down; otherwise, assume we're stepping up
            // Only the sign of stepCount is used, so a multi-step request still moves a single
            // two-per-decade step.
            return CommonPPDSequence.NextVal(currentValue, resolution, CommonPPDSequence.twoPPD, sd);
        }

        #endregion
    }
}
