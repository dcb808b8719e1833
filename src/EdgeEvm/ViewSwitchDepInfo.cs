using System;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.EdgeEvm
{
    /// <summary>
    /// Used to switch display trace.
    /// ViewSwitchDepInfo and ViewSwitchNumDepInfo are a pair, and they are used 
    /// to calculate each other each time when the other is changed.
    /// </summary>
    public class ViewSwitchDepInfo : DataObjDepInfo
    {
        private IEnumParameter m_viewSwitch;
        private IIntParameter m_viewSwitchNum;
        public ViewSwitchDepInfo(IEnumParameter viewSwitch, IIntParameter viewSwitchNum)
            : base(viewSwitch, new Type[] { typeof(ViewSwitchNumDepInfo) })
        {
            m_viewSwitch = viewSwitch;
            m_viewSwitchNum = viewSwitchNum;
        }

        /// <summary>
        /// Derives the enum from the number whenever the number partner changes.
        /// </summary>
        public override void Adjust()
        {
            m_viewSwitch.Value = GetViewSwitch(m_viewSwitchNum.Value);
        }

        /// <summary>
        /// Change between 1 ~ 3
        /// 1 => Polar/Constellation
        /// 2 => I/Q Error 
        /// 3 => Demod Bits
        /// </summary>
        /// <param name="viewSwitchNum"> Display trace </param>
        /// <returns>viewSelect type</returns>
        public static ViewSelectType GetViewSwitch(int viewSwitchNum)
        {
            // Any number outside 1 to 3 falls back to Polar rather than failing.
            switch (viewSwitchNum)
            {
                case 1:
                    return ViewSelectType.Polar;
                case 2:
                    return ViewSelectType.IqError;
                case 3:
                    return ViewSelectType.DemodBits;
                default:
                    return ViewSelectType.Polar;
            }
        }
    }
}
