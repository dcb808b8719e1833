/*
 * Wraps the NumComponentCarriers integer, which the center frequency, RF bandwidth and sub-block
 * nodes name as a superior.
 */
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.NR5GCommon
{
    public class NumberOfComponentCarriersDepInfo : DataObjDepInfo
    {
        public NumberOfComponentCarriersDepInfo(IDataDictionary dict) : base(dict.SafeGet<IIntParameter>("NumComponentCarriers")) { }
    }
}
