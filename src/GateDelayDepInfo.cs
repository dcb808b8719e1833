/*
 * Binds the GateDelay parameter into the dependency graph with no adjustment logic of its own.
 * Superiors are none by default or supplied by the caller.
 */
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements
{
    public class GateDelayDepInfo : DataObjDepInfo
    {
        private static string[] m_sups = new string[0];
        public GateDelayDepInfo(IDataDictionary dict) : base(dict.SafeGet<IParameter>("GateDelay"), m_sups) { }
        public GateDelayDepInfo(IDataDictionary dict, string[] superiors) : base(dict.SafeGet<IParameter>("GateDelay"), superiors) { }
        public override void Adjust()
        {
        }
         
    }
}
