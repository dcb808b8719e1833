/*
 * Wraps the MeasureCarrier parameter array, passing the dictionary to the base but no superior
 * list and no Adjust override.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.NR5GCommon
{
    public class MultiCarrierArrayDepInfo : ParameterArrayDepInfo
    {
        public MultiCarrierArrayDepInfo(IDataDictionary dict) : base(dict.SafeGet<IParameterArray>("MeasureCarrier"), dict)
        {
        }  
    }
}
