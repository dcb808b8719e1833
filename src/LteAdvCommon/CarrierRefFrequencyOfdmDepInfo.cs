/*
 * Runs when the RF input port changes. It looks up that port's maximum frequency in the platform
 * database hashtable, then sets the carrier reference frequency's limits and value from one of
 * three fixed bands. The bands are chosen by strict greater-than tests on that maximum.
 */
using System;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.Utils;
using System.Collections;

namespace BriroDor.Measurements.LteAdvCommon
{
    /// <summary>
    /// For centerfrequency and rfinput port's connection according to personality.
    /// </summary>
    public class CarrierRefFrequencyOfdmDepInfo : DataObjDepInfo
    {
        IEnumParameter _rfInputPort;
        Hashtable _pdb;
        IFrequencyParameter _carrierRefFreq;

        public CarrierRefFrequencyOfdmDepInfo(IDataDictionary dict) :
            base(dict.SafeGet<IFrequencyParameter>("CarrierRefFreq"), dict, new Type[] { typeof(RFInputPortDepInfo) })
        {
            _rfInputPort = dict.SafeGet<IEnumParameter>("RF Input Port");
            _pdb = dict.SafeGet<Hashtable>("PlatformDatabase");
            _carrierRefFreq = dict.SafeGet<IFrequencyParameter>("CarrierRefFreq");
        }

        public override void Adjust()
        {
            base.Adjust();

            // A null key means the port has no maximum-frequency entry, and the reference
            // frequency is left untouched.
            string pdbkey = IoUtils.ConvertInputPortValueToMaxFreqPdbKey((RfInputPort)_rfInputPort.Value);
            if (pdbkey == null)
            {
                return;
            }

            // Example: a maximum of exactly 5.5e10 fails the first test but passes the second. It
            // gets limits 2.5e10–2.9e10 and a value of 2.8e10.
            double inputMaxFreq = (double)_pdb[pdbkey];
            if (inputMaxFreq > 5.5e10)
            {
                // Limits are set before the value, and each band's value lies inside its own new
                // limits.
                CenterFreqBoundary.SafeSetFreqMinMaxValue(_carrierRefFreq, 5.5e10, 6.9e10);
                _carrierRefFreq.Value = 5.832e10;
            }
            else if (inputMaxFreq > 2.5e10)
            {
                CenterFreqBoundary.SafeSetFreqMinMaxValue(_carrierRefFreq, 2.5e10, 2.9e10);
                _carrierRefFreq.Value = 2.8e10;
            }
            else
            {
                CenterFreqBoundary.SafeSetFreqMinMaxValue(_carrierRefFreq, 2e9, 1.8e10); 
                _carrierRefFreq.Value = 1.6e10;
            }
        }
    }
}
