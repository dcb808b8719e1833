/*
 * Abstract base that writes a subclass's component carrier count into entries 0 and 1 of the ACP
 * carrier-count array. It then caps the CarrierIndex array at that same count.
 */
using System;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Common.DR;

namespace BriroDor.Measurements.Acpr
{
    public abstract class McAcprNumOfCarriersDepInfo : ParameterArrayDepInfo
    {
        protected abstract IIntParameter NumComponentCarriers { get; }

        public McAcprNumOfCarriersDepInfo(IDataDictionary data, Type[] superiours)
           : base(data.SafeGet<IIntParameterArray>("AcpNumberOfCarriers"), data, superiours)
        { }

        public override void Adjust()
        {
            IIntParameterArray numCarriers = (_externalObj as IIntParameterArray);

            numCarriers[0].Value = numCarriers[1].Value = NumComponentCarriers.Value;

            IIntParameterArray carrierIndexArray = _data.SafeGet<IIntParameterArray>("CarrierIndex");
            // Example: 4 carriers set both entries to 4 and the CarrierIndex maximum to 4.
            carrierIndexArray.MaximumValue = NumComponentCarriers.Value;
        }
    }
}
