/*
 * Restarts the measurement on Adjust. It is constructed with the spread code length, code channel,
 * mod format and code channel status types, and its Adjust only calls AbortAndRestart on the
 * stored measurement.
 */
using System;

using BriroDor.Application;
using Common.DR;

namespace BriroDor.Measurements
{
    public class TdscdmaSpreadCodeChannelAbortAndRestartDepInfo : DependencyInfo
    {
        public TdscdmaSpreadCodeChannelAbortAndRestartDepInfo(IMeasurement meas)
            : base(new Type[]{
                typeof(TdscdmaSpreadCodeLengthDepInfo),
                typeof(TdscdmaCodeChannelDepInfo),
                typeof(TdscdmaModFormatDepInfo),
                typeof(TdscdmaCodeChanStatusDepInfo)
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
