/*
 * Two parameter bindings with no logic of their own: GateDelayCompensation as an enum parameter
 * and GateViewStartTime as a time parameter, each handed to the base class.
 */
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    public class GateDelayCompensationDepInfo : DataObjDepInfo
    {
        public GateDelayCompensationDepInfo(IDataDictionary dict)
            : base(dict.SafeGet("GateDelayCompensation") as IEnumParameter)
        {
        }
    }
    public class GateViewStartTimeDepInfo : DataObjDepInfo
    {
        public GateViewStartTimeDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<ITimeParameter>("GateViewStartTime"))
        {
        }
    }
}
