/*
 * Keeps the selected carrier result from exceeding the number of component carriers. It is bound
 * to CarrierResult, runs after the component carrier count dependency, and applies the same clip
 * both on first change and on each adjustment.
 */
using System;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.Application;
using BriroDor.Measurements;//MeasMode, InsertVsaParameters
using BriroDor.Graph;
using Agilent.SAPhysics;
using BriroDor.InstInterfaces;


namespace BriroDor.Measurements.ChannelPower
{
    internal class LteAdvChpCarrierResultDepInfo : DataObjDepInfo
    {
        public LteAdvChpCarrierResultDepInfo(IDataDictionary dic)
            : base(dic.SafeGet<IIntParameter>("CarrierResult"), dic, new  Type[]{ typeof(LteAdvCommon.NumberOfComponentCarriersDepInfo)
            }) //End of LteAdvChpCarrierResultDepInfo
        {
        }

        public override void FirstChange()
        {
            ClipCarrierResults();
        }

        public override void Adjust()
        {
            ClipCarrierResults();
        }

        private void ClipCarrierResults()
        {
            IIntParameter carrierResultParam = _data.SafeGet<IIntParameter>("CarrierResult");
            IIntParameter numOfCarriersParam = _data.SafeGet<IIntParameter>("NumComponentCarriers");
            // The value is only ever lowered: CarrierResult 4 with 2 carriers becomes 2, while 1
            // or 2 is left untouched.
            if (carrierResultParam.Value > numOfCarriersParam.Value)
                carrierResultParam.Value = numOfCarriersParam.Value;
        }

    } //End of class LteAdvChpCarrierResultDepInfo
}
