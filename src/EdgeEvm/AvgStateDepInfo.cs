/*
 * Wraps the boolean parameter stored under "Average State" as a dependency node, handing the base
 * class the parameter and the dictionary.
 */
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.EdgeEvm
{
    public class AvgStateDepInfo : DataObjDepInfo
    {
        public AvgStateDepInfo(IDataDictionary data)
            : base((IBooleanParameter)data.SafeGet<IBooleanParameter>("Average State"), data)
        {
        }
    }
}
