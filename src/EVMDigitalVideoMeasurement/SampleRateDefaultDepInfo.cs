/*
 * Sets the sample rate's allowed range and default from the radio bandwidth selection, declaring
 * RadioBWDepInfo and SampleRateStateDepInfo as superiors. Adjust chooses limits and a default for
 * each of four bandwidth choices, then widens the range when a user-defined bandwidth is positive.
 * FirstChange clears the sample rate state flag after the base handling.
 */
using System;
using Common.DR;
using BriroDor.Data;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Application;

namespace BriroDor.Measurements.EVMDigitalVideoMeasurement
{
    public class SampleRateDefaultDepInfo : DataObjDepInfo
    {
        private IFrequencyParameter m_sampleRate;
        private IEnumParameter m_radioBW;
        private IBooleanParameter m_sampleRateState;
        private IFrequencyParameter m_userDefineBW;
        
        public SampleRateDefaultDepInfo(IDataDictionary data) :
            base(data.SafeGet<IFrequencyParameter>("SampleRate"), data, m_superiors)
        {
            m_sampleRate = data.SafeGet<IFrequencyParameter>("SampleRate");
            m_radioBW = data.SafeGet<IEnumParameter>("Radio BW");
            m_sampleRateState = data.SafeGet<IBooleanParameter>("SampleRateState");
            m_userDefineBW = data.SafeGet<IFrequencyParameter>("UserDefineBW");
        }

        public override void FirstChange()
        {
            base.FirstChange();
            m_sampleRateState.Value = false;
        }

        public override void Adjust()
        {
            // A Radio BW value matching none of the four cases leaves range and value as they
            // were, but the user-defined check below still applies.
            switch ((StateFactoryDigitalVideoModeSetup.enumRadioBW)m_radioBW.Value)
            {
                case StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_5:
                    // Limit writes are ordered so the minimum never exceeds the maximum: if the
                    // old minimum is above the new 7 MHz maximum (ceiling of 6.29), the minimum
                    // drops to 5 MHz (floor of 5.14) first, otherwise the maximum is set first.
                    if (m_sampleRate.MinValue > Math.Ceiling(6.2857142857142865) * 1e6)
                    {
                        m_sampleRate.MinValue = Math.Floor(5.142857142857143) * 1e6;
                        m_sampleRate.MaxValue = Math.Ceiling(6.2857142857142865) * 1e6;
                    }
                    else
                    {
                        m_sampleRate.MaxValue = Math.Ceiling(6.2857142857142865) * 1e6;
                        m_sampleRate.MinValue = Math.Floor(5.142857142857143) * 1e6;
                    }
                    // Assigned after both limits so the default, about 5.714 MHz, falls inside the
                    // new 5 to 7 MHz range.
                    m_sampleRate.Value = 5.714285714285715 * 1e6;
                    break;
                case StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_6:
                    // Same pattern, giving 6 to 8 MHz with a default near 6.857 MHz.
                    if (m_sampleRate.MinValue > Math.Ceiling(7.542857142857143) * 1e6)
                    {
                        m_sampleRate.MinValue = Math.Floor(6.171428571428571) * 1e6;
                        m_sampleRate.MaxValue = Math.Ceiling(7.542857142857143) * 1e6;
                    }
                    else
                    {
                        m_sampleRate.MaxValue = Math.Ceiling(7.542857142857143) * 1e6;
                        m_sampleRate.MinValue = Math.Floor(6.171428571428571) * 1e6;
                    }
                    m_sampleRate.Value = 6.857142857142857 * 1e6;
                    break;
                case StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_7:
                    // Same pattern, giving 7 to 9 MHz with a default of 8 MHz.
                    if (m_sampleRate.MinValue > Math.Ceiling(8.8) * 1e6)
                    {
                        m_sampleRate.MinValue = Math.Floor(7.2) * 1e6;
                        m_sampleRate.MaxValue = Math.Ceiling(8.8) * 1e6;
                    }
                    else
                    {
                        m_sampleRate.MaxValue = Math.Ceiling(8.8) * 1e6;
                        m_sampleRate.MinValue = Math.Floor(7.2) * 1e6;
                    }
                    m_sampleRate.Value = 8 * 1e6;
                    break;
                case StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_8:
                    // Same pattern, giving 8 to 11 MHz with a default near 9.143 MHz.
                    if (m_sampleRate.MinValue > Math.Ceiling(10.057142857142857) * 1e6)
                    {
                        m_sampleRate.MinValue = Math.Floor(8.228571428571428) * 1e6;
                        m_sampleRate.MaxValue = Math.Ceiling(10.057142857142857) * 1e6;
                    }
                    else
                    {
                        m_sampleRate.MaxValue = Math.Ceiling(10.057142857142857) * 1e6;
                        m_sampleRate.MinValue = Math.Floor(8.228571428571428) * 1e6;
                    }
                    m_sampleRate.Value = 9.142857142857144 * 1e6;
                    break;
            }
            // A positive user-defined bandwidth replaces any limits chosen above with 1000 Hz to
            // 11 MHz, keeping the default already set, which lies inside that span.
            if (m_userDefineBW.Value > 0)
            {
                m_sampleRate.MaxValue = Math.Ceiling(10.057142857142857) * 1e6;
                m_sampleRate.MinValue = 1000;
            }
        }

        private static Type[] m_superiors =
        {
            typeof (RadioBWDepInfo),
            typeof (SampleRateStateDepInfo)
        };
    }
}
