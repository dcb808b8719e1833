using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;
using BriroDor.Application;
using BriroDor.Application.UserInterface;
using BriroDor.BackusDsp;
using BriroDor.Data;
using BriroDor.Dsp;
using BriroDor.GpsaEngine;
using BriroDor.InstInterfaces;
using BriroDor.Measurement;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.Vsa.HardwareExtensions.Interfaces;
using Agilent.SAPhysics.Interfaces;
using Agilent.TMFrameworkInternal;
using Agilent.TMFrameworkInternal.DataAnalysis;
using Agilent.TMFrameworkInternal.InstrumentIO;
using Keysight.Ccl.Api.UI;
using Keysight.Dca.Hooks;
using Keysight.SA.Data;
using DataDictionary = Keysight.SA.Data.DataDictionary;
using StateInfo = BriroDor.Application.UserInterface.StateInfo;
using StaticStepTranslator = BriroDor.Application.UserInterface.StaticStepTranslator;

namespace BriroDor.Measurements
{
    #region Declarations Step Providers



    #region CC app
    public class CellCommCenterFrequencyStepProvider : INumericStepProvider
    {
        private IDataDictionary m_data;

        #region Constructors

        public CellCommCenterFrequencyStepProvider(IDataDictionary dictionary)
        {
            m_data = dictionary;
        }

        #endregion
        #region INumericStepProvider Interface Implementation


        public double GetNextValue(double curVal, int stepCount)
        {
            IFrequencyParameter stepSize = m_data.SafeGet<IFrequencyParameter>("Center Frequency Step");

            // A stepCount of 0 counts as a step up. Only the sign matters, not the size.
            if (stepCount < 0)
                return curVal - stepSize.Value;
            else
                return curVal + stepSize.Value;
        }

        #endregion INumericStepProvider Interface Implementation
    }
    #endregion

    #region WBA App
    public class CellCommCenterFrequencyRpgProvider : INumericStepProvider
    {
        private IDataDictionary m_data;
        private double m_divToStep;

        #region Constructors

        public CellCommCenterFrequencyRpgProvider(IDataDictionary dictionary, double divToStep)
        {
            m_data = dictionary;
            m_divToStep = divToStep;
        }

        #endregion
        #region INumericStepProvider Interface Implementation


        public double GetNextValue(double curVal, int rawTicks)
        {
            double stepSize = m_data.SafeGet<IFrequencyParameter>("Center Frequency Step").Value;
            // Each tick moves by the center frequency step divided by divToStep.
            double nextVal = curVal + rawTicks * stepSize / m_divToStep;
            return nextVal;
        }

        #endregion INumericStepProvider Interface Implementation
    }
    #endregion

    #region LTE app
    public class CellCommCFStepRpgProvider : INumericStepProvider
    {
        private IFrequencyParameter _cfStep;

        public CellCommCFStepRpgProvider(IFrequencyParameter cfstep)
        {
            _cfStep = cfstep;
        }

        public double GetNextValue(double curVal, int rawTicks)
        {
            // Each tick moves by one twentieth of the step parameter's default value, not its
            // current value.
            return (curVal + rawTicks * _cfStep.DefaultValue / 20);
        }
    }
    #endregion


    /// <summary>
    /// CF Step Provider provides a base class to use in step provider classes that need the
    /// handling for keeping the display frequency between the min and max instrument freq
    /// </summary>
    public class CFLimitProvider
    {
        protected IDataDictionary m_parms;
        protected ApplicationBase m_app;
        protected double m_freqMax;
        protected double m_freqMin;
        /// <summary>
        /// when this is true, the extmixer OLE frequency max and min will be used
        /// in the limit calculations
        /// </summary>
        private bool m_forEmix;

        public CFLimitProvider(IDataDictionary info, IApplication app)
        {
            m_parms = info;
            m_app = (ApplicationBase)app;
        }

        /// <summary>
        /// Set to true when (and only when) the CF is used for the external mixer setup
        /// </summary>
        public bool ForEmixCF
        {
            set { m_forEmix = value; }
        }

        protected void UpdateDictionary()
        {
            if (m_app == null)
                return;

            // The swept analyzer keeps its parameters under "GPSA". Other measurements keep them
            // under their own names. This lookup is repeated on each call, so the dictionary
            // follows whichever measurement is current.
            if (m_app.CurrentMeasurement.ScpiName != "SANalyzer")
                m_parms = m_app.DataDictionary[m_app.CurrentMeasurement.Name] as IDataDictionary;
            else
                m_parms = m_app.DataDictionary["GPSA"] as IDataDictionary;
        }

        /// <summary>
        /// Checks the center frequency limits and returns the CF that is adjusted for limits if necessary
        /// </summary>
        /// <param name="curVal"></param>
        /// <returns>NaN when no valid CF is found</returns>
        protected virtual double LimitCenter(double curVal)
        {
            // The limits are read fresh on each call. With RF input 2 the upper limit comes from
            // the mmWave maximum instead.
            Hashtable dbFreqToModel = m_parms.SafeGet<Hashtable>("PlatformDatabase");
            m_freqMin = (double)dbFreqToModel["FreqMin"];
            if (InputOutputUtility.IsRfInput2SupportedByMeas(m_parms))
            {
                m_freqMax = (double)dbFreqToModel["RF2InputmmWaveFreqMax"];
            }
            else
            {
                m_freqMax = (double)dbFreqToModel["FreqMax"];
            }
            
            // In external mixer mode, the mixer band replaces both platform limits.
            if (m_forEmix)
            {
                m_freqMax = BriroDor.Utils.ExtMixUtil.GetCurrentMixerMaxFreq();
                m_freqMin = BriroDor.Utils.ExtMixUtil.GetCurrentMixerMinFreq();
            }

            //if you can't find the SPA span, it must be the SA analyzer
            IFrequencyParameter span = m_parms["Span"] as IFrequencyParameter;
            // With no "Span" parameter, no limit is applied and the value is returned unchanged.
            if (span == null)
                return curVal;

            IFrequencyParameter freqOffsetParm = m_parms["Frequency Offset"] as IFrequencyParameter;
            // A positive offset raises only the maximum, and a negative offset lowers only the
            // minimum.
            if (freqOffsetParm != null && freqOffsetParm.Value != 0)
            {
                double freqOffset = freqOffsetParm.Value;
                if (freqOffset > 0)
                {
                    m_freqMax += freqOffset;
                }
                else
                {
                    m_freqMin += freqOffset;
                }
            }

            // The whole span has to fit inside the limits. For example, with span 10 MHz and a
            // minimum of 2 MHz, the center cannot go below 7 MHz.
            double startFreq = curVal - span.Value / 2;
            //check if edge of span is below min frequency
            if (startFreq < m_freqMin)
            {
                //reset CF
                curVal = m_freqMin + span.Value / 2;
                // NaN means the span is wider than the allowed range, so no center frequency fits.
                if (curVal > m_freqMax)
                    curVal = double.NaN;
                IMessageService msgSvc = InstrumentServiceProvider.GetService<IMessageService>();
                // An advisory message is posted whenever the center frequency is clamped,
                // including when the result is NaN.
                msgSvc.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.CanNotChangeValue));
            }
            else
            {
                //check if upper freq is above the max instrument frequency
                double stopFreq = curVal + span.Value / 2;
                if (stopFreq > m_freqMax)
                {
                    //reset CF
                    curVal = m_freqMax - span.Value / 2;
                    if (curVal < m_freqMin)
                        curVal = double.NaN;
                    IMessageService msgSvc = InstrumentServiceProvider.GetService<IMessageService>();
                    msgSvc.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.CanNotChangeValue));
                }
            }
            return curVal;
        }
    }
    
    #region ESA & GPSA
    /// <summary>
    /// Frequency Step provider provides frequency step ups and steps downs
    /// </summary>
    public class FreqStepProvider : CFLimitProvider, INumericSequenceProvider
    {
        public FreqStepProvider(IDataDictionary state, IApplication app)
            : base(state, app)
        {
        }

        /// <summary>
        /// Step Up/Step Down for center frequency
        /// </summary>
        /// <param name="curVal">Input (floating point) current value of the control whose step action
        /// provoked this call.</param>
        /// <param name="stepCount">Input (integer) quantity, generally +/- 1 depending on whether the
        /// Step Down or Step Up key was pressed.</param>
        /// <returns>New output value for the control</returns>
        public virtual double GetNextValue(double curVal, int stepCount)
        {
            UpdateDictionary();
            // The step size is looked up with SearchUpper turned off, and it is restored to true
            // right after. A null result sends the step down to the ThreePPD fallback.
            m_parms.SearchUpper = false;
            IFrequencyParameter stepSize =
                    (IFrequencyParameter)m_parms["Center Frequency Step"];
            m_parms.SearchUpper = true;
            if (stepSize != null)
            {
                if (stepCount < 0)
                    return curVal - stepSize.Value;
                else
                    return curVal + stepSize.Value;
            }
            else
            {
                // Default action if CF Step size is not found
                INumericStepProvider sequence = StepFactory.PPD(SequenceTypeEnum.ThreePPD);
                return sequence.GetNextValue(curVal, stepCount);
            }
        }
    }

    // SEM app uses this
    public class CFStepProvider : FreqStepProvider
    {
        //This is used only for ESA Emi L1
        private bool m_withoutLimit;

        /// <summary>
        /// Constructor for ESA Emi L1
        /// </summary>
        /// <param name="state"></param>
        /// <param name="app"></param>
        public CFStepProvider(IDataDictionary state, IApplication app) : base(state, app)
        {
        }

        /// <summary>
        /// Constructor for ESA Emi L1
        /// </summary>
        /// <param name="state"></param>
        /// <param name="app"></param>
        /// <param name="withoutLimit"></param>
        public CFStepProvider(IDataDictionary state, IApplication app, bool withoutLimit)
            : base(state, app)
        {
            m_withoutLimit = withoutLimit;
        }

        /// <summary>
        /// Step Up/Step Down for emi center frequency limit.
        /// This is the Center Frequency for Emissions Measurement
        /// </summary>
        /// <param name="curVal">Input (floating point) current value of the control whose step action
        /// provoked this call.</param>
        /// <param name="stepCount">Input (integer) quantity, generally +/- 1 depending on whether the
        /// Step Down or Step Up key was pressed.</param>
        /// <returns>New output value for the control</returns>
        public override double GetNextValue(double curVal, int stepCount)
        {
            UpdateDictionary();
            double val = base.GetNextValue(curVal, stepCount);
            if (m_withoutLimit)
                return val;
            // If LimitCenter returns a changed value, the clamp is used. If it returns NaN, the
            // value is left where it was.
            double limitVal = LimitCenter(val);
            //Check wheter there is any limit
            if (limitVal != val)
            {
                //Check whether CF is out of the limit
                if (!double.IsNaN(limitVal))
                    return limitVal;
                return curVal;
            }
            return val;
        }
    }
    #endregion

    /// <summary>
    /// CF Step Step provider provides the 1 Hz resolution steps for the ESA & VSA step up/down
    /// </summary>
    public class CFStepStepProvider : INumericStepProvider
    {

        /// <summary>
        /// It's important that this is initialized, but it really isn't used since this step
        /// provider rounds to the nearest 1 Hz for steps up/down.
        /// </summary>
        private double resolution;

        #region Constructors
        /// <summary>
        /// Initialize a new instance of the CFStepStepProvider class.
        /// </summary>
        /// <param name="state">Measurement application's data dictionary from the instrument state</param>
        public CFStepStepProvider(IDataDictionary state)
        {
            resolution = 1.0; // initial value
        }
        #endregion

        #region INumericStepProvider interface implementation
        /// <summary>
        /// I "Step Up/Step Down" for center frequency
        /// </summary>
        /// <param name="curVal">Input (floating point) current value of the control whose step action
        /// provoked this call.</param>
        /// <param name="stepCount">Input (integer) quantity, generally +/- 1 depending on whether the
        /// Step Down or Step Up key was pressed.</param>
        /// <returns>New output value for the control</returns>
        public double GetNextValue(double curVal, int stepCount)
        {
            StepDirection direction = (stepCount < 0) ? StepDirection.StepDown : StepDirection.StepUp;
            // The step follows the three-points-per-decade sequence around curVal. The resolution
            // is fixed at 1.
            return CommonPPDSequence.NextVal(curVal, resolution, CommonPPDSequence.threePPD, direction);
        }
        #endregion

    }

    #region WLAN App
    /// <summary>
    /// Wlan11acCfStepProvider:will change the Center Frequency in steps of 40 MHz
    /// keeping the display frequency between the min and max instrument frequency
    /// </summary>
    public class Wlan11acCfStepProvider : CFStepProvider
    {
        public Wlan11acCfStepProvider(IDataDictionary state, IApplication app) : base(state, app)
        {
        }

        protected override double LimitCenter(double curVal)
        {
            Hashtable dbFreqToModel = m_parms.SafeGet<Hashtable>("PlatformDatabase");
            m_freqMin = (double)dbFreqToModel["FreqMin"];
            m_freqMax = (double)dbFreqToModel["FreqMax"];

            // The limits use a fixed 40 MHz half-width instead of the span, and they ignore the
            // frequency offset and mixer settings. For example, a 1 GHz minimum makes the lowest
            // center 1.04 GHz.
            double startFreq = curVal - 40e6;
            //check if edge of span is below min frequency
            if (startFreq < m_freqMin)
            {
                //reset CF
                curVal = m_freqMin + (40e6);
                if (curVal > m_freqMax)
                    curVal = double.NaN;
            }
            else
            {
                //check if upper freq is above the max instrument frequency
                double stopFreq = curVal + 40e6;
                if (stopFreq > m_freqMax)
                {
                    //reset CF
                    curVal = m_freqMax - (40e6);
                    if (curVal < m_freqMin)
                        curVal = double.NaN;
                }
            }
            return curVal;
        }
    }
    #endregion

    /// <summary>
    /// FreqRpgProvider provides the handling for freq rpg. It currently uses the worse of the two
    /// systems in SA that deliver pro RPG actions - the cont rpg handling.  Pro RPG should be changed
    /// to better deliver the step ups/downs and ticks for rpg via a new provider interpreter
    /// </summary>
    public class FreqRpgProvider : CFLimitProvider, INumericStepProvider
    {
        /// <summary>
        /// divToStep is kept for compatibility for current apps
        /// </summary>
        double m_divToStep;
        public FreqRpgProvider(IDataDictionary state,double divToStep, IApplication app)
            : base(state, app)
        {
            m_divToStep = divToStep;
        }

        public FreqRpgProvider(IDataDictionary state, IApplication app)
            : base(state, app)
        {
            m_divToStep = 1000; //Hz
        }

        public virtual double GetNextValue(double curVal, int rawTicks)
        {
            //WLAN app needs this
            if (m_app == null || m_app.CurrentMeasurement.ScpiName == "SANalyzer")
            {
                //don't use limiters for the spa app
                IDataDictionary dictionary = (IDataDictionary)m_parms["GPSA"];
                double div = ((IFrequencyParameter)dictionary["FreqRpg"]).Value;
                double nextVal = curVal + rawTicks * div;
                return nextVal;
            }
            else
            {
                double div = m_divToStep;
                if (m_parms.Contains("Center Frequency Step"))
                {
                    div = m_parms.SafeGet<IFrequencyParameter>("Center Frequency Step").Value;
                }
                // A tick moves by step/divToStep. For example, a 1 MHz step with divToStep 1000
                // moves 1 kHz per tick. Without a step parameter, div equals divToStep, so each
                // tick moves exactly 1.
                double nextVal = curVal + rawTicks * div / m_divToStep;
                return nextVal;
            }
        }
    }

    /// <summary>
    /// CF Rpg Provider provides a base class to use in step provider classes that need the
    /// handling for keeping the display frequency between the min and max instrument freq
    /// </summary>
    public class CFRpgProvider : FreqRpgProvider
    {
        public CFRpgProvider(IDataDictionary state, double divToStep, IApplication app)
            : base(state, divToStep, app)
        {
        }

        public CFRpgProvider(IDataDictionary state, IApplication app) :
            this(state, 1000, app)
        {
        }

        public override double GetNextValue(double curVal, int rawTicks)
        {
            UpdateDictionary();
            /*
             * Truncate CF value
             * In case the truncated value and the original value are the same use at
             * least 1 for the step size.
             * This match the ESA/VSA behavior */
            double newVal = base.GetNextValue(curVal, rawTicks);
            // The value is truncated to whole hertz. If that gives back the same value, it is
            // pushed up 1 Hz so that the knob always moves. This happens even for negative ticks.
            newVal = Math.Floor(newVal);
            if (newVal == curVal)
            {
                newVal = curVal + 1;
            }
            //check for CF below min freq or above max frequency
            double val = LimitCenter(newVal);
            // A clamped value is returned as it is. NaN keeps curVal unchanged.
            if (val != newVal)
            {
                //check whether CF is out of the limit
                if (!double.IsNaN(val))
                    return val;
                return curVal;
            }
            return newVal;
        }


    }
    #region WLAN App
    /// <summary>
    /// Wlan11acCfRpgProvider:will change the Center Frequency in steps of 40 MHz
    /// keeping the display frequency between the min and max instrument frequency
    /// </summary>
    public class Wlan11acCfRpgProvider : CFRpgProvider
    {
        public Wlan11acCfRpgProvider(IDataDictionary state, IApplication app)
            : base(state, app)
        {
        }

        protected override double LimitCenter(double curVal)
        {
            Hashtable dbFreqToModel = m_parms.SafeGet<Hashtable>("PlatformDatabase");
            m_freqMin = (double)dbFreqToModel["FreqMin"];
            m_freqMax = (double)dbFreqToModel["FreqMax"];

            double startFreq = curVal - 40e6;
            //check if edge of span is below min frequency
            if (startFreq < m_freqMin)
            {
                //reset CF
                curVal = m_freqMin + (40e6);
                if (curVal > m_freqMax)
                    curVal = double.NaN;
            }
            else
            {
                //check if upper freq is above the max instrument frequency
                double stopFreq = curVal + 40e6;
                if (stopFreq > m_freqMax)
                {
                    //reset CF
                    curVal = m_freqMax - (40e6);
                    if (curVal < m_freqMin)
                        curVal = double.NaN;
                }
            }
            return curVal;
        }
    }
    #endregion
    #endregion // Step Providers

    #region StepFactory
    /// <summary>
    /// The StepFactory class provides static methods for creation of objects that implement
    /// low-level step utilities: INumericStepProvider, INumericSequenceProvider,
    /// IImpactProvider, IParameterList, etc.
    /// </summary>
    static public class StepFactory
    {
        #region Fixed stepping
        /// <summary>
        /// Step by a fixed factor
        /// </summary>
        static public FixedProvider Fixed(double multiplier)
        {
            return new FixedProvider(multiplier, false);
        }

        /// <summary>
        /// Step by a fixed factor, rounding to an integer
        /// </summary>
        /// <param name="multiplier"></param>
        /// <returns></returns>
        static public FixedProvider FixedWithRounding(double multiplier)
        {
            return new FixedProvider(multiplier, true);
        }
        #endregion

        #region FixedExcluded stepping
        /// <summary>
        /// Step by a fixed factor, but skip the specified values
        /// </summary>
        static public FixedExcludedProvider FixedExcluded(double multiplier, params double[] exclude)
        {
            return new FixedExcludedProvider(multiplier, exclude);
        }
        #endregion

        #region Param stepping
        /// <summary>
        /// This is name of Param stepping.
        /// Param stepping is to step by the value retrieved from dictionary.
        /// </summary>
        static public ParamStepProvider Param(IDataDictionary data, string key)
        {
            return new ParamStepProvider(data, key, 1.0);
        }

        static public ParamStepProvider Param(IDataDictionary data, string key, double multiplier)
        {
            return new ParamStepProvider(data, key, multiplier);
        }
        #endregion

        #region Delta stepping
        /// <summary>
        /// This is name of Delta stepping.
        /// When Delta stepping is used, we use the following way to derive step size.
        /// key1 -- mulitplier -- key2
        /// </summary>
        static public DeltaStepProvider Delta(IDataDictionary data, string key1, string key2)
        {
            return new DeltaStepProvider(data, key1, key2, 0.1);
        }

        static public DeltaStepProvider Delta(IDataDictionary data, string key1, string key2, double multiplier)
        {
            return new DeltaStepProvider(data, key1, key2, multiplier);
        }
        #endregion

        #region QuantizedStep stepping
        /// <summary>
        /// Create a quantized stepping of PPD type of 
        /// 1.0, 1.5, 2.0, 3.0, 5.0, 7.5
        /// </summary>        
        static public QuantizedStepProvider PPD()
        {
            return new QuantizedStepProvider(SequenceTypeEnum.SixPPD, false, false, 0);
        }
        static public QuantizedStepProvider PPD(SequenceTypeEnum type)
        {
            return new QuantizedStepProvider(type, false, false, 0);
        }
        static public QuantizedStepProvider PPDWithZero(SequenceTypeEnum type, double minPositiveValue)
        {
            return new QuantizedStepProvider(type, false, true, minPositiveValue);
        }

        static public QuantizedStepProvider SignedPPD(SequenceTypeEnum type, double minPositiveValue)
        {
            return new QuantizedStepProvider(type, true, false, minPositiveValue);
        }

        static public QuantizedStepProvider SignedPPDWithZero(SequenceTypeEnum type, double minPositiveValue)
        {
            return new QuantizedStepProvider(type, true, true, minPositiveValue);
        }
        #endregion

        #region DeltaQuantizedStep stepping
        /// <summary>
        /// SignedQuantized step provider:
        /// the 1 is minimum step size that we allow
        /// 0 represents center frequency
        /// negative values mean below center frequency
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        static public DeltaQuantizedStepProvider DeltaPPD(IDataDictionary data, string lower, string upper)
        {
            return new DeltaQuantizedStepProvider(data, lower, upper, SequenceTypeEnum.SixPPD, false, false, 0);
        }

        static public DeltaQuantizedStepProvider DeltaPPD(IDataDictionary data, string lower, string upper, SequenceTypeEnum type)
        {
            return new DeltaQuantizedStepProvider(data, lower, upper, type, false, false, 0);
        }

        static public DeltaQuantizedStepProvider DeltaPPDWithZero(IDataDictionary data, string lower, string upper, SequenceTypeEnum type, double minPositiveValue)
        {
            return new DeltaQuantizedStepProvider(data, lower, upper, type, false, true, minPositiveValue);
        }

        static public DeltaQuantizedStepProvider DeltaSignedPPD(IDataDictionary data, string lower, string upper, SequenceTypeEnum type, double minPositiveValue)
        {
            return new DeltaQuantizedStepProvider(data, lower, upper, type, true, false, minPositiveValue);
        }

        static public DeltaQuantizedStepProvider DeltaSignedPPDWithZero(IDataDictionary data, string lower, string upper, SequenceTypeEnum type, double minPositiveValue)
        {
            return new DeltaQuantizedStepProvider(data, lower, upper, type, true, true, minPositiveValue);
        }
        #endregion
    }
    #endregion

    #region DeltaStepProvider
    /// <summary>
    /// This is to provide stepping linearly
    /// </summary>
    public class DeltaQuantizedStepProvider : QuantizedStepProvider
    {
        IDataDictionary m_data;
        string m_lower;
        string m_upper;
        SequenceTypeEnum m_type;

        bool m_negativeAllow;
        bool m_zeroAllow;
        double m_minPositiveValue;

        public DeltaQuantizedStepProvider(IDataDictionary data, string lower, string upper, SequenceTypeEnum type, bool negativeAllow, bool zeroAllow, double minPositiveValue)
            : base(type, negativeAllow, zeroAllow, minPositiveValue)
        {
            m_data = data;
            m_lower = lower;
            m_upper = upper;
            m_type = type;
            m_negativeAllow = negativeAllow;
            m_zeroAllow = zeroAllow;
            m_minPositiveValue = minPositiveValue;
        }

        public override double GetNextValue(double curVal, int stepCount)
        {
            double realCurVal;
            double returnVal = curVal;

            IParameter lowParm = m_data.SafeGet<IParameter>(m_lower);
            IParameter upParm = m_data.SafeGet<IParameter>(m_upper);

            double lower = (double)lowParm.Value;
            double upper = (double)upParm.Value;

            // The stepped quantity is the width upper minus lower, not curVal itself. The chosen
            // edge then moves so that the other edge stays fixed.
            realCurVal = upper - lower;

            int newStepCount;
            // this is to turn around the counting
            if ((curVal == lower && stepCount > 0) ||
                (curVal == upper && stepCount < 0))
                newStepCount = -1;
            else
                newStepCount = 1;

            // Only one sequence step is taken, whatever the size of stepCount.
            double nextSpan = base.GetNextValue(realCurVal, newStepCount);
            // this is to turn around the counting
            if ((curVal == lower && stepCount > 0) ||
                (curVal == lower && stepCount < 0))
                returnVal = upper - nextSpan;
            else
                returnVal = lower + nextSpan;
            return returnVal;
        }

    }
    #endregion

    #region QuantizedStepProvider
    /// <summary>
    /// QuantizedStepProvider provides 6, 3 and 2 point per decade, power of 2, HighResolution,
    /// sequences.  It provides both signed and unsigned options dependent on initialization.
    /// </summary>
    public class QuantizedStepProvider : INumericStepProvider, INumericSequenceProvider
    {
        static readonly double[] sixPointsPerDecade = {
                                           1.0, 1.5, 2.0, 3.0, 5.0, 7.5, 10.0
                                       };
        static readonly double[] twoPointsPerDecade = {
                                           1.0, 3.0, 10.0
                                       };
        static readonly double[] threePointsPerDecade = {
                                           1.0, 2.0, 5.0, 10.0
                                       };
        static readonly double[] Rpg24PointsPerDecade = {
                                           1.0, 1.1, 1.2, 1.3, 1.4, 1.5,
                                           1.6, 1.8, 2.0, 2.2, 2.4, 2.7,
                                           3.0, 3.3, 3.6,4.0,4.5,5.0,
                                           5.5,6.0,6.5,7.0,7.5,8.0,
                                           9.0,10
                                       };

        // This will build up with double values in sequence list from sequence arrays
        // and always keep list in ascending order
        System.Collections.ArrayList sequence;
        bool m_negativeAllow;
        // this is to allow us to use any number as minimum positive value
        // this minimum positive value is in 1 decode into the sequence list
        double m_minPositiveValue;
        bool m_zeroAllow;
        double _oldValue = Double.NaN;
        double _lastValue = Double.NaN;
        SequenceTypeEnum m_type;
        /// <summary>
        /// Creates a new quantized step provider based on the specified sequence type. 
        /// Based on the value of the negativeAllow, the sequence may be the signed or unsigned. 
        /// Based on the value of the zeroAllow, the sequence may contain zero values.
        /// Theminimum positive value must be specified if sequence contains zero values.
        /// </summary>
        /// <param name="type">The type of quantized sequence to create.</param>
        /// <param name="negativeAllow">This determines whether the sequence should be a signed or unsigned sequence. 
        /// If false, the negative values will not be generated.</param>
        /// <param name="zeroAllow">Determines whether the sequence should contain zero values.</param>
        /// <param name="minPositiveValue">If zeroAllow is set to true, then minimum positive value 
        /// must be specified.</param>
        public QuantizedStepProvider(SequenceTypeEnum type, bool negativeAllow, bool zeroAllow, double minPositiveValue)
        {
            m_negativeAllow = negativeAllow;
            // A negative minimum is treated as 0, which selects the fixed 0 and 1 edge rules in
            // the step helpers.
            m_minPositiveValue = (minPositiveValue < 0.0) ? 0 : minPositiveValue;
            m_zeroAllow = zeroAllow;
            m_type = type;

            /* Create Sequence */
            sequence = new System.Collections.ArrayList();
            if (type == SequenceTypeEnum.SixPPD)
            {
                sequence.AddRange(sixPointsPerDecade);
            }
            else if (type == SequenceTypeEnum.ThreePPD)
            {
                sequence.AddRange(threePointsPerDecade);
            }
            else if (type == SequenceTypeEnum.TwoPPD)
            {
                sequence.AddRange(twoPointsPerDecade);
            }
            else if (type == SequenceTypeEnum.Rpg24PPD)
            {
                sequence.AddRange(Rpg24PointsPerDecade);
            }
            else
            {
                sequence = null;
            }
        }

        #region member functions
        /* This is to check whether val is equal to 0 and
         * return the next value in sequence */
        /// <summary>
        /// This is to check whether val is equal to 0 and
        /// return the next value in sequence 
        /// </summary> 
        /// <returns></returns>
        private double StepUpPosNegValue(double val, double firstSeqValue, ref bool changeFlag)
        {
            double retVal = val;
            changeFlag = true; //we did change the return value

            //if the minimum positive value is equal to 0
            if (m_minPositiveValue == 0)
            {
                // With no minimum set, stepping up from 0 gives the first sequence value, and from
                // -1 (or any negative value when negatives are not allowed) goes to 0 or to 1.
                if (val == 0)
                {
                    retVal = firstSeqValue;
                }
                else if ((val == -1 && m_negativeAllow)
                    || (val < 0 && !m_negativeAllow))
                {
                    retVal = m_zeroAllow ? 0 : 1;
                }
                else
                {
                    changeFlag = false;
                    retVal = val;
                }
            }
            else
            {
                //if the minimum positive value is not equal to 0
                if (val == 0)
                {
                    retVal = m_minPositiveValue;
                }
                else if (val > 0 && Math.Abs(val) < m_minPositiveValue)
                {
                    retVal = m_minPositiveValue;
                }
                else if (val < 0 && Math.Abs(val) <= m_minPositiveValue)
                {
                    // A negative value within the minimum magnitude steps up to 0 when zero is
                    // allowed, and otherwise jumps to +minimum.
                    retVal = m_zeroAllow ? 0 : m_minPositiveValue;
                }
                else
                {
                    changeFlag = false;
                    retVal = val;
                }
            }

            return retVal;
        }

        /* This is to check whether val is equal to 0 and
         * return the next value in sequence */
        /// <summary>
        /// This is to check whether val is equal to 0 and
        /// the previous value in sequence  
        /// </summary> 
        /// <returns></returns>
        private double StepDownPosNegValue(double val, double firstSeqValue, ref bool changeFlag)
        {
            double retVal = val;
            changeFlag = true; //we did change the return value

            //if the minimum positive value is equal to 0
            if (m_minPositiveValue == 0)
            {
                if (val == 0)
                {
                    if (m_negativeAllow)
                    {
                        retVal = -(firstSeqValue);
                    }
                    else
                    {
                        retVal = 0;
                    }
                }
                else if (val == 1.0 && m_negativeAllow)
                {
                    // Stepping down from 1 crosses to 0 when zero is allowed, and otherwise to -1.
                    // Without negatives allowed, 1 falls through to the sequence lookup.
                    retVal = m_zeroAllow ? 0 : -1;
                }
                else
                {
                    changeFlag = false;
                    retVal = val;
                }
            }
            else
            {
                //if the minimum positive value is not equal to 0
                if (val == 0)
                {
                    if (m_negativeAllow)
                    {
                        retVal = -(m_minPositiveValue);
                    }
                    else
                    {
                        retVal = 0;
                    }
                }
                else if (m_negativeAllow
                    && val > 0 && val <= m_minPositiveValue)
                {
                    retVal = m_zeroAllow ? 0 : -(m_minPositiveValue);
                }
                else if (m_negativeAllow &&
                    val < 0 && Math.Abs(val) < m_minPositiveValue)
                {
                    retVal = -(m_minPositiveValue);
                }
                else if (!m_negativeAllow
                    && val > 0 && val <= m_minPositiveValue)
                {
                    retVal = m_zeroAllow ? 0 : m_minPositiveValue;
                }
                else
                {
                    retVal = val;
                    changeFlag = false;
                }
            }

            return retVal;
        }

        /* Find minimum positive value in the sequence */
        private double FindMinPositiveValueInSequence(double val)
        {
            double retVal = val;
            double multiplier = 1.0;

            // The value is scaled by powers of 10 into the sequence range, then the first entry at
            // or above it is picked. For example 0.04 with ThreePPD becomes 0.05.
            if (val >= (double)sequence[0])
            {
                while (val > (double)sequence[sequence.Count - 1])
                {
                    val /= 10.0;
                    multiplier *= 10.0;
                }
            }
            else
            {
                while (val < (double)sequence[0])
                {
                    val *= 10.0;
                    multiplier /= 10.0;
                }
            }

            int index = 0;
            while (val > (double)sequence[index] && index < sequence.Count)
            {
                index++;
            }
            retVal = multiplier * (double)sequence[index];

            return retVal;
        }

        //Find minimum positive value suitable for power of two
        private double FindMinPostiveValuePowerOfTwo(double val)
        {
            // Rounds up to a power of two. For example 5 gives 2^ceil(2.32) = 8.
            double retVal = Math.Ceiling(Math.Log(val, 2.0));
            retVal = Math.Pow(2.0, retVal);
            return retVal;
        }

        /// <summary>
        /// Returns the next value in PPD sequence based on value and direction
        /// </summary>
        /// <param name="val"></param>
        /// <param name="direction"></param>
        /// <returns></returns>
        private double PPDNextValue(double val, StepDirection direction)
        {
            int seqSz = sequence.Count - 1;

            double resultVal = val;
            double multiplier = 1;

            bool stepUp = (direction.Equals(StepDirection.StepUp)) ? true : false;
            bool minusFlag = (val < 0) ? true : false;
            bool changeFlag = false;

            /* Initialization for m_minPositiveValue,
             * if this value is not in sequence, change this value
             * to the closest value in sequence */
            if (m_minPositiveValue != 0)
            {
                // This is stored back into the field, so the first step snaps minPositiveValue up
                // to a sequence value. For example 0.4 with SixPPD becomes 0.5, and every later
                // call uses 0.5.
                m_minPositiveValue = FindMinPositiveValueInSequence(m_minPositiveValue);
            }

            /* Start Step */

            /* Check whether value reaches up boundary or down boundary
             * comparing value with sequence[0],
             * if yes, change the value to appropriate value */
            if (stepUp)
            {
                // The zero and minimum-value edges are handled first. If that step changed the
                // value, it is final and no sequence lookup is done.
                resultVal = StepUpPosNegValue(val, (double)sequence[0], ref changeFlag);
            }
            else
            {
                resultVal = StepDownPosNegValue(val, (double)sequence[0], ref changeFlag);
            }

            if (changeFlag)
            {
                return resultVal;
            }
            val = resultVal;

            /* Get abs(val) */
            val = Math.Abs(val);

            /* Initialize multiplier */
            if (val >= (double)sequence[0])
            {
                /* This is for step up and step down
                 * when value >= sequence[0]
                 * find the multiplier
                 */
                while (val > (double)sequence[seqSz])
                {
                    val /= 10.0;
                    multiplier *= 10.0;
                }
            }
            else
            {
                /* This is for step up and step down
                 * when value < sequence[0]
                 * find the multiplier 
                 */
                while (val < (double)sequence[0])
                {
                    val *= 10.0;
                    multiplier /= 10.0;
                }
            }

            /* round it to avoid bad value */
            val = Math.Round(val, 3);

            /* adjust multiplier to step up or step down */
            if (minusFlag)
            {
                multiplier *= -1.0;
            }

            /*
             *001 - 002
             * 
             * 0.1 - 0.15
             * 
             * 2.0 - 3.0
             * 
             * 1.0 - 0.7
             */
            if (val == (double)sequence[0])
            {
                if ((stepUp && !minusFlag) || (!stepUp && minusFlag))
                {
                    resultVal = multiplier * (double)sequence[1];
                }
                else
                {
                    resultVal = multiplier / 10.0 *
                        (double)sequence[seqSz - 1];
                }
            }
            else if (val == (double)sequence[seqSz])
            {
                if ((stepUp && !minusFlag) || (!stepUp && minusFlag))
                {
                    resultVal = multiplier * 10.0 *
                        (double)sequence[1];
                }
                else
                {
                    resultVal = multiplier *
                        (double)sequence[seqSz - 1];
                }
            }
            else
            {
                if ((stepUp && !minusFlag) || (!stepUp && minusFlag))
                {
                    // Finds the first entry strictly greater than val. This relies on val being
                    // below the last entry, which the scaling above ensures.
                    int i = 0;
                    while (val >= (double)sequence[i] && i < sequence.Count)
                    {
                        i++;
                    }
                    resultVal = multiplier * (double)sequence[i];
                }
                else
                {
                    int i = seqSz;
                    while (val <= (double)sequence[i] && i < sequence.Count)
                    {
                        i--;
                    }
                    resultVal = multiplier * (double)sequence[i];
                }
            }

            // Printing with F12 and parsing back removes binary noise from the scaling. For
            // example 0.1*1.5 becomes 0.15 and not 0.15000000000000002, so later equality checks
            // against sequence values still match.
            string valueStr = resultVal.ToString("F12", CultureInfo.InvariantCulture);
            resultVal = double.Parse(valueStr, CultureInfo.InvariantCulture);
            return resultVal;
        }

        /// <summary>
        /// Returns the next value in PowerOfTwo sequence based on value and direction
        /// </summary>
        /// <param name="val"></param>
        /// <param name="direction"></param>
        /// <returns></returns>
        private double PowerOfTwoNextValue(double val, StepDirection direction)
        {
            double powerOfTwo;
            double resultVal = val;
            double multiplier = 1.0;
            bool changeFlag = false;
            bool stepUp = (direction.Equals(StepDirection.StepUp)) ? true : false;

            /* Initialization for m_minPositiveValue,
            * if this value is not in sequence, change this value
            * to the closest value in sequence */
            if (m_minPositiveValue != 0)
            {
                // The minimum positive value is raised to the next power of two, for example 3
                // becomes 4. As above, the stored field is overwritten.
                m_minPositiveValue = FindMinPostiveValuePowerOfTwo(m_minPositiveValue);
            }

            /* Start Step*/
            /* Check whether value reaches up boundary or down boundary */
            if (stepUp)
            {
                resultVal = StepUpPosNegValue(val, 1.0, ref changeFlag);
            }
            else
            {
                resultVal = StepDownPosNegValue(val, 1.0, ref changeFlag);
            }

            // This is to make sure we do not miss any corner cases
            if (changeFlag)
            {
                return resultVal;
            }
            val = resultVal;

            /* check whether it is a negative value */
            if (val < 0)
            {
                multiplier = -1.0;
            }

            /* Get abs(val) */
            resultVal = Math.Abs(val);

            if (((stepUp) && (multiplier > 0)) || ((!stepUp) && (multiplier < 0)))
            {
                // Stepping up goes to the next higher power of two. For example 3 gives
                // 2^floor(log2 3 + 1) = 4, and 4 gives 8.
                powerOfTwo = Math.Floor(Math.Log(resultVal, 2.0) + 1);
            }
            else
            {
                // Stepping down goes to the next lower power. For example 3 gives 2^ceil(log2 3 -
                // 1) = 2, and 4 gives 2.
                powerOfTwo = Math.Ceiling(Math.Log(resultVal, 2.0) - 1);
            }
            resultVal = Math.Pow(2.0, powerOfTwo) * multiplier;

            string valueStr = resultVal.ToString("F12", CultureInfo.InvariantCulture);
            resultVal = double.Parse(valueStr, CultureInfo.InvariantCulture);

            return resultVal;
        }

        private double HighResRpgNextValue(double val, StepDirection direction)
        {
            double multiplier = 1.0;
            bool stepUp = (direction.Equals(StepDirection.StepUp)) ? true : false;
            double resultVal = val;
            bool changeFlag = false;

            if (stepUp)
            {
                resultVal = StepUpPosNegValue(val, 1.0, ref changeFlag);
            }
            else
            {
                resultVal = StepDownPosNegValue(val, 1.0, ref changeFlag);
            }

            // This is to make sure we do not miss any corner cases
            if (changeFlag)
            {
                return resultVal;
            }
            val = resultVal;

            /* make the absolute value if it is a negative value */
            if (val < 0)
            {
                val = Math.Abs(val);
                multiplier = -1.0;
            }

            // The magnitude is scaled into 100..999 so that its first digit sets the step: 1 below
            // 200, 2 below 500, 5 otherwise. For example 0.123 becomes 123 with multiplier 0.001.
            while (val < 100)
            {
                val *= 10;
                multiplier /= 10;
            }
            while (val > 999)
            {
                val /= 10;
                multiplier *= 10;
            }

            val = Math.Round(val, 3);
            /* floor it */
            val = Math.Floor(val);

            string valStr = val.ToString();
            int newFirstNum = int.Parse(valStr[0].ToString());

            if (newFirstNum < 2)
            {
                if ((stepUp && multiplier > 0) ||
                        (!stepUp && multiplier < 0))
                {
                    val = val + 1;
                }
                else
                {
                    val = val - 1;
                }
            }
            else if (newFirstNum < 5)
            {
                if ((stepUp && multiplier > 0) ||
                        (!stepUp && multiplier < 0))
                {
                    // The value rounds up to the next even number. For example 250 goes to 252,
                    // and 251 also goes to 252.
                    val = val + 2 - (val % 2); //jumps from 10 to 12
                }
                else
                {
                    val = val - 2 + (val % 2); //jumps from 9 to 8
                }
            }
            else
            {
                if ((stepUp && multiplier > 0) ||
                        (!stepUp && multiplier < 0))
                {
                    // The value rounds up to the next multiple of 5. For example 512 goes to 515.
                    val = val + 5 - (val % 5); //jumps from 10 to 15
                }
                else if ((val % 5) > 0)
                {
                    val = val - 5 + (5 - (val % 5)); //jumps from 11 to 10
                }
                else
                {
                    val = val - 5; //jumps from 10 to 5
                }
            }

            val *= multiplier;

            string valueStr = val.ToString("F12", CultureInfo.InvariantCulture);
            val = double.Parse(valueStr, CultureInfo.InvariantCulture);

            return val;
        }
        #endregion

        #region IClusterStepProvider Interface Implementation

        public virtual double GetNextValue(double curVal, int stepCount)
        {
            #region Convert stepCount into Enum
            StepDirection direction = (stepCount < 0) ?
                            StepDirection.StepDown : StepDirection.StepUp;
            #endregion

            double retVal = curVal;

            /* Check for mid value change between two different steps
             * reset "_oldValue" if mid value is changed */
            if (_oldValue.Equals(Double.NaN) || (!_lastValue.Equals(curVal)))
            {
                _oldValue = curVal;
            }

	    // Each pass of the loop steps from the last retVal, so a stepCount of 3 moves three
	    // sequence points. When the step crosses the value held before the
	    // last jump (_oldValue), it is pulled back onto that value.
	    if ((m_type == SequenceTypeEnum.SixPPD) || (m_type == SequenceTypeEnum.ThreePPD) ||
                (m_type == SequenceTypeEnum.TwoPPD) || (m_type == SequenceTypeEnum.Rpg24PPD))
            {
                for (int i = 0; i < Math.Abs(stepCount); i++)
                {
                    retVal = PPDNextValue(retVal, direction);

		    if (((retVal < _oldValue) && (_lastValue > _oldValue) && (curVal != _oldValue) && (direction.Equals(StepDirection.StepDown))) ||
                        ((retVal > _oldValue) && (_lastValue < _oldValue) && (curVal != _oldValue) && (direction.Equals(StepDirection.StepUp))))
                    {
			    // reaches at _oldValue. No need to continue the loop                        
			    retVal = _oldValue;
                    }
                }
            }
            else if (m_type == SequenceTypeEnum.PowerOfTwo)
            {
                for (int i = 0; i < Math.Abs(stepCount); i++)
                {
                    retVal = PowerOfTwoNextValue(retVal, direction);

		    if (((retVal < _oldValue) && (_lastValue > _oldValue) && (curVal != _oldValue) && (direction.Equals(StepDirection.StepDown))) ||
                        ((retVal > _oldValue) && (_lastValue < _oldValue) && (curVal != _oldValue) && (direction.Equals(StepDirection.StepUp))))
                    {
			    // reaches at _oldValue. No need to continue the loop                        
			    retVal = _oldValue;
                    }
                }
            }
            else if (m_type == SequenceTypeEnum.HighResolution)
            {
                for (int i = 0; i < Math.Abs(stepCount); i++)
                {
                    retVal = HighResRpgNextValue(retVal, direction);
		    if (((retVal < _oldValue) && (_lastValue > _oldValue) && (curVal != _oldValue) && (direction.Equals(StepDirection.StepDown))) ||
                        ((retVal > _oldValue) && (_lastValue < _oldValue) && (curVal != _oldValue) && (direction.Equals(StepDirection.StepUp))))
                    {
			    // reaches at _oldValue. No need to continue the loop                        
			    retVal = _oldValue;
                    }

                }
            }
            else
            {
                // Any sequence type other than the PPD, PowerOfTwo and HighResolution types has no
                // stepping rule, so it is rejected here. The constructor leaves sequence null for
                // such types.
                throw new Exception("Invalid Type for SequenceTypeEnum");
            }

            // This is stored so the next call can tell whether curVal still continues the same
            // stepping run.
            _lastValue = retVal;
            return retVal;
        }
        #endregion
    }
    #endregion
}
