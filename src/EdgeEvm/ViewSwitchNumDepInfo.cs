/*
 * Keeps the integer view-switch number in step with the view-select enum, working as the
 * counterpart of ViewSwitchDepInfo. Each of the two nodes lists the other as its superior. When
 * the enum changes, Adjust maps it to 1, 2 or 3 and writes that number back.
 */
using System;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.EdgeEvm
{
    /// <summary>
    /// ViewSwitchDepInfo and ViewSwitchNumDepInfo are a pair to calculate each other.
    /// </summary>
    public class ViewSwitchNumDepInfo : DataObjDepInfo
    {
        private IEnumParameter m_viewSwitch;
        private IIntParameter m_viewSwitchNum;
        /// <summary>
        /// The superior array makes a change to the enum node drive this node's Adjust.
        /// </summary>
        public ViewSwitchNumDepInfo(IEnumParameter viewSwitch, IIntParameter viewSwitchNum)
            : base(viewSwitchNum, new Type[] { typeof(ViewSwitchDepInfo) })
        {
            m_viewSwitch = viewSwitch;
            m_viewSwitchNum = viewSwitchNum;
        }

        public override void Adjust()
        {
            m_viewSwitchNum.Value = GetViewSwitchNum((ViewSelectType)m_viewSwitch.Value);
        }

        /// <summary>
        /// Change between 1 ~ 3
        /// 1 => Polar/Constellation
        /// 2 => I/Q Error or Quad
        /// 3 => Demod Bits
        /// </summary>
        /// <param name="viewSelect"> Display trace type </param>
        /// <returns>viewSwitchNum</returns>
        public static int GetViewSwitchNum(ViewSelectType viewSelect)
        {
            // The mapping is many-to-one: Constellation gives 1 and Quad gives 2, and
            // GetViewSwitch turns those numbers into Polar and IqError, so a round trip that
            // starts at Constellation ends at Polar. Any unlisted value gives 1.
            switch (viewSelect)
            {
                case ViewSelectType.Polar:
                    return 1;
                case ViewSelectType.Constellation:
                    return 1;
                case ViewSelectType.IqError:
                    return 2;
                case ViewSelectType.Quad:
                    return 2;
                case ViewSelectType.DemodBits:
                    return 3;
                default:
                    return 1;
            }
        }
    }
}
