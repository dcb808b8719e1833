/*
 * Registers the "ComponentCarrierFreqOffsetArray" frequency array as a dependency node. The cast
 * null selects the base constructor that takes a Type list.
 */
using System;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.LteAdvCommon
{
    public class ComponentCarrierFreqOffsetDepInfo : ParameterArrayDepInfo
    {
        public ComponentCarrierFreqOffsetDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IFrequencyParameterArray>("ComponentCarrierFreqOffsetArray"), dict, (Type[])null)
        {
        }
    }
}
