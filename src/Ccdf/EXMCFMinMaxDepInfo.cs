/*
 * Updates the external-mixing center frequency after the external mixing min/max changes. It sets
 * limits narrowed by 5 and a default at the midpoint of the hardware range. The value is reset
 * only when asked. The hardware center frequency is copied across only while external mixing is
 * the selected input.
 */
using System;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;
using BriroDor.SystemInternal;

namespace BriroDor.Measurements.Ccdf
{
    public class EXMCFMinMaxDepInfo : ActiveEXMCFMinMaxDepInfo
    {
        public EXMCFMinMaxDepInfo(IDataDictionary dic)
            : base(dic)
        { }

        protected override void CurrentEXMCFMinMaxChanged(double clipMin, double clipMax, bool isNeedToUpdateCfValue)
        {
            InputFreqSetParameter centFreqUI = _dic.SafeGet<InputFreqSetParameter>("Center Frequency UI");
            IFrequencyParameter center_frequency = _dic.SafeGet<IFrequencyParameter>("Center Frequency");
            IFrequencyParameter freqoffset = _dic.SafeGet<IFrequencyParameter>("Frequency Offset");
            IEnumParameter input = _dic.SafeGet<IEnumParameter>("Input Port");
            ActiveDatabase dbActive = _dic.SafeGet<ActiveDatabase>("ActiveDB");

            double minValue = (double)dbActive["ExmCfHwMin"];
            double maxValue = (double)dbActive["ExmCfHwMax"];
            // For example, hardware limits of 60e9 and 90e9 give a default of 75e9.
            double cf_defaultvalue = (minValue + maxValue) / 2;
			
            clipMax -= 5;
            clipMin += 5;
            
            centFreqUI.Refresh();

            // The external-mixing parameter is updated directly, so the limits for other inputs
            // stay untouched.
            IFrequencyParameter centerFrequency= (IFrequencyParameter)centFreqUI.GetParameter(SignalInput.ExternalMixing);

            FreqAdjUtilities.SafeSetMinMaxValue(centerFrequency, clipMin, clipMax);
            centerFrequency.DefaultValue = cf_defaultvalue;

            // The current value is kept unless the caller asks for it to be reset to the new
            // default.
            if (isNeedToUpdateCfValue)
            {
                centerFrequency.Value = centerFrequency.DefaultValue;
            }
            if (input.Value.Equals(SignalInput.ExternalMixing))
            {
                center_frequency.DefaultValue=centFreqUI.DefaultValue;
                // These are copied without subtracting an offset, since the current min/max class
                // zeroes it for external mixing.
                center_frequency.Value=centFreqUI.Value;
            }
            
        }
    }
}
