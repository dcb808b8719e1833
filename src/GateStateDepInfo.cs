using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements
{
    /// <summary>
    /// GateStateDepInfo
    /// Empty class just to abort broadcast of NotifyDependents.
    /// This is really bad, because it is really a dependent, not just a superior.
    /// Putting only the ESC Gate related classes into this lousy "superior" mode is the
    /// preferred order, because we want to get rid of it as soon as possible....
    /// This is only a temporary.
    /// </summary>
    public class GateStateDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// With no superiors this object never adjusts, and its empty Adjust leaves GateState
        /// unchanged.
        /// </summary>
        private static string[] m_superiors = new string[0];
        public GateStateDepInfo(IDataDictionary dict) : base(dict.SafeGet<IParameter>("GateState"), m_superiors) { }
        public override void Adjust()
        {
        }
    }
}
