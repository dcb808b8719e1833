/*
 * Keeps the enum view selection and its integer counterpart in step. Each DepInfo names the
 * other's type as its superior: one maps the number 2 to the carrier information view and any
 * other number to the result trace, and the other copies the enum's integer value into the number.
 */
using System;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.Common;
using BriroDor.Utils;
using Keysight.SA.Data;
using BriroDor.MAC;
using BriroDor.Measurements.Acpr;
using Common.DR;

namespace BriroDor.Measurements
{
	#region dep info

	#region MsrAcpViewSwitchDepInfo
	internal class MsrAcpViewSwitchDepInfo : DataObjDepInfo
	{
		public MsrAcpViewSwitchDepInfo(IDataDictionary dic)
			: base(dic.SafeGet<IEnumParameter>("MsrAcprViewSelection"), dic, new Type[] { typeof(MsrAcpViewSwitchNselDepInfo) })
		{
		}

		public override void Adjust()
		{
			IEnumParameter viewSelection = _data.SafeGet<IEnumParameter>("MsrAcprViewSelection");
			IIntParameter viewNitCorrectSelection = _data.SafeGet<IIntParameter>("MsrAcprViewNumSelection");
			int numSelection = viewNitCorrectSelection.Value;
			// Values other than 2, including 1, fall back to the result trace view.
			switch (numSelection)
			{
				case 1:
				default:
					viewSelection.Value = ViewSelection.ResultTrace;
					break;
				case 2:
					viewSelection.Value = ViewSelection.CarrierInformation;
					break;
			}
		}
	}
	#endregion

	#region MsrAcpViewSwitchNselDepInfo
	internal class MsrAcpViewSwitchNselDepInfo : DataObjDepInfo
	{
		public MsrAcpViewSwitchNselDepInfo(IDataDictionary dic)
			: base(dic.SafeGet<IIntParameter>("MsrAcprViewNumSelection"), dic, new Type[] { typeof(MsrAcpViewSwitchDepInfo) })
		{
		}

		public override void Adjust()
		{
			IEnumParameter viewSelection = _data.SafeGet<IEnumParameter>("MsrAcprViewSelection");
			IIntParameter viewNitCorrectSelection = _data.SafeGet<IIntParameter>("MsrAcprViewNumSelection");
			viewNitCorrectSelection.Value = (int)viewSelection.Value;
		}
	}
	#endregion
	#endregion
}
