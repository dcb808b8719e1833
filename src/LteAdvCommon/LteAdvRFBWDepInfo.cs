/*
 * Recomputes the RF bandwidth and its center frequency from LteAdvEntireCarrierInfo whenever the
 * carrier reference frequency, demod bandwidth, carrier offsets or carrier count change.
 */
using System;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.LteAdvCommon
{
    /// <summary>
    /// LTE-Adv RF BW's dependency info after ver. 1.4.1
    /// </summary>
    public class LteAdvRFBWDepInfo : DataObjDepInfo
    {
        public LteAdvRFBWDepInfo(IDataDictionary dict) :
            base(dict.SafeGet<IFrequencyParameter>(LteAdvNameStrings.LteAdvRFBW), dict, _superiors)
        {
        }

        public override void Adjust()
        {
            // No base adjustment and no instigator check. Both values are rewritten on every
            // adjustment.
            _data.SafeGet<IFrequencyParameter>(LteAdvNameStrings.LteAdvRFBW).Value = LteAdvEntireCarrierInfo.RFBW;
            _data.SafeGet<IFrequencyParameter>(LteAdvNameStrings.LteAdvRFBWCenterFrequency).Value = LteAdvEntireCarrierInfo.RFBWCenterFrequency;
        }

        private static Type[] _superiors = new Type[] { typeof(CarrierRefFrequencyDepInfo), typeof(DemodLteBWDepInfo), 
                                                        typeof(ComponentCarrierFreqOffsetDepInfo), typeof(NumberOfComponentCarriersDepInfo)};                                                               
    }
}
