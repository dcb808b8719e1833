/*
 * Keeps the TIM_ViewType enum and the TIM_ViewTypeNum integer in step. Each class names the other
 * as its superior, so a change to either one rewrites the other. The number is the enum member's
 * Order plus one.
 */
using System;
using Common.DR;

using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.EtcTiming.DepInfos
{
    public class ViewTypeDepInfo : DataObjDepInfo
    {
        public ViewTypeDepInfo(IDataDictionary dic)
            : base((IEnumParameter)dic["TIM_ViewType"], dic, new Type[] { typeof(ViewTypeNumDepInfo) })
        {

        }

        public override void Adjust()
        {
            IEnumParameter parameter = (IEnumParameter)_data["TIM_ViewType"];
            IIntParameter parameterNum = (IIntParameter)_data["TIM_ViewTypeNum"];

            // For example, number 2 selects the member whose Order is 1; a number with no matching
            // member leaves the enum unchanged.
            foreach (EnumMemberInfo info in parameter.Members.GetEnumMemberInfo())
            {
                if (parameterNum.Value == ((info.Order) + 1))
                {
                    parameter.Value = info.EnumValue;
                    break;
                }
            }
        }
    }
    public class ViewTypeNumDepInfo : DataObjDepInfo
    {

        public ViewTypeNumDepInfo(IDataDictionary dic)
            : base((IIntParameter)dic["TIM_ViewTypeNum"], dic, new Type[] { typeof(ViewTypeDepInfo) })
        {

        }

        public override void Adjust()
        {
            IEnumParameter parameter = (IEnumParameter)_data["TIM_ViewType"];
            IIntParameter parameterNum = (IIntParameter)_data["TIM_ViewTypeNum"];
            // For example, a current member with Order 0 writes 1.
            parameterNum.Value = parameter.GetEnumMemberInfo((Enum)parameter.Value).Order + 1;
        }
    }
}
