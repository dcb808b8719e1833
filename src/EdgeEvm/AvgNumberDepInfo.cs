/*
 * Wraps the integer parameter stored under "Average Number" as a dependency node, handing the base
 * class the parameter and dictionary.
 */
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.EdgeEvm
{
    public class AvgNumberDepInfo : DataObjDepInfo
    {
        public AvgNumberDepInfo(IDataDictionary data)
            : base((IIntParameter)data.SafeGet<IIntParameter>("Average Number"), data)
        {
        }
    }
}
