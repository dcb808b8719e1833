/*
 * Sets the ViewSelect enum from the 1-based integer LPS_ViewTypeNum. It is paired with
 * DepInfoViewTypeNum, and each lists the other as its superior.
 */
using System;
using BriroDor.MAC;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.ListPowerStep
{
	public class DepInfoViewType : global::Common.DR.DataObjDepInfo
	{
		public DepInfoViewType( IDataDictionary dic )
			: base( (IParameter)dic[SAMParameterNameString.ViewSelect], dic, new Type[] { typeof(DepInfoViewTypeNum) } )
		{
		}

		public override void Adjust()
		{
			var viewSelect = _data.SafeGet<IEnumParameter>(SAMParameterNameString.ViewSelect);
			var viewType = _data.SafeGet<IIntParameter>("LPS_ViewTypeNum");

			
			var enumInfos = viewSelect.Members.GetEnumMemberInfo();
			foreach (var enumInfo in enumInfos)
			{
				// The stored number is 1-based, so Order 0 matches 1. If no member matches,
				// ViewSelect keeps its value.
				if (viewType.Value == enumInfo.Order+1)
				{
					viewSelect.Value = enumInfo.EnumValue;
					break;
				}
			}
			
		}
	}
}
