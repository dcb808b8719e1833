/*
 * Sets a view number from the current view enum by finding the member whose EnumValue equals the
 * enum's value and copying its Order, the reverse of ViewEnumDepInfo.
 */
using System;
using Keysight.SA.Data;
using BriroDor.Types;
using Common.DR;

namespace BriroDor.Measurements.IbemMeasurement
{
   public class ViewNumDepInfo : DataObjDepInfo
   {
      IIntParameter m_ViewSwitchNum;
      IEnumParameter m_ViewSwitch;
      public ViewNumDepInfo(IIntParameter viewSwitchNum, IEnumParameter viewSwitch)
         : base(viewSwitchNum, typeof(ViewEnumDepInfo))
      {
         m_ViewSwitchNum = viewSwitchNum;
         m_ViewSwitch = viewSwitch;
      }

      public override void Adjust()
      {
         EnumMemberInfo[] members = m_ViewSwitch.Members.GetEnumMemberInfo();
         foreach (EnumMemberInfo member in members)
         {
            // Values are compared with Equals, and when none matches the number is left as it was.
            // Example: a current value whose member has Order 2 sets the number to 2.
            if (member.EnumValue.Equals(m_ViewSwitch.Value))
            {
               m_ViewSwitchNum.Value = member.Order;
               break;
            }
         }
         return;
      }
   }
}
