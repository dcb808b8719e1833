/*
 * Keeps start, stop, span and center consistent when stop changes, or when center, span or start
 * instigate an update. FirstChange rederives span and center from the new stop, moving start by
 * one unit when the difference is odd. Adjust recomputes stop from center and span, or enforces a
 * span of at least 10 after a start change.
 */
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;

using Common.DR;

using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    public class StopDepInfo : DataObjDepInfo
    {
        public StopDepInfo(IDataDictionary dic) :
            base(dic[GpsaObjKey.StopFreqString], dic, new[] { typeof(CenterFreqDepInfo), typeof(SpanDepInfo), typeof(StartDepInfo) }, null)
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

            var start = m_start.Value;
            // The new stop is the entered value less the offset. Without an offset parameter, stop
            // keeps its current value.
            if (m_offset != null)
                m_stop.Value = (double)_externalObj.Value - m_offset.Value;
            var diff = (long)(m_stop.Value - start);

            // When the truncated difference is odd, start moves up one if the difference is below
            // the old span and down one if above. Example: start 0, stop 99 and span 100 give a
            // difference of 99, so start becomes 1 and the span 98.
            if ((diff / 2) * 2 != diff)
            {
                if (diff < m_span.Value)
                {
                    m_start.Value = start + 1;
                }
                else if (diff > m_span.Value)
                {
                    m_start.Value = start - 1;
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
                // Stop follows center and span. Example: center 500 with span 200 gives stop 600.
                m_stop.Value = m_center.Value + m_span.Value / 2;
            }
            else if (instigator is SpanDepInfo)
            {
                m_stop.Value = m_center.Value + m_span.Value / 2;
            }
            else if (instigator is StartDepInfo)
            {
                // A start within 10 of stop pushes stop up. Example: start 50 and stop 55 give
                // stop 60, span 10 and center 55.
                var minStop = (m_start.Value) + 10;
                if (m_stop.Value < minStop)
                {
                    m_stop.Value = minStop;
                    m_span.Value = 10;
                    m_center.Value = minStop - (10 / 2d);
                }
            }
        }
    }
}
