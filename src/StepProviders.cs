using System;

using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Keysight.SA.AppCommon;
using System.ComponentModel;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements
{
    /// <summary>
    /// GateParmBaseProvider is the base class for gate parameter step and rpg providers
    /// </summary>
    public class GateParmBaseProvider : INumericStepProvider
    {
        /// <summary>
        /// The data dictionary is read on every step, so the providers follow the current gate view
        /// sweep time and the current destination limits.
        /// </summary>
        IDataDictionary m_data;
        double m_divisor;
        string m_dest;
        /// <summary>
        /// Take an IDataDictionary state and figure out the associated time delay parameter (segment - based or not).
        /// Divide the step by some number ( != 0 of course).
        /// </summary>
        /// <param name="state">IDataDictionary</param>
        /// <param name="dest">Destination parameter (e.g. GateDelay, GateLength)</param>
        /// <param name="divisor">On-screen RPG divisor</param>
        public GateParmBaseProvider(IDataDictionary state, string dest, double divisor)
        {
            // A divisor of zero would make the step infinite, so callers must pass a nonzero
            // value. The derived classes pass 1 for key steps and 100 for knob steps.
            m_data = state;
            m_divisor = divisor;
            m_dest = dest;
        }

        /// <summary>
        /// GetNextValue is called when updating the spin control.
        /// </summary>
        /// <param name="currentValue">Current value</param>
        /// <param name="stepCount">Number of steps in the new value</param>
        /// <returns>newValue</returns>
        public double GetNextValue(double currentValue, int stepCount)
        {

            // Both parameters are looked up by key on each call. "GateViewSweepTime" and the
            // destination key must exist in the dictionary.
            ITimeParameter gvst = m_data.SafeGet<ITimeParameter>("GateViewSweepTime");
            ITimeParameter dest = m_data.SafeGet<ITimeParameter>(m_dest);
            return GetNextValue(currentValue, stepCount, m_divisor, gvst, dest);

        }
        /// <summary>
        /// GetNextValue
        /// </summary>
        /// <param name="currentValue"></param>
        /// <param name="stepCount"></param>
        /// <param name="divisor"></param>
        /// <param name="gvst"></param>
        /// <param name="dest"></param>
        /// <returns></returns>
        public static double GetNextValue(double currentValue, int stepCount, double divisor, ITimeParameter gvst, ITimeParameter dest)
        {
            // Set pretty small minimum step size if GVST is not defined
            double setting = gvst.Value / 10.0;
            // The base step is one tenth of the gate view sweep time, never less than 10 us,
            // divided by the divisor. Example: a sweep time of 2 ms gives a step of 200 us, or 2
            // us with a divisor of 100.
            setting = Math.Max(1.0e-5, setting) / divisor;
            double newValue;
            double destBound;
            if ( stepCount > 0 )
            {
                destBound = dest.MaxValue;
            }
            else
            {
                destBound = dest.MinValue;
            }

            // The value is returned unchanged only when it exactly equals the bound in the
            // stepping direction. Values near the bound are still stepped.
            if (currentValue == destBound)
            {
                // Pegged at limit
                return currentValue;
            }
            double step = setting * stepCount;
            // The minimum step is four decades below the value's magnitude. Example: a current
            // value of 500 us gives Log10 = -3.3, which rounds up to -3, giving a step of 10^-7 s
            // = 100 ns.
            double timeStep = Math.Pow(10, Math.Ceiling(Math.Log10(currentValue)) - 4);
            if (step < 0)
            {
                timeStep = timeStep * -1;
            }
            // The larger of the two steps is used, so small knob steps on large values still move
            // the value visibly.
            if (Math.Abs(step) < Math.Abs(timeStep))
            {
                newValue = currentValue + timeStep;
            }
            else
            {
                newValue = currentValue + step;
            }
            return newValue;
        }

    }

    /// <summary>
    /// GateDelayStepProvider is a derived class from GateParmBaseProvider
    /// </summary>
    public class GateDelayStepProvider : GateParmBaseProvider
    {
        /// <summary>
        /// GateDelayStepProvider
        /// </summary>
        /// <param name="state">IDataDictionary</param>
        public GateDelayStepProvider(IDataDictionary state)
            : base(state, "GateDelay", 1.0)
        {
        }

    }

    /// <summary>
    /// GateDelayRpgProvider is a derived class from GateParmBaseProvider
    /// </summary>
    public class GateDelayRpgProvider : GateParmBaseProvider
    {
        /// <summary>
        /// GateDelayRpgProvider
        /// </summary>
        /// <param name="state">IDataDictionary</param>
        public GateDelayRpgProvider(IDataDictionary state)
            : base(state, "GateDelay", 100.0)
        {
        }

    }

    /// <summary>
    /// GateLengthStepProvider is a derived class from GateParmBaseProvider
    /// </summary>
    public class GateLengthStepProvider : GateParmBaseProvider
    {
        /// <summary>
        /// GateLengthStepProvider
        /// </summary>
        /// <param name="dict">IDataDictionary</param>
        public GateLengthStepProvider(IDataDictionary dict)
            : base(dict, "GateLength", 1.0)
        {
        }
    }

    /// <summary>
    /// GateLengthRpgProvider is a derived class from GateParmBaseProvider
    /// </summary>
    public class GateLengthRpgProvider : GateParmBaseProvider
    {
        /// <summary>
        /// GateLengthRpgProvider
        /// </summary>
        /// <param name="dict">IDataDictionary</param>
        public GateLengthRpgProvider(IDataDictionary dict)
            : base(dict, "GateLength", 100.0)
        {
        }
    }

    /// <summary>
    /// class GateFunctionality (MSR)
    /// </summary>
    public class GateFunctionality
    {
        private IBooleanParameter m_gateView;

        /// <summary>
        /// GateView
        /// </summary>
        public IBooleanParameter GateView
        {
            get
            {
                return m_gateView;
            }
        }

        /// <summary>
        /// GateFunctionality
        /// </summary>
        /// <param name="data">IDataDictionary</param>
        public GateFunctionality(IDataDictionary data)
        {
            // Reads "GateView" once at construction, so later replacements of that dictionary
            // entry are not seen.
            m_gateView = data.SafeGet<IBooleanParameter>("GateView");
        }
    }

    /// <summary>
    /// RfSyncDelayStepProvider steps through values using the firmware 3ppd sequence.
    /// See <see cref="CommonPPDSequence"/> comments for details.
    /// </summary>
    [DesignerCategory("")]
    public class RfSyncDelayStepProvider : INumericSequenceProvider
    {
        /// <summary>
        /// GetNextValue
        /// </summary>
        /// <param name="curVal">Current value</param>
        /// <param name="stepCount">stepCount</param>
        /// <returns>double</returns>
        public virtual double GetNextValue(double curVal, int stepCount)
        {
            double newValue = 0.0;
            // Stepping never lands between -1 us and +1 us except at exactly zero. The checks
            // below make 0 the neighbor of +1 us and -1 us.
            double lowerLimit = 1E-06;
            StepDirection dir = StepDirection.StepUp;
            // A step count of zero is treated as stepping up.
            if (stepCount >= 0)
            {
                dir = StepDirection.StepUp;
            }
            else
            {
                dir = StepDirection.StepDown;
            }

            // 0 is a special case, return from it
            if ((curVal == lowerLimit) && (dir == StepDirection.StepDown))
            {
                // Stepping down from +1 us goes to 0 instead of jumping across to the negative
                // side.
                return 0.0;
            }
            if ((curVal == (-1.0 * lowerLimit)) && (dir == StepDirection.StepUp))
            {
                // Stepping up from -1 us goes to 0 for the same reason.
                return 0.0;
            }

            // All other values follow the shared three-per-decade sequence in the step direction.
            newValue = CommonPPDSequence.NextVal(curVal, lowerLimit, CommonPPDSequence.threePPD, dir);

            return newValue;
        }
    }

}
