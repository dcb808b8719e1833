/*
 * Wraps the boolean parameter stored under "DroopComp" as a dependency node, handing the base
 * class the parameter and the dictionary.
 */
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.EdgeEvm
{
    public class DroopCompDepInfo : DataObjDepInfo
    {
        public DroopCompDepInfo(IDataDictionary data)
            : base((IBooleanParameter)data.SafeGet<IBooleanParameter>("DroopComp"), data)
        {
        }
    }
}
