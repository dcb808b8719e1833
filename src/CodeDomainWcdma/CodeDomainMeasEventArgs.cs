/*
 * Bundles the results of one code-domain measurement into a single event argument. The constructor
 * takes all sixteen values at once, and each read-only property returns its matching field, so the
 * fields never change after construction. Arrays and argument objects are held by reference, so a
 * handler sees the same instances the raiser passed in, and a change made through one reference
 * shows through the other.
 */
using System;
using BriroDor.Measurements.CodeDomainWcdma;

namespace BriroDor.Measurements.CodeDomainWcdma
{
    public class CodeDomainMeasEventArgs : EventArgs
    {
        private ExecutedSetupParameterArgs m_executedSetupParameterArgs;
        private TraceDataEventArgs m_cdpEventArgs;
        private TraceDataEventArgs m_cdeEventArgs;
        private TraceDataEventArgs m_activeStateEventArgs;
        /// <summary>
        /// Held as a plain int array rather than a TraceDataEventArgs, so callers index it directly
        /// and the property hands out that same array.
        /// </summary>
        private int[] m_symbolWidthEventArgs;
	    /// <summary>
	    /// Downlink and uplink metrics are separate fields, both filled from the constructor;
	    /// nothing here checks that either is set, so a null passed in comes back out of its
	    /// property.
	    /// </summary>
	    private CdpMetricsEventArgsDownlink m_cdpMetricsEventArgsDownlink;
        private CdpMetricsEventArgsUplink m_cdpMetricsEventArgsUplink;
        private TraceDataEventArgs m_magErrorVsSymbolEventArgs;
        private TraceDataEventArgs m_phaseErrorVsSymbolEventArgs;
        private TraceDataEventArgs m_evmVsSymbolEventArgs;
        private IqErrorMetricsEventArgs m_iqErrorMetricsEventArgs;
        private TraceDataEventArgs m_symbolPowerEventArgs;
        private TraceDataEventArgs m_chipPowerEventArgs;
        /// <summary>
        /// Demodulated bits are kept as a raw double array, while their summary is held separately
        /// in m_demodBitsMetrics.
        /// </summary>
        private double[] m_demodBitsTrace;
        private DemodBitsMetrics m_demodBitsMetrics;
        private TraceDataEventArgs m_iqSymbolVectorEventArgs;
        public ExecutedSetupParameterArgs executedSetupParameterArgs
        {
            get { return m_executedSetupParameterArgs; }
        }

        public TraceDataEventArgs cdpEventArgs
        {
            get { return m_cdpEventArgs; }
        }

        public TraceDataEventArgs cdeEventArgs
        {
            get { return m_cdeEventArgs; }
        }
        public TraceDataEventArgs activeStateEventArgs
        {
            get { return m_activeStateEventArgs; }
        }
        public int[] symbolWidthEventArgs
        {
            get { return m_symbolWidthEventArgs; }
        }
		public CdpMetricsEventArgsDownlink cdpMetricsEventArgsDownlink
        {
            get { return m_cdpMetricsEventArgsDownlink; }
        }
        public CdpMetricsEventArgsUplink cdpMetricsEventArgsUplink
        {
            get { return m_cdpMetricsEventArgsUplink; }
        }
        public TraceDataEventArgs magErrorVsSymbolEventArgs
        {
            get { return m_magErrorVsSymbolEventArgs; }
        }
        public TraceDataEventArgs phaseErrorVsSymbolEventArgs
        {
            get { return m_phaseErrorVsSymbolEventArgs; }
        }
        public TraceDataEventArgs evmVsSymbolEventArgs
        {
            get { return m_evmVsSymbolEventArgs; }
        }
        public IqErrorMetricsEventArgs iqErrorMetricsEventArgs
        {
            get { return m_iqErrorMetricsEventArgs; }
        }
        public TraceDataEventArgs symbolPowerEventArgs
        {
            get { return m_symbolPowerEventArgs; }
        }
        public TraceDataEventArgs chipPowerEventArgs
        {
            get { return m_chipPowerEventArgs; }
        }
        public double[] demodBitsTrace
        {
            get { return m_demodBitsTrace; }
        }

        public DemodBitsMetrics demodBitsMetrics
        {
            get { return m_demodBitsMetrics; }
        }

        /// <summary>
        /// Unlike the other properties, this name starts with a capital letter, so callers must
        /// write IqSymbolVectorEventArgs.
        /// </summary>
        public TraceDataEventArgs IqSymbolVectorEventArgs
        {
            get { return m_iqSymbolVectorEventArgs; }
        }
        /// <summary>
        /// Parameters are positional and nine of them share the type TraceDataEventArgs. Swapping
        /// two of them, for example cdpEventArgs and cdeEventArgs, still compiles and silently puts
        /// data under the wrong property.
        /// </summary>
        public CodeDomainMeasEventArgs(ExecutedSetupParameterArgs executedSetupParameterArgs,
            TraceDataEventArgs cdpEventArgs, TraceDataEventArgs cdeEventArgs,
            TraceDataEventArgs activeStateEventArgs, int[] symbolWidthEventArgs,
            CdpMetricsEventArgsDownlink cdpMetricsEventArgsDownlink, 
			CdpMetricsEventArgsUplink cdpMetricsEventArgsUplink,
            TraceDataEventArgs magErrorVsSymbolEventArgs, TraceDataEventArgs phaseErrorVsSymbolEventArgs
            , TraceDataEventArgs evmVsSymbolEventArgs, IqErrorMetricsEventArgs iqErrorMetricsEventArgs,
            TraceDataEventArgs symbolPowerEventArgs, TraceDataEventArgs chipPowerEventArgs,
            double[] demodBitsTrace, DemodBitsMetrics demodBitsMetrics, TraceDataEventArgs iqSymbolVectorEventArgs)
        {
            // No argument is validated, so any of them may be null and the matching property then
            // returns null; these assignments are the only writes to the fields.
            m_executedSetupParameterArgs = executedSetupParameterArgs;

            m_cdpEventArgs = cdpEventArgs;
            m_cdeEventArgs = cdeEventArgs;
            m_activeStateEventArgs = activeStateEventArgs;
            m_symbolWidthEventArgs = symbolWidthEventArgs;
            m_cdpMetricsEventArgsDownlink = cdpMetricsEventArgsDownlink;
            m_cdpMetricsEventArgsUplink = cdpMetricsEventArgsUplink;
            m_magErrorVsSymbolEventArgs = magErrorVsSymbolEventArgs;
            m_phaseErrorVsSymbolEventArgs = phaseErrorVsSymbolEventArgs;
            m_evmVsSymbolEventArgs = evmVsSymbolEventArgs;
            m_iqErrorMetricsEventArgs = iqErrorMetricsEventArgs;
            m_symbolPowerEventArgs = symbolPowerEventArgs;
            m_chipPowerEventArgs = chipPowerEventArgs;
            m_demodBitsTrace = demodBitsTrace;
            m_demodBitsMetrics = demodBitsMetrics;
            m_iqSymbolVectorEventArgs = iqSymbolVectorEventArgs;
        }
    }
}
