/*
 * Keeps the WLAN stop frequency consistent with the radio standard and the start frequency. When
 * the standard changes, Adjust jumps to a fixed stop frequency for that standard; when the start
 * frequency changes, it runs checkRange. FirstChange instead snaps the stop frequency to the
 * standard's channel grid through clipStopFreq and then runs checkRange. checkRange fixes a zero
 * span or a span wider than 320 MHz and posts an advisory with the resulting stop frequency.
 */
using System;
using BriroDor.InstInterfaces;
using Common.DR;
using BriroDor.Application;
using BriroDor.Types;
using BriroDor.Dsp;
using Keysight.SA.Data;
namespace BriroDor.Measurements.WlanIbspMeasurement
{
    public class StopFrequencyDepInfo : DataObjDepInfo
    {
        static Type[] sups = new Type[] {
            typeof(WlanModeSetupRadioStdDepInfo),
            typeof(StartFrequencyDepInfo),
        };
        IEnumParameter m_radioStd;
        IFrequencyParameter m_startFrequency;
        IFrequencyParameter m_stopFrequency;
        private IMessageService m_messageService;
        public StopFrequencyDepInfo(IDataDictionary dd)
            : base(dd["StopFrequency"] as IFrequencyParameter, sups)
        {
            m_radioStd = dd.SafeGet<IEnumParameter>("WLANRadioStd");
            m_startFrequency = dd.SafeGet<IFrequencyParameter>("StartFrequency");
            m_stopFrequency = dd.SafeGet<IFrequencyParameter>("StopFrequency");
            m_messageService = InstrumentServiceProvider.GetService<IMessageService>();
        }

        public override void  FirstChange()
        {
            base.FirstChange();
            clipStopFreq();
        }

        public override void Adjust()
        {
            base.Adjust();
            if (Instigator is WlanModeSetupRadioStdDepInfo)
            {
                // Reacts only when the standard differs from its previous value.
                if (m_radioStd.Value != m_radioStd.PreviousValue)
                {
                    // OpenRadio700MHz sets 698 MHz, CenterGapRadio470to698MHz sets 820 MHz and
                    // Radio578MHz sets 790 MHz. Any other standard leaves the stop frequency
                    // alone.
                    if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.OpenRadio700MHz)
                    {
                        m_stopFrequency.Value = 0.698e9;
                        return;
                    }
                    else if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.CenterGapRadio470to698MHz)
                    {
                        m_stopFrequency.Value = 0.820e9;
                        return;
                    }
                    else if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.Radio578MHz)
                    {
                        m_stopFrequency.Value = 0.79e9;
                        return;
                    }
                }
            }
            else if (Instigator is StartFrequencyDepInfo)
            {
                checkRange();
            }
        }
        /// <summary>
        /// Channel width depends on the standard: 7 MHz for CenterGapRadio470to698MHz, 8 MHz for
        /// Radio578MHz and 6 MHz for any other standard.
        /// </summary>
        private int calcChanBW()
        {
            int chanBW = 6000000;
            if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.CenterGapRadio470to698MHz)
            {
                chanBW = 7000000;
            }
            else if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.Radio578MHz)
            {
                chanBW = 8000000;
            }
            return chanBW;
        }
        private void checkRange()
        {
            int chanBW = calcChanBW();
            if (m_startFrequency.Value == m_stopFrequency.Value)  // span is 0 Hz
            {
                // A zero span is widened by one channel: with a 6 MHz channel, a start of 500 MHz
                // gives a stop of 506 MHz.
                m_stopFrequency.Value = m_startFrequency.Value + chanBW;
            }
            else if (m_stopFrequency.Value - m_startFrequency.Value > 0.320e9) // span > 320 MHz
            {
                // A span over 320 MHz is cut to 318, 315 or 320 MHz above the start, depending on
                // the standard. For example, a start of 500 MHz under OpenRadio700MHz gives 818
                // MHz; other standards keep the wide span.
                if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.OpenRadio700MHz)
                {
                    m_stopFrequency.Value = m_startFrequency.Value + 0.318e9;
                }
                else if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.CenterGapRadio470to698MHz)
                {
                    m_stopFrequency.Value = m_startFrequency.Value + 0.315e9;
                }
                else if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.Radio578MHz)
                {
                    m_stopFrequency.Value = m_startFrequency.Value + 0.320e9;
                }
            }
            // Posted on every call, whether or not either branch changed the stop frequency.
            m_messageService.PostAdvisoryMsg("Stop Frequency is clipped to " + (m_stopFrequency.Value / 1e6).ToString() + " MHz");
        }
        private void clipStopFreq()
        {
            int chanBW = calcChanBW();

            // The grid origin is 470 MHz, or 526 MHz for CenterGapRadio470to698MHz.
            int Fstart = 470000000;
            if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.CenterGapRadio470to698MHz)
            {
                Fstart = 526000000;
            }
            // Both casts truncate toward zero. A negative offset therefore gives a negative
            // remainder and a div one step nearer the origin, which the middle branch below
            // corrects.
            int remainder = (int)(m_stopFrequency.Value - Fstart) % chanBW;
            int div = (int)((m_stopFrequency.Value - Fstart) / chanBW);
            // Rounds to the nearest grid point, with ties going toward the origin. With a 470 MHz
            // origin and 6 MHz channels, 504 MHz becomes 506 MHz, 503 MHz becomes 500 MHz and 460
            // MHz becomes 458 MHz.
            if (remainder != 0)
            {
                if (remainder > chanBW / 2)
                {
                    m_stopFrequency.Value = Fstart + (div + 1) * chanBW;
                }
                else if (remainder < 0 - chanBW / 2)
                {
                    m_stopFrequency.Value = Fstart + (div - 1) * chanBW;
                }
                else
                {
                    m_stopFrequency.Value = Fstart + div * chanBW;
                }
            }
            checkRange();
        }
    }
}
