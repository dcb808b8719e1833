/*
 * Copies the current span into the TraceSpan entry of every updating spectrum trace. Frozen traces
 * keep their last span, so values derived from them, such as marker widths, still match what that
 * trace shows. Entries at or beyond NUM_SPECTRUM_TRACES are never written.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;
using System;
using BriroDor.Measurements;


namespace BriroDor.GPSA.Deps
{
    public class TraceSpanDepInfo : ParameterArrayDepInfo
    {
        private static Type[] m_sups = new Type[] { typeof(SpanDepInfo), typeof(TraceUpdateDepInfo), typeof(ForceTimeDomainDepInfo) };
        protected IDoubleParameterArray m_traceSpan;
        protected IFrequencyParameter m_span;
        protected IBooleanParameterArray m_traceUpdate;
        protected IBooleanParameter m_forceTimeDomain;
        protected int m_SpectrumTraceNum;


        public TraceSpanDepInfo(IDataDictionary info)
            : base(info.SafeGet<IDoubleParameterArray>("TraceSpan"), info, m_sups)
        {
            this.m_traceSpan = _externalObj as IDoubleParameterArray;
            this.m_span = _data.SafeGet<IFrequencyParameter>("Span");
            this.m_traceUpdate = _data.SafeGet<IBooleanParameterArray>("Trace Update");
            this.m_forceTimeDomain = _data.SafeGet<IBooleanParameter>("ForceTimeDomain");
            this.m_SpectrumTraceNum = (int)_data["NUM_SPECTRUM_TRACES"];
        }

        public override void Adjust()
        {
            base.Adjust();
            for (int i = 0; i < this.m_traceSpan.Size; i++)
            {
                // Each trace index is checked against the spectrum trace count, so only the first
                // NUM_SPECTRUM_TRACES entries are eligible.
                if (this.m_traceUpdate[i].Value && i<this.m_SpectrumTraceNum)
                {
                    // The trace entry's limits are copied from the span first, then its value.
                    FreqAdjUtilities.SafeSetMinMaxValue(m_traceSpan[i], m_span.MinValue, m_span.MaxValue);
                    m_traceSpan[i].Value = m_span.Value;
                }
            }
        }
    }
}
