/*
 * Reacts to new center-frequency clip limits. It reads every parameter from the shared data
 * dictionary on each call, picks the CF default from the input path, applies the new limits to CF,
 * then trims spot offset and span so that CF plus offset stays within clipMax.
 */
using System.Collections;
using BriroDor.InstInterfaces;
using BriroDor.MacUtilities;
using BriroDor.PlatformDatabase;
using Keysight.SA.Data;
using BriroDor.Types;
using Registry = BriroDor.PlatformDatabase.Registry;

namespace BriroDor.Measurements.SpotFrequency
{
    public class CurrentCFMinMaxDepInfo : ActiveCFMinMaxDepInfo
    {
        public CurrentCFMinMaxDepInfo( IDataDictionary dic ) : base(dic){ }

        protected override void CurrentCFMinMaxChanged(double clipMin, double clipMax)
        {
            InputFreqSetParameter cf = _dic.SafeGet<InputFreqSetParameter>("Center Frequency");
            IFrequencyParameter span = _dic.SafeGet<IFrequencyParameter>("Span");
            IFrequencyParameter spotOffset = _dic.SafeGet<IFrequencyParameter>(NameStrings.SpotOffset);
            IEnumParameter inputPort = _dic.SafeGet<IEnumParameter>("Input Port");
            IEnumParameter rfInputPort = _dic.SafeGet<IEnumParameter>("RF Input Port");
            ActiveDatabase activeDB = _dic.SafeGet<ActiveDatabase>("ActiveDB");
            Hashtable database = _dic.SafeGet<Hashtable>("PlatformDatabase");

            // Union 
            double rbFeatureSet = 1.000000e+09;
            // The default stays at 1e9 unless RF input uses the preselector port, where the
            // platform database supplies it, or external mixing is selected, where it is the
            // midpoint of the hardware CF range.
            if (inputPort.Value.Equals(SignalInput.RFIn) && rfInputPort.Value.Equals(RfInputPort.PresetCheckOutput))
            {
                rbFeatureSet = (double)database["RFPreselPort2CFDef"];

                //the CF value is changed whenever the preseletor port value is changed.
                //In this case for UNION, the CF value should be the maximal one.
                if (span.Value > clipMax)
                    span.Value = clipMax;

                // Span is clamped first, so this CF ceiling uses the final span; e.g. clipMax
                // 3.6e9 and span 200e6 cap CF at 3.5e9.
                if (cf.Value > clipMax - span.Value / 2)
                    cf.Value = clipMax - span.Value / 2;
            }

            if (inputPort.Value.Equals(SignalInput.ExternalMixing))
            {
                double exmCfHwMin = (double)activeDB["ExmCfHwMin"];
                double exmCfHwMax = (double)activeDB["ExmCfHwMax"];
                rbFeatureSet = (exmCfHwMin + exmCfHwMax) / 2.0;
            }

            cf.Refresh();
            FreqAdjUtilities.SafeSetMinMaxValue(cf, clipMin, clipMax);

            cf.DefaultValue = rbFeatureSet;
            // The offset range depends only on clipMax, not on CF.
            FreqAdjUtilities.SafeSetMinMaxValue(spotOffset, 10.0, clipMax - 10.0);

            // set the spot offset, and the span, since spanMinMax depends on cf & spotoffset
            if (cf.Value + spotOffset.Value > clipMax)
            {
                // The offset shrinks to the room left above CF, and span becomes twice the offset;
                // e.g. clipMax 3.6e9 and CF 3.5e9 give offset 100e6 and span 200e6.
                spotOffset.Value = clipMax - cf.Value;
                span.Value = spotOffset.Value * 2;
            }
        }
    }


}
