/*
 * Supplies the step used when a start or stop frequency value is stepped up or down. The step is
 * one tenth of the current stop-minus-start distance, never less than 50 kHz. Both parameters are
 * read at every call, so the step follows later edits to either one.
 */
using System.ComponentModel;
using Keysight.SA.Data;
using BriroDor.Vsa;
using BriroDor.Measurements;
using BriroDor.Application;
using BriroDor.Graph;
using BriroDor.Graph.DrawEngine;
using Agilent.Vsa.Measurement.Interop;
using Agilent.Vsa.Trace.Interop;
using BriroDor.Dsp;
using BriroDor.Instrument;
using Agilent.TMFrameworkInternal.DataVisualization;
using Agilent.TMFrameworkInternal;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.SpuriousEmission
{
    [DesignerCategory("")]
    public class StartStopFrequencyStepProvider : INumericSequenceProvider, INumericSequenceProvider<double>, INumericStepProvider<double>, INumericStepProvider
    {
        protected IFrequencyParameter m_startFrequency;
        protected IFrequencyParameter m_stopFrequency;

        public StartStopFrequencyStepProvider( IFrequencyParameter start, IFrequencyParameter stop)
        {
            m_startFrequency = start;
            m_stopFrequency = stop;
        }

        /// <summary>
        /// Any negative stepCount moves down by one step, and zero or a positive count moves up by
        /// one step; the size of the count is ignored. Example: start 1e9 and stop 1.5e9 give a
        /// step of 50e6. Start 1e9 and stop 1.0002e9 give 20e3, which is raised to 50e3.
        /// </summary>
        public virtual double GetNextValue(double curVal, int stepCount)
        {
            double step = (m_stopFrequency.Value - m_startFrequency.Value) / 10.0;
            double minimumStep = 50000.0f;

            if (step < minimumStep)
            {
                step = minimumStep;
            }

            if (stepCount < 0)
            {
                curVal -= step;
            }
            else
            {
                curVal += step;
            }

            return curVal;
        }
    }
}
