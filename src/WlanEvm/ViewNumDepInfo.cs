/*
 * Keeps the integer view number valid for the radio standard and in step with the view enum.
 * Adjust sets the number to the Order of the enum member equal to the current view. FirstChange
 * and Adjust then both run DoViewNumberSwitch, which replaces disallowed numbers and posts an
 * error message for each. It runs the same sequence of standard checks as ViewEnumDepInfo, on
 * numbers instead of members.
 */
using System;
using Keysight.SA.Data;
using Common.DR;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Application.ResourceCatalog;

namespace BriroDor.Measurements.WlanEvm
{
	/// <summary>
	/// Summary description for ViewNumDepInfo.
	/// </summary>
	public class ViewNumDepInfo : DataObjDepInfo
	{
		private IIntParameter m_viewSwitchNum;
		private IEnumParameter m_viewSwitch;
		private IEnumParameter m_radioStd;
		private IMessageService m_messageService;


		public ViewNumDepInfo(IIntParameter viewSwitchNum, IEnumParameter viewSwitch, 
			IMessageService messageService, IDataDictionary data)
			: base(viewSwitchNum, data, superiors)
		{
			m_viewSwitchNum = viewSwitchNum;
			m_viewSwitch = viewSwitch;
			m_messageService = messageService;
		}

		public override void FirstChange()
		{
			DoViewNumberSwitch();
		}

		public override void Adjust()
		{
			// Members are compared with Equals against the current enum value. If none matches,
			// the number is left as it is before the checks run.
			EnumMemberInfo[] enumMemberInfo = m_viewSwitch.Members.GetEnumMemberInfo();
			foreach(EnumMemberInfo emi in enumMemberInfo)
			{
				if(emi.EnumValue.Equals(m_viewSwitch.Value))
				{
					m_viewSwitchNum.Value = emi.Order;
					break;
				}
			}

			DoViewNumberSwitch();
		}

		/// <summary>
		/// The replacement numbers 1, 2 and 3 are never removed by a later check, so one call
		/// changes the number at most once. Example: under 11b, 3 becomes 2, and 2 then passes
		/// every later test.
		/// </summary>
		private void DoViewNumberSwitch()
		{
			m_radioStd = _data.SafeGet<IEnumParameter>("WLANRadioStd");
			// Radio Std is 11b
			if((BriroDor.Types.WLANRadioStandard)m_radioStd.Value == BriroDor.Types.WLANRadioStandard.Standard11b)
			{
				if(m_viewSwitchNum.Value == 3)//OFDMEVM
				{
					m_viewSwitchNum.Value = 2;
					m_messageService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.MinusTwoHundredTwentyOne, "OFDM EVM is not available for current Radio Setting");
				}

				if(m_viewSwitchNum.Value == 7)//PFError
				{
					m_viewSwitchNum.Value = 2;
					m_messageService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.MinusTwoHundredTwentyOne, "Preamble Freq Error is not available for current Radio Setting");
				}

			}
				// Radio Std is not 11b
			else 
			{
				if(m_viewSwitchNum.Value == 2)//IQError
				{
					m_viewSwitchNum.Value = 3;
					m_messageService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.MinusTwoHundredTwentyOne, "I/Q Error is not available for current Radio Setting");
				}
			}


			// In 11a/g OFDM mode or in 11b
			if(Utilities.Is11ag_OFDM(m_radioStd) || 
				(BriroDor.Types.WLANRadioStandard)m_radioStd.Value == BriroDor.Types.WLANRadioStandard.Standard11b)
			{

				// Under 11b or 11a/g OFDM, both 6 and 8 fall back to 1 through this single test
				// and one message.
				if(m_viewSwitchNum.Value == 6//BurstInfo
					|| m_viewSwitchNum.Value == 8)//IQIMpair
				{
					m_viewSwitchNum.Value = 1;
					m_messageService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.MinusTwoHundredTwentyOne, "Burst Info is not available for current Radio Setting");
				}

			}

			// In 802.11af mode
			if(Utilities.Is11af(m_radioStd))
			{
				if(m_viewSwitchNum.Value == 7)//PFError
				{
					m_viewSwitchNum.Value = 1;
					m_messageService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.MinusTwoHundredTwentyOne, "Preamble Freq Error is not available for current Radio Setting");
				}

				if(m_viewSwitchNum.Value == 8)//IQIMpair
				{
					m_viewSwitchNum.Value = 1;
					m_messageService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.MinusTwoHundredTwentyOne, "IQ Impairment is not available for current Radio Setting");
				}
			}

			if(!Utilities.Is11ax(m_radioStd))
			{
				// Numbers 23 and 24 stay only when the standard passes Utilities.Is11ax; otherwise
				// each falls back to 1 with its own message.
				if(m_viewSwitchNum.Value == 23)
				{
					m_viewSwitchNum.Value = 1;
					m_messageService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.MinusTwoHundredTwentyOne, "User Info Summary is not available for current Radio Setting");
				}

				if(m_viewSwitchNum.Value == 24)
				{
					m_viewSwitchNum.Value = 1;
					m_messageService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.MinusTwoHundredTwentyOne, "Unused Tone Error is not available for current Radio Setting");
				}
			}
		}

		/// <summary>
		/// Lists the radio standard class and ViewEnumDepInfo, the class that keeps the enum, as
		/// superiors.
		/// </summary>
		static System.Type[] superiors = new System.Type[] {
			typeof(WlanModeSetupRadioStdDepInfo),
			typeof(ViewEnumDepInfo) };

	}
}
