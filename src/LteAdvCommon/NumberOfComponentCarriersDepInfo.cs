/*
 * Registers the "NumComponentCarriers" integer as the dependency node that carrier-indexed infos
 * here name as their superior.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.LteAdvCommon
{
    public class NumberOfComponentCarriersDepInfo : DataObjDepInfo
    {
        public NumberOfComponentCarriersDepInfo(IDataDictionary dict) :
            base(dict.SafeGet<IIntParameter>("NumComponentCarriers"))
        {
        }
    }
}
