/*
 * Reacts to a change in the allowed center-frequency range by re-limiting center frequency and
 * span and picking a new center-frequency default. The default comes from the platform database
 * and switches to a 75-ohm RF2 value when RF input port 2 is selected. With that port selected,
 * the center frequency is also lowered so the span's upper edge stays within clipMax.
 */
using System.Collections;
using BriroDor.InstInterfaces;
using BriroDor.SystemInternal;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Sem
{
    public class DigitalVideoSemCurrentCFMinMaxDepInfo : ActiveCFMinMaxDepInfo
    {
        public DigitalVideoSemCurrentCFMinMaxDepInfo(IDataDictionary dic)
            : base(dic)
        {
        }

        protected override void CurrentCFMinMaxChanged(double clipMin, double clipMax)
        {
            var centerFrequency = _dic.SafeGet<IFrequencyParameter>("Center Frequency");

            IEnumParameter signalInputValue = _dic.SafeGet<IEnumParameter>("Input Port");
            IEnumParameter rfInputPort = _dic.SafeGet<IEnumParameter>("RF Input Port");
            // A Hashtable returns null for a missing key and unboxing null throws, so CFDefault
            // and the other platform-database entries read below must be present.
            Hashtable platformDatabase = _dic.SafeGet<Hashtable>("PlatformDatabase");
            ActiveDatabase activeDB = _dic.SafeGet<ActiveDatabase>("ActiveDB");
            var spanParam = _dic.SafeGet<IFrequencyParameter>("Span");


            // Get the value of center frequency as equal to the defaults from Platform Database
            double newCFValue = (double)platformDatabase["CFDefault"];

            bool isRfInputSelected =
                       ((SignalInput)signalInputValue.Value).Equals(SignalInput.RF) &&
                   ((RfInputPort)rfInputPort.Value).Equals(RfInputPort.Rf2);

            bool isRfPort2_75Ohm_Available =
                (bool)platformDatabase["RFInput2_75ohm_Available"] &&
                isRfInputSelected;

            bool isRfInputPort_DC_to_Preselected_Available =
                (bool)platformDatabase["RF Preselector Avail"] &&
                isRfInputSelected;

            if (isRfInputSelected)
            {
                if (isRfPort2_75Ohm_Available)
                {
                    newCFValue = (double) platformDatabase["RF2_75ohm_CFDefault"];
                }
                else
                {
                    // The exception is published, not thrown, so execution continues with the
                    // CFDefault value and the range updates below still run.
                    MessageLogger.Instance.PublishException(
                        new System.InvalidOperationException(
                            "The selected RF Input Port is not valid. Could not set center frequency."));
                    
                }

                // Example: with clipMax 1000 MHz, span 10 MHz and center 998 MHz, 998 exceeds 995,
                // so the center becomes 995 MHz and the span ends at 1000 MHz.
                if (centerFrequency.Value > clipMax - (spanParam.Value / 2.0))
                {
                    centerFrequency.Value = clipMax - (spanParam.Value / 2);
                }
            }

            
            FreqAdjUtilities.SafeSetMinMaxValue(centerFrequency,clipMin,clipMax);
            centerFrequency.DefaultValue = newCFValue;
            

            // Span may range from 1 up to the full clip width; for clipMin 10 MHz and clipMax 1000
            // MHz its maximum is 990 MHz.
            FreqAdjUtilities.SafeSetMinMaxValue(spanParam, 1, clipMax - clipMin);
        }
    }
}
