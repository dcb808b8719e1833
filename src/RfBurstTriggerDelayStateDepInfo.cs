/*
 * Binds the dependency-info base to the "RFBurst Trigger Delay State" entry with an empty m_sups
 * array, and adds no behaviour of its own.
 */
using BriroDor.InstInterfaces;
using Common.DR;

namespace BriroDor.Measurements
{
	public class RfBurstTriggerDelayStateDepInfo : DataObjDepInfo
	{
		public RfBurstTriggerDelayStateDepInfo(IDataDictionary dict)
			: base(dict["RFBurst Trigger Delay State"], dict, m_sups, null)
		{ }
		static System.Type[] m_sups = new System.Type[] { };
	}
}
