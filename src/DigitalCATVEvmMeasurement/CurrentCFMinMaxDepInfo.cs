/*
 * Reacts to a change of the allowed center-frequency limits. It picks a default center frequency
 * from the platform database, swaps in the 75-ohm RF2 default when the RF input with port RF2 is
 * selected, pulls an out-of-range center frequency down, then applies the new limits and the
 * default to the Center Frequency parameter.
 */
using System;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Utils;
using BriroDor.Types;
using BriroDor.SystemInternal;

namespace BriroDor.Measurements.DigitalCATVEvmMeasurement
{
    public class CurrentCFMinMaxDepInfo : ActiveCFMinMaxDepInfo
    {
        public CurrentCFMinMaxDepInfo(IDataDictionary dic) : base(dic)
        {
        }

        protected override void CurrentCFMinMaxChanged(double clipMin, double clipMax)
        {
            IFrequencyParameter centerFreq = _dic.SafeGet<IFrequencyParameter>("Center Frequency");
            IEnumParameter rfInputPort = _dic.SafeGet<IEnumParameter>("Input Port");
            IEnumParameter rfInputPort2 = _dic.SafeGet<IEnumParameter>("RF Input Port");
            System.Collections.Hashtable platformDB = _dic.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
            ActiveDatabase activeDB = _dic.SafeGet<ActiveDatabase>("ActiveDB");

            // Unboxing casts throw if the key is missing or holds another type.
            double defcf = (double)platformDB["CFDefault"];

            // True only when Input Port is RF and RF Input Port is RF2.
            bool RFInput1 = ( ((object)rfInputPort.Value).Equals(SignalInput.RF) && ((object)rfInputPort2.Value).Equals(RfInputPort.RF2) );

            bool inputPortAvail = (bool)platformDB["RFInput2_75ohm_Available"] && RFInput1;
            bool preselAvail = (bool)platformDB["RF Preselector Avail"] && RFInput1;

            if (RFInput1)
            {

                if (inputPortAvail )
                {
                    defcf = (double)platformDB["RF2_75ohm_CFDefault"];
                }
                else
                {
                    // Only logs the problem; the method carries on with the platform default and
                    // still applies the limits.
                    MessageLogger.Instance.PublishException(
                        new InvalidOperationException("The selected RF Input Port is not valid. Could not set center frequency."));
                }

                if (centerFreq.Value > clipMax)
                {
                    // Halves the limit instead of clamping to it, e.g. clipMax 1 GHz with a 1.2
                    // GHz center gives 500 MHz; other port choices skip this check.
                    centerFreq.Value = clipMax / 2;
                }              
            }             
            
            // set the CF range
            FreqAdjUtilities.SafeSetMinMaxValue(centerFreq, clipMin, clipMax);

            centerFreq.DefaultValue = defcf;
        }
    }
}
