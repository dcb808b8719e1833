/*
 * Derives the integer LPS_ViewTypeNum from the current ViewSelect member, the reverse of
 * DepInfoViewType. Each of the two names the other as superior.
 */
using System;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using SAMParameterNameString = BriroDor.MAC.ParameterNameString;
using SAType = BriroDor.Types;

namespace BriroDor.Measurements.ListPowerStep
{
    using SAMParameterNameString = BriroDor.MAC.ParameterNameString;
	public class DepInfoViewTypeNum : global::Common.DR.DataObjDepInfo
	{

		public DepInfoViewTypeNum( IDataDictionary dic )
			: base( (IParameter)dic["LPS_ViewTypeNum"], dic, new Type[] { typeof(DepInfoViewType) } )
		{
		}

		public override void Adjust()
		{
			var viewSelect = _data.SafeGet<IEnumParameter>(SAMParameterNameString.ViewSelect);
			var viewTypeNum = _data.SafeGet<IIntParameter>("LPS_ViewTypeNum");

			// The member's 0-based Order plus one gives the number. Example: Order 2 stores 3.
			viewTypeNum.Value = viewSelect.GetEnumMemberInfo((Enum)viewSelect.Value).Order+1;
		}

		

	}

}
