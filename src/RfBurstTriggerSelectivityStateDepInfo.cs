/*
 * Binds the dependency-info base to the "RFBurst Trigger Freq Selectivity" entry with an empty
 * m_sups array, and adds no behaviour of its own.
 */
using BriroDor.InstInterfaces;
using Common.DR;

namespace BriroDor.Measurements
{
	public class RfBurstTriggerSelectivityStateDepInfo : DataObjDepInfo
	{
		public RfBurstTriggerSelectivityStateDepInfo(IDataDictionary dict)
			: base(dict["RFBurst Trigger Freq Selectivity"], dict, m_sups, null)
		{ }
		static System.Type[] m_sups = new System.Type[] { };
	}

}
