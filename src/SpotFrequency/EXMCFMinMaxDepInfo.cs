/*
 * Applies new external-mixing CF limits to the external-mixing sub-parameter of the center
 * frequency and sets its default to the midpoint of the hardware range, optionally resetting its
 * value to that default. Spot offset and span are then trimmed only when external mixing is the
 * active input.
 */
using BriroDor.InstInterfaces;
using BriroDor.MacUtilities;
using BriroDor.PlatformDatabase;
using Keysight.SA.Data;
using BriroDor.Types;

namespace BriroDor.Measurements.SpotFrequency
{
    public class EXMCFMinMaxDepInfo : ActiveEXMCFMinMaxDepInfo
    {
        public EXMCFMinMaxDepInfo(IDataDictionary dic) : base(dic){ }

        //The freq value of the EXM mode is set to the default value of EXM mode.
        protected override void CurrentEXMCFMinMaxChanged(double clipMin, double clipMax, bool isNeedToUpdateCfValue)
        {
            InputFreqSetParameter cf = _dic.SafeGet<InputFreqSetParameter>("Center Frequency");
            IFrequencyParameter span = _dic.SafeGet<IFrequencyParameter>("Span");
            IFrequencyParameter spotOffset = _dic.SafeGet<IFrequencyParameter>(NameStrings.SpotOffset);
            IEnumParameter inputPort = _dic.SafeGet<IEnumParameter>("Input Port");
            ActiveDatabase activeDB = _dic.SafeGet<ActiveDatabase>("ActiveDB");

            // Union EXM CF update
            double exmCfHwMin = (double)activeDB["ExmCfHwMin"];
            double exmCfHwMax = (double)activeDB["ExmCfHwMax"];
            // Example: a hardware range of 50e9 to 90e9 gives a default of 70e9.
            double rbFeatureSet = (exmCfHwMin + exmCfHwMax) / 2.0;

            cf.Refresh();

            // Limits and default go on the per-input parameter that cf returns for external
            // mixing, not on cf itself.
            IFrequencyParameter freqPara = (IFrequencyParameter)cf.GetParameter(SignalInput.ExternalMixing);
            FreqAdjUtilities.SafeSetMinMaxValue(freqPara, clipMin, clipMax);
            freqPara.DefaultValue = rbFeatureSet;
            // The default is assigned first, so this reset uses the new midpoint.
            if (isNeedToUpdateCfValue)
                freqPara.Value = freqPara.DefaultValue;

            // set the spot offset, and the span, since spanMinMax depends on cf & spotoffset
            if (inputPort.Value.Equals(SignalInput.ExternalMixing) &&
                cf.Value + spotOffset.Value > clipMax)
            {
                // The offset shrinks to the room left below clipMax, and span becomes twice it.
                spotOffset.Value = clipMax - cf.Value;
                span.Value = spotOffset.Value * 2;
            }
        }
    }

}
