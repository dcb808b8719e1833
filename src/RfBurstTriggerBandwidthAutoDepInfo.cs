/*
 * Binds the dependency-info base to the "RFBurst Trigger Bandwidth Auto" entry with an empty
 * m_sups array, and adds no behaviour of its own.
 */
#region
using BriroDor.InstInterfaces;
using Common.DR;

#endregion

namespace BriroDor.Measurements
{
    public class RfBurstTriggerBandwidthAutoDepInfo : DataObjDepInfo
    {
        public RfBurstTriggerBandwidthAutoDepInfo(IDataDictionary dict) : base(dict["RFBurst Trigger Bandwidth Auto"], dict, m_sups, null)
        { }

        static System.Type[] m_sups = new System.Type[] {  };
    }
}
