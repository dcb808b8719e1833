/*
 * Supplies the rules numeric settings use to step a value by a count or snap it to an allowed
 * value. Step providers implement GetNextValue(current, stepCount) and derive the new value from a
 * constant, a percentage, the leading decimal digit, a parameter looked up in a data dictionary,
 * or a position in a fixed table. Quantizers implement AdjustValue(candidate) and map a value onto
 * an allowed set, such as even integers, attenuator steps or table entries. Several step providers
 * re-read their step size from the dictionary on each call, so the step follows the current
 * setting. DualStepProvider picks one of two other steppers per call, and
 * ExplicitSequenceProviderNH hands both operations to an ExplicitSequenceNH table, quantizing as a
 * step of zero.
 */
using System;
using Keysight.Ccl.Api.UI;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Utils;
using BriroDor.Physics;
using Keysight.Ccl.Api;
using System.Collections;
using System.Globalization;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.Application;
using BriroDor.Measurements.FrequencyScan;
using BriroDor.Measurements.StripChart;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Steps by the distance between two dictionary parameters, scaled by a fixed multiplier; both
    /// parameters are looked up by key on every call.
    /// </summary>
    public class DeltaStepProvider : INumericStepProvider
    {
        double m_multiplier;
        string m_key1;
        string m_key2;
        IDataDictionary m_data;

        public DeltaStepProvider(IDataDictionary data, string key1, string key2, double multiplier)
        {
            m_data = data;
            m_key1 = key1;
            m_key2 = key2;
            m_multiplier = multiplier;
        }

        #region INumericStepProvider Members

        /// <summary>
        /// Returns curVal + stepCount * delta * multiplier. Example: parameter values 1e6 and 3e6,
        /// multiplier 0.5 and stepCount 2 give delta 2e6 and a result of curVal + 2e6. Because of
        /// Math.Abs, swapping the keys gives the same step.
        /// </summary>
        public double GetNextValue(double curVal, int stepCount)
        {
            double deltaval;
            IParameter param1 = m_data.SafeGet<IParameter>(m_key1);
            IParameter param2 = m_data.SafeGet<IParameter>(m_key2);
            if (param1 == null)
            {
                throw new Exception("Parameter one passed in contained invalid null value");
            }
            else if (param2 == null)
            {
                // With no second parameter, the first parameter's own value is the step rather
                // than a difference.
                deltaval = (double)param1.Value;
            }
            else
            {
                deltaval = Math.Abs((double)param2.Value - (double)param1.Value);
            }

            return (curVal + (stepCount * deltaval * m_multiplier));
        }

        #endregion


    }
    /// <summary>
    /// Steps by one dictionary parameter's current value times a fixed multiplier.
    /// </summary>
    public class ParamStepProvider : INumericStepProvider
    {

        double m_multiplier;
        IParameter m_param;
        string m_key;
        IDataDictionary m_data;

        public ParamStepProvider(IDataDictionary data, string key, double multiplier)
        {
            m_multiplier = multiplier;
            m_data = data;
            m_key = key;
        }



        #region INumericStepProvider Members

        public double GetNextValue(double curVal, int stepCount)
        {
            // The lookup is repeated on every call, so the step tracks changes to the parameter;
            // m_param only holds the most recent lookup.
            m_param = m_data.SafeGet<IParameter>(m_key);
            if (m_param == null)
            {
                throw new Exception("Parameter one passed in contained invalid null value");
            }
            // Example: parameter value 10, multiplier 0.1 and stepCount -3 give curVal - 3.
            return (curVal + (stepCount * (double)m_param.Value * m_multiplier));
        }

        #endregion


    }
    /// <summary>
    /// Steps by a fixed increment, one increment at a time, and hops over a list of excluded
    /// values.
    /// </summary>
    public class FixedExcludedProvider : INumericStepProvider
    {
        double m_multiplier;
        double[] m_excludeValues;
        public FixedExcludedProvider(double multiplier, params double[] excludeValues)
        {

            m_multiplier = multiplier;
            // The caller's array is copied, so later edits to it do not change which values are
            // skipped.
            m_excludeValues = (double[])excludeValues.Clone();
        }

        /// <summary>
        /// Moves one multiplier in the direction of stepCount's sign. A zero count would move
        /// downward, but GetNextValue makes no calls at all for zero.
        /// </summary>
        private double NextValueExcluded(double retValue, int stepCount)
        {
            double nextValue = retValue;            

            int direction = 0;
            if(stepCount >0)
            {
                direction = 1;
            }
            else
            {
                direction = -1;
            }

            nextValue = nextValue + (double)direction * m_multiplier;

            // Matching uses exact double equality, and the list is scanned once in order. A
            // landing on an excluded value moves one more increment, and the new value is then
            // checked only against the entries after it in the list.
            for (int i = 0; i < m_excludeValues.Length; i++)
            {
                if (nextValue == m_excludeValues[i])
                {
                    nextValue = nextValue + direction * m_multiplier;
                }
            }
            return nextValue;
        }

        #region INumericStepProvider Members

        /// <summary>
        /// Applies the single increment |stepCount| times, so every intermediate landing is checked
        /// against the exclusions. Example: multiplier 1, excluding 0, from -2 with stepCount 3:
        /// -1, then 0 is skipped to 1, then 2.
        /// </summary>
        public double GetNextValue(double curVal, int stepCount)
        {
            double retValue = curVal;
            int Abstepcount = Math.Abs(stepCount);
            for (int i = 0; i < Abstepcount; i++)
            {
                retValue = NextValueExcluded(retValue, stepCount);
            }       
            
            return retValue;
        }

        #endregion


    }
    /// <summary>
    /// Steps by a fixed multiplier and can optionally snap the result onto the multiples of that
    /// multiplier.
    /// </summary>
    public class FixedProvider : INumericStepProvider
    {
        double m_multiplier;
        bool m_round;

        public FixedProvider(double multiplier, bool rounding)
        {

            m_multiplier = multiplier;
            m_round = rounding;
        }

        /// <summary>
        /// Divides the raw target by the multiplier to get a grid count, floors it when stepping up
        /// and takes the ceiling otherwise, then scales back. Example with multiplier 10 from 13:
        /// up 1 gives raw 23, count 2.3, result 20; down 1 gives raw 3, count 0.3, result 10. Zero
        /// steps take the ceiling, so 13 becomes 20.
        /// </summary>
        private double RoundToNextValue(double value, int steps)
        {
            double rawValue = value + steps * m_multiplier;
            double workingvalue = rawValue / m_multiplier;
            // The round trip through twelve fixed decimals trims binary noise from the division.
            // For example, 2.9999999999999996 becomes 3 before Floor, instead of flooring to 2.
            string tempString = workingvalue.ToString("F12", CultureInfo.InvariantCulture);
            workingvalue = Double.Parse(tempString, CultureInfo.InvariantCulture);
            if (steps > 0)
            {
                workingvalue = Math.Floor(workingvalue);
            }
            else
            {
                workingvalue = Math.Ceiling(workingvalue);
            }

            double retValue = workingvalue * m_multiplier;   
            // The same round trip cleans the product, so 3 * 0.1 returns 0.3 rather than
            // 0.30000000000000004.
            tempString = retValue.ToString("F12", CultureInfo.InvariantCulture);
            retValue = Double.Parse(tempString, CultureInfo.InvariantCulture);

            return retValue;
        }

        #region INumericStepProvider Members

        public double GetNextValue(double curVal, int stepCount)
        {
            double retValue = Double.NaN;

            if (m_round)
            {
                retValue = RoundToNextValue(curVal, stepCount);
            }
            else
            {
                retValue = curVal + stepCount * m_multiplier;
            }
            return retValue;
        }
        #endregion
    }

    /// <summary>
    /// Center-frequency stepper that sets several flags on the current measurement before each
    /// step, then steps by the "Center Frequency Step" parameter.
    /// </summary>
    public class EmiFreqRpgProvider : CFLimitProvider, INumericStepProvider
    {
        private FreqScanMeasurement _freqScanMeas;
        private StripChartMeasurement _stripChartMeas;
        private IApplication _application;
        public EmiFreqRpgProvider(IDataDictionary data, IApplication app)
            : base(data, app)
        {
            _application = app;
        }
        #region INumericStepProvider Members

        /// <summary>
        /// The measurement is chosen by its name, "FSCan" or "SCHart", and cast to the matching
        /// type; for any other name no flags change. UpdateDictionary from the base class runs
        /// before m_parms is read. Example: a 1e6 step with 3 ticks adds 3e6.
        /// </summary>
        public double GetNextValue(double curVal, int rawTicks)
        {
            if (_application.CurrentMeasurement.Name == "FSCan")
            {
                _freqScanMeas = _application.CurrentMeasurement as FreqScanMeasurement;
                _freqScanMeas.EMIDetInitialSettlingMode = false;
                _freqScanMeas.IsRPGInitiated = true;
                _freqScanMeas.IsPhysicsCFMatchUI = false;
            }
            else if (_application.CurrentMeasurement.Name == "SCHart")
            {
                _stripChartMeas = _application.CurrentMeasurement as StripChartMeasurement;
                _stripChartMeas.EMIDetInitialSettlingMode = false;
                _stripChartMeas.IsRPGInitiated = true; 
                _stripChartMeas.IsPhysicsCFMatchUI = false;
            }

            UpdateDictionary();
            IFrequencyParameter cfStepParam = (IFrequencyParameter)m_parms["Center Frequency Step"];
            return (curVal + (rawTicks * (cfStepParam.Value)));
        }

        #endregion
    }

    /// <summary>
    /// Uses the same name-based dispatch as EmiFreqRpgProvider but only clears
    /// EMIDetInitialSettlingMode, and each step is ten times the "Center Frequency Step" value.
    /// </summary>
    public class EmiFreqStepProvider : CFLimitProvider, INumericStepProvider
    {
        private FreqScanMeasurement _freqScanMeas;
        private StripChartMeasurement _stripChartMeas;
        private IApplication _application;
        public EmiFreqStepProvider(IDataDictionary data, IApplication app)
            : base(data, app)
        {
            _application = app;
        }
        #region INumericStepProvider Members

        public double GetNextValue(double curVal, int rawTicks)
        {
            if (_application.CurrentMeasurement.Name == "FSCan")
            {
                _freqScanMeas = _application.CurrentMeasurement as FreqScanMeasurement;
                _freqScanMeas.EMIDetInitialSettlingMode = false;
            }
            else if (_application.CurrentMeasurement.Name == "SCHart")
            {
                _stripChartMeas = _application.CurrentMeasurement as StripChartMeasurement;
                _stripChartMeas.EMIDetInitialSettlingMode = false;
            }
            
            UpdateDictionary();
            IFrequencyParameter cfStepParam = (IFrequencyParameter)m_parms["Center Frequency Step"];
            // Example: a 100e3 step with rawTicks -2 gives curVal - 2e6.
            return (curVal + (rawTicks * (10 * cfStepParam.Value)));
        }

        #endregion
    }

    /// <summary>
    /// Steps center frequency by half of the "Resolution Band Width" parameter per tick, whatever
    /// the local variable is called.
    /// </summary>
    public class CFStepRpgProvider : CFLimitProvider, INumericStepProvider
    {
        public CFStepRpgProvider(IDataDictionary data, IApplication app)
            : base(data, app)
        {
        }

        #region INumericStepProvider Members

        public double GetNextValue(double curVal, int rawTicks)
        {
            this.UpdateDictionary();
            IFrequencyParameter cfStepParam = m_parms["Resolution Band Width"] as IFrequencyParameter;
            // Example: a resolution bandwidth of 100e3 with 4 ticks adds 200e3.
            return (curVal + (rawTicks * (cfStepParam.Value / 2)));
        }

        #endregion
    }


    /// <summary>
    /// Steps by ten times half the resolution bandwidth, which is five bandwidths per step.
    /// </summary>
    public class EmiCFStepProvider : CFLimitProvider, INumericStepProvider
    {
        public EmiCFStepProvider(IDataDictionary data, IApplication app)
            : base(data, app)
        {
        }

        #region INumericStepProvider Members

        public double GetNextValue(double currentValue, int stepCount)
        {
            this.UpdateDictionary();

             // Example: a resolution bandwidth of 120e3 with stepCount 1 adds 10 * 1 * 120e3 / 2 =
             // 600e3.
             return (currentValue + 10 *
                stepCount * (m_parms.SafeGet
                <IFrequencyParameter>("Resolution Band Width").Value) / 2);

        }

        #endregion
    }

    /// <summary>
    /// Adds stepCount times a fixed amount, with no grid or limits.
    /// </summary>
    public class ConstantStepProvider : INumericStepProvider
    {
        readonly double m_mult;
        public ConstantStepProvider(double mult)
        {
            m_mult = mult;
        }

        #region INumericStepProvider Members

        public double GetNextValue(double curVal, int stepCount)
        {
            return (curVal + stepCount * m_mult);
        }

        #endregion
    }


    /// <summary>
    /// Steps a chosen significant digit of the current value. The step is the power of ten of the
    /// leading digit, lowered by stepDigit - 1 places.
    /// </summary>
    public class DigitStepProvider : INumericStepProvider
    {
        readonly int m_stepTenPower;
        double m_minStep;

        public DigitStepProvider(int stepDigit)
            : this(stepDigit, 0.1)
        {
        }
        public DigitStepProvider(int stepDigit, double minStep)
        {
            m_minStep = minStep;
            // stepDigit 1 selects the leading digit, 2 the next digit, and so on.
            m_stepTenPower = stepDigit - 1;
        }

        #region INumericStepProvider Members

        public double GetNextValue(double curVal, int stepCount)
        {
            // Log10 cannot be taken at zero, so zero instead steps by m_minStep, which is 0.1 by
            // default.
            if (curVal == 0)
            {
                return m_minStep*stepCount;
            }
            // Example: curVal 3450 with stepDigit 2 gives power 3 and a step of 10^(3-1) = 100, so
            // stepCount 1 returns 3550.
            double power = Math.Floor(
                        Math.Log10(curVal));
            double deltaStep = Math.Pow(10,
                                  (power - m_stepTenPower));
            return ((stepCount * deltaStep) + curVal);
        }

        #endregion
    }

    /// <summary>
    /// Chooses one of two steppers on each call by comparing a dictionary object's value with a
    /// fixed basis.
    /// </summary>
    public class DualStepProvider : INumericStepProvider
    {
        IDataDictionary m_data;
        string m_contextName;
        object m_compareBasis;
        INumericStepProvider m_trueStepper;
        INumericStepProvider m_falseStepper;

        public DualStepProvider(string contextParameterName, object compareBasis, IDataDictionary state, INumericStepProvider trueStepper, INumericStepProvider falseStepper)
        {
            m_contextName = contextParameterName;
            m_compareBasis = compareBasis;
            m_data = state;
            m_trueStepper = trueStepper;
            m_falseStepper = falseStepper;
        }

        #region INumericStepProvider Members

        public double GetNextValue(double currentValue, int stepCount)
        {
            INumericStepProvider comparer;
            IDataObject dObj = m_data.SafeGet<IDataObject>(m_contextName);
            // Object.Equals on boxed values also compares runtime types, so the basis must match
            // the stored value's type; a boxed int never equals a boxed double.
            if (dObj.Value.Equals(m_compareBasis))
            {
                comparer = m_trueStepper;
            }
            else
            {
                comparer = m_falseStepper;
            }
            return comparer.GetNextValue(currentValue, stepCount);
        }

        #endregion
    }


    public class EvenQuantizer : INumericQuantizationProvider
    {

        #region INumericQuantizationProvider Members
        /// <summary>
        /// Rounds up to an integer, then up again to even. Examples: 3.2 gives 4, 4.5 gives 5 and
        /// then 6, and -1.5 gives -1 and then 0.
        /// </summary>
        public double AdjustValue(double candidate)
        {
            double retVal = Math.Ceiling(candidate);

            if ((retVal % 2.0) == 0.0)
            {
                return retVal;
            }
            else
            {
                return retVal + 1.0;
            }
        }
        #endregion
    }

    /// <summary>
    /// Used for RF Input Power
    /// If HW configuration has mech atten, let's use a step size from platform database.
    /// If HW has uW preamp and PreAmp tunable relative to mech atten, use Gain step size.
    /// Otherwise configuration is not correct, assert so we notice in development.
    /// </summary>
    public class RfInputPowerRangStepProvider : LinearSequenceProvider<double>
    {
        private IDataDictionary m_Dict;

        public RfInputPowerRangStepProvider( IDataDictionary dict, double stepValue ) : base( stepValue )
        {
            m_Dict = dict;
        }

        /// <summary>
        /// Reads the "PlatformDatabase" hashtable on each call. The unboxing casts require
        /// "MechAttenAvailable" to hold a bool and "MechAttenStepSize" a double.
        /// </summary>
        public override double GetNextValue(double curVal, int stepCount)
        {
            Hashtable platform = m_Dict["PlatformDatabase"] as Hashtable;
            AssertUtil.DebugAssert( "Cannot get the platform database", platform != null );

            bool hardwarehasMechAtten = (bool) platform["MechAttenAvailable"];

            double stepValue = StepValue;

            // With a mechanical attenuator, the database step size replaces the step value given
            // to the constructor. Both other branches keep the constructor's value.
            if(hardwarehasMechAtten)
            {
                stepValue = (double) platform["MechAttenStepSize"];
            }
            else if (IoUtils.RFInputPowerRangingAvailable || IoUtils.AutoFeGainAvailable())
            {
                //otherwise, we're relying on electronic step size, which is like gain compression step size
                stepValue = StepValue;
            }
            else
            {

                // The debug assertion flags the configuration, and execution still continues with
                // the constructor's step value.
                AssertUtil.DebugAssert( "Unknonw hardware configuration", false );
                
                //hardware configuration mistake...not possible.
            }

            return curVal + stepValue * (double)stepCount;

        }

        

    }

    public class CeilingQuantizer : INumericQuantizationProvider
    {       
        #region INumericQuantizationProvider Members
        /// <summary>
        /// Rounds any candidate up to the next integer; integers pass through unchanged.
        /// </summary>
        public double AdjustValue(double candidate)
        {
            return Math.Ceiling(candidate);
        }
        #endregion
    }


    /// <summary>
    /// Even-integer quantizer that takes the same ceiling as EvenQuantizer but moves odd results
    /// down instead of up.
    /// </summary>
    public class EvenQuantizerRoundDown : INumericQuantizationProvider
    {
        bool m_ShowErrorMsg = false;

        public EvenQuantizerRoundDown() : this(false)
        {
        }

        public EvenQuantizerRoundDown(bool showErrorMsg)
        {
            m_ShowErrorMsg = showErrorMsg; 
        }

        #region INumericQuantizationProvider Members
        public double AdjustValue(double candidate)
        {
            double retVal = Math.Ceiling(candidate);

            if ((retVal % 2.0) == 0.0)
            {
                return retVal;
            }
            else
            {
                // The error message is posted only when requested in the constructor; the
                // parameterless constructor passes false.
                if (m_ShowErrorMsg)
                {
                    IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
                    msgService.PostErrorMsg(ScpiStatusNumber.SettingsConflict, CommonResources.CommonEvenOnly);
                }
                // Example: 4.5 rounds up to 5, which is odd, so 4 is returned; 3.2 rounds up to 4
                // and stays 4.
                return retVal - 1.0;
            }
        }
        #endregion
    }


    public class PercentStepProvider : INumericStepProvider
    {
        readonly double m_percent;
        public PercentStepProvider(double percent)
        {
            m_percent = percent;
        }

        #region INumericStepProvider Members

        /// <summary>
        /// Each step is a percentage of the current value, and it is not compounded across the
        /// count. Example: 200 at 10 percent with stepCount 2 gives 200 + 2 * 20 = 240. A value of
        /// zero never moves.
        /// </summary>
        public double GetNextValue(double curVal, int stepCount)
        {
            double res = curVal + stepCount * (curVal * m_percent / 100);
            return res;
        }

        #endregion
    }

    /// <summary>
    /// This is a ring around sequence provider that does not quantize
    /// </summary>
    class LinearRingSequenceProvider : LinearSequenceProvider
    {
        double m_maxValue;
        double m_minValue;

        public LinearRingSequenceProvider(double minimumValue, double maximumValue, double stepValue)
            : base(stepValue)
        {
            m_minValue = minimumValue;
            m_maxValue = maximumValue;
        }


        /// <summary>
        /// When the raw target passes a limit, the start is replaced by a point one step beyond the
        /// opposite limit and passed to the base class with the same stepCount. Example: range
        /// 0..10 with step 1, at 10 with stepCount 1, the start becomes -1.
        /// </summary>
        public override double GetNextValue(double currentValue, int stepCount)
        {
            double startValue = currentValue;
            double endValue = currentValue + this.StepValue * stepCount;

            if (endValue > m_maxValue)
            {
                startValue = m_minValue - this.StepValue;
            }
            else if (endValue < m_minValue)
            {
                startValue = m_maxValue + this.StepValue;
            }

            return base.GetNextValue(startValue, stepCount);
        }


    }


    /// <summary>
    /// Just like ExplicitSequenceProvider but without hundredths.
    /// </summary>
    public class InfoBwStepProviderGaussian : ExplicitSequenceProviderNH
    {
        /// <summary>
        /// Values must stay in ascending order, because ExplicitSequenceNH rejects any entry that
        /// is smaller than the one before it.
        /// </summary>
        static double[] BwStepArrayForGaussian = new double[] {
               1.0,       1.1,       1.2,       1.3, 
               1.5,       1.6,       1.8,       2.0, 
               2.2,       2.4,       2.7,       3.0, 
               3.3,       3.6,       3.9,       4.3, 
               4.7,       5.1,       5.6,       6.2, 
               6.8,       7.5,       8.2,       9.1, 
              10.0,      11.0,      12.0,      13.0, 
              15.0,      16.0,      18.0,      20.0, 
              22.0,      24.0,      27.0,      30.0, 
              33.0,      36.0,      39.0,      43.0, 
              47.0,      51.0,      56.0,      62.0, 
              68.0,      75.0,      82.0,      91.0, 
             100.0,     110.0,     120.0,     130.0, 
             150.0,     160.0,     180.0,     200.0, 
             220.0,     240.0,     270.0,     300.0, 
             330.0,     360.0,     390.0,     430.0, 
             470.0,     510.0,     560.0,     620.0, 
             680.0,     750.0,     820.0,     910.0, 
             1000.0,    1100.0,    1200.0,    1300.0, 
             1500.0,    1600.0,    1800.0,    2000.0, 
             2200.0,    2400.0,    2700.0,    3000.0, 
             3300.0,    3600.0,    3900.0,    4300.0, 
             4700.0,    5100.0,    5600.0,    6200.0, 
             6800.0,    7500.0,    8200.0,    9100.0, 
            10000.0,   11000.0,   12000.0,   13000.0, 
            15000.0,   16000.0,   18000.0,   20000.0, 
            22000.0,   24000.0,   27000.0,   30000.0, 
            33000.0,   36000.0,   39000.0,   43000.0, 
            47000.0,   51000.0,   56000.0,   62000.0, 
            68000.0,   75000.0,   82000.0,   91000.0, 
            100000.0,  110000.0,  120000.0,  130000.0, 
            150000.0,  160000.0,  180000.0,  200000.0, 
            220000.0,  240000.0,  270000.0,  300000.0, 
            330000.0,  360000.0,  390000.0,  430000.0, 
            470000.0,  510000.0,  560000.0,  620000.0, 
            680000.0,  750000.0,  820000.0,  910000.0, 
           1000000.0, 1100000.0, 1200000.0, 1300000.0, 
           1500000.0, 1600000.0, 1800000.0, 2000000.0, 
           2200000.0, 2400000.0, 2700000.0, 3000000.0, 
           4000000.0, 5000000.0, 6000000.0, 8000000.0, 
          25000000.0  
        };
        
        /// <summary>
        /// Stepping and quantizing go through ExplicitSequenceProviderNH over this table, so steps
        /// clip at 1.0 and at 25000000.0.
        /// </summary>
        public InfoBwStepProviderGaussian ()
            : base(new ExplicitSequenceNH(BwStepArrayForGaussian))
        {
        }
    }


    /// <summary>
    /// Only used if spec analyzer, flattop, and continous sweep
    /// </summary>
    public class InfoBwStepProviderFlattop : INumericQuantizationProvider, INumericSequenceProvider, INumericStepProvider
    {
        static double[] BwStepArrayForFlattop = new[]
        {
             3.10e6, 6.7e6, 8.0e6, 2.5e7
         };
        
        public InfoBwStepProviderFlattop()
        {
        }

        /// <summary>
        /// Values above 3.1e6 map up to one of three fixed values. At or below 3.1e6, the loop
        /// finds the first divisor n with candidate &gt;= 3.1e6 / n * 1.001 and returns 3.1e6 / (n
        /// - 1), rounding up onto the 3.1e6 / k ladder with 0.1% slack. Example: for 1.0e6, n is 4,
        /// so the result is 3.1e6 / 3 ≈ 1.033e6. Candidates below about 1 throw once the divisor
        /// passes 3.1e6.
        /// </summary>
        public double AdjustValue(double currentValue)
        {
            double ret = 0;
            if (currentValue > 8.0e6)
            {
                ret = 25.0e6;
            }
            else if (currentValue > 6.7e6)
            {
                ret = 8.0e6;
            }
            else if (currentValue > 3.1e6)
            {
                ret = 6.7e6;
            }
            else
            {
                int offset = 1;
                while (currentValue < ((3.1e6/offset)*1.001))
                {
                    offset++;
                    if (offset > 3.1e6)
                    {
                        throw new Exception("Error in setting Flattop IFBW");
                    }
                }
                if (offset == 1)
                {
                    ret = 3.1e6/(offset);
                }
                else
                {
                    ret = 3.1e6/(offset - 1);                    
                }
            }
            return ret;
        }

        /// <summary>
        /// Turns the value into an index: 3.1e6 / value on the divided ladder (1 at 3.1e6, 2 at
        /// 1.55e6), 0 in the 6.7e6 band, -1 in the 8.0e6 band and -2 above. A positive stepCount
        /// lowers the index and so raises the bandwidth.
        /// </summary>
        public double GetNextValue(double currentValue, int stepCount)
        {
            double val;
            double ind;
            if (currentValue > 8.0e6)
            {
                ind = -2;
            }
            else if (currentValue > 6.7e6)
            {
                ind = -1;
            }
            else if (currentValue > 3.1e6)
            {
                ind = 0;
            }
            else
            {
                ind = 3.1e6 / currentValue;
            }
            val = GetNextValueBeforeAdjust(ind, stepCount);
            return val;
        }

        /// <summary>
        /// A positive index gives 3.1e6 / index, never below 10; (-1, 0] gives 6.7e6, (-2, -1]
        /// gives 8.0e6, and lower gives 25.0e6. Example: from 1.55e6 (index 2), stepCount 1 gives
        /// 3.1e6 and stepCount 2 gives 6.7e6. A value off the ladder yields a fractional index, so
        /// the result can fall between ladder values.
        /// </summary>
        private double GetNextValueBeforeAdjust(double index, int stepCount)
        {            
            double val;
            double index2 = index - stepCount;
            if(index2 > 0)
            {
                val = 3.1e6 / index2;
                if (val < 10)
                {
                    val = 10;
                }
            }
            else if (index2 > -1)
            {
                val = 6.7e6;
            }
            else if (index2 > -2)
            {
                val = 8.0e6;
            }
            else
            {
                val = 25.0e6;
            }
            return val;
        }

    }

    public class MechAttenQuantizationProvider : INumericQuantizationProvider
    {
        private IRelativeAmplitudeParameter m_AttenStepSize;

        public MechAttenQuantizationProvider(IRelativeAmplitudeParameter attenStepSize)
        {
            m_AttenStepSize = attenStepSize;
        }

        /// <summary>
        /// Looks up the step-size parameter once here; AdjustValue then reads its Value on every
        /// call.
        /// </summary>
        public MechAttenQuantizationProvider(IDataDictionary data)
        {
            m_AttenStepSize =
                (data.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten Step Size"));
        }

        /// <summary>
        /// Zero is returned as is. Subtracting 0.4 before Ceiling rounds a fraction above 0.4 up
        /// and 0.4 or less down (10.4 gives 10, 10.5 gives 11). A result that is not a multiple of
        /// the step then moves up to the next multiple. Example: step 2 and candidate 10.5 give 11,
        /// which is odd, so 2 * (5 + 1) = 12.
        /// </summary>
        private double AdjustAttenVal(double candidate, int attenStep )
        {
            if (candidate == 0.0 )
                return candidate;
            candidate -= 0.4;//Round to nearest
            candidate = Math.Ceiling(candidate);

            // Check for non-even input:
            float test = ((int)candidate % attenStep);

            if (test > 0.0)
            {
                // find next attenuation size step above candidate:
                int temp = (int)(candidate / attenStep);
                return ((attenStep * (temp + 1)) );
            }
            return candidate;
        }

        #region INumericQuantizationProvider Members

        public double AdjustValue(double candidate)
        {
            // The step size is truncated to an int, so a step of 2.5 acts as 2.
            return AdjustAttenVal(candidate, (int)m_AttenStepSize.Value) ;
        }

        #endregion
    }
    public class MechAttenStepProvider : INumericStepProvider
    {
        private IRelativeAmplitudeParameter m_AttenStepSize;

        public MechAttenStepProvider(IRelativeAmplitudeParameter attenStepSize)
        {
            m_AttenStepSize = attenStepSize;
        }

        /// <summary>
        /// Moves exactly one step size per call; only the sign of stepCount matters, and zero
        /// counts as upward. A downward step that would land below 6.0 leaves the value unchanged.
        /// Example with step 2: down from 7 would give 5, so it stays 7; down from 10 gives 8.
        /// </summary>
        public double GetNextValue(double curVal, int stepCount)
        {
            double actualValue;

            //if attenuation value is negative
            if (stepCount < 0)
            {
                if ((curVal - ((double)m_AttenStepSize.Value)) < 6.0)
                {
                    actualValue = curVal;
                }
                else
                {
                    actualValue = (curVal - ((double)m_AttenStepSize.Value));
                }
            }
            else
            {
                actualValue = (curVal + ((double)m_AttenStepSize.Value));
            }

            return actualValue;

        }

    }
    public class MechAttenRpgProvider : INumericStepProvider
    {

        private IRelativeAmplitudeParameter m_AttenStepSize;

        public MechAttenRpgProvider(IRelativeAmplitudeParameter attenStepSize)
        {
            m_AttenStepSize = attenStepSize;
        }

        #region INumericStepProvider Members

        /// <summary>
        /// Scales the step by numTicks and clamps at 6.0 rather than refusing the move. Example
        /// with step 2: from 10, -3 ticks would give 4, so the result is 6.0. A value already at or
        /// below 6.0 stays where it is on a downward turn.
        /// </summary>
        public double GetNextValue(double curVal, int numTicks)
        {
            double actualValue;

            double nextAmplitude = (double)numTicks * (double)m_AttenStepSize.Value;

            if (nextAmplitude < 0.0)
            {
                if ((curVal + nextAmplitude) <= 6.0)
                {
                    if (curVal <= 6.0)
                    {
                        actualValue = curVal;
                    }
                    else
                    {
                        actualValue = 6.0;
                    }
                }
                else
                {
                    actualValue = curVal + nextAmplitude;
                }
            }
            else
            {
                actualValue = (curVal + nextAmplitude);
            }

            return actualValue;
        }

        #endregion

    }


    public class SecondAttenSetProvider : INumericQuantizationProvider
    {
        public const int SecondAttenRpgRate = 8; //Set at 8, as 10 is the 170db Max number /17 = 10countsPerDb. 8cpd is better alternative 


        private double[] _attenTable;
        
       
        public SecondAttenSetProvider()
        {
            // The field refers to the shared static table rather than a copy of it.
            _attenTable = Atten2Table;
        }

        /// <summary>
        /// Clamps to the table's first and last entries, then rounds an in-between value up to the
        /// next entry. Examples with {0, 6, 14, 20}: 7 gives 14, 6 gives 6, 25 gives 20 and -1
        /// gives 0. The scan relies on the table being ascending.
        /// </summary>
        public double AdjustValue(double candidate)
        {
            double tempVal = candidate;

            //if candidate is greater than or equal to highest discrete value in table
            if (candidate >= _attenTable[_attenTable.Length - 1])
            {
                return _attenTable[_attenTable.Length - 1];
            }

            //if candidate is less than or equal to lowest discrete value in table
            if (candidate <= _attenTable[0])
            {
                return _attenTable[0];
            }

            //otherwise candidate is already within proper discrete range
            int i = 0;
            while (i < _attenTable.Length)
            {
                //if value is within one position from end and greater than first and less than or equal to second
                //dynamically select the next value after
                if ( (i + 1) <= _attenTable.Length &&  ((candidate > _attenTable[i]) && (candidate <= _attenTable[i + 1])))
                {
                    return _attenTable[i + 1];
                }

                //value is exact match
                if (candidate == _attenTable[i])
                {
                    return candidate;
                }

                if (candidate > _attenTable[i])
                {
                    i++;
                }
            }
            //otherwise something else has occured
            return tempVal;
        }

        /// <summary>
        /// Must stay ascending, because AdjustValue treats the first and last entries as the
        /// bounds.
        /// </summary>
        public static readonly double[] Atten2Table = new[] { 0.0, 6.0, 14.0, 20.0 };
    }


    public class SecondAttenSequenceProvider : INumericStepProvider
    {
        double[] _attenTable;

        public SecondAttenSequenceProvider(double[] table)
        {
            _attenTable = table;
        }

        /// <summary>
        /// Finds curVal's exact position in the table; with no exact match, i ends at Length. It
        /// then moves stepCount entries, clipping to the last entry, and any target index of 1 or
        /// less returns index 1, so index 0 is never returned. Examples with {0, 6, 14, 20}: 6 with
        /// +1 gives 14, 14 with -1 gives 6, and 6 with -1 stays 6.
        /// </summary>
        public double GetNextValue(double curVal, int stepCount)
        {
            int i;


            for (i = 0; (i < _attenTable.Length) && (curVal != _attenTable[i]); i ++ )
            {
            }

            if ((i + stepCount) > 1)
            {
                if ((stepCount + i) < _attenTable.Length)
                {
                    return _attenTable[i + stepCount ];
                }
                else
                {
                    return _attenTable[_attenTable.Length - 1];
                }
            }
            
            return _attenTable[1];
        }
    }

    /// <summary>
    /// Holds a non-decreasing table of allowed values and steps through it by index, clipping at
    /// both ends.
    /// </summary>
    public class ExplicitSequenceNH
    {
        double[] m_values;
        readonly int m_length;
        /// <summary>
        /// Keeps every skip-th input value, so skip must divide the length and zero throws
        /// DivideByZeroException. A value below its predecessor throws, while equal neighbours are
        /// allowed. An empty array fails when the lowest entry is read. With wrap set, the highest
        /// entry must be at least ten times the lowest.
        /// </summary>
        private ExplicitSequenceNH(double[] values, bool wrap, int skip)
        {
            if (values == null)
            {
                throw new ArgumentNullException("values");
            }
            if (values.Length % skip != 0)
            {
                throw new ArgumentOutOfRangeException("skip");
            }
            
            
            m_length = values.Length / skip;
            
            m_values = new double[m_length];

            for (int i = 0; i < m_length; i++)
            {
                m_values[i] = values[i * skip];
                
                if (i > 0)
                {
                    if (m_values[i - 1] > m_values[i])
                    {
                        throw new ArgumentOutOfRangeException("values", values[i], "Each value must be greater than the previous value");
                    }
                
                }
            }
            values = null;
            double lowest = m_values[0];
            double highest = m_values[m_length - 1];
            double wrapPoint;
            if (wrap)
            {
                wrapPoint = 10 * lowest;
                if (wrapPoint > highest)
                {
                    throw new ArgumentOutOfRangeException("wrap");
                }
            }
            else
            {
                wrapPoint = double.PositiveInfinity;
            }
        }

        public ExplicitSequenceNH(double[] values)
            : this(values, false, 1)
        {
        }

        internal double GetNextValue(double currentValue, int stepCount)
        {
            return ComputeNextValue(currentValue, stepCount);
        }

        /// <summary>
        /// Outside the table, a zero step returns the value unchanged. Otherwise curIndex is the
        /// first entry &gt;= currentValue, or Length if there is none. Example with {1.0, 1.1,
        /// 1.2}: 1.05 with step 0 gives 1.1, with +1 gives 1.2 and with -1 gives 1.0; 5.0 with -1
        /// starts at index 3 and gives 1.2.
        /// </summary>
        private double ComputeNextValue(double currentValue, int stepCount)
        {
            if (stepCount == 0)
            {
                if (currentValue < m_values[0] || currentValue > m_values[m_length - 1])
                {
                    return currentValue;
                }
            }

            int curIndex;
            for (curIndex = 0; curIndex < m_length; curIndex++)
            {
                if (currentValue <= m_values[curIndex])
                {
                    break;
                }
            }

            // The sum is formed as an int inside checked, so an overflow, such as stepCount near
            // int.MaxValue, throws OverflowException before the result is widened and clipped.
            long nextIndex = checked(curIndex + stepCount);

            //clip within bounds
            nextIndex = Math.Min(nextIndex, m_length - 1);
            nextIndex = Math.Max(nextIndex, 0);

            return m_values[(int)nextIndex];
        }
    }

    /// <summary>
    /// Exposes an ExplicitSequenceNH table through the sequence and quantization interfaces.
    /// </summary>
    public class ExplicitSequenceProviderNH : INumericSequenceProvider, INumericQuantizationProvider
    {
        ExplicitSequenceNH m_table;

        public ExplicitSequenceProviderNH(ExplicitSequenceNH table)
        {
            m_table = table;
        }

        #region ISequenceProvider Members

        public double GetNextValue(double currentValue, int stepCount)
        {
            return m_table.GetNextValue(currentValue, stepCount);
        }

        #endregion

        #region INumericQuantizationProvider Members

        /// <summary>
        /// Quantizing is a zero step: in-range values round up to the next table entry, and
        /// out-of-range values pass through unchanged.
        /// </summary>
        public double AdjustValue(double currentValue)
        {
            return GetNextValue(currentValue, 0);
        }

        #endregion
    }
}
