/*
 * Keeps an enum view switch and its integer index in step. Each class is built on one of the two
 * parameters and names the other class in its base call. Each Adjust copies the partner's value
 * across by matching it against the enum members' Order: ViewEnumDepInfo sets the enum from the
 * number, and ViewNumDepInfo sets the number from the enum.
 */
using System;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    /// <summary>
    /// ViewEnum Dependency Info
    /// </summary>
    public class ViewEnumDepInfo : DataObjDepInfo
    {
        IIntParameter m_ViewSwitchNum = null;
        IEnumParameter m_ViewSwitch = null;
        public ViewEnumDepInfo(IEnumParameter viewSwitch, IIntParameter viewSwitchNum)
            : base(viewSwitch, typeof(ViewNumDepInfo))
        {
            m_ViewSwitchNum = viewSwitchNum;
            m_ViewSwitch = viewSwitch;
        }
        public override void Adjust()
        {
            EnumMemberInfo[] mem = m_ViewSwitch.Members.GetEnumMemberInfo();
            foreach (EnumMemberInfo em in mem)
            {
                // The first member whose Order equals the number wins. If no Order matches, the
                // loop ends without a match and the enum keeps its current value.
                if (em.Order == m_ViewSwitchNum.Value)
                {
                    m_ViewSwitch.Value = em.EnumValue;
                    break;
                }
            }
        }
    }
    /// <summary>
    /// ViewNum Dependency Info
    /// </summary>
    public class ViewNumDepInfo : DataObjDepInfo
    {
        IIntParameter m_ViewSwitchNum = null;
        IEnumParameter m_ViewSwitch = null;
        public ViewNumDepInfo(IIntParameter viewSwitchNum, IEnumParameter viewSwitch)
            : base(viewSwitchNum, typeof(ViewEnumDepInfo))
        {
            m_ViewSwitchNum = viewSwitchNum;
            m_ViewSwitch = viewSwitch;
        }
        public override void Adjust()
        {
            EnumMemberInfo[] mem = m_ViewSwitch.Members.GetEnumMemberInfo();
            foreach (EnumMemberInfo em in mem)
            {
                // The first member whose EnumValue equals the current enum supplies its Order. If
                // nothing matches, the number is left as it is.
                if (em.EnumValue.Equals(m_ViewSwitch.Value))
                {
                    m_ViewSwitchNum.Value = em.Order;
                    break;
                }
            }
        }
    }
}
