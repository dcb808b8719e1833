/*
 * Sets a view enum from a view number by taking the first member whose Order equals the number;
 * ViewNumDepInfo does the reverse, and each names the other as its superior.
 */
using Keysight.SA.Data;
using BriroDor.Types;
using Common.DR;

namespace BriroDor.Measurements.IbemMeasurement
{
   public class ViewEnumDepInfo : DataObjDepInfo
   {
      IIntParameter m_ViewSwitchNum;
      IEnumParameter m_ViewSwitch;

      public ViewEnumDepInfo(IEnumParameter viewSwitch, IIntParameter viewSwitchNum)
         :
         base(viewSwitch, typeof(ViewNumDepInfo))
      {
         m_ViewSwitchNum = viewSwitchNum;
         m_ViewSwitch = viewSwitch;
      }

      public override void Adjust()
      {

         EnumMemberInfo[] members = m_ViewSwitch.Members.GetEnumMemberInfo();
         foreach (EnumMemberInfo member in members)
         {
            // If no member has that order, the enum keeps its current value.
            if (member.Order == m_ViewSwitchNum.Value)
            {
               m_ViewSwitch.Value = member.EnumValue;
               break;
            }
         }
         return;
      }
   }
}
