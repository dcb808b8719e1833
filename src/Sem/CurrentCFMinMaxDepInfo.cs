/*
 * Recomputes the center frequency limits, default and value whenever the base class reports new CF
 * clip limits. For RF input it shifts the limits and the default by the frequency offset, and for
 * RF Input Port 2 it takes a port-specific default from the platform database. For external mixing
 * it moves the offset out of the active parameter and into the advanced one. The limits are then
 * narrowed by 5 at each end and applied to the UI center frequency. The internal center frequency
 * is set to the UI value minus the offset, and the span maximum becomes the narrowed width.
 */
using BriroDor.InstInterfaces;
using BriroDor.SystemInternal;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;
using System;
using System.Collections;

namespace BriroDor.Measurements.Sem
{
    public class CurrentCFMinMaxDepInfo : ActiveCFMinMaxDepInfo 
    {
        public CurrentCFMinMaxDepInfo(IDataDictionary dic)
            : base(dic)
        {
        }

        protected override void CurrentCFMinMaxChanged(double clipMin, double clipMax)
        {
            InputFreqSetParameter cfUI = _dic.SafeGet<InputFreqSetParameter>("Center Frequency UI");
            IFrequencyParameter cf = _dic.SafeGet<IFrequencyParameter>("Center Frequency");
            IFrequencyParameter span = _dic.SafeGet<IFrequencyParameter>("Span");
            IFrequencyParameter freqOffsetRF = _dic.SafeGet<IFrequencyParameter>("Frequency Offset");
            IFrequencyParameter freqOffsetRF_advanced = _dic.SafeGet<IFrequencyParameter>("Frequency Offset RF");
            IEnumParameter inputPort = _dic.SafeGet<IEnumParameter>("Input Port");
            IEnumParameter rfInputPort = _dic.SafeGet<IEnumParameter>("RF Input Port");
            Hashtable platformDatabase = _dic.SafeGet<Hashtable>("PlatformDatabase");
            ActiveDatabase activeDB = _dic.SafeGet<ActiveDatabase>("ActiveDB");


            // double offset to deal with the CF where applicable
            double defaultCF = (double)platformDatabase["CFDefault"];
            double freqMax = (double)platformDatabase["FreqMax"];

            // For RF input, an offset held in Frequency Offset RF is moved into Frequency Offset
            // and zeroed, so only one parameter carries the offset from here on.
            if (inputPort.Value.Equals(SignalInput.RfInput))
            {
                if (freqOffsetRF_advanced.Value != 0)
                {
                    freqOffsetRF.Enabled = true;
                    freqOffsetRF.Value = freqOffsetRF_advanced.Value;
                    freqOffsetRF_advanced.Value = 0.0;
                }

                //add FreqOffset to the range for RF input.  This will actually shift the CF, which we want in this case
                clipMax += freqOffsetRF.Value;
                // Example: limits 10 to 100 with offset 2 become 12 to 102, and the default CF
                // moves by the same 2.
                clipMin += freqOffsetRF.Value;

                //add the freq offset to the default CF too
                defaultCF += freqOffsetRF.Value;
            }

            // Port-2 handling needs RF input and RF Input Port 2 together; each availability flag
            // is ANDed with that, so all three are false otherwise.
            bool rfInputPort2Details = inputPort.Value.Equals(SignalInput.RfInput) && rfInputPort.Value.Equals(RfInputPort.RfInputPort2);
            bool rfInput2_75ohmsAvailable = (bool)platformDatabase["RFInput2_75ohm_Available"] && rfInputPort2Details;
            bool rfPreselectorAvailable = (bool)platformDatabase["RF Preselector Avail"] && rfInputPort2Details;
            bool rfInput2_mmWaveAvailable = (bool)platformDatabase["RFInput2mmWaveAvailable"] && rfInputPort2Details;
            if (rfInputPort2Details)
            {
                // The first available option, in the order 75 ohm, preselector, mmWave, supplies
                // the default CF plus the offset. If none is available, the exception is published
                // rather than thrown, and defaultCF keeps its earlier value.
                if (rfInput2_75ohmsAvailable)
                {
                    defaultCF = (double)platformDatabase["RF2_75ohm_CFDefault"] + freqOffsetRF.Value;
                }
                else if (rfPreselectorAvailable)
                {
                    defaultCF = (double)platformDatabase["RFPreselPort2CFDef"] + freqOffsetRF.Value;
                }
                else if (rfInput2_mmWaveAvailable)
                {
                    defaultCF = (double)platformDatabase["RF2InputmmWaveCFDefault"] + freqOffsetRF.Value;
                }
                else
                {
                    MessageLogger.Instance.PublishException(new System.InvalidOperationException("The selected RF Input Port is not valid. Could not set center frequency."));
                }

                //Ensure the new CF value suits the span, to be compatible with the RF input case

                if (cfUI.Value > clipMax - span.Value / 2)
                {
                    // Caps the UI CF so the upper edge of the span stays within clipMax; for
                    // example, clipMax 102 and span 20 cap it at 92. This uses clipMax before the
                    // 5 is taken off below.
                    cfUI.Value = (clipMax - span.Value / 2);
                }

            }

            // For external mixing, the default CF is the middle of the hardware CF range. Any
            // nonzero active offset is parked in Frequency Offset RF before the active offset is
            // zeroed, the reverse of the RF input move above.
            if (inputPort.Value.Equals(SignalInput.ExternalMixing))
            {
                double exmMinCf = (double)activeDB["ExmCfHwMin"];
                double exmMaxCf = (double)activeDB["ExmCfHwMax"];

                defaultCF = (exmMinCf + exmMaxCf) / 2;

                if (freqOffsetRF.Value != 0.0)
                {
                    freqOffsetRF_advanced.Value = freqOffsetRF.Value;
                }

                freqOffsetRF.Value = 0.0;
            }

            // Both limits move inward by 5; for example, 12 to 102 becomes 17 to 97.
            clipMax -= 5.0;
            clipMin += 5.0;
            //We need to refresh on any input port change since these use to be the CF parameters for different input ports
            cfUI.Refresh();
            //Clip when changing input port
            bool clipLevel = cfUI.Value > clipMax;
            // clipLevel, captured just above, records whether the UI CF lay above the new maximum
            // before these limits were applied.
            FreqAdjUtilities.SafeSetMinMaxValue(cfUI, clipMin, clipMax);
            // This applies only to clipped RF input on a port other than port 2. If the span fits
            // below freqMax, the CF is lowered so the upper span edge sits at freqMax plus the
            // offset. Otherwise, if the CF sits at its maximum and the span still reaches past it,
            // the span drops to its minimum.
            if (inputPort.Value.Equals(SignalInput.RfInput) && !rfInputPort.Value.Equals(RfInputPort.RfInputPort2) && clipLevel)
            {
                if (span.Value <= freqMax && cfUI.Value > freqMax - span.Value / 2 + freqOffsetRF.Value)
                {
                    cfUI.Value = (freqMax - span.Value / 2 + freqOffsetRF.Value);
                }
                else if (cfUI.Value == cfUI.MaxValue && (cfUI.Value - freqOffsetRF.Value) + span.Value / 2 > cfUI.MaxValue)
                {
                    //If we have span 0, but we're clamping at both ends, go with lower
                    span.Value = span.MinValue;
                }
            }

            cfUI.DefaultValue = defaultCF;
            // The internal CF excludes the offset; for example, with defaultCF 1000 and offset 2,
            // the UI default is 1000 and the internal default is 998.
            cf.DefaultValue = defaultCF - freqOffsetRF.Value;

            cf.Value = cfUI.Value - freqOffsetRF.Value;

            // Span may range from 1 up to the narrowed width, e.g. 97 - 17 = 80.
            FreqAdjUtilities.SafeSetMinMaxValue(span, 1, clipMax - clipMin);

        }
    }
}
