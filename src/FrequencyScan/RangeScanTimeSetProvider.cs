/*
 * Quantizes a proposed total scan time for one scan range. It does so only when the state is not
 * being recalled and the scan type is Swept; otherwise the candidate is returned unchanged. Unlike
 * the per-point measurement-time provider, the candidate goes straight to SweepTimeRule with the
 * range's point count and span, with no scaling by the number of points.
 */
using BriroDor.GPSA;
using BriroDor.GPSA.Rules;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;
using System.ComponentModel;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.FrequencyScan
{
    [DesignerCategory("")]
    public class RangeScanTimeSetProvider : INumericQuantizationProvider, INumericQuantizationProvider<double>
    {
        private IDataDictionary m_state;
        private IFrequencyParameter m_span;
        private int m_index;
        Keysight.SA.Data.IIntParameter m_pts;

        public RangeScanTimeSetProvider(int index, IDataDictionary state)
        {
            m_index = index;
            m_state= state;
        }

        public double AdjustValue(double candidate)
        {
            // Recall and scan type are re-read each call, so only the span and point parameters
            // are cached.
            IBooleanParameter recall = m_state.SafeGet<IBooleanParameter>("Recall");
            IEnumParameter scanType = m_state.SafeGet<IEnumParameter>(NameStrings.ScanType);

            if (!recall.Value && (ScanType)scanType.Value == ScanType.Swept)
            {
                // Both parameters are fetched together on the first swept adjustment, keyed on
                // m_span alone.
                if (m_span == null)
                {
                    m_span = m_state.SafeGet<IFrequencyParameterArray>(NameStrings.RangeSpan)[this.m_index];
                    m_pts = m_state.SafeGet<IIntParameterArray>(NameStrings.RangeScanPoints)[this.m_index];
                }

                double STquant = SweepTimeRule.CalcQuantizedSweepTime(candidate, m_pts.Value, m_span.Value);                    
                return STquant;                    
            }
            return candidate;
        }

    }

}
