/*
 * Recomputes the EXM center-frequency limits and default when the base class reports new EXM clip
 * limits. The results are written to the EXM-specific parameter inside Center Frequency UI, and
 * are mirrored to Center Frequency only while EXM is the selected input.
 */
using System;
using BriroDor.InstInterfaces;
using ScpiOut = Keysight.Ccl.Api.UI.Scpi;
using SdfData = Keysight.SA.Data;
using BriroDor.Graph.DrawEngine.Wpf;        
using LegacyActiveProperty = Keysight.SA.Data.LegacyActiveProperty;
using ActiveDatabase = Keysight.SA.Data.ActiveDatabase;
using System.Runtime.ExceptionServices;

namespace BriroDor.Measurements.SpuriousEmission
{
    /// <summary>
    /// Class to handle the active EXM CF Min/Max limits
    /// </summary>
    public class EXMCFMinMaxDepInfo : ActiveEXMCFMinMaxDepInfo
    {
        public EXMCFMinMaxDepInfo(IDataDictionary dic)
            : base(dic)
        {
        }

        protected override void CurrentEXMCFMinMaxChanged(double clipMin, double clipMax, bool isNeedToUpdateCfValue)
        {
            var cfUi = _dic.SafeGet<SdfData.InputFreqSetParameter>("Center Frequency UI");
            var cf = _dic.SafeGet<SdfData.IFrequencyParameter>("Center Frequency");
            var freqOffset = _dic.SafeGet<SdfData.IFrequencyParameter>("Frequency Offset");
            var inputPort = _dic.SafeGet<SdfData.IEnumParameter>("Input Port");
            var adb = _dic.SafeGet<ActiveDatabase>("ActiveDB");

            var minMaxMinHwValue = (double)adb["ExmCfHwMin"];
            var minMaxMaxHwValue = (double)adb["ExmCfHwMax"];
            // The default is the midpoint of the hardware limits, so 1 GHz and 3 GHz give 2 GHz;
            // unlike the clip limits, it is not narrowed by the 5.0 margin.
            double defaultCF = (minMaxMinHwValue + minMaxMaxHwValue) / 2.0;

            // clip min and max value for Center Freq
            clipMax -= 5.0;
            clipMin += 5.0;

            cfUi.Refresh();
            // Limits and default go to the EXM sub-parameter, so they are updated even while
            // another input is selected.
            var cfParam = (SdfData.IFrequencyParameter)cfUi.GetParameter(BriroDor.Types.SignalInput.Exm);

            FreqAdjUtilities.SafeSetMinMaxValue(cfParam, clipMin, clipMax);
            cfParam.DefaultValue = defaultCF;

            // The value is reset to the new default only when the caller asks for it.
            if (isNeedToUpdateCfValue)
            {
                cfParam.Value = cfParam.DefaultValue;                
            }

            // Unlike the RF path, no offset is subtracted here, so Center Frequency takes the UI
            // value and default unchanged.
            if (inputPort.Value.Equals(BriroDor.Types.SignalInput.Exm))
            {
                // do not set default and restore these two for 'non Get/Set key'
                // to avoid making the bar thick
                cf.DefaultValue = cfUi.DefaultValue;
                cf.Value = cfUi.Value;
            }
        }
    }
}
