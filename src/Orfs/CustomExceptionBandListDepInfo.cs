/*
 * Raises a settings-conflict warning when the custom exception band list holds more entries than
 * the active carriers allow. FirstChange and Adjust both run one shared check. It reads the
 * carrier count, carrier-present flags, BTS class and the list itself from the shared data
 * dictionary. The list is never changed here; an oversize list is only reported.
 */
using System;

using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Orfs
{
	/// <summary>
	///  CustomExceptionBandListDepInfo for Gsm Orfs.
	/// </summary>
	public class CustomExceptionBandListDepInfo : DataObjDepInfo
	{
		private IDataDictionary _dic;
		private IMessageService _messageService;

		/// <summary>
		/// CustomExceptionBandListDepInfo Advisor
		/// </summary>
		public CustomExceptionBandListDepInfo(IDataDictionary dict, IMessageService messageService)
			: base(dict.SafeGet<IListParameter>("CustomExceptionBandList"), m_superiors)
		{
			_dic = dict;
			_messageService = messageService;
		}

		/// <summary>
		/// The first change.
		/// </summary>
		public override void FirstChange()
		{
			CheckMaxNumOfExceptionBands();
		}

		/// <summary>
		/// Adjust.
		/// </summary>
		public override void Adjust()
		{
			CheckMaxNumOfExceptionBands();
		}

		/// <summary>
		/// The check is skipped when the list is absent, the BTS class is large or no carrier is
		/// active. Otherwise the limit comes from the active carrier count. A 10-entry list against
		/// a limit of 8 posts one warning naming 8, while an 8-entry list posts nothing because the
		/// comparison is strictly greater.
		/// </summary>
		private void CheckMaxNumOfExceptionBands()
		{
			IIntParameter numberOfCarriers = _dic.SafeGet<IIntParameter>("NumOfCarriers");
			IEnumParameterArray carrierPwrPresentArray = _dic.SafeGet<IEnumParameterArray>("CarrierPwrPresentArray");
			IEnumParameter btsClassParam = _dic.SafeGet<IEnumParameter>("BtsClass");
			IListParameter exceptionBandListParam = _dic.SafeGet<IListParameter>("CustomExceptionBandList");
			if (exceptionBandListParam == null)
			{
				return;
			}

			int activeCarrier =
				GsmCommonUtilities.GetNumOfActiveCarriers(carrierPwrPresentArray, numberOfCarriers);
			if (((GsmBtsClass) btsClassParam.Value) == GsmBtsClass.LargeBTS || (activeCarrier < 1))
			{
				return;
			}

			int maxNumOfExceptionBands = GsmCommonUtilities.GetMaxNumOfExceptionBands(activeCarrier);

			if (exceptionBandListParam.Value.Length > maxNumOfExceptionBands)
			{
				string msg = string.Format("Clipped to the Max value {0}", maxNumOfExceptionBands);
				_messageService.PostWarningMsg(ScpiStatusNumber.SettingsConflict, msg);
			}
		}

		/// <summary>
		/// Passed to the base constructor as the superiors of this dependency. As a static
		/// initializer it is set before any instance constructor runs, so the base(...) call never
		/// receives null.
		/// </summary>
		private static Type[] m_superiors =
				{
					typeof(GsmNumOfCarriersDepInfo),
					typeof(GsmBtsClassDepInfo),
					typeof(GsmCarrierPwrPresentArrayDepInfo)
				};
	}
}
