/*
 * Builds the frequency-scan parameters of an EMI receiver measurement and provides the step-key
 * and knob logic that changes them. The constructor creates the start, stop, span, midspan, step
 * and scale parameters. It takes their limits from the platform database and attaches SCPI paths.
 * The start, stop and midspan parameters get StartStop providers, and span gets Span providers.
 * Each provider reads the other parameters by key from the shared data dictionary on every call,
 * so it always checks against their current values. Start and stop are held at least 10 Hz apart
 * and no further than the span maximum. Span is kept so that midspan plus or minus half the span
 * stays within the start minimum and stop maximum. When a value is clamped, an advisory message
 * from the "EMIReceiver" resource manager is posted.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms.Design;

using BriroDor.Application;
using BriroDor.InstInterfaces;

using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.FrequencyScan
{
    /// <summary>
    /// An empty designer category keeps Visual Studio from opening the class in a component
    /// designer; the other classes here carry the same attribute for the same reason.
    /// </summary>
    [DesignerCategory("")]
    public class FrequencyStateFactory : EmiSharedFreqStateFactory
    {
        public FrequencyStateFactory(
            IMeasurement meas, 
            IApplication parent, 
            Hashtable ParmsToExclude) :
            base(meas.DataDictionary, parent, ParmsToExclude)
        {
            // "FreqMax", "FreqMin" and "SpanMax" are read from this table and unboxed with
            // (double), which throws if an entry is missing or is not a boxed double.
            Hashtable platformDatabase = meas.DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            m_resources = factory.GetResourceManager("EMIReceiver");

            #region Start Frequency
            m_start = new FrequencyParameter();
            m_start.FormatString = "{0:A13}Hz";
            m_start.Key = "Start Frequency";
            m_start.DisplayName = "Start Freq";
            m_start.MinValue = 1;
            // The maximum is FreqMax minus 10 so that a stop frequency at least 10 Hz higher still
            // fits; likewise stop's minimum of 11 is start's minimum of 1 plus 10.
            m_start.MaxValue = (double)platformDatabase["FreqMax"] - 10.0;
            m_start.Accuracy = AccuracyFactory.Complex(12, 0);
            m_start.Value = m_start.DefaultValue = 30.0e6;
            m_start.RpgTicksPerRevolution = 48;
            // WhichFreq.Start makes both providers clamp a new value with LimitStart against the
            // current stop frequency.
            m_start.StepProvider = new StartStopStepProvider(meas.DataDictionary, WhichFreq.Start);
            m_start.RpgProvider = new StartStopRpgProvider(meas.DataDictionary, WhichFreq.Start);
            SetScpiCommand(m_start, "[:SENSe]:FREQuency:STARt");
            #endregion

            #region Start Frequency Mode
            m_startMode = new BooleanParameter();
            m_startMode.CustomerVisible = true;
            m_startMode.Value = m_startMode.DefaultValue = true;
            m_startMode.DisabledErrorMessage = "";
            m_startMode.DisplayName = "";
            m_startMode.FormatProvider = null;
            m_startMode.WrapAround = true;
            m_startMode.Key = NameStrings.StartFrequencyState;
            m_startMode.SaveRecallType = SaveRecallType.Module;
            m_startMode.WrapAround = true;
            SetScpiCommand(m_startMode, "[:SENSe]:FREQuency:STARt:AUTO");
            #endregion Start Frequency Mode

            #region Stop Frequency
            m_stop = new FrequencyParameter();
            m_stop.FormatString = "{0:A13}Hz";
            m_stop.Key = "Stop Frequency";
            m_stop.DisplayName = "Stop Freq";
            m_stop.MinValue = 11;
            m_stop.MaxValue = (double)platformDatabase["FreqMax"];
            m_stop.Accuracy = AccuracyFactory.Complex(12, 0);
            m_stop.Value = m_stop.DefaultValue = 1000.0e6;
            m_stop.RpgTicksPerRevolution = 48;
            // WhichFreq.Stop routes clamping through LimitStop against the current start
            // frequency.
            m_stop.StepProvider = new StartStopStepProvider(meas.DataDictionary, WhichFreq.Stop);
            m_stop.RpgProvider = new StartStopRpgProvider(meas.DataDictionary, WhichFreq.Stop);
            SetScpiCommand(m_stop, "[:SENSe]:FREQuency:STOP");
            #endregion

            #region Stop Frequency Mode
            m_stopMode = new BooleanParameter();
            m_stopMode.CustomerVisible = true;
            m_stopMode.Value = m_stopMode.DefaultValue = true;
            m_stopMode.DisabledErrorMessage = "";
            m_stopMode.DisplayName = "";
            m_stopMode.FormatProvider = null;
            m_stopMode.WrapAround = true;
            m_stopMode.Key = NameStrings.StopFrequencyState;
            m_stopMode.SaveRecallType = SaveRecallType.Module;
            m_stopMode.WrapAround = true;
            SetScpiCommand(m_stopMode, "[:SENSe]:FREQuency:STOP:AUTO");
            #endregion Stop Frequency Mode

            // The RPG step is here because it changes depending on start/stop
            m_freqRpg = new FrequencyParameter();
            m_freqRpg.Key = "FreqRpg";
            m_freqRpg.MaxValue = (double)platformDatabase["FreqMax"];

            m_freqRpg.MinValue = (double)platformDatabase["FreqMin"];
            // The knob step defaults to 1/200 of the default span: (1000e6 - 30e6) / 200 = 4.85
            // MHz per tick. StartStopRpgProvider multiplies it by the tick count.
            m_freqRpg.DefaultValue = (m_stop.DefaultValue - m_start.DefaultValue) / 200;

            m_freqStep = new FrequencyParameter();
            m_freqStep.Key = NameStrings.FreqStep;
            m_freqStep.MaxValue = (double)platformDatabase["FreqMax"]; ;
            m_freqStep.MinValue = (double)platformDatabase["FreqMin"];
            // The step defaults to a tenth of the default span: (1000e6 - 30e6) / 10 = 97 MHz.
            m_freqStep.DefaultValue = (m_stop.DefaultValue - m_start.DefaultValue) / 10;

            #region Scale Type
            m_scaleType = new EnumParameter<ScaleTypeEnum>(true, null);
            m_scaleType.Key = EMINameStrings.ScaleType;
            m_scaleType.Value = m_scaleType.DefaultValue = ScaleTypeEnum.Log;
            m_scaleType.SaveRecallType = SaveRecallType.Module;
            SetScpiCommand(m_scaleType, "DISPlay:VIEW:WINDow:TRACe<>:X:SPACing");
            SetScpiCommand(m_scaleType, "DISPlay:WINDow:TRACe<>:X:SPACing");
            SetScpiCommand(m_scaleType, "DISPlay:TRACe<>:X:SPACing");
            #endregion Scale Type

            #region Span
            m_span = new FrequencyParameter();
            m_span.DisplayName = "Span";
            m_span.FormatString = "{0:A9}Hz";
            m_span.Key = "Span";
            m_span.MaxValue = (double)platformDatabase["SpanMax"];
            m_span.MinValue = 10;
            // The default span of 9.7e8 matches the default stop minus start (1000e6 - 30e6).
            m_span.Value = m_span.DefaultValue = 9.7E+08;
            m_span.RpgTicksPerRevolution = 160;
            m_span.StepProvider = new SpanStepProvider(meas.DataDictionary);
            m_span.RpgProvider = new SpanRpgProvider(meas.DataDictionary);
            #endregion

            m_midSpanFreq = new FrequencyParameter();
            m_midSpanFreq.FormatString = "{0:A13}Hz";
            m_midSpanFreq.Key = NameStrings.MidSpanFrequency;
            m_midSpanFreq.DisplayName = "Midspan Freq";
            // The limits 6 and FreqMax - 5 are the start and stop limits moved inward by half of
            // the 10 Hz minimum span; the default 5.15e8 is the midpoint of 30 MHz and 1000 MHz.
            m_midSpanFreq.MinValue = 6;
            m_midSpanFreq.MaxValue = ((double)platformDatabase["FreqMax"]) - 5;
            m_midSpanFreq.Accuracy = AccuracyFactory.Complex(12, 0);
            m_midSpanFreq.Value = m_midSpanFreq.DefaultValue = 5.15E+8;
            m_midSpanFreq.RpgTicksPerRevolution = 48;
            // Midspan uses the Start-flavoured providers, so a stepped midspan is clamped by the
            // LimitStart rule against the current stop frequency.
            m_midSpanFreq.StepProvider = new StartStopStepProvider(meas.DataDictionary, WhichFreq.Start);
            m_midSpanFreq.RpgProvider = new StartStopRpgProvider(meas.DataDictionary, WhichFreq.Start);
            SetScpiCommand(m_midSpanFreq, "[:SENSe]:FREQuency:MIDSpan");

            // Relabels the m_cfStep parameter inherited from the base factory.
            m_cfStep.DisplayName = "Meters Incr";

        }

        // --- Data Members ---
        private IFrequencyParameter m_start;
        private IFrequencyParameter m_stop;
        private IBooleanParameter m_startMode;
        private IBooleanParameter m_stopMode;
        private IFrequencyParameter m_span;
        private IEnumParameter m_scaleType;
        private IFrequencyParameter m_freqRpg;
        private IFrequencyParameter m_freqStep;
        private IFrequencyParameter m_midSpanFreq;
        /// <summary>
        /// Resource manager for "EMIReceiver", obtained together with its factory during
        /// construction.
        /// </summary>
        private ISAResourceManager m_resources;
        private ISAResourceManagerFactory factory;
    }

    [DesignerCategory("")]
    public class StartStopLimitProvider : INumericStepProvider, INumericStepProvider<double>
    {
        /// <summary>
        /// Protected so that StartStopRpgProvider can read the "FreqRpg" step from the same
        /// dictionary.
        /// </summary>
        protected IDataDictionary m_parms;
        private WhichFreq m_freqParam;
        /// <summary>
        /// These three fields are reassigned from the dictionary at the start of LimitStart and
        /// LimitStop. They therefore hold the values current at that call, not those at
        /// construction.
        /// </summary>
        private IFrequencyParameter m_start;
        private IFrequencyParameter m_stop;
        private IFrequencyParameter m_span;

        public StartStopLimitProvider(IDataDictionary info, WhichFreq freqParam)
        {
            m_parms = info;
            m_freqParam = freqParam;
        }

        /// <summary>
        /// Steps by a tenth of the current span, in the direction given by the sign of stepCount;
        /// its size is ignored. With a 970 MHz span, 500 MHz steps up to 597 MHz. No clamping is
        /// done here; subclasses pass the result through LimitValue.
        /// </summary>
        virtual public double GetNextValue(double curVal, int stepCount)
        {
            IFrequencyParameter span = (IFrequencyParameter)m_parms["Span"];

            if (stepCount < 0)
            {
                return curVal - span.Value / 10.0;
            }
            else
            {
                return curVal + span.Value / 10.0;
            }
        }
        /// <summary>
        /// Applies only the rule for the parameter this provider was built for. Any other WhichFreq
        /// value returns the input unchanged. The message is posted only when clamping actually
        /// changed the value.
        /// </summary>
        protected double LimitValue(double steppedValue)
        {
            if (m_freqParam == WhichFreq.Start)
            {
                Double limitValue = LimitStart(steppedValue);
                if (limitValue != steppedValue)
                {
                    var managerFactory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
                    var m_resourceManager = managerFactory.GetResourceManager("EMIReceiver");
                    var msgSvc = InstrumentServiceProvider.GetService<IMessageService>();
                    msgSvc.PostAdvisoryMsg(m_resourceManager.GetMessage("EMIReceiver.StartExceededForStop"));
                    return limitValue;
                }
            }
            else if (m_freqParam == WhichFreq.Stop) 
            {
                Double limitValue = LimitStop(steppedValue);
                if (limitValue != steppedValue)
                {
                    var managerFactory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
                    var m_resourceManager = managerFactory.GetResourceManager("EMIReceiver");
                    var msgSvc = InstrumentServiceProvider.GetService<IMessageService>();
                    msgSvc.PostAdvisoryMsg(m_resourceManager.GetMessage("EMIReceiver.StopExceededForStart"));
                    return limitValue;
                }
            }
            return steppedValue;
        }

        /// <summary>
        /// Keeps stop minus the proposed start between 10 Hz and the span maximum. With stop at
        /// 1000 MHz, a start of 999.999995 MHz gives a 5 Hz span and is moved to stop - 10. A start
        /// lower than stop - SpanMax becomes stop - SpanMax.
        /// </summary>
        protected double LimitStart(double curVal)
        {
            m_stop = (IFrequencyParameter)m_parms["Stop Frequency"];
            m_span = (IFrequencyParameter)m_parms["Span"];

            Double curSpan = m_stop.Value - curVal;
            if (curSpan < 10)
            {
                curVal = m_stop.Value - 10;
            }
            else if (curSpan > m_span.MaxValue)
            {
                curVal = m_stop.Value - m_span.MaxValue;
            }

            return curVal;
        }
        /// <summary>
        /// Mirror of LimitStart, measured from the current start. With start at 30 MHz, a stop of
        /// 30.000005 MHz becomes start + 10. A stop more than SpanMax above start becomes start +
        /// SpanMax.
        /// </summary>
        protected double LimitStop(double curVal)
        {
            m_start = (IFrequencyParameter)m_parms["Start Frequency"];
            m_span = (IFrequencyParameter)m_parms["Span"];

            Double curSpan = curVal - m_start.Value;
            if (curSpan < 10)
            {
                curVal = m_start.Value + 10;
            }
            else if (curSpan > m_span.MaxValue)
            {
                curVal = m_start.Value + m_span.MaxValue;
            }

            return curVal;
        }
    }

    [DesignerCategory("")]
    public class StartStopStepProvider : StartStopLimitProvider
    {
        public StartStopStepProvider(IDataDictionary state, WhichFreq freqParam)
            : base(state, freqParam)
        {
        }

        override public double GetNextValue(double curVal, int stepCount)
        {
            // The base step is a tenth of the span; the result is then clamped against the other
            // edge, which may post an advisory.
            Double steppedValue = base.GetNextValue(curVal, stepCount);
            return LimitValue(steppedValue);
        }
    }

    [DesignerCategory("")]
    public class StartStopRpgProvider : StartStopLimitProvider
    {
        public StartStopRpgProvider(IDataDictionary state, WhichFreq freqParam)
            : base(state, freqParam)
        {
        }

        override public double GetNextValue(double curVal, int rawTicks)
        {
            // The per-tick step is the "FreqRpg" parameter's current value, so the knob resolution
            // follows whatever was last stored there.
            Double step = ((IFrequencyParameter)m_parms["FreqRpg"]).Value;
            // The cast to Int64 drops the fraction, then an odd result is raised by one, so the
            // knob always lands on an even whole number of hertz. For example, 1001 gives nextVal
            // 1000, which differs, so adjust becomes 1002; 34850000 is already even and is kept.
            Int64 adjust = (Int64)(curVal + rawTicks * step);
            //this is needed because rounding always goes down (the ceil , floor function doesn't work because it is not a decimal)
            Int64 nextVal = (adjust / 2) * 2;
            if (adjust != nextVal)
            {
                adjust++;
            }

            // The long value is widened back to double for the start/stop clamp.
            return LimitValue(adjust);
        }
    }

    #region Span

    [DesignerCategory("")]
    public class SpanLimitProvider : INumericStepProvider, INumericStepProvider<double>,
        INumericSequenceProvider, INumericSequenceProvider<double>
    {
        private IDataDictionary m_parms;
        private IFrequencyParameter m_cf;
        private IFrequencyParameter m_start;
        private IFrequencyParameter m_stop;

        public SpanLimitProvider(IDataDictionary state)
        {
            m_parms = state;
        }

        /// <summary>
        /// Moves by 0.5% of the current value per tick. For example, 100 MHz with 2 ticks gives 101
        /// MHz, and the result is floored at 10 Hz. This base version does not call LimitSpan.
        /// </summary>
        virtual public double GetNextValue(double curVal, int numTicks)
        {
            double nextVal = curVal;
            double nextFraction =  curVal / 200.0;
            
            //Increment value, but never go below 10 Hz.
            nextVal += numTicks * nextFraction;
            if (nextVal < 10.0)
                nextVal = 10.0;
            
            return nextVal;
        }

        /// <summary>
        /// The bounds are the start parameter's MinValue and the stop parameter's MaxValue, not the
        /// current start and stop values. The lower bound is tested first, and the upper bound is
        /// only tested when the lower one holds. For example, with midspan 500 MHz, start minimum 1
        /// Hz and a proposed span of 1.2 GHz, 500e6 - 600e6 &lt; 1, so the span becomes (500e6 - 1)
        /// * 2 = 999,999,998 Hz.
        /// </summary>
        protected double LimitSpan(double curVal)
        {

            //Get needed params
            m_cf = (IFrequencyParameter)m_parms[NameStrings.MidSpanFrequency];
            m_start = (IFrequencyParameter)m_parms["Start Frequency"];
            m_stop = (IFrequencyParameter)m_parms["Stop Frequency"];

            //if we go outside the start frequency
            if (m_cf.Value - (curVal / 2) < m_start.MinValue)
            {
                //reduce the span to make it fit within start and stop boundry
                curVal = (m_cf.Value - m_start.MinValue) * 2;
                var managerFactory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
                var m_resourceManager = managerFactory.GetResourceManager("EMIReceiver");
                var msgSvc = InstrumentServiceProvider.GetService<IMessageService>();
                msgSvc.PostAdvisoryMsg(m_resourceManager.GetMessage("EMIReceiver.SpanExceededForCF"));

            }
            //if we go outside the stop frequency
            else if (m_cf.Value + (curVal / 2) > m_stop.MaxValue)
            {
                //reduce the span to make it fit within start and stop boundry
                curVal = (m_stop.MaxValue - m_cf.Value) * 2;
                var managerFactory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
                var m_resourceManager = managerFactory.GetResourceManager("EMIReceiver");
                var msgSvc = InstrumentServiceProvider.GetService<IMessageService>();
                msgSvc.PostAdvisoryMsg(m_resourceManager.GetMessage("EMIReceiver.SpanExceededForCF"));
            }
            return curVal;
        }
    }

    [DesignerCategory("")]
    public class SpanStepProvider : SpanLimitProvider
    {
        /// <summary>
        /// Resolution passed to CommonPPDSequence.NextVal; fixed at 1 in the constructor.
        /// </summary>
        private double resolution;

        public SpanStepProvider(IDataDictionary state)
            : base(state)
        {
            resolution = 1;
        }

        override public double GetNextValue(double curVal, int stepCount)
        {
            StepDirection posFlag = (stepCount < 0) ? StepDirection.StepDown : StepDirection.StepUp;
            // Asks CommonPPDSequence for the neighbouring value in its threePPD sequence, in the
            // direction given by the sign of stepCount.
            Double adjustValue = CommonPPDSequence.NextVal(curVal, resolution, CommonPPDSequence.threePPD, posFlag, false);

            //span should be at least 10 Hz
            if (adjustValue < 10)
            {
                adjustValue = 10;
            }
            // A span of 0 stepped down stays at 0. This check comes after the 10 Hz floor, so it
            // overrides that floor.
            if (curVal == 0 && posFlag == StepDirection.StepDown)
            {
                adjustValue = 0;
            }
            // Whether or not clamping changed the value, the method returns LimitSpan's result.
            Double limitedValue = LimitSpan(adjustValue);
            if (limitedValue != adjustValue)
            {
                return limitedValue;
            }
            return adjustValue;
        }
    }

    [DesignerCategory("")]
    public class SpanRpgProvider : SpanLimitProvider
    {
        public SpanRpgProvider(IDataDictionary state)
            : base(state)
        {
        }

        public override double GetNextValue(double curVal, int numTicks)
        {
            // A zero span cannot be passed to Log10, so it moves linearly by 0.1 Hz per tick
            // instead.
            if (curVal == 0)
            {
                return 0.1 * numTicks;
            }

            // Truncates the span to three significant digits. For 123,456,789 Hz, expVal is 8, num
            // is 1e6 and mantissa is 123e6; one tick up then gives 124e6. From 1 kHz upward, each
            // tick moves by one unit in the third digit.
            double expVal = Math.Floor(Math.Log10(curVal));
            double num = Math.Pow(10.0, expVal - 2);
            double mantissa = Math.Floor(curVal / num) * num;
            if (expVal >= 3) //3 is designed transition point, when LSD is 100 Hz.
            {
                mantissa += numTicks * num;
            }
            else if (numTicks < 0)
            {
                mantissa -= 1;
                //keep the value even
                if (mantissa % 2 != 0)
                {
                    mantissa -= 1;
                }

            }
            else
            {
                mantissa += 1;
                //keep the value even
                if (mantissa % 2 != 0)
                {
                    mantissa += 1;
                }
            }

            // The stepped span is checked against the midspan bounds, and LimitSpan's value is
            // returned whether or not it changed.
            double newSpanVal = LimitSpan(mantissa);
            if (newSpanVal != mantissa)
            {
                return newSpanVal;
            }
            return mantissa;
        }
    }

    #endregion Span
}
