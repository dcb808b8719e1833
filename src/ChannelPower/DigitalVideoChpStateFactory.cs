/*
 * Creates the persistent settings for the digital video channel power measurement and binds each
 * one to a SCPI command. These are the view selection, the selected mask with five named members,
 * and an on/off flag for the mask line. Each parameter gets its default, starts at that default,
 * and is given a save/recall category.
 */
using Agilent.Physics;
using BriroDor.Application;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;

namespace BriroDor.Measurements.ChannelPower
{
	/// <summary>
	/// State factory of the DigitalVideoChp measurement.
	/// </summary>
	public class DigitalVideoChpStateFactory : StateFactoryBase
	{
		private MeasMode m_measMode;
		private IEnumParameter m_ViewSwitch;
		private IEnumParameter m_Mask;
        private IBooleanParameter m_MaskLineState;

        public DigitalVideoChpStateFactory(MeasMode measMode) : base("DigitalVideoChpStateFactory")
        {
            m_measMode = measMode;
            EnumDisplayNameDelegate enumDelegate = null;
            // VA-10149-002 Removing Channel based VSASCPI with the true value
            m_ViewSwitch = new EnumParameter<enumViewSelectDVBTH>(true, enumDelegate);
            m_ViewSwitch.DefaultValue = enumViewSelectDVBTH.RFSpectrum;
            m_ViewSwitch.DisabledErrorMessage = "";
            // "View Selection" is the key under which DTMBChpViewSwitchDepInfo looks up this
            // parameter in the data dictionary.
            m_ViewSwitch.Key = "View Selection";
            m_ViewSwitch.Value = m_ViewSwitch.DefaultValue;
            m_ViewSwitch.SaveRecallType = SaveRecallType.RECALL_SETTING;

            SetScpiCommand(m_ViewSwitch, ":DISPlay:CHPower:VIEW1[:SELect]");

            m_Mask = new EnumParameter<enumSpecMask>(false, enumDelegate);
            m_Mask.Key = "Selected Mask";
            // Each member pairs an enum value with a display name and a four-letter token, at
            // positions 0 to 4.
            m_Mask.Members.Add(new EnumMemberInfo(enumSpecMask.LSecam_Nicam, "LSecam_Nicam", "LSNI", 0, true, true));
            m_Mask.Members.Add(new EnumMemberInfo(enumSpecMask.GPal_Nicam, "GPal_Nicam", "GPNI", 1, true, true));
            m_Mask.Members.Add(new EnumMemberInfo(enumSpecMask.IPal_Nicam, "IPal_Nicam", "IPNI", 2, true, true));
            m_Mask.Members.Add(new EnumMemberInfo(enumSpecMask.GPal_A2, "GPal_A2", "GPA2", 3, true, true));
            m_Mask.Members.Add(new EnumMemberInfo(enumSpecMask.KSecam_KPal, "KSecam_KPal", "KSKP", 4, true, true));
            m_Mask.DefaultValue = enumSpecMask.LSecam_Nicam;
            m_Mask.Value = m_Mask.DefaultValue;
            // This is saved with the settings-and-metadata category, unlike the view and mask-line
            // parameters, which use RECALL_SETTING.
            m_Mask.SaveRecallType = SaveRecallType.SETTINGS_AND_METADATA_FILE;
            SetScpiCommand(m_Mask, ":DISPlay:CHPower:VIEW1:MASK[:SELect]");

            m_MaskLineState = new BooleanParameter();
            m_MaskLineState.Key = "MaskLineState";
            m_MaskLineState.SaveRecallType = SaveRecallType.RECALL_SETTING;
            m_MaskLineState.DefaultValue = true;
            m_MaskLineState.Value = m_MaskLineState.DefaultValue;
            // The mask line starts enabled, since its default and initial value are true.
            SetScpiCommand(m_MaskLineState, ":CALCulate:CHPower:MASK:STATe");
        }
	}
}
