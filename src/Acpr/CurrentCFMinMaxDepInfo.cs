/*
 * Recomputes the limits and defaults for center frequency, span and reference carriers when given
 * new clip limits. The UI center frequency is in the offset domain, meaning the hardware value
 * plus Frequency Offset. Center Frequency and the reference carrier array are in the hardware
 * domain, so values move between the two by adding or subtracting the offset. The input port
 * decides the rules: MMBRF1 applies the offset, RF input 2 adds its own span and default rules,
 * and wideband IF/IQ uses the hardware range and moves the offset aside.
 */
using System;
using System.Collections;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
namespace BriroDor.Measurements.Acpr
{
    public class CurrentCFMinMaxDepInfo : ActiveCFMinMaxDepInfo
    {
        public CurrentCFMinMaxDepInfo(IDataDictionary dic)
            : base(dic)
        {
        }

        protected override void CurrentCFMinMaxChanged(double clipMin, double clipMax)
        {
            InputFreqSetParameter currentCenterFrequencyUi = _dic.SafeGet<InputFreqSetParameter>("Center Frequency UI");   
            IFrequencyParameter centerFrequency = _dic.SafeGet<IFrequencyParameter>("Center Frequency");
            IFrequencyParameter span = _dic.SafeGet<IFrequencyParameter>("Span");
            IFrequencyParameter freqOffset = _dic.SafeGet<IFrequencyParameter>("Frequency Offset");
            IFrequencyParameter freqOffsetRf = _dic.SafeGet<IFrequencyParameter>("Frequency Offset RF");
            IFrequencyParameterArray acpReferenceCarrierFrequencyArray = _dic.SafeGet<IFrequencyParameterArray>("AcpReferenceCarrierFrequencyArray");
            IEnumParameter inputPort = _dic.SafeGet<IEnumParameter>("Input Port");
            IEnumParameter rfInputPort = _dic.SafeGet<IEnumParameter>("RF Input Port");
            Hashtable platform = _dic.SafeGet<Hashtable>("PlatformDatabase"); 
            ActiveDatabase activeDB = _dic.SafeGet<ActiveDatabase>("ActiveDB");

            double defaultCF = (double)platform["CFDefault"];
            double spanmax = (double)platform["SpanMax"];
            
            // A pending Frequency Offset RF value is moved into Frequency Offset and then zeroed.
            // The clip limits and the default are then shifted into the offset domain, so clipMax
            // 3e9 with an offset of 1e6 becomes 3.001e9.
            if (inputPort.Value.Equals(Types.SignalInput.MMBRF1))
            {
                if (freqOffsetRf.Value != 0)
                {
                    freqOffset.Enabled = true;
                    freqOffset.Value = freqOffsetRf.Value;
                    freqOffsetRf.Value = 0;
                }
                clipMax += freqOffset.Value;
                clipMin += freqOffset.Value;
                defaultCF += freqOffset.Value;
            }

            bool rfInputPortFlag = inputPort.Value.Equals(Types.SignalInput.MMBRF1) && rfInputPort.Value.Equals(Types.RfInputPort.INPUT_2);

            // if RF2 75 Ohm selected
            bool isRFInput275OhmAvail = (bool)platform["RFInput2_75ohm_Available"] && rfInputPortFlag;

            // if RF2 1-2.4 GHz Port selected
            bool isRFPreselAvail = (bool)platform["RF Preselector Avail"] && rfInputPortFlag;

            // if RF2 mmWave port selected
            bool isRf2mmWaveAvailable = (bool)platform["RFInput2mmWaveAvailable"] && rfInputPortFlag;

            if(rfInputPortFlag)
            {
                // clipMax is already offset-shifted, so subtracting the offset gives the hardware
                // upper limit, which becomes the maximum span. The UI center is then lowered so
                // that center plus half the span stays at or below clipMax.
                spanmax = clipMax - freqOffset.Value;
                if (span.Value > spanmax)
                {
                    span.Value = spanmax;
                }
                if (currentCenterFrequencyUi.Value > clipMax - span.Value / 2)
                {
                    currentCenterFrequencyUi.Value = clipMax - span.Value / 2;
                }
                // Only the first matching port kind sets the default, checked in this order. If
                // none matches, the shifted CFDefault remains.
                if (isRFInput275OhmAvail)
                {
                    defaultCF = (double)platform["RF2_75ohm_CFDefault"] + freqOffset.Value;
                }
                else if (isRFPreselAvail)
                {
                    defaultCF = (double)platform["RFPreselPort2CFDef"] + freqOffset.Value;
                }
                else if (isRf2mmWaveAvailable)
                {
                    defaultCF = (double)platform["RF2InputmmWaveCFDefault"] + freqOffset.Value;
                }
            }

            // For wideband IF/IQ, hardware bounds of 10e6 and 30e6 give a default of 20e6 and a
            // span maximum of 20e6. Any nonzero offset is parked in Frequency Offset RF, the
            // reverse of the MMBRF1 step.
            if (inputPort.Value.Equals(Types.SignalInput.WidebandIFIQ))
            {
                double minFreq = (double)activeDB["ExmCfHwMin"];
                double maxFreq = (double)activeDB["ExmCfHwMax"];
                defaultCF = (minFreq + maxFreq) / 2;
                spanmax = maxFreq - minFreq;
                if(freqOffset.Value != 0)
                {
                    freqOffsetRf.Value = freqOffset.Value;
                }
                freqOffset.Value = 0;
            }

            // Narrows the range by 5 at each end, so clip limits 0 and 1000 become 5 and 995.
            clipMax = clipMax - 5;
            clipMin = clipMin + 5;
            currentCenterFrequencyUi.Refresh();
            // Checked before the new limits are applied, against the narrowed upper limit.
            bool cfOutOfRange = currentCenterFrequencyUi.Value > clipMax;
            FreqAdjUtilities.SafeSetMinMaxValue(currentCenterFrequencyUi, clipMin, clipMax);
            // On the MMBRF1 main input, an out-of-range center is pulled down so that the span's
            // upper edge lands at spanmax plus the offset. If the span is wider than spanmax and
            // the center already sits at its maximum, the span drops to its minimum instead.
            if (inputPort.Value.Equals(Types.SignalInput.MMBRF1) &&
                !rfInputPort.Value.Equals(Types.RfInputPort.INPUT_2) &&
                cfOutOfRange)
            {
                if (span.Value <= spanmax && currentCenterFrequencyUi.Value > (spanmax - span.Value / 2 + freqOffset.Value))
                {
                    currentCenterFrequencyUi.Value = (spanmax - span.Value / 2 + freqOffset.Value);
                }
                else if (currentCenterFrequencyUi.Value == currentCenterFrequencyUi.MaxValue &&
                    ((currentCenterFrequencyUi.Value - freqOffset.Value + span.Value / 2) > spanmax))
                {
                    span.Value = span.MinValue;
                }
            }
            
            currentCenterFrequencyUi.DefaultValue = defaultCF;
            centerFrequency.DefaultValue = defaultCF - freqOffset.Value; 
            centerFrequency.Value = currentCenterFrequencyUi.Value - freqOffset.Value;
            // The as cast yields null when the entry is not an IFrequencyParameterArray, and the
            // check below then skips the UI limits.
            var acpReferenceCarrierFrequencyUiArray = _dic["AcpReferenceCarrierFrequencyUiArray"] as IFrequencyParameterArray;
            for (int i = 0; i < acpReferenceCarrierFrequencyArray.Size; i++)
            {
                // Each carrier gets the narrowed limits in the hardware domain. Its UI counterpart
                // at the same index, if one exists, gets those limits shifted back up by the
                // offset.
                FreqAdjUtilities.SafeSetMinMaxValue(acpReferenceCarrierFrequencyArray[i], clipMin - freqOffset.Value, clipMax - freqOffset.Value);
                if (acpReferenceCarrierFrequencyUiArray != null &&
                    i < acpReferenceCarrierFrequencyUiArray.Size)
                {
                    FreqAdjUtilities.SafeSetMinMaxValue(acpReferenceCarrierFrequencyUiArray[i],acpReferenceCarrierFrequencyArray[i].MinValue + freqOffset.Value,
                        acpReferenceCarrierFrequencyArray[i].MaxValue + freqOffset.Value);
                }
            }
            // The span may range from 10 up to the spanmax chosen above for the active port.
            FreqAdjUtilities.SafeSetMinMaxValue(span, 10, spanmax);
        }
    }
}
