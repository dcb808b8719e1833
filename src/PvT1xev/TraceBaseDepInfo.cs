/*
 * Base for trace dependencies: it passes the list parameter to the base and carries an integer ID,
 * which derived classes set through m_ID and callers through the ID property.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.PvT1xev
{
    public class TraceBaseDepInfo : DataObjDepInfo
    {
        public int ID
        {
            get => m_ID;
            set => m_ID = value;
        }

        protected int m_ID;

        public TraceBaseDepInfo(IListParameter theTrace, IDataDictionary data) : base(theTrace, data)
        {
        }
    }
}
