/*
 * Places the NR5GRFBW frequency parameter under the carrier reference, demodulation bandwidth,
 * component carrier offset and carrier-count nodes, passing those four types to the base as
 * superiors.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;
using System;

namespace BriroDor.Measurements.NR5GCommon
{
    public class NR5GRFBWDepInfo : DataObjDepInfo
    {
        private static Type[] _superiors = new Type[4]{
                                                          typeof(CarrierRefFrequencyDepInfo),
                                                          typeof(DemodBWDepInfo),
                                                          typeof(ComponentCarrierFreqOffsetDepInfo) ,
                                                          typeof(NumberOfComponentCarriersDepInfo) };
        public NR5GRFBWDepInfo (IDataDictionary dict) : base(dict.SafeGet<IFrequencyParameter>("NR5GRFBW"),dict,_superiors) { }

        public override void Adjust()
        {
            
        }
    }

    
}
