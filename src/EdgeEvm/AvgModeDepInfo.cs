/*
 * Wraps the enum parameter stored under "Average Mode" as a dependency node, handing the base
 * class the parameter and dictionary.
 */
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.EdgeEvm
{
    public class AvgModeDepInfo : DataObjDepInfo
    {
        public AvgModeDepInfo(IDataDictionary data)
            : base((IEnumParameter)data.SafeGet<IEnumParameter>("Average Mode"), data)
        {
        }
    }
}
