/*
 * Binds the boolean GateHoldoffAuto parameter into the dependency system with no behaviour of its
 * own; GateHoldoffDepInfo reads this same flag.
 */
using Common.DR;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using BriroDor.GPSA;
using Agilent.SAPhysics;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    public class GateHoldoffAutoDepInfo : DataObjDepInfo
    {
        public GateHoldoffAutoDepInfo(IDataDictionary dict): base(dict.SafeGet("GateHoldoffAuto") as IBooleanParameter)
        {
        }                    
    }
}
