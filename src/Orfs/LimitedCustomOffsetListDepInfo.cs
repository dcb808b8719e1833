/*
 * Posts a settings-conflict warning when the limited custom offset list grows past a fixed limit
 * of 40 entries. FirstChange and Adjust run the same check against the shared dictionary. The
 * check is skipped for a missing list, a large BTS class or no active carriers. The list itself is
 * left unchanged.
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
	///  LimitedCustomOffsetListDepInfo for Gsm Orfs.
	/// </summary>
	public class LimitedCustomOffsetListDepInfo : DataObjDepInfo
	{
		private IDataDictionary _dic;
		private IMessageService _messageService;

		/// <summary>
		/// LimitedCustomOffsetListDepInfo Advisor
		/// </summary>
		public LimitedCustomOffsetListDepInfo(IDataDictionary dict, IMessageService messageService)
			 : base(dict.SafeGet<IListParameter>("LimitedCustomOffsetList"), m_superiors)
		{
			_dic = dict;
			_messageService = messageService;
		}

		/// <summary>
		/// The first change.
		/// </summary>
		public override void FirstChange()
		{
			CheckMaxNumOfSpecialStandardOffsetListItems();
		}

		/// <summary>
		/// Adjust.
		/// </summary>
		public override void Adjust()
		{
			CheckMaxNumOfSpecialStandardOffsetListItems();
		}

		private void CheckMaxNumOfSpecialStandardOffsetListItems()
		{
			IIntParameter NumOfCarriersParam = _dic.SafeGet<IIntParameter>("NumOfCarriers");
			IEnumParameterArray carrPwrPresentArray = _dic.SafeGet<IEnumParameterArray>("CarrierPwrPresentArray");
			IEnumParameter btsClassParam = _dic.SafeGet<IEnumParameter>("BtsClass");
			IListParameter lOrfsJammer = _dic.SafeGet<IListParameter>("LimitedCustomOffsetList");
			if (lOrfsJammer == null)
			{
				return;
			}

			int activeCarrier =
				 GsmCommonUtilities.GetNumOfActiveCarriers(carrPwrPresentArray, NumOfCarriersParam);
			if (((GsmBtsClass)btsClassParam.Value) == GsmBtsClass.LargeBTS || (activeCarrier < 1))
			{
				return;
			}

			// The limit here is fixed, unlike the exception band list, whose limit depends on the
			// active carrier count. A list of 41 entries warns; one of 40 does not.
			int MaxNumOfSpecialStandardOffsets = 40;

			if (lOrfsJammer.Value.Length > MaxNumOfSpecialStandardOffsets)
			{
				string msg = string.Format("Clipped to the Max value {0}", MaxNumOfSpecialStandardOffsets);
				_messageService.PostWarningMsg(ScpiStatusNumber.SettingsConflict, msg);
			}
		}

		/// <summary>
		/// Same superiors as CustomExceptionBandListDepInfo: carrier count, BTS class and
		/// carrier-present flags, the three inputs the check reads.
		/// </summary>
		private static Type[] m_superiors =
				{
					typeof(GsmNumOfCarriersDepInfo),
					typeof(GsmBtsClassDepInfo),
					typeof(GsmCarrierPwrPresentArrayDepInfo)
				};
	}
}
