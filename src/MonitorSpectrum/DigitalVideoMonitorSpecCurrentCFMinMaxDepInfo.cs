/*
 * Reacts to a new active center frequency range by setting the center frequency limits and default
 * and the span range. The RF2 input gets special handling. Its frequency ceiling becomes the clip
 * maximum. Span and center frequency are pulled inside that ceiling. The center frequency default
 * comes from the platform entry for the 75-ohm input.
 */
using System;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.SystemInternal;
using BriroDor.Measurements;

namespace BriroDor.Measurements.MonitorSpectrum
{
    public class DigitalVideoMonitorSpecCurrentCFMinMaxDepInfo : ActiveCFMinMaxDepInfo
    {
        public DigitalVideoMonitorSpecCurrentCFMinMaxDepInfo(IDataDictionary dic)
            : base(dic)
        {
        }
        protected override void CurrentCFMinMaxChanged(double clipMin, double clipMax)
        {
            IFrequencyParameter cf = _dic.SafeGet<IFrequencyParameter>("Center Frequency");
            IEnumParameter inputPortParameter = _dic.SafeGet<IEnumParameter>("Input Port");
            IEnumParameter rfInputPortParameter = _dic.SafeGet<IEnumParameter>("RF Input Port");
            System.Collections.Hashtable pfTable;
            pfTable = _dic.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
            ActiveDatabase activeDB = _dic.SafeGet<ActiveDatabase>("ActiveDB");
            IFrequencyParameter spanParameter = _dic.SafeGet<IFrequencyParameter>("Span");

            // These platform values apply unless the RF2 branch below replaces them.
            double defaultCF = (double)pfTable["CFDefault"];
            double absoluteMaxHAmp = (double)pfTable["FreqMax"];

            // if RF
            bool rf = inputPortParameter.Value.Equals(SignalInput.Rf) 
                && rfInputPortParameter.Value.Equals(RfInputPort.Rf2);

            // Both flags are combined with rf, so they are false whenever RF2 is not selected; the
            // table lookups run in either case.
            bool rf75Avail = ((bool)pfTable["RFInput2_75ohm_Available"]) & rf;

            bool presAvail = ((bool)pfTable["RF Preselector Avail"]) & rf;

            if (rf)
            {
                // On RF2 the span ceiling becomes clipMax, and a larger span is cut down to it.
                // For example, clipMax 3e9 with a span of 3.2e9 gives 3e9.
                absoluteMaxHAmp = clipMax;
                if (spanParameter.Value > absoluteMaxHAmp)
                {
                    spanParameter.Value = absoluteMaxHAmp;
                }

                if (rf75Avail)
                {
                    defaultCF = (double)pfTable["RF2_75ohm_CFDefault"];
                }
                else
                {
                    // The error is published, and the platform default center frequency stays in
                    // use.
                    MessageLogger.Instance.PublishException(
                        new InvalidOperationException("The selected RF Input Port is not valid. Could not set center frequency."));
                }
                // Example: with clipMax 3e9 and cf 3.5e9, cf becomes 1.5e9, half of the upper
                // limit.
                if (cf.Value > clipMax)
                {
                    cf.Value = clipMax / 2;
                }

            }

            // Limits are set after the value changes above. Span ranges from 10 Hz to
            // absoluteMaxHAmp, which is the platform FreqMax when RF2 is not selected.
            BriroDor.Measurements.FreqAdjUtilities.SafeSetMinMaxValue(cf, clipMin, clipMax);
            cf.DefaultValue = defaultCF;
            BriroDor.Measurements.FreqAdjUtilities.SafeSetMinMaxValue(spanParameter, 10, absoluteMaxHAmp);
        }
    }
}
