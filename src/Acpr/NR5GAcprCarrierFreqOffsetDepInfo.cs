/*
 * Copies the NR5G component carrier frequency offsets into both the base-station and
 * mobile-station ACP offset arrays. The carrier count and the source array are looked up once at
 * construction. The two target arrays are looked up again on each Adjust.
 */
using System;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Acpr
{
    public class NR5GAcprCarrierFreqOffsetDepInfo : ParameterArrayDepInfo
    {
        public NR5GAcprCarrierFreqOffsetDepInfo(IDataDictionary dict) : base(dict.SafeGet<IFrequencyParameterArray>("CarrierFreqOffsetArrayBS"), dict, m_superiours)
        {
            _numOfCarriers = dict.SafeGet<IIntParameter>("NumComponentCarriers");
            _carrierFreqOffsetArray = dict.SafeGet<IFrequencyParameterArray>("ComponentCarrierFreqOffsetArray");
        }

        public override void Adjust()
        {
            IFrequencyParameterArray CarrierFreqOffsetArray_BS = _data.SafeGet<IFrequencyParameterArray>("CarrierFreqOffsetArrayBS");
            IFrequencyParameterArray CarrierFreqOffsetArray_MS = _data.SafeGet<IFrequencyParameterArray>("CarrierFreqOffsetArrayMS");

            for (int i = 0; i < _numOfCarriers.Value; i++)
            {
                // MS is assigned first and BS takes the same value. For example, with 2 carriers
                // only entries 0 and 1 change, and later entries keep their old values.
                CarrierFreqOffsetArray_BS[i].Value = CarrierFreqOffsetArray_MS[i].Value = _carrierFreqOffsetArray[i].Value;
            }
        }

        static Type[] m_superiours = { typeof(NR5GCommon.ComponentCarrierFreqOffsetDepInfo), typeof(NR5GCommon.NumberOfComponentCarriersDepInfo) };

        private IIntParameter _numOfCarriers;
        private IFrequencyParameterArray _carrierFreqOffsetArray;
    }
}
