/*
 * Keeps the WLAN measurement's start frequency on a channel grid and within a span limit, both
 * tied to the selected radio standard. FirstChange snaps the value to the grid of the standard's
 * channel width and then runs the range check. Adjust handles two instigators: a radio standard
 * change resets the start to that standard's default, and a stop frequency change runs only the
 * range check. The channel width helper is used both by the grid snap and by the start-equals-stop
 * correction.
 */
using System;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Types;



namespace BriroDor.Measurements.WlanIbspMeasurement
{
    public class StartFrequencyDepInfo : DataObjDepInfo
    {
        IEnumParameter m_radioStd;
        IFrequencyParameter m_startFrequency;
        IFrequencyParameter m_stopFrequency;
        IMessageService m_messageService;

        /// <summary>
        /// Unlike the other dependency classes here, this base call passes the parameter and sups
        /// but not the dictionary.
        /// </summary>
        public StartFrequencyDepInfo(IDataDictionary dd)
            : base((IFrequencyParameter)dd["StartFrequency"], sups)
        {

            m_radioStd = dd.SafeGet<IEnumParameter>("WLANRadioStd");
            m_startFrequency = dd.SafeGet<IFrequencyParameter>("StartFrequency");
            m_stopFrequency = dd.SafeGet<IFrequencyParameter>("StopFrequency");
            m_messageService = InstrumentServiceProvider.GetService<IMessageService>();
        }

        public override void FirstChange()
        {
            base.FirstChange();
            clipStartFreq();
        }

        public override void Adjust()
        {
            base.Adjust();
            // The reset happens only when the standard value actually differs from its previous
            // value, and any standard other than WLANa, WLANj or WLANy leaves the start unchanged.
            if (Instigator is WlanModeSetupRadioStdDepInfo)
            {
                //if user changed radio std -- force a new sa  setting
                //to avoid clipping freq to previous standards
                if (m_radioStd.Value != m_radioStd.PreviousValue)
                {
                    if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.WLANa)
                    {
                        m_startFrequency.Value = 470000000.0;
                    }
                    else if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.WLANj)
                    {
                        m_startFrequency.Value = 526000000.0;
                    }
                    else if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.WLANy)
                    {
                        m_startFrequency.Value = 470000000.0;
                    }
                }
            }
            else if (Instigator is StopFrequencyDepInfo)
            {
                checkRange();
            }
        }
        /// <summary>
        /// Returns the channel width in Hz: 7 MHz for WLANj, 8 MHz for WLANy, and 6 MHz for WLANa
        /// or any other standard.
        /// </summary>
        private int calcChanBW()
        {
            int chanBW = 6000000;     //=6mhz
            if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.WLANj)
            {
                chanBW = 7000000;   // =7mhz;
            }
            else if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.WLANy)
                chanBW = 8000000;   //=8mhz

            return chanBW;
        }

        /// <summary>
        /// If start equals stop, start is lowered by one channel width; for example, WLANj with
        /// both at 540 MHz gives 533 MHz. If the span exceeds 320 MHz, start is raised to stop
        /// minus 318, 315 or 320 MHz for WLANa, WLANj or WLANy. The advisory is posted on every
        /// call, whichever branch ran.
        /// </summary>
        private void checkRange()
        {
            //Start==Stop
            if(m_startFrequency.Value == m_stopFrequency.Value)
            {
                int chanBW = calcChanBW();
                m_startFrequency.Value = m_startFrequency.Value - chanBW;
            }
            //Start-Stop > 320mhz
            else if (m_stopFrequency.Value - m_startFrequency.Value > 320000000.0)
            {
                if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.WLANa)
                {
                    m_startFrequency.Value = m_stopFrequency.Value - 318000000.0;
                }
                else if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.WLANj)
                {
                    m_startFrequency.Value = m_stopFrequency.Value - 315000000.0;
                }
                else if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.WLANy)
                {
                    m_startFrequency.Value = m_stopFrequency.Value - 320000000.0;
                }
            }
            m_messageService.PostAdvisoryMsg("Start Frequency is clipped to " + (m_startFrequency.Value / 1000000).ToString() + " MHz");
        }

        private void  clipStartFreq()
        {
            //snap to a bw
            int chanBW = calcChanBW();
            int rangeStart = 470000000;
            if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.WLANj)
            {
                rangeStart = 526000000;
            }
            // The grid origin is 470 MHz, or 526 MHz for WLANj. The difference is cast to int
            // before %, and C# gives the remainder the sign of the dividend, so a start below the
            // origin yields a negative remainder and a quotient truncated toward zero.
            int remainder = (int)(m_startFrequency.Value - rangeStart) % chanBW;
            int quotient = (int)((m_startFrequency.Value - rangeStart) / chanBW);


            // This rounds to the nearest grid point, with ties going toward rangeStart. For WLANa,
            // 475 MHz becomes 476 MHz and 472 MHz becomes 470 MHz. For 465 MHz, the remainder is
            // -5 MHz and the quotient is 0, so the negative branch gives 464 MHz.
            if (remainder != 0)
            {
                if (remainder > chanBW / 2)
                {
                    m_startFrequency.Value = (rangeStart + (quotient + 1) * chanBW);
                }
                else if (remainder < -1 * (chanBW / 2))
                {
                    m_startFrequency.Value = (rangeStart + (quotient -1 ) * chanBW);
                }
                else 
                {
                    m_startFrequency.Value = (rangeStart + quotient * chanBW);
                }
            }
            // The range check runs even when the start already sat on the grid.
            checkRange();
        }

        private static Type[] sups = new Type[]{typeof(WlanModeSetupRadioStdDepInfo),typeof(StopFrequencyDepInfo)};
    }
}
