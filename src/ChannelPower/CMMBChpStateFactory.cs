/*
 * Builds two CMMB channel power parameters and keeps the measurement mode it receives. The view
 * selection enum defaults to the RF spectrum view, is bound to the
 * ":DISPlay:CHPower:VIEW1[:SELect]" SCPI command and uses the RECALL category. The useful signal
 * bandwidth frequency parameter defaults to 8 MHz, uses the SAVE_RECALL category and gets no SCPI
 * command in this class.
 */
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;
using Xsa.Measurement.Core;

namespace BriroDor.Measurements.ChannelPower
{
    public class CMMBChpStateFactory : StateFactoryBase
    {
        MeasMode m_measMode;   
        IEnumParameter m_CMMBViewSwitch;
        IFrequencyParameter m_CMMBUsefulSignalBW;
 
        public CMMBChpStateFactory(MeasMode measMode)
            : base("CMMBChpStateFactory")
        {
            m_measMode = measMode;

            // The two constructor arguments, true and null, are passed through unchanged.
            m_CMMBViewSwitch = new EnumParameter<enumViewSelectCMMB>(
                true,
                null);
            m_CMMBViewSwitch.Key = "View Selection";
            m_CMMBViewSwitch.DefaultValue = enumViewSelectCMMB.RFSpectrum;
            // Value starts at the default, so a new factory and a preset one agree.
            m_CMMBViewSwitch.Value = m_CMMBViewSwitch.DefaultValue;
            m_CMMBViewSwitch.DisabledErrorMessage = string.Empty;
            m_CMMBViewSwitch.SaveRecallType = RecallCategory.RECALL;
            SetScpiCommand(m_CMMBViewSwitch, ":DISPlay:CHPower:VIEW1[:SELect]");

            m_CMMBUsefulSignalBW = new FrequencyParameter();
            m_CMMBUsefulSignalBW.Key = "CMMBUsefulSignalBW";
            m_CMMBUsefulSignalBW.FormatString = "{0:A5}Hz";
            // 8000000 is 8 MHz, shown through the "{0:A5}Hz" format.
            m_CMMBUsefulSignalBW.DefaultValue = 8000000;
            m_CMMBUsefulSignalBW.Value = m_CMMBUsefulSignalBW.DefaultValue;
            m_CMMBUsefulSignalBW.AllowReentrantCalls = true;
            // Step keys and the knob use different providers; the knob provider gets the argument
            // 3.
            m_CMMBUsefulSignalBW.StepProvider = new ThreePPDStepProvider();
            m_CMMBUsefulSignalBW.RpgProvider = new DigitStepProvider(3);
            m_CMMBUsefulSignalBW.SaveRecallType = RecallCategory.SAVE_RECALL;
        }
    }

}
