/*
 * Updates the center frequency whenever the active center-frequency limits change. It reads the
 * input port, RF port and platform options to choose the default center frequency. It then clips
 * the current value where needed, applies the new limits and stores the default. It is registered
 * by the digital video and cable TV waveform measurements.
 */
using System;
using System.Collections;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.SystemInternal;
using BriroDor.Measurements.Misc;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Waveform
{
    public class DigitalVideoVWaveformCFMinMaxDepInfo : ActiveCFMinMaxDepInfo
    {
        public DigitalVideoVWaveformCFMinMaxDepInfo(IDataDictionary dic) : base(dic)
        {
        }

        protected override void CurrentCFMinMaxChanged(double clipMin, double clipMax)
        {
            IFrequencyParameter cfParam = _dic.SafeGet<IFrequencyParameter>("Center Frequency");
            IEnumParameter inputType = _dic.SafeGet<IEnumParameter>("Input Port");
            IEnumParameter rfPort = _dic.SafeGet<IEnumParameter>("RF Input Port");
            var platform = _dic.SafeGet<Hashtable>("PlatformDatabase");
            var activeDB = _dic.SafeGet<Keysight.SA.Data.ActiveDatabase>("ActiveDB");

            // Starts from the platform-wide default; only the 75 ohm case below replaces it.
            double defaultCF = (double)platform["CFDefault"];
            // Only the RF input on the second RF port, the 75 ohm port, counts as RF; any other
            // port skips the 75 ohm default and the clipping step.
            bool isRFInput = ((SignalInput)inputType.Value).Equals(SignalInput.RF) && ((RfInputPort)rfPort.Value).Equals(RfInputPort.RF2);
            bool is75ohm = (bool)platform["RFInput2_75ohm_Available"] && isRFInput;
            bool isPreselector = (bool)platform["RF Preselector Avail"] && isRFInput;

            // RF2 with 75 ohm available gives the RF2 75 ohm default. RF2 without it logs an
            // exception through the message logger and keeps the platform default, and the method
            // still goes on.
            if (isRFInput)
            {
                //We are 75 Ohm
                if (is75ohm)
                {
                    defaultCF = (double)platform["RF2_75ohm_CFDefault"];
                }

                //We are 50 Ohm
                else
                {
                    SystemInternal.MessageLogger.Instance.PublishException(
                        new InvalidOperationException("The selected RF Input Port is not valid. Could not set center frequency."));
                }

                // Halving happens before the new limits are applied. For example, with clipMax at
                // 3e9 and a current value of 4e9, the value becomes 1.5e9. Non-RF2 inputs skip
                // this and rely on the min/max step.
                if (cfParam.Value > clipMax)
                    cfParam.Value = (clipMax / 2.0);
            }

            FreqAdjUtilities.SafeSetMinMaxValue(cfParam, (double)clipMin, (double)clipMax);
            // The default is written after the limits so the stored default follows the port
            // choice made above.
            cfParam.DefaultValue = (double)defaultCF;
        }
    }

}
