/*
 * Registers the "MeasureCarrier" parameter array as a dependency node, which ActiveCCNumberDepInfo
 * and the IQ restart info list as superiors.
 */
using System;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.LteAdvCommon
{
    public class MultiCarrierArrayDepInfo : ParameterArrayDepInfo
    {
        public MultiCarrierArrayDepInfo(IDataDictionary dict) :
            base(dict.SafeGet<IParameterArray>("MeasureCarrier"), dict, (Type[])null)
        {
        }
    }
}
