/*
 * Creates the DTMB channel power state parameters. These are a mask selection enum, a view
 * selection enum bound to the CHPower VIEW1 SCPI command, and a mask line on/off flag bound to the
 * mask STATe command. The mode reference and all three parameters are kept in fields.
 */
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;
using BriroDor.Application;



namespace BriroDor.Measurements.ChannelPower
{
    public class DTMBChpStateFactory : StateFactoryBase
    {
        private MeasMode m_measMode;
        private IEnumParameter m_DTMBMask;

        private IEnumParameter m_DTMBViewSwitch;
        private IBooleanParameter m_MaskLineState;

        public DTMBChpStateFactory(MeasMode measMode)
            : base("DTMBChpStateFactory")
        {
            m_measMode = measMode;

            // The mask enum is given a single member here, NonCriticalCase. That member is both
            // its default and its current value. No SCPI command is bound to it in this
            // constructor, and it is saved and recalled normally.
            m_DTMBMask = new EnumParameter<enumDTMBSpecMask>(false, null);
            m_DTMBMask.Key = "DTMB Selected Mask";
            //add default enum obj
            m_DTMBMask.Members.Add(new EnumMemberInfo(enumDTMBSpecMask.NonCriticalCase, "NonCriticalCase", "NonCriticalCase", 0, true, true));
            m_DTMBMask.DefaultValue = enumDTMBSpecMask.NonCriticalCase;
            m_DTMBMask.Value = m_DTMBMask.DefaultValue;


            m_DTMBMask.SaveRecallType = SaveRecallType.Normal;

            // The key "View Selection" is the one other components look up in the data dictionary
            // to find the current view.
            m_DTMBViewSwitch = new EnumParameter<enumViewSelectDTMB>(
                true,
                null);

            m_DTMBViewSwitch.Key = "View Selection";
            m_DTMBViewSwitch.DefaultValue = enumViewSelectDTMB.RFSpectrum;
            m_DTMBViewSwitch.Value = m_DTMBViewSwitch.DefaultValue;
            m_DTMBViewSwitch.DisabledErrorMessage = "";
            // The view is saved with the Trigger recall type, unlike the Normal and Internal types
            // used for the other two parameters.
            m_DTMBViewSwitch.SaveRecallType = SaveRecallType.Trigger;
            SetScpiCommand(m_DTMBViewSwitch, ":DISPlay:CHPower:VIEW1[:SELect]");

            // Mask line display defaults to on and is saved with the Internal type.
            m_MaskLineState = new BooleanParameter();
            m_MaskLineState.Key = "MaskLineState";
            m_MaskLineState.SaveRecallType = SaveRecallType.Internal;
            m_MaskLineState.DefaultValue = true;
            m_MaskLineState.Value = m_MaskLineState.DefaultValue;
            SetScpiCommand(m_MaskLineState, ":CALCulate:CHPower:MASK:STATe");
        }
    }
}
