/*
 * Supplies the abstract measure-state copier with the NR5G carrier count and the MeasureCarrier
 * boolean array. Both are fetched from the dictionary on every access. Its superiors are the
 * multi-carrier array and carrier-count dependencies.
 */
using System;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Common.DR;

namespace BriroDor.Measurements.Acpr
{
    public class NR5GAcprCarrierMeasureStateDepInfo : McAcprCarrierMeasureStateDepInfo
    {
        
        public NR5GAcprCarrierMeasureStateDepInfo(IDataDictionary data)
           : base(data, _superiours)
        {}

        protected override IIntParameter NumComponentCarriers
        {
            get { return _data.SafeGet<IIntParameter>("NumComponentCarriers"); }
        }


        protected override IBooleanParameterArray MeasureCarrier
        {
            get { return _data.SafeGet<IBooleanParameterArray>("MeasureCarrier"); }
        }

        static Type[] _superiours = { typeof(NR5GCommon.MultiCarrierArrayDepInfo), typeof(NR5GCommon.NumberOfComponentCarriersDepInfo) };
    }
}
