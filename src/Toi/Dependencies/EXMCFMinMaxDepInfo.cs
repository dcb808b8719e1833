/*
 * Sets the limits and default of the EXM input's centre frequency when the base class reports a
 * new EXM range, then mirrors the UI centre frequency into the hardware one. The default is the
 * midpoint of the EXM hardware range. For example, a hardware min of 1e9 and max of 3e9 give 2e9.
 */
using BriroDor.Hooks;
using BriroDor.InstInterfaces;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Toi.Dependencies
{
    public class EXMCFMinMaxDepInfo : ActiveEXMCFMinMaxDepInfo
    {
        public EXMCFMinMaxDepInfo(IDataDictionary dic) :
         base(dic) { }

        protected override void CurrentEXMCFMinMaxChanged(double clipMin, double clipMax, bool isNeedToUpdateCfValue)
        {
            InputFreqSetParameter ui = _dic.SafeGet<InputFreqSetParameter>("Center Frequency UI");
            IFrequencyParameter cf = _dic.SafeGet<IFrequencyParameter>("Center Frequency");
            ActiveDatabase adb = _dic.SafeGet<ActiveDatabase>("ActiveDB");
            double midVal = ((double)adb["ExmCfHwMin"] + (double)adb["ExmCfHwMax"]) / 2;
            // The UI parameter is refreshed before the EXM-specific frequency parameter is taken
            // from it.
            ui.Refresh();
            IFrequencyParameter externalCfParam = (IFrequencyParameter)ui.GetParameter(SignalInput.EXM);
            FreqAdjUtilities.SafeSetMinMaxValue(externalCfParam, clipMin, clipMax);
            externalCfParam.DefaultValue = midVal;
            // The current value is reset to the midpoint only when the caller requests it.
            // Otherwise the old value is kept within the new limits.
            if (isNeedToUpdateCfValue)
                externalCfParam.Value = externalCfParam.DefaultValue;
            // Unlike the RF path, no offset is removed here, so the hardware CF equals the UI CF.
            cf.DefaultValue = ui.DefaultValue;
            cf.Value = ui.Value;
        }
    }
}
