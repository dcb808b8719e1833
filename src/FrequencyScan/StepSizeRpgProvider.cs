/*
 * Holds the knob provider for frequency step size and a family of start/stop frequency knob and
 * step-key providers built on one base class. The step-size provider moves by one percent of the
 * span per tick, then snaps to span divided by a whole number of intervals. The base class caches
 * the range's start and stop parameters. Its knob helper moves by a scaled span fraction per tick,
 * and its step helper moves one fixed amount per key press. Start providers push the stop
 * frequency up to stay at least 10 above start, and stop providers push start down the same way,
 * clamping at the other parameter's limits.
 */
using BriroDor.InstInterfaces;
using BriroDor.Dsp;
using Keysight.Ccl.Api.UI;
using System.ComponentModel;
using Keysight.SA.Data;
using BriroDor.Hooks;
using BriroDor.Types;
using Agilent.SAPhysics;
using BriroDor.GPSA;
using Agilent.SAPhysics.Interfaces17;

namespace BriroDor.Measurements.FrequencyScan
{
    /// <summary>
    /// Step size RPG provider
    /// </summary>
    [DesignerCategory("")]
    public class StepSizeRpgProvider : INumericSequenceProvider, INumericSequenceProvider<double>, INumericStepProvider<double>, INumericStepProvider
    {
        #region Fields

        private IDataDictionary m_data;
        private int m_index;

        private IFrequencyParameter m_startFrequency;
        private IFrequencyParameter m_stopFrequency;

        #endregion Fields


        #region Methods

        public StepSizeRpgProvider(int index, IDataDictionary data)
        {
            m_index = index;
            m_data = data;
        }
        
        /// <summary>
        /// Calculate the step size using RPG
        /// </summary>
        public double GetNextValue(double curVal, int numTicks)
        {
            // Calc step size

            if (m_startFrequency == null)
            {
                // Start and stop are looked up once per instance at this provider's index and
                // reused on later calls.
                IFrequencyParameterArray frqParameterArray = m_data[NameStrings.RangeStartFreq] as IFrequencyParameterArray;
                m_startFrequency = frqParameterArray[m_index];
            }
            if (m_stopFrequency == null)
            {
                IFrequencyParameterArray frqParameterArray = m_data[NameStrings.RangeStopFreq] as IFrequencyParameterArray;
                m_stopFrequency = frqParameterArray[m_index];
            }
            // Worked example: start 1e6 and stop 11e6 give a span of 1e7 and a step of 1e5. A
            // curVal of 1e6 with 3 ticks gives new_val = 1.3e6.
            double stepsize = (m_stopFrequency.Value - m_startFrequency.Value) * 0.01;
            double new_val = stepsize * numTicks + curVal;

            // A step that would reach zero or below leaves the step size unchanged.
            if (new_val <= 0)
                return curVal;
            // Continuing the example, (int)(1e7 / 1.3e6) = 7, plus 1 gives 8 points, so the result
            // is 1e7 / 7 ≈ 1.4286e6, an exact division of the span.
            int numSteps = (int)((m_stopFrequency.Value - m_startFrequency.Value) / new_val) + 1;
            if (numSteps < 2)
            {
                // When new_val exceeds the span, the integer part is 0 and numSteps is 1. Raising
                // it to 2 makes the result the whole span.
                numSteps = 2;
            }
            double correctedVal = (m_stopFrequency.Value - m_startFrequency.Value) / (numSteps - 1);

            return correctedVal;

        #endregion Methods
    	}

    }
    
    /// <summary>
    /// Shared base for the start/stop providers. Its own GetNextValue returns the value unchanged,
    /// and the subclasses override it to call the helpers below.
    /// </summary>
    [DesignerCategory("")]
    public class StartStopFrequencyRpgStepProviderBase : INumericSequenceProvider, INumericSequenceProvider<double>, INumericStepProvider<double>, INumericStepProvider
    {
        #region Fields

        private IDataDictionary m_data;
        protected IFrequencyParameter m_startFrequency;
        protected IFrequencyParameter m_stopFrequency;
        private int m_index;

        #endregion Fields


        #region Methods

        public StartStopFrequencyRpgStepProviderBase(int index, IDataDictionary data)
        {
            m_index = index;
            m_data = data;
        }

        /// <summary>
        /// Calculate the step size
        /// </summary>
        public virtual double GetNextValue(double curVal, int stepCount)
        {
            return curVal;
        }

        /// <summary>
        /// Returns false if the state or either frequency array is missing. Parameters already
        /// cached are not looked up again.
        /// </summary>
        protected bool GetParameters()
        {
            if (m_data == null)
            {
                return false;
            }
            if (m_startFrequency == null)
            {
                IFrequencyParameterArray frqParameterArray = m_data[NameStrings.RangeStartFreq] as IFrequencyParameterArray;
                if (frqParameterArray == null)
                {
                    return false;
                }
                m_startFrequency = frqParameterArray[m_index];
            }
            if (m_stopFrequency == null)
            {
                IFrequencyParameterArray frqParameterArray = m_data[NameStrings.RangeStopFreq] as IFrequencyParameterArray;
                if (frqParameterArray == null)
                {
                    return false;
                }
                m_stopFrequency = frqParameterArray[m_index];
            }
            return true;
        }

        protected virtual double GetNextRpgValue(double curVal, int stepCount)
        {
            // Each tick moves one two-hundredth of the span, scaled by stepCount. For example, a
            // span of 1e6 gives 5000, which is raised to the 10000 minimum.
            double stepsize = (m_stopFrequency.Value - m_startFrequency.Value) / 200;
            
            // the number of ticks is based on 500, thus setting 10k as a minimum step, otherwise,
            // new values will return the same value
            if (stepsize < 10000f)
            {
                stepsize = 10000f;
            }

            return curVal + stepsize * stepCount;
        }

        protected virtual double GetNextStepValue(double curVal, int stepCount)
        {
            // Only the sign of stepCount matters, and zero counts as up. For example, a span of
            // 2e6 moves 2e5 per press, with 50000 as the minimum.
            double stepsize = (m_stopFrequency.Value - m_startFrequency.Value) / 10;
            
            // setting 50k as a minimum step, otherwise,
            // new values will return the same value
            if (stepsize < 50000f)
            {
                stepsize = 50000f;
            }

            if (stepCount < 0)
            {
                curVal -= stepsize;
            }
            else
            {
                curVal += stepsize;
            }

            return curVal;
        }
        #endregion Methods

    }

    [DesignerCategory("")]
    public class StartFrequencyRpgProvider : StartStopFrequencyRpgStepProviderBase
    {
        public StartFrequencyRpgProvider(int index, IDataDictionary data)
            : base(index, data)
        {
        }

        public override double GetNextValue(double curVal, int stepCount)
        {            
            // If the parameters cannot be found, the value is returned without stepping.
            if (GetParameters())
            {
                curVal = GetNextRpgValue(curVal, stepCount);

                // Stop is kept at least 10 above start. If that would reach the stop maximum, stop
                // is pinned at its maximum and start is pulled back to the maximum minus 10. Note
                // that this writes the stop parameter.
                if (curVal + 10 > m_stopFrequency.Value)
                {
                    if (curVal + 10 < m_stopFrequency.MaxValue)
                    {
                        m_stopFrequency.Value = curVal + 10;
                    }
                    else
                    {
                        m_stopFrequency.Value = m_stopFrequency.MaxValue;
                        curVal = m_stopFrequency.MaxValue - 10;
                    }
                }
            }
            return curVal;
        }
    }

    [DesignerCategory("")]
    public class StartFrequencyStepProvider : StartStopFrequencyRpgStepProviderBase
    {
        public StartFrequencyStepProvider(int index, IDataDictionary data)
            : base(index, data)
        {
        }

        public override double GetNextValue(double curVal, int stepCount)
        {
            if (GetParameters())
            {
                curVal = GetNextStepValue(curVal, stepCount);

                // Same start-below-stop rule as the knob provider, applied after a key-press step.
                if (curVal + 10 > m_stopFrequency.Value)
                {
                    if (curVal + 10 < m_stopFrequency.MaxValue)
                    {
                        m_stopFrequency.Value = curVal + 10;
                    }
                    else
                    {
                        m_stopFrequency.Value = m_stopFrequency.MaxValue;
                        curVal = m_stopFrequency.MaxValue - 10;
                    }
                }
            }
            return curVal;
        }
    }

    [DesignerCategory("")]
    public class StopFrequencyRpgProvider : StartStopFrequencyRpgStepProviderBase
    {
        public StopFrequencyRpgProvider(int index, IDataDictionary data)
            : base(index, data)
        {
        }

        public override double GetNextValue(double curVal, int stepCount)
        {
            if (GetParameters())
            {
                curVal = GetNextRpgValue(curVal, stepCount);

                // Start is kept at least 10 below stop. If that would reach the start minimum,
                // start is pinned at its minimum and stop is raised to the minimum plus 10.
                if (curVal - 10 < m_startFrequency.Value)
                {
                    if (curVal - 10 > m_startFrequency.MinValue)
                    {
                        m_startFrequency.Value = curVal - 10;
                    }
                    else
                    {
                        m_startFrequency.Value = m_startFrequency.MinValue;
                        curVal = m_startFrequency.MinValue + 10;
                    }
                }
            }

            return curVal;
        }
    }

    [DesignerCategory("")]
    public class StopFrequencyStepProvider : StartStopFrequencyRpgStepProviderBase
    {
        public StopFrequencyStepProvider(int index, IDataDictionary data)
            : base(index, data)
        {
        }

        public override double GetNextValue(double curVal, int stepCount)
        {
            if (GetParameters())
            {
                curVal = GetNextStepValue(curVal, stepCount);
                
                // Same stop-above-start rule as the knob provider, applied after a key-press step.
                if (curVal - 10 < m_startFrequency.Value)
                {
                    if (curVal - 10 > m_startFrequency.MinValue)
                    {
                        m_startFrequency.Value = curVal - 10;
                    }
                    else
                    {
                        m_startFrequency.Value = m_startFrequency.MinValue;
                        curVal = m_startFrequency.MinValue + 10;
                    }
                }
            }
            return curVal;
        }
    }
}
