/*
 * Abstract base that mirrors a subclass's per-carrier boolean measure flags into the base-station
 * and mobile-station carrier-present arrays as Yes/No values. Subclasses supply the carrier count
 * and the boolean array.
 */
using System;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.InstInterfaces;
using Common.DR;

namespace BriroDor.Measurements.Acpr
{
    public abstract class McAcprCarrierMeasureStateDepInfo : ParameterArrayDepInfo
    {
        protected abstract IIntParameter NumComponentCarriers { get; }
        protected abstract IBooleanParameterArray MeasureCarrier { get; }

        public McAcprCarrierMeasureStateDepInfo(IDataDictionary data, Type[] superiours)
           : base(data.SafeGet<IEnumParameterArray>("AcpCarrierPowerPresentArrayBS"),
                       data, superiours)
        { }

        public override void Adjust()
        {
            IEnumParameterArray measureStateArray_BS = _data.SafeGet<IEnumParameterArray>("AcpCarrierPowerPresentArrayBS");
            IEnumParameterArray measureStateArray_MS = _data.SafeGet<IEnumParameterArray>("AcpCarrierPowerPresentArrayMS");

            for (int i = 0; i < NumComponentCarriers.Value; i++)
            {
                // Both arrays get the same value. For example, flags true, false with two carriers
                // give Yes, No in each array.
                measureStateArray_BS[i].Value = measureStateArray_MS[i].Value = MeasureCarrier[i].Value ? YesNoType.Yes : YesNoType.No;
            }

        }
    }
}
