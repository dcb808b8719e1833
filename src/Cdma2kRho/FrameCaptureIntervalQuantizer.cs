using Keysight.Ccl.Api.UI;
using System.ComponentModel;
namespace BriroDor.Measurements.Cdma2kRho
{
    /// <summary>
    /// Provides a means to quantize frame capture interval values.
    /// It is used in the capture interval parameter's 
    /// EntryQuantizer, Step and RPG
    /// </summary>
    [DesignerCategory("")]
	public class FrameCaptureIntervalQuantizer : INumericQuantizationProvider, INumericQuantizationProvider<double>
    {
        #region Methods
        /// <summary>
        /// Ensures a properly quantized component.
        /// </summary>
        public double AdjustValue(double currentValue)
        {
            double _newValue = currentValue;

            // Values from .067 up to below 0.1335 snap to .067, from there up to below 0.6 snap to
            // .2, and up to 1.0 snap to 1.0.
            if (_newValue >= .067 && _newValue < 0.1335)
            {
                _newValue = .067;
            }
            else if (_newValue >= .067 && _newValue < 0.6)
            {
                _newValue = .2;
            }
            else if (_newValue >= .067 && _newValue <= 1.0)
            {
                _newValue = 1.0;
            }

            // Values below .067 or above 1.0 fall through every branch and are returned unchanged.
            return _newValue;
        }

        #endregion
    }
}
