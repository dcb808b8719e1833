/*
 * Keeps the "Center Frequency" parameter in step with the channel number, geography and radio mode
 * when one of the dependency types in sups triggers it. Adjust acts only for the application's
 * current measurement, and does nothing when the input port is DDRAndAnalogI or when
 * SignalInputPortDepInfo started the change. For TX, OBWidth and MONitor it computes the frequency
 * from the rounded channel number. Every other measurement gets a fixed frequency chosen by
 * geography alone. BTChannelNumberDepInfo does the reverse mapping, from frequency to channel.
 */
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.Utils;

using Common.DR;
using System;

using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    public class BTCenterFrequencyDepInfo : DataObjDepInfo
    {
        private IMeasurement m_meas;
        private IFrequencyParameter m_centerFrequency;
        private IDoubleParameter m_channelNum;
        private IEnumParameter m_geography, m_radioStd;
        /// <summary>
        /// BTChannelNumberDepInfo lists this type among its own superiors, so frequency and channel
        /// number are each derived from the other.
        /// </summary>
        private static Type[] sups = new Type[] { typeof(BTChannelNumberDepInfo), typeof(BTGeographyDepInfo), typeof(SignalInputPortDepInfo), typeof(BTMeasSwappedEventDepInfo) };

        public BTCenterFrequencyDepInfo(IDataDictionary dd, IMeasurement meas) : base((IFrequencyParameter)dd["Center Frequency"], dd, sups)
        {
            m_centerFrequency = _data.SafeGet<IFrequencyParameter>("Center Frequency");
            m_channelNum = _data.SafeGet<IDoubleParameter>("ChannelNum");
            m_geography = _data.SafeGet<IEnumParameter>("Geography");
            m_radioStd = _data.SafeGet<IEnumParameter>("RadioMode");
            m_meas = meas;
        }

        public override void Adjust()
        {
            base.Adjust();
            // Compares SCPI names so that only the currently active measurement rewrites its
            // center frequency.
            if (m_meas.ScpiName != m_meas.ParentApplication.CurrentMeasurement.ScpiName)
            {
                return;
            }
            var Port = IoUtils.InputPortValue;
            // With the DDRAndAnalogI port, or when the input port change itself started this
            // resolution, the center frequency is left as it is.
            if (Port == Types.SignalInput.DDRAndAnalogI || _dependencyResolver.Instigator is SignalInputPortDepInfo )
            {
                return;
            }
            if (m_meas.ScpiName == "TX" || m_meas.ScpiName == "OBWidth" || m_meas.ScpiName == "MONitor")
            {
                // Channels outside 0 to 78 leave the frequency unchanged. The check runs before
                // rounding, so 78.4 passes and rounds to 78, while 78.6 is rejected.
                if (m_channelNum.Value < 0 || m_channelNum.Value > 78)
                {
                    return;
                }
                int ch = (int)Math.Floor(m_channelNum.Value);
                // Rounds half up. For 12.5 the floor is 12 and the remainder is 0.5, so ch becomes
                // 13; 12.49 stays 12.
                if (m_channelNum.Value - ch >= 0.5)
                {
                    ch++;
                }
                double zero_freq;
                if ((BtModeStateFactory.Geography)m_geography.Value == BtModeStateFactory.Geography.Others)
                {

                    zero_freq = 2402000000;
                }
                else
                {

                    zero_freq = 2454000000;
                }
                double Bw;
                if ((BtModeStateFactory.RadioStd)m_radioStd.Value != BtModeStateFactory.RadioStd.LowEnergy)
                {

                    Bw = 1000000;
                }
                else
                {

                    Bw = 2000000;
                }
                // Example: channel 10, geography Others and a non-LowEnergy mode give 10 * 1000000
                // + 2402000000 = 2412000000. The same channel with LowEnergy gives 2422000000.
                m_centerFrequency.Value = (double)ch * Bw + zero_freq;
            }
            else
            {
                if ((BtModeStateFactory.Geography)m_geography.Value == BtModeStateFactory.Geography.Others)
                {
                    m_centerFrequency.Value = 2441000000;
                }
                else
                {
                    m_centerFrequency.Value = 2465000000;
                }
            }
        }
    }
}
