/*
 * Wraps a list parameter as a dependency object and adds a settable integer ID, which is only
 * stored and returned here.
 */
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.PowerStep
{
    public class TraceBaseDepInfo : DataObjDepInfo
    {
        public TraceBaseDepInfo(IListParameter theTrace, BriroDor.InstInterfaces.IDataDictionary data)
			: base(theTrace, data)
		{
		}

        public int ID
        {
            get { return m_ID; }
            set { m_ID = value; }
        }

        protected int m_ID;
    }
}
