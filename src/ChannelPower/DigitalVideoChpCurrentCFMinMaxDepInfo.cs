/*
 * Reacts to a change in the allowed center-frequency range by updating the center frequency
 * limits, its default and the span upper limit. Values come from the platform database and the
 * current input port settings. When the RF input is on port 2, span and center frequency are
 * pulled inside clipMax. The default then comes from the 75-ohm entry, or an exception is logged
 * if that entry is unavailable. Otherwise the span limit keeps the platform "FreqMax" value.
 */
using System;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Types;
using System.Collections;
using BriroDor.Instrument;
using BriroDor.SystemInternal;

namespace BriroDor.Measurements.ChannelPower
{
    public class DigitalVideoChpCurrentCFMinMaxDepInfo : ActiveCFMinMaxDepInfo
    {
        public DigitalVideoChpCurrentCFMinMaxDepInfo(IDataDictionary dic)
            : base(dic) { }

        protected override void CurrentCFMinMaxChanged(double clipMin, double clipMax)
        {
            var centerFreq = _dic.SafeGet<IFrequencyParameter>("Center Frequency");
            var inputPort = _dic.SafeGet<IEnumParameter>("Input Port");
            var rfInputPortEnum = _dic.SafeGet<IEnumParameter>("RF Input Port");
            var platformDatabase = _dic.SafeGet<Hashtable>("PlatformDatabase");
            var activeDB = _dic.SafeGet<ActiveDatabase>("ActiveDB");
            var span = _dic.SafeGet<IFrequencyParameter>("Span");

            // These are unboxing casts, so a missing key or a value of another type throws here.
            double newCFDefault = (double)platformDatabase["CFDefault"];
            double freqMax = (double)platformDatabase["FreqMax"];
            // The limits below only apply when the RF input is on port 2, the 75-ohm port.
            bool rf1check = ((SignalInput)inputPort.Value).Equals(SignalInput.RF) && ((RfInputPort)rfInputPortEnum.Value).Equals(RfInputPort.RfInput2);

            // Both flags include rf1check, so they can only be true on port 2 with RF input.
            bool rf2_75ohmCheck = (bool)platformDatabase["RFInput2_75ohm_Available"] && rf1check;
            bool rfPresel = (bool)platformDatabase["RF Preselector Avail"] && rf1check;
            if (rf1check)
            {
                // For example, with clipMax 1e9 and span 1.5e9, the span is cut to 1e9.
                freqMax = clipMax;
                if (span.Value > freqMax)
                {
                    span.Value = freqMax;
                }

                if (rf2_75ohmCheck)
                {
                    newCFDefault = (double)platformDatabase["RF2_75ohm_CFDefault"];
                }
                else
                {
                    // The exception is published, not thrown, and the CF default stays at the
                    // platform "CFDefault".
                    MessageLogger.Instance.PublishException(new InvalidOperationException("The selected RF Input Port is not valid. Could not set center frequency."));
                }

                if (centerFreq.Value > clipMax)
                {
                    // An out-of-range center frequency is moved to half of clipMax, not to
                    // clipMax. For example, clipMax 1e9 and a CF of 1.2e9 give 5e8.
                    centerFreq.Value = clipMax / 2;
                }
            }

            // The new range is applied after the value changes above.
            FreqAdjUtilities.SafeSetMinMaxValue(centerFreq, clipMin, clipMax);
            // The default is written on every call, including when port 2 is not selected.
            centerFreq.DefaultValue = newCFDefault;

            // The span range runs from 10 Hz up to freqMax, which is clipMax only on RF port 2.
            FreqAdjUtilities.SafeSetMinMaxValue(span, 10.0, freqMax);
        }
    }
}
