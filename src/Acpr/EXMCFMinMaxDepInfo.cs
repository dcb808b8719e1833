/*
 * Applies new center-frequency limits for wideband IF/IQ input. It narrows the clip range by 5 at
 * each end and sets that range on the WidebandIFIQ sub-parameter of the UI center frequency. It
 * also sets that sub-parameter's default to the midpoint of the hardware range. Center Frequency
 * is copied from the UI parameter only while wideband IF/IQ is the active input.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
namespace BriroDor.Measurements.Acpr
{
    public class EXMCFMinMaxDepInfo : ActiveEXMCFMinMaxDepInfo
    {
        public EXMCFMinMaxDepInfo(IDataDictionary dic)
            : base(dic)
        {
        }

        protected override void CurrentEXMCFMinMaxChanged(double clipMin, double clipMax , bool isNeedToUpdateCfValue)
        {
            InputFreqSetParameter currentCenterFrequencyUi = _dic.SafeGet<InputFreqSetParameter>("Center Frequency UI");
            IFrequencyParameter centerFrequency = _dic.SafeGet<IFrequencyParameter>("Center Frequency");
            IFrequencyParameter freqOffset = _dic.SafeGet<IFrequencyParameter>("Frequency Offset");
            IEnumParameter inputPort = _dic.SafeGet<IEnumParameter>("Input Port");
            ActiveDatabase activeDB = _dic.SafeGet<ActiveDatabase>("ActiveDB");
            double minFreq = (double)activeDB["ExmCfHwMin"];
            double maxFreq = (double)activeDB["ExmCfHwMax"];
            // For example, hardware bounds of 10e6 and 30e6 give a default of 20e6.
            double defaultBasebandCF = (minFreq + maxFreq) / 2;
            clipMax = clipMax - 5;
            clipMin = clipMin + 5;
            currentCenterFrequencyUi.Refresh();
            IFrequencyParameter currentCenterFrequencyUiParameter = (IFrequencyParameter)currentCenterFrequencyUi.GetParameter(Types.SignalInput.WidebandIFIQ);
            FreqAdjUtilities.SafeSetMinMaxValue(currentCenterFrequencyUiParameter, clipMin, clipMax);
            currentCenterFrequencyUiParameter.DefaultValue = defaultBasebandCF;
            // When the caller sets the flag, the value resets to the default just set instead of
            // being kept.
            if (isNeedToUpdateCfValue)
            {
                currentCenterFrequencyUiParameter.Value = currentCenterFrequencyUiParameter.DefaultValue;
            }
            if (inputPort.Value.Equals(BriroDor.Types.SignalInput.WidebandIFIQ))
            {
                // No offset is subtracted here, unlike the RF path in CurrentCFMinMaxDepInfo.
                centerFrequency.DefaultValue = currentCenterFrequencyUi.DefaultValue ;
                centerFrequency.Value = currentCenterFrequencyUi.Value;
            }
        }
    }
}
