using BriroDor.InstInterfaces;
using BriroDor.Utils;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ComplexSpectrum
{
    /// <summary>
    /// Handle the dependency between the center frequency and input port.
    /// </summary>
    public class EXMCFMinMaxDepInfo : ActiveEXMCFMinMaxDepInfo
    {
        /// <summary>
        /// constructor function
        /// </summary>
        /// <param name="dic">The Data Dictionary</param>
        public EXMCFMinMaxDepInfo(IDataDictionary dic)
            : base(dic)
        { }
        /// <summary>
        /// Adjust the related parameters if the input port is changed.
        /// </summary>
        /// <param name="clipMin">The minimum frequency</param>
        /// <param name="clipMax">The maximum frequency</param>
        /// <param name="isNeedToUpdateCfValue">is the cf value need update</param>
        protected override void CurrentEXMCFMinMaxChanged(double clipMin, double clipMax, bool isNeedToUpdateCfValue)
        {
            // SpecX variant: only the SpecX sub-parameter gets new limits and a hardware midpoint
            // default.
            var cfParm = _dic.SafeGet<InputFreqSetParameter>(CE.Input.CenterFrequencyTag);
            ActiveDatabase activeDB = _dic.SafeGet<ActiveDatabase>(CE.Configuration.ActiveDBTag);
            double exmMin = (double)activeDB["ExmCfHwMin"];
            double exmMax = (double)activeDB["ExmCfHwMax"];
            double cfDefault = (exmMin + exmMax) / 2.0;
            // Same 5 Hz inset on both ends as the general centre-frequency handler.
            clipMax -= 5.0;
            clipMin += 5.0;
            cfParm.Refresh();
            var cfSourceExt = (IFrequencyParameter)(cfParm.GetParameter(BriroDor.Types.SignalInput.SpecX));
            FreqAdjUtilities.SafeSetMinMaxValue(cfSourceExt, (double)clipMin, (double)clipMax);
            cfSourceExt.DefaultValue = cfDefault;

            // The value is moved to the default only when the caller asks; otherwise it stays,
            // clipped to the new limits.
            if (isNeedToUpdateCfValue)
            {
                cfSourceExt.Value = cfSourceExt.DefaultValue;
            }
        }
    }
}
