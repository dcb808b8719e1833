/*
 * Keeps the view selection enum valid for the current radio standard and in step with the view
 * number. Adjust copies the number into the enum by finding the member whose Order equals it.
 * FirstChange and Adjust then both run DoViewSwitch, which replaces any view the standard does not
 * offer and posts an error message for each replacement. ViewNumDepInfo does the same from the
 * number side, and each class lists the other among its superiors.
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
	/// Summary description for ViewEnumDepInfo.
	/// </summary>
	public class ViewEnumDepInfo :DataObjDepInfo
	{
		private IIntParameter m_viewSwitchNum;
		private IEnumParameter m_viewSwitch;
		private IEnumParameter m_radioStd;
		private IMessageService m_messageService;

		public ViewEnumDepInfo(IEnumParameter viewSwitch, IIntParameter viewSwitchNum, IMessageService messageService, IDataDictionary data)
			:base(viewSwitch as IParameter, data, superiors)
		{
			m_viewSwitchNum = viewSwitchNum;
			m_viewSwitch = viewSwitch;
			m_messageService = messageService;
		}

		public override void FirstChange()
		{
			DoViewSwitch();
		}

		public override void Adjust()
		{
			// If no member's Order matches the number, the enum keeps its current value and only
			// the standard checks run.
			EnumMemberInfo[] enumMemberInfo = m_viewSwitch.Members.GetEnumMemberInfo();
			foreach(EnumMemberInfo emi in enumMemberInfo)
			{
				if(emi.Order == m_viewSwitchNum.Value)
				{
					m_viewSwitch.Value = emi.EnumValue;
					break;
				}
			}

			DoViewSwitch();
		}

		/// <summary>
		/// The checks run in a fixed order, and each sees any replacement made before it. The
		/// replacement targets IQERROR, OFDM and POLAR are never removed by a later check, so one
		/// call changes the view at most once. Example: under 11b, the OFDM view becomes IQERROR
		/// and passes every test after that.
		/// </summary>
		private void DoViewSwitch()
		{
			// The radio standard is fetched from the dictionary on every call rather than kept
			// from construction.
			m_radioStd = _data.SafeGet<IEnumParameter>("WLANRadioStd");
			// Radio Std is 11b
			if((BriroDor.Types.WLANRadioStandard)m_radioStd.Value == BriroDor.Types.WLANRadioStandard.Standard11b)
			{
				if((ViewSelect)m_viewSwitch.Value == ViewSelect.OFDM)
				{
					m_viewSwitch.Value = ViewSelect.IQERROR;
					// Every replacement in this method posts its message with the same status
					// number and changes only the view, never the standard.
					m_messageService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.MinusTwoHundredTwentyOne, "OFDM EVM is not available for current Radio Setting");
				}

				if((ViewSelect)m_viewSwitch.Value == ViewSelect.PFERror)
				{
					m_viewSwitch.Value = ViewSelect.IQERROR;
					m_messageService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.MinusTwoHundredTwentyOne, "Preamble Freq Error is not available for current Radio Setting");
				}

			}
				// Radio Std is not 11b
			else 
			{
				// Every standard other than 11b drops IQERROR in favor of OFDM, so the 11a/g block
				// below never sees IQERROR.
				if((ViewSelect)m_viewSwitch.Value == ViewSelect.IQERROR)
				{
					m_viewSwitch.Value = ViewSelect.OFDM;
					m_messageService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.MinusTwoHundredTwentyOne, "I/Q Error is not available for current Radio Setting");
				}
			}


			// In 11a/g OFDM mode or in 11b
			if(Utilities.Is11ag_OFDM(m_radioStd) || 
				(BriroDor.Types.WLANRadioStandard)m_radioStd.Value == BriroDor.Types.WLANRadioStandard.Standard11b)
			{
				
				if((ViewSelect)m_viewSwitch.Value == ViewSelect.BurstInfo)
				{
					m_viewSwitch.Value = ViewSelect.POLAR;
					m_messageService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.MinusTwoHundredTwentyOne, "Burst Info is not available for current Radio Setting");
				}

				if((ViewSelect)m_viewSwitch.Value == ViewSelect.IQIMpair)
				{
					m_viewSwitch.Value = ViewSelect.POLAR;
					m_messageService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.MinusTwoHundredTwentyOne, "IQ Impairment is not available for current Radio Setting");
				}

			}

			// In 802.11af mode
			if(Utilities.Is11af(m_radioStd))
			{
				if((ViewSelect)m_viewSwitch.Value == ViewSelect.PFERror)
				{
					m_viewSwitch.Value = ViewSelect.POLAR;
					m_messageService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.MinusTwoHundredTwentyOne, "Preamble Freq Error is not available for current Radio Setting");
				}

				if((ViewSelect)m_viewSwitch.Value == ViewSelect.IQIMpair)
				{
					m_viewSwitch.Value = ViewSelect.POLAR;
					m_messageService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.MinusTwoHundredTwentyOne, "IQ Impairment is not available for current Radio Setting");
				}
			}

			// The two views guarded here stay selectable only when the standard passes
			// Utilities.Is11ax; otherwise they fall back to POLAR.
			if(!Utilities.Is11ax(m_radioStd))
			{
				if((ViewSelect)m_viewSwitch.Value == ViewSelect.USERinfo)
				{
					m_viewSwitch.Value = ViewSelect.POLAR;
					m_messageService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.MinusTwoHundredTwentyOne, "User Info Summary is not available for current Radio Setting");
				}

				if((ViewSelect)m_viewSwitch.Value == ViewSelect.UTERror)
				{
					m_viewSwitch.Value = ViewSelect.POLAR;
					m_messageService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.MinusTwoHundredTwentyOne, "Unused Tone Error is not available for current Radio Setting");
				}
			}
		}

		/// <summary>
		/// Lists the radio standard class and ViewNumDepInfo, the class that keeps the view number,
		/// as superiors.
		/// </summary>
		static System.Type[] superiors = new System.Type[]
		{
			typeof(WlanModeSetupRadioStdDepInfo),
			typeof(ViewNumDepInfo)
		};
	}
}
