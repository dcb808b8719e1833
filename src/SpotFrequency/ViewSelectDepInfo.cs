/*
 * Keeps the view-select enum and its integer counterpart in step, with each entry naming the other
 * as its superior. The enum entry maps 1 to graphs and any other number to table, and the number
 * entry casts the enum to int.
 */
using DataObjDepInfo = Common.DR.DataObjDepInfo;
using BriroDor.MacUtilities;
using BriroDor.PlatformDatabase;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.SpotFrequency
{
    public class ViewSelectEnumDepInfo : DataObjDepInfo
    {
        private IEnumParameter m_viewSelectEnum;
        private IIntParameter m_viewSelectNum;

        public ViewSelectEnumDepInfo(IEnumParameter viewSelectEnum, IIntParameter viewSelectNum)
            :base(viewSelectEnum, typeof(ViewSelectNumDepInfo))
        {
            m_viewSelectEnum = viewSelectEnum;
            m_viewSelectNum = viewSelectNum;
        }

        public override void Adjust()
        {
            // Zero, negative or any number other than 1 selects table.
            if (m_viewSelectNum.Value == 1)
                m_viewSelectEnum.Value = ViewSelect.Graphs;
            else
                m_viewSelectEnum.Value = ViewSelect.Table;
        }
    }

    public class ViewSelectNumDepInfo : DataObjDepInfo
    {
        private IIntParameter m_viewSelectNum;
        private IEnumParameter m_viewSelectEnum;

        public ViewSelectNumDepInfo(IIntParameter viewSelectNum, IEnumParameter viewSelectEnum)
            : base(viewSelectNum, typeof(ViewSelectEnumDepInfo))
        {
            m_viewSelectNum = viewSelectNum;
            m_viewSelectEnum = viewSelectEnum;
        }

        public override void Adjust()
        {
                // The round trip holds only while ViewSelect.Graphs casts to 1; otherwise
                // selecting graphs would write a number that maps back to table.
                m_viewSelectNum.Value = (int)m_viewSelectEnum.Value;
        }
    }
}
