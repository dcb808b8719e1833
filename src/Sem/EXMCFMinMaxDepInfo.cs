/*
 * Updates the external-mixing center frequency whenever the base class reports new external mixer
 * CF limits. It narrows the limits by 5 at each end and applies them to the external-mixing
 * parameter inside the UI center frequency set. It also sets that parameter's default to the
 * middle of the hardware CF range. The internal center frequency copies the UI default and value
 * only while the input port is external mixing.
 */
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Sem
{
    public class EXMCFMinMaxDepInfo : ActiveEXMCFMinMaxDepInfo
    {
        public EXMCFMinMaxDepInfo(IDataDictionary dic) 
            : base(dic)
        {
        }

        protected override void CurrentEXMCFMinMaxChanged(double clipMin, double clipMax, bool isNeedToUpdateCfValue)
        {
            InputFreqSetParameter cfUI = _dic.SafeGet<InputFreqSetParameter>("Center Frequency UI");
            IFrequencyParameter cf = _dic.SafeGet<IFrequencyParameter>("Center Frequency");
            IFrequencyParameter freqOffsetRF_advanced = _dic.SafeGet<IFrequencyParameter>("Frequency Offset");
            IEnumParameter inputPort = _dic.SafeGet<IEnumParameter>("Input Port");
            ActiveDatabase activeDB = _dic.SafeGet<ActiveDatabase>("ActiveDB");

            double exmMinCf = (double)activeDB["ExmCfHwMin"];
            double exmMaxCf = (double)activeDB["ExmCfHwMax"];

            // Example: a hardware range of 100 to 300 gives a default of 200.
            double defaultCF = (exmMinCf + exmMaxCf) / 2;


            clipMax -= 5.0;
            clipMin += 5.0;
            //We need to refresh on any input port change since these use to be the CF parameters for different input ports
            cfUI.Refresh();
            IFrequencyParameter mixerCfUIParam =
                (IFrequencyParameter)cfUI.GetParameter(SignalInput.ExternalMixing);
            FreqAdjUtilities.SafeSetMinMaxValue(mixerCfUIParam, clipMin,
                clipMax);

            mixerCfUIParam.DefaultValue = defaultCF;
            // The value is reset to the new default only when the caller asks for it; otherwise
            // the existing value is kept.
            if (isNeedToUpdateCfValue)
                mixerCfUIParam.Value = mixerCfUIParam.DefaultValue;

            // Outside external mixing, the internal center frequency is not touched here.
            if (((SignalInput)inputPort.Value).Equals(SignalInput.ExternalMixing))
            {
                cf.DefaultValue = cfUI.DefaultValue;
                cf.Value = cfUI.Value;
            }
        }
    }
}
