using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.Application;

namespace BriroDor.Measurements.IFMonitorSpectrum
{
    /// <summary>
    /// This dependency info adjusts related parameters for mechanical attenuation
    /// </summary>
    public class MechAttenDepInfo : DataObjDepInfo
    {
        /// <summary>
        ///  The minimum attenuator level is defaulted to 10 dB, On software allows user to set attenuation less than 10dB
        /// </summary>
        private IBooleanParameter m_autorangeMinAten;
        /// <summary>
        /// mechanical attenuation parameter.
        /// </summary>
        private IRelativeAmplitudeParameter m_atten;
        /// <summary>
        /// Holds the overload state and attenuation counter that FirstChange reads and resets.
        /// </summary>
        private MonitorSpectrumMeasurement m_meas;

        public MechAttenDepInfo(IDataDictionary data, IMeasurement meas) : base(data.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten"))
        {
            m_autorangeMinAten = data.SafeGet<IBooleanParameter>(Names.AutoRangeAttenProtection);
            m_atten = data.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten");
            m_meas = (MonitorSpectrumMeasurement)meas;
        }

        /// <summary>
        /// The method to adjust dependent object
        /// </summary>
        public override void FirstChange()
        {
            const double minAttenLevel = 10;
            // The 10 dB floor applies only while the protection flag is set; with it cleared,
            // lower attenuation is kept.
            if (m_atten.Value < minAttenLevel && m_autorangeMinAten.Value)
            {
                m_atten.Value = minAttenLevel;
            }
            //Reset counter when mech atten is manually changed.
            if (!m_meas.IsMacOverload)
            {
                // The counter is reset only for changes not made while an overload is flagged, so
                // overload-driven attenuation steps keep their count.
                m_meas.AttenCounter = 0;
            }
        }
    }
}
