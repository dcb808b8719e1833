/*
 * Keeps start, stop, span and center consistent when start changes, or when center, span or stop
 * instigate an update. FirstChange rederives span and center from the new start, moving stop by
 * one unit when the difference is odd. Adjust recomputes start from center and span, or enforces a
 * span of at least 10 after a stop change.
 */
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;

using Common.DR;

using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    public class StartDepInfo : DataObjDepInfo
    {
        public StartDepInfo(IDataDictionary dic) :
            base(dic[GpsaObjKey.StartFreqString], dic, new[] { typeof(CenterFreqDepInfo), typeof(SpanDepInfo), typeof(StopDepInfo) }, null)
        {
            m_start = dic.SafeGet<IFrequencyParameter>(GpsaObjKey.StartFreqString);
            m_stop = dic.SafeGet<IFrequencyParameter>(GpsaObjKey.StopFreqString);
            m_span = dic.SafeGet<IFrequencyParameter>(GpsaObjKey.SpanString);
            m_center = dic.SafeGet<IFrequencyParameter>(GpsaObjKey.CenterFrequencyString);

            m_offset = (IFrequencyParameter)dic[GpsaObjKey.FrequencyOffsetString];// Data is not created for FO and center data pair for X series for all measurements. (E.g. base model will not create CF)
        }

        public override void FirstChange()
        {
            base.FirstChange();

            var stop = m_stop.Value;
            // The new start is the entered value less the offset. Without an offset parameter,
            // start keeps its current value.
            if (m_offset != null)
                m_start.Value = (double)_externalObj.Value - m_offset.Value;

            var diff = (long)(stop - m_start.Value);

            // The difference is truncated to a whole number. When it is odd, stop moves down one
            // if the difference is below the old span, up one if above, and stays if equal.
            // Example: start 0, stop 101 and span 100 give a difference of 101, so stop becomes
            // 102.
            if ((diff / 2) * 2 != diff)
            {
                if (diff < m_span.Value)
                {
                    m_stop.Value = stop - 1;
                }
                else if (diff > m_span.Value)
                {
                    m_stop.Value = stop + 1;
                }
            }

            m_span.Value = m_stop.Value - m_start.Value;
            m_center.Value = m_start.Value + m_span.Value / 2;
        }

        private readonly IFrequencyParameter m_stop;
        private readonly IFrequencyParameter m_start;
        private readonly IFrequencyParameter m_span;
        private readonly IFrequencyParameter m_center;
        private readonly IFrequencyParameter m_offset;

        public override void Adjust()
        {
            var instigator = _dependencyResolver.Instigator;

            if (instigator is CenterFreqDepInfo)
            {
                m_start.Value = m_center.Value - m_span.Value / 2;
            }
            else if (instigator is SpanDepInfo)
            {
                m_start.Value = m_center.Value - m_span.Value / 2;
            }
            else if (instigator is StopDepInfo)
            {
                // A stop change that leaves start within 10 of stop forces a span of 10. Example:
                // stop 50 and start 45 give start 40 and center 45.
                var maxStart = (m_stop.Value) - 10;
                if (m_start.Value > maxStart)
                {
                    m_start.Value = maxStart;
                    m_span.Value = 10;
                    m_center.Value = maxStart + (10 / 2d);
                }
            }
        }
    }
}
