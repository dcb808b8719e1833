/*
 * Sets up trigger parameters and the step and RPG (knob) providers that decide how far each key
 * press or knob tick moves a numeric value. The nested provider classes compute increments from
 * live settings in the data dictionary, such as sweep time, scale per division, periodic timer
 * period or a given step parameter. Some of them cache the parameter reference after the first
 * lookup, but all of them read its value on every call, so increments follow the current settings.
 * The Fill and Create helpers give parameters their keys, display names, ranges and defaults and
 * attach matching providers. The static Bind helpers attach either constant or scale-per-division
 * providers to an existing numeric parameter.
 */
using System;
using System.Linq;

using BriroDor.Application;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    public partial class TriggerParamFactory : StateFactoryBase
    {
        public static readonly string FACTORY_NAME = "TriggerParamFactory";
        public static readonly int NUM_EXT_TRIGGERS = 4;

        /// <summary>
        /// Provides a step/RPG semantics: sets the increment size to the current 
        /// Scale per Divide
        /// </summary>
        public class ScalePerDivBasedRpgProvider : Keysight.Ccl.Api.UI.INumericStepProvider,
                                                    Keysight.Ccl.Api.UI.INumericStepProvider<double>
        {
            public ScalePerDivBasedRpgProvider(IDataDictionary data, string scaleDivKey, double incrementsPerDiv, double minIncrement)
            {
                m_data = data;
                m_scaleDivKey = scaleDivKey;
                m_incrementsPerDiv = incrementsPerDiv;
                m_minIncrement = minIncrement;
            }
            public double GetNextValue(double curVal, int numTicks)
            {
                // The scale parameter is cached only once a lookup succeeds, so a missing or
                // non-quantity entry is looked up again on the next call.
                if (m_scaleDiv == null)
                {
                    m_scaleDiv = m_data[m_scaleDivKey] as IQuantityParameter;
                }
                // Each knob tick moves a fraction of one division: 10 dB/div with 10 increments
                // per division gives 1 dB per tick, and 3 ticks move +3 dB.
                double increment = m_scaleDiv != null ? m_scaleDiv.Value / m_incrementsPerDiv : m_minIncrement;
                // The floor keeps the step from falling to zero or below when the scale is very
                // small or negative.
                if (increment < m_minIncrement)
                {
                    increment = m_minIncrement;
                }
                return curVal + numTicks * increment;
            }
            private IDataDictionary m_data;
            private string m_scaleDivKey;
            private IQuantityParameter m_scaleDiv;
            private double m_incrementsPerDiv;
            private double m_minIncrement;
        }

        /// <summary>
        /// Provides a step semantics: sets the increment size to the current 
        /// Scale per Divide
        /// </summary>
        public class ScalePerDivBasedStepProvider : Keysight.Ccl.Api.UI.INumericStepProvider,
                                            Keysight.Ccl.Api.UI.INumericStepProvider<double>
        {
            public ScalePerDivBasedStepProvider(IDataDictionary data, string scaleDivKey, double minIncrement)
            {
                m_data = data;
                m_scaleDivKey = scaleDivKey;
                m_minIncrement = minIncrement;
            }
            public double GetNextValue(double curVal, int stepCount)
            {
                if (m_scaleDiv == null)
                {
                    m_scaleDiv = m_data[m_scaleDivKey] as IQuantityParameter;
                }
                // A step key moves one whole division, for example 10 dB at 10 dB/div, never less
                // than the minimum.
                double increment = m_scaleDiv != null ? m_scaleDiv.Value : m_minIncrement;
                if (increment < m_minIncrement)
                {
                    increment = m_minIncrement;
                }
                // Only the sign of stepCount counts: any negative count moves down by one
                // increment, and zero or any positive count moves up by one.
                if (stepCount < 0)
                {
                    return curVal - increment;
                }
                return curVal + increment;
            }
            private IDataDictionary m_data;
            private string m_scaleDivKey;
            private IQuantityParameter m_scaleDiv;
            private double m_minIncrement;
        }

        /// <summary>
        /// DelayTimeStepProvider.
        /// Give the delay time step size used by the delay time softkey.
        /// If time sweep is selected, set the step size to 0.1(sweep time)
        /// default when several other situations are not true
        /// if sweep time is not selected, set the step size to 0.0002
        /// when no time sweep is selected
        /// </summary>
        public class DelayTimeStepProvider : Keysight.Ccl.Api.UI.INumericSequenceProvider,
                              Keysight.Ccl.Api.UI.INumericSequenceProvider<double>,
                              Keysight.Ccl.Api.UI.INumericStepProvider<double>,
                              Keysight.Ccl.Api.UI.INumericStepProvider
        {
            private IDataDictionary m_data;

            public DelayTimeStepProvider(IDataDictionary data)
            {
                m_data = data;
            }

            public double GetStepSize()
            {
                double increment = 0.0;
                // If "Sweep Time" is missing or is not a time parameter, the cast yields null and
                // the fixed 0.0002 s step is used.
                ITimeParameter sweepTimeData = m_data["Sweep Time"] as ITimeParameter;
                if (sweepTimeData != null)
                {
                    // The step is one tenth of the sweep time, for example 1 ms gives 100 µs; a 50
                    // µs sweep would give 5 µs, which the floor below raises to 10 µs.
                    increment = sweepTimeData.Value / 10;

                    if (increment < 0.00001)
                    {
                        increment = 0.00001;
                    }
                }
                else
                {
                    increment = 0.0002;
                }

                return increment;
            }

            public double GetNextValue(double currentValue, int stepCount)
            {
                // Unlike the sign-only providers, this scales with stepCount, so a count of -2
                // moves two steps down.
                return currentValue + stepCount * (GetStepSize());
            }
        };

        /// <summary>
        /// DelayTimeRpgProvider
        /// RPG provider used together with DelayTimeStepProvider
        /// </summary>
        public class DelayTimeRpgProvider : Keysight.Ccl.Api.UI.INumericStepProvider,
                              Keysight.Ccl.Api.UI.INumericStepProvider<double>
        {
            private DelayTimeStepProvider m_step;

            public DelayTimeRpgProvider(IDataDictionary data)
            {
                m_step = new DelayTimeStepProvider(data);
            }

            public double GetNextValue(double currentValue, int stepCount)
            {
                // Each knob tick is one hundredth of the step size: at a 1 ms sweep the step is
                // 100 µs and each tick moves 1 µs.
                return (currentValue + stepCount * (m_step.GetStepSize()) / 100);
            }
        };

        public class RtsaTrigDelayStepRpgProvider : Keysight.Ccl.Api.UI.INumericSequenceProvider,
                              Keysight.Ccl.Api.UI.INumericSequenceProvider<double>,
                              Keysight.Ccl.Api.UI.INumericStepProvider,
                              Keysight.Ccl.Api.UI.INumericStepProvider<double>
        {
            private IDataDictionary m_data;
            private double m_multiplier;
            private ITimeParameter m_acqTime;
            private ITimeParameter m_pvtAcqTime;
            private IEnumParameter m_measurement;
            private String m_trigDelayUpdateName;

            public RtsaTrigDelayStepRpgProvider(IDataDictionary data, String trigDelayUpdateName, double multiplier = 1.0)
            {
                m_data = data;
                m_multiplier = multiplier;
                m_trigDelayUpdateName = trigDelayUpdateName;
            }

            public double GetNextValue(double curVal, int stepCount)
            {
                // The sweep time, PVT sweep time and measurement parameters are fetched once and
                // kept for later calls.
                if (null == m_acqTime)
                {
                    m_acqTime = m_data.SafeGet<ITimeParameter>("Sweep Time") as ITimeParameter;
                }

                if (null == m_pvtAcqTime)
                {
                    m_pvtAcqTime = m_data.SafeGet<ITimeParameter>("PvtSweepTime") as ITimeParameter;
                }

                if (null == m_measurement)
                {
                    m_measurement = m_data.SafeGet<IEnumParameter>("RtsaVirtualMeas") as IEnumParameter;
                }

                double acqTime = m_acqTime.Value;
                // In the PVT measurement the step follows the PVT sweep time instead of the
                // ordinary sweep time.
                if (m_measurement.Value.Equals(RtsaVirtualMeas.PVT))
                {
                    acqTime = m_pvtAcqTime.Value;
                }

                // This parameter is looked up on every call, by the name given to the constructor.
                IEnumParameter<BriroDor.Types.NumericUpDown> trigDelayUpdate = m_data.SafeGet<IEnumParameter<BriroDor.Types.NumericUpDown>>(m_trigDelayUpdateName) ;

                // Minus button increments trig delay by 1 acquisition length, plus
                // button decrements trig delay by 1 acquisition length.
                if (stepCount < 0)
                {
                    // Tell dependent parameters to trigger on minus button.
                    trigDelayUpdate.Value = BriroDor.Types.NumericUpDown.DownButton;

                    // Each press moves by one acquisition time times the multiplier, for example
                    // 20 ms at multiplier 1; the size of stepCount is ignored.
                    return curVal - acqTime * m_multiplier;
                }

                // Tell dependent parameters to trigger on plus button.
                trigDelayUpdate.Value = BriroDor.Types.NumericUpDown.UpButton;

                return curVal + acqTime * m_multiplier;
            }
        };

        /// <summary>
        /// TQTTimeStepRpgProvider
        /// RPG/Step provider for TQT Time1 and Time2
        /// </summary>
        public class TQTTimeStepRpgProvider : Keysight.Ccl.Api.UI.INumericSequenceProvider,
                              Keysight.Ccl.Api.UI.INumericSequenceProvider<double>,
                              Keysight.Ccl.Api.UI.INumericStepProvider,
                              Keysight.Ccl.Api.UI.INumericStepProvider<double>
        {
            protected double m_multiplier;
            ITimeParameter m_stepSize;

            public TQTTimeStepRpgProvider(ITimeParameter stepSize, double multiplier)
            {
                m_multiplier = multiplier;
                m_stepSize = stepSize;
            }

            /// <summary>
            /// The step size is read from the shared parameter on every call, so a change to it
            /// takes effect at once; with multiplier 10 and a 10 ns step each press moves 100 ns.
            /// </summary>
            public virtual double GetNextValue(double curVal, int stepCount)
            {
                if (stepCount < 0)
                {
                    return curVal - (m_multiplier * m_stepSize.Value);
                }
                else
                {
                    return curVal + (m_multiplier * m_stepSize.Value);
                }
            }
        };

        /// <summary>
        /// PeriodicTimerOffset step size
        /// </summary>
        public class PTimerOffsetStepProvider : Keysight.Ccl.Api.UI.INumericStepProvider,
                              Keysight.Ccl.Api.UI.INumericStepProvider<double>
        {
            private IDataDictionary m_data;

            // This step/RPG provider is passed the current data dictionary so it can compute step sizes too.
            public PTimerOffsetStepProvider(IDataDictionary state)
            {
                m_data = state;
            }

            public double GetNextValue(double curVal, int stepCount)
            {
                ITimeParameter m_PeriodicTimerPeriod = m_data.SafeGet<ITimeParameter>("Periodic Timer Period");
                // One twentieth of the period, at least 100 ns: a 10 ms period gives 500 µs per
                // press, and a 1 µs period gives 100 ns instead of 50 ns.
                double step = Math.Max(m_PeriodicTimerPeriod.Value / 20, 100e-9);

                if (stepCount < 0)
                {
                    return curVal - step;
                }
                else
                {
                    return curVal + step;
                }
            }
        };


        /// <summary>
        /// PeriodicTimerOffset rpg size
        /// </summary>
        public class PTimerOffsetRpgProvider : Keysight.Ccl.Api.UI.INumericStepProvider,
                              Keysight.Ccl.Api.UI.INumericStepProvider<double>
        {
            private IDataDictionary m_data;

            // This step/RPG provider is passed the current data dictionary so it can compute step sizes too.
            public PTimerOffsetRpgProvider(IDataDictionary state)
            {
                m_data = state;
            }

            public double GetNextValue(double curVal, int numTicks)
            {
                double rpgStep;

                ITimeParameter m_PeriodicTimerPeriod = m_data.SafeGet<ITimeParameter>("Periodic Timer Period");
                // One two-thousandth of the period, at least 100 ns, times the tick count: a 10 ms
                // period gives 5 µs per tick.
                rpgStep = Math.Max((m_PeriodicTimerPeriod.Value) / 2000, 100e-9);

                return (curVal + numTicks * rpgStep);
            }
        };


        public IEnumParameter<TriggerSource> TriggerSource
        {
            get
            {
                return m_triggerSource;
            }
        }

        public IDoubleParameter TriggerLevel
        {
            get
            {
                return m_triggerLevel;
            }
        }

        protected void FillExtTriggerLevel(string keyName, int whichExtTrigger, IAmplitudeParameter level)
        {
            // The platform dictionary may override the limits; otherwise the range is -5 V to +5
            // V. The stored value is unboxed with a double cast.
            double max = (m_platform.ContainsKey("External Trigger Level Max")) ? (double)m_platform["External Trigger Level Max"] : 5.0;
            double min = (m_platform.ContainsKey("External Trigger Level Min")) ? (double)m_platform["External Trigger Level Min"] : -5.0;

            level.Key = keyName;

            // The display name uses the input number, for example 2 gives "Ext2 Trig Level".
            level.DisplayName = "Ext" + whichExtTrigger + " Trig Level";
            level.FormatString = "{0:A3} V";
            // With 160 ticks per revolution and 0.1 V per tick, one full knob turn moves 16 V,
            // while step keys move 0.5 V.
            level.RpgTicksPerRevolution = 160;


            level.StepProvider = new ConstantStepProvider(.5);
            level.RpgProvider = new ConstantStepProvider(.1);

            level.MaxValue = max;
            level.MinValue = min;
            level.DefaultValue = 1.2;
            level.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(2);
        }

        protected void FillTriggerSlope(string keyName, IEnumParameter<Slope> slope)
        {
            slope.Key = keyName;
            slope.DisplayName = "Trigger Slope";
            slope.DefaultValue = Slope.Positive;
        }

        /// <summary>
        /// Convenience method to avoid obligating a subclass taking the min and max delay constraints
        /// </summary>
        protected void FillTriggerDelay(
            string delayKey,
            string delayStateKey,
            IDataDictionary state,
            ITimeParameter delay,
            IBooleanParameter delayState)
        {
            // This takes the minimum from Item1 and the maximum from Item2 of the stored pair and
            // forwards to the full overload.
            FillTriggerDelay(delayKey, delayStateKey, state, m_triggerDelayMinMax.Item1, m_triggerDelayMinMax.Item2, delay, delayState);
        }

        protected void FillTriggerDelay(
            string delayKey,
            string delayStateKey,
            IDataDictionary state,
            double delayMin,
            double delayMax,
            ITimeParameter delay,
            IBooleanParameter delayState)
        {
            delay.Key = delayKey;
            delay.DisplayName = "Trigger Delay";
            delay.FormatString = "{0:A4}s";
            delay.MinValue = delayMin;
            delay.MaxValue = delayMax;

            // Both providers read "Sweep Time" from the state dictionary given here, so that
            // dictionary must be the one that holds the sweep time.
            delay.StepProvider = new DelayTimeStepProvider(state);
            delay.RpgProvider = new DelayTimeRpgProvider(state);

            // This sets only the default; the minimum and maximum come from the caller and are not
            // checked against it here.
            delay.DefaultValue = 1.0E-6;

            delay.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(7);

            delay.RpgTicksPerRevolution = 160;

            delayState.Key = delayStateKey;
            delayState.DisplayName = "Trigger Delay State";
            delayState.DefaultValue = false;
        }

        protected void FillTriggerZeroSpanDelayComp(
            string zeroSpanDelayCompKey,
            IDataDictionary state,
            IBooleanParameter zeroSpanDelayComp,
            bool supportsZeroSpan)
        {
            zeroSpanDelayComp.Key = zeroSpanDelayCompKey;
            zeroSpanDelayComp.DisplayName = "Zero Span Delay Comp";
            zeroSpanDelayComp.DefaultValue = false;
            zeroSpanDelayComp.Value = zeroSpanDelayComp.DefaultValue;
            // The option is enabled only when zero span is supported and the feature is licensed;
            // because of the && operator, the license is not checked at all when zero span is
            // unsupported.
            zeroSpanDelayComp.DefaultEnableState = supportsZeroSpan && LicenseUtil.IsFeatureLicensed("LicenseZeroSpanDelayComp");
            zeroSpanDelayComp.Enabled = zeroSpanDelayComp.DefaultEnableState;
            // This message is shown when the disabled parameter is used, and it covers the
            // missing-license case.
            zeroSpanDelayComp.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.FEATURE_NOT_LICENSED);
        }


        /// <summary>
        /// Convenience method for setting up Time Qualified Trigger parameters
        /// </summary>
        private void CreateTQTSet(string TimeDuration1, string TimeDuration2, string TqtCriteria, out ITimeParameter t1, out ITimeParameter t2, out IEnumParameter<TimeQualifiedCriteria> criteria, ITimeParameter stepSize = null)
        {
            // The duration ceiling comes from the platform dictionary if present, otherwise 1 s.
            double maxTqtDurationSecs = (m_platform.ContainsKey("TqtDurationMax")) ? (double)m_platform["TqtDurationMax"] : 1.0;

            t1 = new TimeParameter();
            t1.Key = TimeDuration1;
            t1.DisplayName = "Time1 ";
            t1.FormattedValue = "00.0000 s";
            t1.FormatString = "{0:A6}s";

            t1.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(10);
            if (stepSize != null)
            {
                // With a step size, Time1 is at least one step: a 10 ns step with a 1 s ceiling
                // gives Time1 a range of 10 ns to 1 s minus 10 ns. The minimum uses the step value
                // at creation, but the providers read it live.
                t1.MinValue = stepSize.Value;
                t1.StepProvider = new TQTTimeStepRpgProvider(stepSize, 10);
                t1.RpgProvider = new TQTTimeStepRpgProvider(stepSize, 1.0);
                t1.RpgTicksPerRevolution = 160;
            }
            else
            {
                t1.MinValue = 0.0;
            }
            // Time1's maximum leaves room below the ceiling equal to its own minimum, so Time2 can
            // still be set above it.
            t1.MaxValue = maxTqtDurationSecs - t1.MinValue;
            t1.DefaultValue = t1.MinValue;
            t1.Value = t1.DefaultValue;


            t2 = new TimeParameter();
            t2.Key = TimeDuration2;
            t2.DisplayName = "Time2 ";
            t2.FormattedValue = "00.0000 s";
            t2.FormatString = "{0:A6}s";
            t2.MaxValue = maxTqtDurationSecs;

            t2.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(10);
            if (stepSize != null)
            {
                // Time2 starts one step above Time1's minimum, so with a 10 ns step its range is
                // 20 ns to the full ceiling. Without a step size both times start at 0 and both
                // can reach the ceiling.
                t2.MinValue = t1.MinValue + stepSize.Value;
                t2.StepProvider = new TQTTimeStepRpgProvider(stepSize, 10);
                t2.RpgProvider = new TQTTimeStepRpgProvider(stepSize, 1.0);
                t2.RpgTicksPerRevolution = 160;
            }
            else
            {
                t2.MinValue = 0.0;
            }
            t2.DefaultValue = t2.MinValue;
            t2.Value = t2.DefaultValue;


            criteria = new EnumParameter<TimeQualifiedCriteria>(true, null);
            criteria.Key = TqtCriteria;
            criteria.DisplayName = "Time Qualified Criteria";
            criteria.DefaultValue = TimeQualifiedCriteria.GreaterThan;
            criteria.Value = criteria.DefaultValue;
            // Every member of the criteria enum gets the same no-resource message.
            foreach (EnumMemberInfo value in criteria.Members.GetEnumMemberInfo())
            {
                // No error messages required for these enums.
                value.DisabledErrorMessage = ApplicationResourceHelper.GetEnglishMessage(CommonResources.NO_RESOURCE);
            }
        }

        /// <summary>
        /// Convenience method binds a step provider and rpg provider to either a current
        /// log or linear scale or constant value set
        /// </summary>
        public static void BindStepAndRpgProvidersToConstants(IDataDictionary dict,
                                                                  string paramKey,
                                                                  bool logScale)
        {
            // If the lookup yields something that is not a numeric parameter, the as cast gives
            // null and the overload below does nothing.
            var param = dict[paramKey] as INumericParameter;
            BindStepAndRpgProvidersToConstants(param, logScale);
        }

        /// <summary>
        /// Convenience method binds a step provider and rpg provider to either a current
        /// log or linear scale or constant value set
        /// </summary>
        public static void BindStepAndRpgProvidersToConstants(INumericParameter param,
                                                                  bool logScale)
        {
            if (param == null)
                return;

            // Log scales step 10 per press and 1 per knob tick; linear scales step 0.1 and 0.001.
            double stepSize = logScale ? 10.0 : 0.1;
            double rpgSize = logScale ? 1.0 : 0.001;
            param.StepProvider = new ConstantStepProvider(stepSize);
            param.RpgProvider = new ConstantStepProvider(rpgSize);
        }

        /// <summary>
        /// Convenience method binds a step provider and rpg provider to either a Y scale value
        /// </summary>
        public static void BindStepAndRpgProvidersToScalePerDiv(IDataDictionary dict,
            string paramKey,
            string scalePerDivKey,
            bool? useLogScalingForGraph = null,
            bool? isMagnitudePowered = null)
        {
            var param = dict[paramKey] as INumericParameter;
            // The magnitude levels leave the flag out; the I and Q levels pass false.
            bool logScale = useLogScalingForGraph ?? isMagnitudePowered ?? true;
            BindStepAndRpgProvidersToScalePerDiv(param, dict, scalePerDivKey, logScale);
        }

        /// <summary>
        /// Convenience method binds a step provider and rpg provider to either a Y scale value
        /// </summary>
        public static void BindStepAndRpgProvidersToScalePerDiv(INumericParameter param,
            IDataDictionary dict,
            string scalePerDivKey,
            bool logScale)
        {
            if (param == null)
                return;

            // Log scales take 10 knob ticks per division with a 0.1 floor, so 10 dB/div gives 1 dB
            // per tick; linear scales take 100 ticks per division with a 1e-6 floor, so 1 V/div
            // gives 10 mV per tick.
            double minIncrement = logScale ? 0.100 : 1e-6;
            double incrementsPerDiv = logScale ? 10 : 100;

            param.StepProvider = new ScalePerDivBasedStepProvider(dict, scalePerDivKey, minIncrement);
            param.RpgProvider = new ScalePerDivBasedRpgProvider(dict, scalePerDivKey, incrementsPerDiv, minIncrement);
        }
    }
}
