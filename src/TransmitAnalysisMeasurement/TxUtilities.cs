/*
 * Maps a packet type to the radio standard and LE PHY parameters by the packet's numeric code, and
 * enables the LE PHY parameter only for LE packets. An advisory message is posted when the radio
 * standard ends up different from its value on entry.
 */
using Common.DR;
using Keysight.SA.Data;
using BriroDor.MAC.BTEnums;
using BriroDor.InstInterfaces;

using static BriroDor.Measurements.BtModeStateFactory;
using RadioStd = BriroDor.Measurements.BtModeStateFactory.RadioStd;
using LEPhyEnum = BriroDor.Measurements.BtModeStateFactory.LEPhyEnum;

namespace BriroDor.Measurements.TransmitAnalysisMeasurement
{
	public static class TxUtilities
	{
		public static void SetRadioByPacket(PacketTypeEnum packet, IEnumParameter radio, IEnumParameter LEPhy, IMessageService msg)
		{
			// Captured before any change so the final comparison can tell whether the radio
			// standard moved.
			var preRadio = (RadioStd)radio.Value;
			// The ranges are cumulative: codes up to 0xF are BR, 0x10 through 0x1F are EDR, and
			// anything higher is LE. For example, 0x12 takes the EDR branch.
			if ((int)packet <= 0xF) // BR packet
			{
				ParamSetter.SetIfDifferent(radio, RadioStd.Basic);
				LEPhy.Enabled = false;
			}
			else if ((int)packet <= 0x1F) // EDR packet
			{
				ParamSetter.SetIfDifferent(radio, RadioStd.EDR);
				LEPhy.Enabled = false;
			}
			else // LE packet
			{
				ParamSetter.SetIfDifferent(radio, RadioStd.LowEnergy);
				LEPhy.Enabled = true;

				if (packet == PacketTypeEnum.MED_LE_2M)
				{
					ParamSetter.SetIfDifferent(LEPhy, LEPhyEnum.LE2M);
				}
				else if (packet == PacketTypeEnum.MED_LE_CODED)
				{
					ParamSetter.SetIfDifferent(LEPhy, LEPhyEnum.LECoded);
				}
				else
				{
					// Any LE packet other than the 2M and coded types falls back to LE1M.
					ParamSetter.SetIfDifferent(LEPhy, LEPhyEnum.LE1M);
				}
			}

			// Issue advisory message when the radio standard was changed
			if (preRadio != (RadioStd)radio.Value)
			{
				msg.PostAdvisoryMsg("Radio Standard is automatically changed by the packet type");
			}
		}
	}
}
