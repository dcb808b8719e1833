/*
 * Quantizes a proposed per-point measurement time for one scan range. It does so only when the
 * state is not being recalled and the scan type is Swept; otherwise the candidate passes through
 * unchanged. In the swept case the candidate is converted to a total over (points − 1) intervals,
 * quantized with the range's point count and span, and divided back to a per-point value.
 */
using System.ComponentModel;
using Keysight.SA.Data;
using BriroDor.GPSA.Rules;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;
using BriroDor.GPSA;
using BriroDor.Types;

namespace BriroDor.Measurements.FrequencyScan
{
    [DesignerCategory("")]
    public class RangeMeasTimeSetProvider : INumericQuantizationProvider, INumericQuantizationProvider<double>
    {
        private IDataDictionary m_state;
        private IFrequencyParameter m_span;
        private int m_index;
        private IIntParameter m_pts;

        public RangeMeasTimeSetProvider(int index, IDataDictionary state)
        {
            m_index = index;
            m_state = state;
        }

        public double AdjustValue(double candidate)
        {
            // Recall and scan type are read on every call rather than cached, so changes to them
            // take effect on the next adjustment.
            IBooleanParameter recall = m_state.SafeGet<IBooleanParameter>("Recall");
            IEnumParameter scanType = m_state.SafeGet<IEnumParameter>(NameStrings.ScanType);

            // Split scan time by number of frequency points
            if (!recall.Value && (ScanType)scanType.Value == ScanType.Swept)
            {
                // The span and point parameters are looked up together, once, on the first swept
                // adjustment. Only m_span is tested.
                if (m_span == null)
                {
                    m_span = m_state.SafeGet<IFrequencyParameterArray>(NameStrings.RangeSpan)[this.m_index];
                    m_pts = m_state.SafeGet<IIntParameterArray>(NameStrings.RangeScanPoints)[this.m_index];
                }

                // For example, a 1e-3 s candidate with 1001 points is quantized as a 1.0 s total
                // and then divided by 1000.
                double MTquant = SweepTimeRule.CalcQuantizedSweepTime(candidate * (m_pts.Value - 1), m_pts.Value, m_span.Value) / (m_pts.Value - 1);
                return MTquant;
            }
            return candidate;            
        }
    }
}
