/*
 * Builds the initial ISDBT Channel Power parameters in its constructor. The first is a view
 * selection enum that starts on the RF spectrum view and is bound to a SCPI command. The second is
 * a useful signal bandwidth frequency parameter that starts at 6 MHz. The measurement mode passed
 * in is kept in a field.
 */
using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.Measurements;

namespace BriroDor.Measurements.ChannelPower
{
    /// <summary>
    /// Factory to create an initial stack of Measurement Data parameters 
    /// for the ISDBT Channel Power measurement.
    /// </summary>
    public class ISDBTChpStateFactory : StateFactoryBase
    {
        private MeasMode m_measMode;

        private IEnumParameter m_ISDBTViewSwitch;
        private IFrequencyParameter m_ISDBTUsefulSignalBW;

        /// <summary>
        /// Creates a new ISDBTChpStateFactory
        /// </summary>
        public ISDBTChpStateFactory(MeasMode measMode)
        : base("ISDBTChpStateFactory")
        {
            m_measMode = measMode;

            m_ISDBTViewSwitch = new EnumParameter<enumViewSelectISDBT>(true, null);
            m_ISDBTViewSwitch.Key = "View Selection";
            m_ISDBTViewSwitch.DefaultValue = enumViewSelectISDBT.RFSpectrum;
            m_ISDBTViewSwitch.Value = m_ISDBTViewSwitch.DefaultValue;
            m_ISDBTViewSwitch.DisabledErrorMessage = "";
            m_ISDBTViewSwitch.SaveRecallType = SaveRecallType.Measurement;
            // Square brackets follow SCPI notation for an optional keyword, so
            // :DISPlay:CHPower:VIEW1 alone names the same command.
            SetScpiCommand(m_ISDBTViewSwitch, ":DISPlay:CHPower:VIEW1[:SELect]");

            m_ISDBTUsefulSignalBW = new FrequencyParameter();
            m_ISDBTUsefulSignalBW.Key = "ISDBTUsefulSignalBW";
            m_ISDBTUsefulSignalBW.FormatString = "{0:A5}Hz";
            // 6e6 is 6 MHz.
            m_ISDBTUsefulSignalBW.DefaultValue = 6e6;
            m_ISDBTUsefulSignalBW.Value = m_ISDBTUsefulSignalBW.DefaultValue;
            m_ISDBTUsefulSignalBW.AllowReentrantCalls = true;
            // The view switch saves and recalls with the measurement, but this bandwidth saves and
            // recalls as a parameter.
            m_ISDBTUsefulSignalBW.SaveRecallType = SaveRecallType.Parameter;
        }
    }
}
