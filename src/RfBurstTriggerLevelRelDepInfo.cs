/*
 * Binds the dependency-info base to the "RFBurst Trigger Level Rel" entry with an empty m_sups
 * array, and adds no behaviour of its own.
 */
using BriroDor.InstInterfaces;
using Common.DR;


namespace BriroDor.Measurements
{
	public class RfBurstTriggerLevelRelDepInfo : DataObjDepInfo
	{
		public RfBurstTriggerLevelRelDepInfo(IDataDictionary dict) : base(dict["RFBurst Trigger Level Rel"], dict, m_sups, null)
		{ }
		static System.Type[] m_sups = new System.Type[] { };
	}
}
