using System;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ADemod
{
    /// <summary>
    /// Steps the reference level by the current scale per division, using the rule that matches the
    /// scale key; any other key throws.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class ReferenceLevelStepProvider : Keysight.Ccl.Api.UI.INumericStepProvider<double>
    {
        private IDataDictionary _data;
        private double _multiplier;
        private String _scalePerDivisionKey;

        public ReferenceLevelStepProvider(IDataDictionary data, String scalePerDivisionKey, double multiplier)
        {
            _data = data;
            _scalePerDivisionKey = scalePerDivisionKey;
            _multiplier = multiplier;
        }

        /// <summary>
        /// NaN comes back unchanged; count may be negative to step down.
        /// </summary>
        public double GetNextValue(double curValue, int count)
        {
            if (double.IsNaN(curValue))
                return curValue; // don't change anything if value is invalid

            // Get the current scale per division            
            double curScale = _multiplier * (double)((IDataObject)_data.SafeGet<IParameter>(_scalePerDivisionKey)).Value;
            // Linear and volt scaling step by at least 0.1, so a tiny scale still moves the value.
            if (_scalePerDivisionKey == "YScalePerDiv1") // (Linear, 1/2-2/3) when Y axis scaling is set to Linear
            {
                // don't multiply by less than 0.1
                if (curScale < 0.1)
                    curScale = 0.1;
                
                // Example: multiplier 1, scale 0.5, count 3 adds 1.5.
                return curValue + (count * curScale);                
            }
            else if (_scalePerDivisionKey == "YScalePerDiv2") // (Log, dB/div) when Y axis scaling is set to Log
            {
                // (we need to compute the precision that we would use if we were digiting in
                // this scale/div value. We use that next to figure out what to step the current value by
                // i.e. if scale/div is 10.0, then precision is 0.1... if scale/div is 34.5, then precision is 1.0
                // if scale/div is 2.345, then precision is 0.01, etc.)
                double precision = System.Math.Pow(10, System.Math.Floor(System.Math.Log10(curScale)) - 1);

                // Now, compute the new value to use for the scale/div... This time, we make sure we
                // use the current precision.
                curScale = System.Math.Round(curScale / precision) * precision;               

                // Example: scale 34.5 gives precision 1, so the step rounds to 35 (34 if exactly
                // half, as Math.Round rounds to even).
                return curValue + (count * curScale);
            }
            else if (_scalePerDivisionKey == "YScalePerDiv3") // (Log, Volt/div)
            {
                // don't multiply by less than 0.1
                if (curScale < 0.1)
                    curScale = 0.1;

                // Multiplying by 10 variable count times doesn't exactly reach 1.0 every time.
                // This is due to rounding errors in binary math. So use exponent/scaling instead.
                return curValue * System.Math.Pow(10, count * curScale / 20 /*amplitude*/);
            }
            else
                throw new Exception("ADemod RefLevelStepProvider called with incorrect argument");
        }
    }    
}
