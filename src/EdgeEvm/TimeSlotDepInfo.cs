/*
 * Wraps the integer parameter stored under "TimeSlot" as a dependency node, handing the base class
 * the parameter and dictionary.
 */
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.EdgeEvm
{
    public class TimeSlotDepInfo : DataObjDepInfo
    {
        public TimeSlotDepInfo(IDataDictionary data)
            : base((IIntParameter)data.SafeGet<IIntParameter>("TimeSlot"), data)
        {
        }
    }
}
