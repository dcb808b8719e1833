/*
 * Resets the waveform information bandwidth when the Radio BW parameter changes, but only while
 * the measurement named "WAV" is the active one. BW_6 gives 6 MHz, and any other bandwidth gives 8
 * MHz.
 */
using Common.DR;
using BriroDor.Measurements.Waveform;
using Keysight.SA.Data;
using BriroDor.Application;

namespace BriroDor.Measurements.Waveform
{
    public class DTMBWaveformRadioBWDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// The owning measurement, kept so its name and active state can be checked on each change.
        /// </summary>
        private IMeasurement _theMeas;

        private readonly IEnumParameter m_radioBW;
        private readonly IFrequencyParameter m_infoBW;
        
        public DTMBWaveformRadioBWDepInfo(BriroDor.InstInterfaces.IDataDictionary data, IMeasurement meas)
            : base(data.SafeGet<IEnumParameter>("Radio BW"), data)
        {
            _theMeas = meas;
            m_radioBW = data.SafeGet<IEnumParameter>("Radio BW");
            m_infoBW = data.SafeGet<IFrequencyParameter>("WAV_InfoBw");
        }

        /// <summary>
        /// Runs on the first change of Radio BW; for example, a switch to BW_6 makes the
        /// information bandwidth 6 MHz in both its default and its current value.
        /// </summary>
        public override void FirstChange()
        {
            //Don't do a thing if we aren't the active meas
            if (_theMeas.Name != "WAV" || !_theMeas.IsActive)
                return;

            DTMBModeParamStateFactory.enumRadioBW radioBW = (DTMBModeParamStateFactory.enumRadioBW)m_radioBW.Value;
            if (radioBW != DTMBModeParamStateFactory.enumRadioBW.BW_6)
                m_infoBW.DefaultValue = 8E6;
            else
                m_infoBW.DefaultValue = 6E6;
            // Copying the new default into Value makes the change take effect at once, overwriting
            // any bandwidth the user entered.
            m_infoBW.Value = m_infoBW.DefaultValue;

        }
    }
}
