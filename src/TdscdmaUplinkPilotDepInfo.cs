/*
 * Confines Uplink Pilot to the window of eight values chosen by Scramble Code, from 8 * (code / 4)
 * to that value plus 7. FirstChange clamps an out-of-window pilot to the nearest edge, while
 * Adjust keeps the pilot's position within its group of eight and moves it into the window. A
 * second type, built with the scramble code and uplink pilot types, restarts the measurement on
 * Adjust.
 */
using System;

using BriroDor.Application;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    public class TdscdmaUplinkPilotDepInfo : DataObjDepInfo
    {
        // x [8*n, 8*n+7]

        public TdscdmaUplinkPilotDepInfo(IDataDictionary info)
            : base(info["Uplink Pilot"], info, new Type[] { typeof(TdscdmaScrambleCodeDepInfo) })
        {
            m_scrambleCode = info["Scramble Code"] as IIntParameter;
            m_uplinkPilot = info["Uplink Pilot"] as IIntParameter;
        }

        public override void FirstChange()
        {
            int scrambleCode = m_scrambleCode.Value;
            int uplink = m_uplinkPilot.Value;

            // Integer division groups codes in fours: code 13 gives 13 / 4 = 3, a window of 24 to
            // 31.
            int lowLimitUplink = scrambleCode / 4;
            lowLimitUplink *= 8;
            int highLimitUplink = scrambleCode / 4;
            highLimitUplink = (highLimitUplink + 1) * 8 - 1;

            // Both tests use the value read above; with pilot 40 and window 24 to 31 the result is
            // 31, and with pilot 10 it is 24.
            if (uplink > highLimitUplink)
            {
                m_uplinkPilot.Value = highLimitUplink;
            }

            if (uplink < lowLimitUplink)
            {
                m_uplinkPilot.Value = lowLimitUplink;
            }
        }

        public override void Adjust()
        {
            int scrambleCode = m_scrambleCode.Value;
            int uplink = m_uplinkPilot.Value;

            int lowLimitUplink = scrambleCode / 4;
            lowLimitUplink *= 8;
            int highLimitUplink = scrambleCode / 4;
            highLimitUplink = (highLimitUplink + 1) * 8 - 1;

            if ((uplink > highLimitUplink) || (uplink < lowLimitUplink))
            {
                // Keeps the remainder modulo 8: pilot 42 with window 24 to 31 gives 42 - 40 = 2,
                // so the new pilot is 24 + 2 = 26.
                int adjustUplink = (uplink / 8);
                adjustUplink *= 8;
                adjustUplink = uplink - adjustUplink;

                m_uplinkPilot.Value = lowLimitUplink + adjustUplink;
            }
        }

        private IIntParameter m_scrambleCode;
        private IIntParameter m_uplinkPilot;
    }

    public class TdscdmaScrambleCodeAbortAndRestartDepInfo : DependencyInfo
    {
        public TdscdmaScrambleCodeAbortAndRestartDepInfo(IMeasurement meas)
            : base(new Type[]{
                typeof(TdscdmaScrambleCodeDepInfo),
                typeof(TdscdmaUplinkPilotDepInfo)
            }
            )
        {
            m_theMeas = meas;
        }

        public override void Adjust()
        {
            m_theMeas.AbortAndRestart();
        }

        private IMeasurement m_theMeas;
    }
}
