/*
 * Maintains the "ChannelNum" parameter's enabled state, maximum and value. Adjust disables the
 * parameter with a message when the input port is DDRAndAnalogI. Otherwise, for the current
 * measurement only, it sets the maximum to 39 or 78 by measurement name or radio mode. Unless a
 * preset or a measurement swap started the resolution, it then sets the value in one of two ways.
 * It takes the Low/Mid/High choice when BTLMHDepInfo instigated the change. For TX, OBWidth and
 * MONitor it derives the value from the center frequency. SetChannelNumByCenterFreq inverts the
 * formula used in BTCenterFrequencyDepInfo.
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
    public class BTChannelNumberDepInfo : DataObjDepInfo
    {
        private IMeasurement m_meas;
        private IFrequencyParameter m_centerFrequency;
        private IDoubleParameter m_channelNum;
        private IEnumParameter m_radioStd, m_geography, m_LMHChannel;
        private static Type[] sups = new Type[] { typeof(BTCenterFrequencyDepInfo), typeof(BTRadioStdDepInfo), typeof(BTLMHDepInfo), typeof(BTPresetEventDepInfo), typeof(SignalInputPortDepInfo), typeof(BTMeasSwappedEventDepInfo) };

        public BTChannelNumberDepInfo(IDataDictionary dd, IMeasurement meas) : base(dd["ChannelNum"], dd, sups)
        {
            m_centerFrequency = _data.SafeGet<IFrequencyParameter>("Center Frequency");
            m_channelNum = _data.SafeGet<IDoubleParameter>("ChannelNum");
            m_radioStd = _data.SafeGet<IEnumParameter>("RadioMode");
            m_geography = _data.SafeGet<IEnumParameter>("Geography");
            // Unlike the other lookups, this uses the indexer with as, so the field is null if the
            // entry is not an IEnumParameter. It is read only on the Low/Mid/High path.
            m_LMHChannel = _data["LMHChannel"] as IEnumParameter;
            m_meas = meas;
        }

        public override void Adjust()
        {
            base.Adjust();
            var Port = IoUtils.InputPortValue;
            // The enabled state is set before the current-measurement check, so this part runs for
            // any measurement, not only the active one.
            if (Port == Types.SignalInput.DDRAndAnalogI)
            {
                m_channelNum.Enabled = false;
                m_channelNum.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.MSGINFO_SettingFromSRJ);
                return;
            }
            else
            {
                m_channelNum.Enabled = true;
            }
            if (m_meas.ScpiName != m_meas.ParentApplication.CurrentMeasurement.ScpiName)
            {
                return;
            }


            // IBEMissions, IBSPurious and ACPower get a maximum by name. Other measurements get 39
            // for LowEnergy and 78 otherwise, which matches the top channels returned by
            // SetLEChannel and SetBasicChannel.
            if (m_meas.ScpiName == "IBEMissions")
            {
                m_channelNum.MaxValue = 39;
            }
            else if (m_meas.ScpiName == "IBSPurious" || m_meas.ScpiName == "ACPower")
            {
                m_channelNum.MaxValue = 78;
            }
            else
            {
                if ((BtModeStateFactory.RadioStd)m_radioStd.Value == BtModeStateFactory.RadioStd.LowEnergy)
                {

                    m_channelNum.MaxValue = 39;
                }
                else
                {

                    m_channelNum.MaxValue = 78;
                }
            }
            // During a preset or a measurement swap only the maximum is refreshed, and the stored
            // channel value is kept.
            if(_dependencyResolver.ResolveType==Types.DependencyResolveType.Presetting || _dependencyResolver.Instigator is BTMeasSwappedEventDepInfo) 
            {
                return;
            }            
            // A change of the Low/Mid/High selector takes priority over the center frequency,
            // returning before the frequency-based path.
            if (_dependencyResolver.Instigator is BTLMHDepInfo)
            {
                m_channelNum.Value = SetChannelNumByLHM();
                return;
            }
            if (m_meas.ScpiName == "TX" || m_meas.ScpiName == "OBWidth" || m_meas.ScpiName == "MONitor")
            {
                // The value written here can be fractional or -999. BTCenterFrequencyDepInfo
                // rounds it or ignores out-of-range values when mapping back.
                m_channelNum.Value = SetChannelNumByCenterFreq(m_centerFrequency.Value, (BtModeStateFactory.RadioStd)m_radioStd.Value, (BtModeStateFactory.Geography)m_geography.Value);
            }
        }
        /// <summary>
        /// Computes (cf - zero_freq) / Bw, with Bw 1000000 or 2000000 by radio mode and zero_freq
        /// 2402000000 or 2454000000 by geography. Example: 2441000000 with Others and non-LowEnergy
        /// gives (2441000000 - 2402000000) / 1000000 = 39. The result is not rounded, so 2441500000
        /// gives 39.5. Anything below 2402000000 returns -999 for either geography.
        /// </summary>
        public static double SetChannelNumByCenterFreq(double cf, BtModeStateFactory.RadioStd radio, BtModeStateFactory.Geography geography)
        {
            double channelNum = 0;
            if (cf < 2402000000)
            {
                channelNum = -999;
            }
            else if (cf > 2480000000)
            {

                // Above 2480000000 the channel is clamped. Others gives 78 or 39. The other
                // geography gives the channel of 2480000000 itself: 26 with Bw 1000000, or 13 with
                // Bw 2000000.
                if (radio != BtModeStateFactory.RadioStd.LowEnergy)
                {
                    channelNum = geography == BtModeStateFactory.Geography.Others ? 78 : (2480000000.0 - 2454000000.0) / 1000000;
                }
                else
                {
                    channelNum = geography == BtModeStateFactory.Geography.Others ? 39 : (2480000000.0 - 2454000000.0) / 2000000;
                }


            }
            else
            {
                double Bw, zero_freq;
                if (radio != BtModeStateFactory.RadioStd.LowEnergy)
                {

                    Bw = 1000000;
                }
                else
                {

                    Bw = 2000000;
                }
                if (geography == BtModeStateFactory.Geography.Others)
                {
                    zero_freq = 2402000000.0;
                }
                else
                {
                    zero_freq = 2454000000.0;
                }
                // With the other geography an in-range frequency can give a negative result:
                // 2410000000 with zero_freq 2454000000 and Bw 1000000 gives -44.
                channelNum = (cf - zero_freq) / Bw;
            }
            return channelNum;
        }
        /// <summary>
        /// Follows the same measurement and radio-mode rules as the maximum in Adjust. Low/Mid/High
        /// therefore lands on 0/20/39 where the maximum is 39, and on 0/39/78 where it is 78.
        /// </summary>
        private double SetChannelNumByLHM()
        {

            if (m_meas.ScpiName == "IBEMissions")
            {
                return SetLEChannel();
            }
            else if (m_meas.ScpiName == "IBSPurious" || m_meas.ScpiName == "ACPower")
            {
                return SetBasicChannel();
            }
            else
            {
                if ((BtModeStateFactory.RadioStd)m_radioStd.Value == BtModeStateFactory.RadioStd.LowEnergy)
                {
                    return SetLEChannel();
                }
                else
                {
                    return SetBasicChannel();
                }
            }

        }
        private double SetBasicChannel()
        {
            double result = 0;
            // A value other than Low, Mid or High matches no case, so result stays 0.
            switch ((BtModeStateFactory.LMHChannel)m_LMHChannel.Value)
            {
                case BtModeStateFactory.LMHChannel.Low:
                    result = 0;
                    break;
                case BtModeStateFactory.LMHChannel.Mid:
                    result = 39;
                    break;
                case BtModeStateFactory.LMHChannel.High:
                    result = 78;
                    break;
            }
            return result;
        }

        private double SetLEChannel()
        {
            double result = 0;
            switch ((BtModeStateFactory.LMHChannel)m_LMHChannel.Value)
            {
                case BtModeStateFactory.LMHChannel.Low:
                    result = 0;
                    break;
                case BtModeStateFactory.LMHChannel.Mid:
                    result = 20;
                    break;
                case BtModeStateFactory.LMHChannel.High:
                    result = 39;
                    break;
            }
            return result;
        }
    }
}
