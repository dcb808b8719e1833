/*
 * Resets frequency limits when the base class calls CurrentCFMinMaxChanged with a new clip range
 * (clipMin, clipMax). It reads the parameters and the platform database from the shared data
 * dictionary. It then picks a center-frequency default from the selected RF input port and pulls
 * an out-of-range center value back below clipMax. Last, it reapplies min/max limits to each
 * range's start and stop frequency and to the center frequency.
 */
using System;
using System.Collections;
using BriroDor.InstInterfaces;
using BriroDor.SystemInternal;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements.SpuriousEmission
{

    public class DigitalVideoSpuriousCurrentCFMinMaxDepInfo : ActiveCFMinMaxDepInfo
    {

        public DigitalVideoSpuriousCurrentCFMinMaxDepInfo(IDataDictionary dic)
            : base(dic)
        {
        }

        protected override void CurrentCFMinMaxChanged(double clipMin, double clipMax)
        {
            IFrequencyParameter freqCenter = _dic.SafeGet<IFrequencyParameter>("Center Frequency");
            IEnumParameter enumInput = _dic.SafeGet<IEnumParameter>("Input Port");
            IEnumParameter enumRFInput = _dic.SafeGet<IEnumParameter>("RF Input Port");
            IFrequencyParameterArray freqParamArrayStart = _dic.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeStartFrequencyArray);
            IFrequencyParameterArray freqParamArrayStop = _dic.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeStopFrequencyArray);

            Hashtable platformDB = _dic.SafeGet<Hashtable>("PlatformDatabase");
            ActiveDatabase ActiveDB = _dic.SafeGet<ActiveDatabase>("ActiveDB");

            double cfDefaultValue = (double)platformDB["CFDefault"];
            // True only when the RF input is selected and its port is RF Input 2; both the 75-ohm
            // default and the error branch below depend on it.
            bool bRFInput = enumInput.Value.Equals(SignalInput.RF) && enumRFInput.Value.Equals(RfInputPort.RFInput2);
            bool bValidCfDefault = (bool)platformDB["RFInput2_75ohm_Available"] && bRFInput;
            bool bPreselector = (bool)platformDB["RF Preselector Avail"] && bRFInput;

            // Set the CF Default RF 75 Ohm.
            if (bRFInput)
            {
                if (bValidCfDefault)
                {
                    cfDefaultValue = (double)platformDB["RF2_75ohm_CFDefault"];
                }
                else
                {
                    // The error is published, not thrown, so execution continues and the
                    // platform's general CFDefault stays the default.
                    MessageLogger.Instance.PublishException(new InvalidOperationException("The selected RF Input Port is not valid. Could not set center frequency."));
                }
                // Example: with clipMax = 3 GHz, a center of 4 GHz becomes 1.5 GHz, while any
                // value at or below clipMax is kept. This happens before the center's own limits
                // are set at the end.
                if (freqCenter.Value > clipMax)
                {
                    freqCenter.Value = clipMax / 2;
                }
            }
            //Set ranges min max value
            for (int i = 0; i < freqParamArrayStart.Size; i++)
            {
                // Start gets [clipMin, clipMax - c_MinSpan] and stop gets [clipMin + c_MinSpan/2,
                // clipMax]. The stop array is indexed by the start array's Size, so it must have
                // at least as many entries.
                FreqAdjUtilities.SafeSetMinMaxValue(freqParamArrayStart[i], clipMin,
                    clipMax - SpuriousEmissionRangeParamStateFactory.c_MinSpan);

                FreqAdjUtilities.SafeSetMinMaxValue(freqParamArrayStop[i],
                    clipMin + SpuriousEmissionRangeParamStateFactory.c_MinSpan / 2,
                    clipMax);
            }

            FreqAdjUtilities.SafeSetMinMaxValue(freqCenter, clipMin, clipMax);
            freqCenter.DefaultValue = cfDefaultValue;
        }
    }
}
