using System;
using System.ComponentModel;
using Keysight.SA.Data;
using BriroDor.GPSA;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;
using BriroDor.InstInterfaces;
using BriroDor.GPSA.Rules;
using BriroDor.Dsp;

namespace BriroDor.Measurements.FrequencyScan
{
    [DesignerCategory("")]
    public class RangeMeasTimeStepProvider : INumericStepProvider, INumericStepProvider<double>, INumericSequenceProvider, INumericSequenceProvider<double>
    {
        IDataDictionary m_state;
        int m_index;

        double resolution;
        IFrequencyParameter m_span;
        IIntParameter m_pts;

        public RangeMeasTimeStepProvider(int index, IDataDictionary state)
        {
            m_index = index;
            m_state = state;
            resolution = 1e-3D;
        }

        public RangeMeasTimeStepProvider(int index, IDataDictionary state, IFrequencyParameter span, IIntParameter points)
            : this(index, state)
        {
            m_span = span;
            m_pts = points;
        }

        public double GetNextValue(double curVal, int stepCount)
        {
            if (m_span == null)
            {
                m_span = m_state.SafeGet<IFrequencyParameterArray>(NameStrings.RangeSpan)[this.m_index];
                m_pts = m_state.SafeGet<IIntParameterArray>(NameStrings.RangeScanPoints)[this.m_index];
            }

            StepDirection direction = (stepCount >= 0) ? StepDirection.StepUp : StepDirection.StepDown;
            // we need to quantize the sweep time raw number before doing
            // step up or step down, otherwise use the sweep time raw number
            // as is.
            double ST_Raw_Num_Quant = CommonPPDSequence.NextVal((curVal * (m_pts.Value - 1)), this.resolution, CommonPPDSequence.sixPPD, direction);
            // workaround for error: CommonPPDSequence doesn't append enough zeros.
            if (direction == StepDirection.StepDown)
            {
                // Adding back the quantization step and rounding through a 12-decimal string
                // removes binary rounding error. If that sum still reaches the total time of curVal, the step down
                // had no effect, so the value is stepped down once more.
                double qm = SweepTimeRule.GetSTQM(m_pts.Value);
                double stPPD = ST_Raw_Num_Quant + qm;
                // truncating - does not work for 1000000001-0000000001=999999999.9999999
                // cast to string and parse back prevents that:
                String testVal1 = stPPD.ToString("F12");
                stPPD = Double.Parse(testVal1);
                if (stPPD >= curVal * (m_pts.Value - 1))
                {
                    // In this case original number is 1000.0000000001
                    // Current result of nextVal is                1000.0000000000
                    // Adding delta qm gives back current value, which leads to wrong rounding when
                    // calling CalcQuantizedSweepTime
                    ST_Raw_Num_Quant = CommonPPDSequence.NextVal((ST_Raw_Num_Quant), this.resolution, CommonPPDSequence.sixPPD, direction);
                }
            }

            // The result is converted back to a per-point time after quantization.
            return SweepTimeRule.CalcQuantizedSweepTime(ST_Raw_Num_Quant, m_pts.Value, m_span.Value) / (m_pts.Value - 1);
        }
    }
}
