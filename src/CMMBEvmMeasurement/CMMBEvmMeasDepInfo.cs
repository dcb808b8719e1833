/*
 * Dependency objects for a CMMB EVM measurement, each tied to one parameter fetched by key from
 * the measurement's data dictionary and, for most, passed to the base class along with the types
 * of the dependency objects it ranks below. Constructors fetch the parameters once and keep
 * references; FirstChange overrides react to a change of the object's own parameter by rewriting
 * other parameters, such as forcing DataSource to Raw or clearing a state flag. Adjust overrides
 * recompute values or limits from the superior parameters. EVMRestartDepInfo sits below most of
 * these and restarts the measurement from its Adjust, except while the application reports that a
 * preset is running.
 */
namespace BriroDor.Measurements.CMMBEvmMeasurement
{
    using System;
    using System.Linq;
    using Keysight.SA.Data;
    using BriroDor.InstInterfaces;
    using BriroDor.Types;
    using global::Common.DR;
    using System.Collections;
    using BriroDor.Utils;

    /// <summary>
    /// InfoBW Depending information initial default as max value and min value can be dynamically changed.
    /// </summary>
    public class IfBwDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// The same InfoBW parameter handed to the base constructor, kept so Adjust can rewrite its
        /// maximum.
        /// </summary>
        private IFrequencyParameter m_IFBW;
        /// <summary>
        /// Maximum InfoBW read from the platform database; set at construction and read again after
        /// each Adjust.
        /// </summary>
        private double m_MaxIFBW;

        /// <summary>
        /// Presetting flag.
        /// </summary>
        protected bool m_IsPresettingFlag;

        /// <summary>
        /// Platform database.
        /// </summary>
        private Hashtable m_Platform;

        /// <summary>
        /// Initializes a new instance of the IfBwDepInfo class
        /// </summary>
        /// <param name="data"> Data dictionary that contains measurement data objects.</param>
        public IfBwDepInfo(IDataDictionary data)
            : base(data.SafeGet<IFrequencyParameter>("SetupInfoBw"), data, m_superiors)
        {
            // Fetches the parameter a second time because the base constructor call cannot also
            // store it in this field.
            m_IFBW = data.SafeGet<IFrequencyParameter>("SetupInfoBw");
            // Plain indexer and cast rather than SafeGet; an entry of another type makes the cast
            // throw InvalidCastException, and a null entry leaves m_Platform null.
            m_Platform = (Hashtable)data["PlatformDatabase"]; 
            
            // Seeds the cached maximum so it holds a value before Adjust runs for the first time.
            m_MaxIFBW = InfoBwUtils.GetMaxInfoBW(m_Platform);
        }

        /// <summary>
        /// Adjusts the InfoBW maximum value from the platform database.
        /// </summary>
        public override void Adjust()
        {
            // The parameter's maximum is updated from the platform database first, then the cached
            // copy is refreshed from the same database, so both agree after Adjust.
            InfoBwUtils.AdjustMaxValue(m_IFBW, m_Platform);
            m_MaxIFBW = InfoBwUtils.GetMaxInfoBW(m_Platform);
        }

        /// <summary>
        /// Array of superior dependency information objects.
        /// </summary>
        private static Type[] m_superiors = new Type[] 
            {
                typeof(SignalInputPortDepInfo),
                typeof(BbiqSignalInputDepInfo)
            };
    }

    /// <summary>
    /// Ties the ADC dither state to the InfoBW and IFGain parameters and the current input port,
    /// ranking it below the InfoBW, IF gain state and input port dependency objects; all logic
    /// lives in the base class.
    /// </summary>
    public class AdcDitherStateDepInfo : AdcDitherStateDepInfoBase
    {
        /// <summary>
        /// Passes false and null as fixed arguments to the base; only the parameters and the
        /// superior list vary here.
        /// </summary>
        public AdcDitherStateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("AdcDitherState"),
                    data, false, null, data.SafeGet<IFrequencyParameter>("SetupInfoBw"),
                    data.SafeGet<IBooleanParameter>("IFGain"), IoUtils.InputPort,
                    new Type[] 
                    {
                        typeof(IfBwDepInfo),
                        typeof(IfGainStateDepInfo),
                        typeof(SignalInputPortDepInfo)
                    })
        {
        }
        
    }

    /// <summary>
    /// Carries the EVM measurement type and switches the data source when certain types are chosen.
    /// </summary>
    public class MeasTypeDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Same "EVM Meas Type" parameter that the base receives.
        /// </summary>
        private IEnumParameter m_MeasType;

        /// <summary>
        /// DataSource parameter written by FirstChange.
        /// </summary>
        private IEnumParameter m_DataSource;

        #region ctor
        /// <summary>
        /// Initializes a new instance of the MeasTypeDepInfo class
        /// </summary>
        /// <param name="data"> the IDataDictionary parameter. </param>
        public MeasTypeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("EVM Meas Type"), data)
        {
            m_MeasType = data.SafeGet<IEnumParameter>("EVM Meas Type");
            m_DataSource = data.SafeGet<IEnumParameter>("DataSource");
        }

        /// <summary>
        /// Runs the base handling first, then applies the measurement-type rule to DataSource.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            // PLCH and Frame force DataSource to Raw; any other type, for example TimeSlot, leaves
            // DataSource as the user set it.
            if (m_MeasType.Value.Equals(enumEVMMeasType.PLCH) || m_MeasType.Value.Equals(enumEVMMeasType.Frame))
            {
                m_DataSource.Value = DataSourceSoapp.Raw;
            }
        }
        #endregion
    }

    /// <summary>
    /// Wraps the PLCHType parameter with no extra logic; it ranks above CMMBPLCHModDepInfo and
    /// EVMRestartDepInfo.
    /// </summary>
    public class PLCHTypeDepInfo : DataObjDepInfo
    {
        #region ctor
        /// <summary>
        /// Initializes a new instance of the PLCHTypeDepInfo class.
        /// </summary>
        /// <param name="data"> the IDataDictionary parameter. </param>
        public PLCHTypeDepInfo(IDataDictionary data)
            : base(
                            data.SafeGet<IEnumParameter>("PLCHType"),
                            data)
        {
        }
        #endregion

    }

    /// <summary>
    /// Wraps "SLCH Number", which CMMBPLCHModDepInfo reads as the SLCH index.
    /// </summary>
    public class SLCHIndexDepInfo : DataObjDepInfo
    {
        #region ctor
        /// <summary>
        /// Initializes a new instance of the SLCHIndexDepInfo class.
        /// </summary>
        /// <param name="data"> the IDataDictionary parameter. </param>
        public SLCHIndexDepInfo(IDataDictionary data)
            : base(
                            data.SafeGet<IIntParameter>("SLCH Number"),
                            data)
        {
        }
        #endregion
    }

    /// <summary>
    /// Derives the detected PLCH modulation type from the per-logical-channel modulation array,
    /// choosing the array element from the PLCH type and SLCH index.
    /// </summary>
    public class CMMBPLCHModDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Array of superior dependency information objects.
        /// </summary>
        private static Type[] m_superiors =
            new Type[] 
            {
                typeof(MeasTypeDepInfo),
                typeof(PLCHTypeDepInfo),
                typeof(SLCHIndexDepInfo)
            };

        /// <summary>
        /// When false, Adjust leaves the detected modulation type untouched.
        /// </summary>
        private IBooleanParameter m_AutoDetect;
        /// <summary>
        /// Number of logical channels; bounds which SLCH index can be looked up.
        /// </summary>
        private IIntParameter m_LCHNum;
        /// <summary>
        /// LCH_Length and LCH_Start are fetched but Adjust reads neither.
        /// </summary>
        private IIntParameterArray m_LCHLen;
        private IIntParameterArray m_LCHStart;
        /// <summary>
        /// Per-channel modulation values; Adjust copies one element into m_PLCHModTypeDet.
        /// </summary>
        private IIntParameterArray m_LCHModType;
        private IEnumParameter m_MeasType;
        private IEnumParameter m_PLCHType;
        private IIntParameter m_SLCHIndex;
        /// <summary>
        /// The parameter this object owns and Adjust writes.
        /// </summary>
        private IEnumParameter m_PLCHModTypeDet;

        #region Constructor
        /// <summary>
        /// Each field is looked up by its data dictionary key; the superiors make this object
        /// depend on measurement type, PLCH type and SLCH index.
        /// </summary>
        public CMMBPLCHModDepInfo(IDataDictionary data)
            : base(
                            data.SafeGet<IEnumParameter>("PLCHModTypeDet"),
                            data,
                            m_superiors)
        {
            m_AutoDetect = data.SafeGet<IBooleanParameter>("AutoDetect");
            m_PLCHModTypeDet = data.SafeGet<IEnumParameter>("PLCHModTypeDet");
            m_LCHNum = data.SafeGet<IIntParameter>("LCH_Number");
            m_LCHLen = data.SafeGet<IIntParameterArray>("LCH_Length");
            m_LCHStart = data.SafeGet<IIntParameterArray>("LCH_Start");
            m_LCHModType = data.SafeGet<IIntParameterArray>("LCH_ModType");
            m_MeasType = data.SafeGet<IEnumParameter>("EVM Meas Type");
            m_PLCHType = _data.SafeGet<IEnumParameter>("PLCHType");
            m_SLCHIndex = data.SafeGet<IIntParameter>("SLCH Number");
        }
        #endregion

        #region Adjust
        /// <summary>
        /// Writes only when auto-detect is on and the measurement type is not TimeSlot; otherwise
        /// the detected value stays as it was.
        /// </summary>
        public override void Adjust()
        {
            if (m_AutoDetect.Value && !(m_MeasType.Value.Equals(enumEVMMeasType.TimeSlot)))
            {
                // For SLCH the index is shifted by one into the channel array; every other PLCH
                // type reads element 0.
                if (m_PLCHType.Value.Equals(enumPLCHType.SLCH))
                {
                    // The shifted index is checked against LCH_Number, not the array length.
                    // Example: index 2 with 5 channels reads element 3; index 4 with 5 channels
                    // fails 5 < 5 and leaves the value unchanged.
                    if (m_SLCHIndex.Value + 1 < m_LCHNum.Value)
                    {
                        m_PLCHModTypeDet.Value = m_LCHModType[m_SLCHIndex.Value + 1].Value;
                    }
                }
                else
                {
                    // Element 0 is read with no check against LCH_Number.
                    m_PLCHModTypeDet.Value = m_LCHModType[0].Value;
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Wraps "Time Slot Start"; TimeSlotLenDepInfo ranks below it so the length limit follows the
    /// start.
    /// </summary>
    public class TimeSlotStartDepInfo : DataObjDepInfo
    {
        #region Constructor
        public TimeSlotStartDepInfo(IDataDictionary data)
            : base(
                            data.SafeGet<IIntParameter>("Time Slot Start"),
                            data)
        {
        }
        #endregion
    }

    /// <summary>
    /// Keeps the time slot length inside a window that shrinks as the start slot grows, and
    /// switches to raw data for multi-slot lengths.
    /// </summary>
    public class TimeSlotLenDepInfo : DataObjDepInfo
    {

        /// <summary>
        /// Array of superior dependency information objects.
        /// </summary>
        private static Type[] m_superiors =
            new Type[] 
            {
                typeof(TimeSlotStartDepInfo)
            };

        /// <summary>
        /// Read by Adjust to compute the length maximum.
        /// </summary>
        private IIntParameter m_TimeSlotStart;
        private IIntParameter m_TimeSlotLen;
        /// <summary>
        /// Written by FirstChange when the length exceeds one slot.
        /// </summary>
        private IEnumParameter m_DataSource;

        #region Constructor
        /// <summary>
        /// The start slot object is the only superior, so a start change leads to a new length
        /// limit.
        /// </summary>
        public TimeSlotLenDepInfo(IDataDictionary data)
            : base(
              data.SafeGet<IIntParameter>("Time Slot Len"),
              data,
              m_superiors)
        {
            m_TimeSlotStart = data.SafeGet<IIntParameter>("Time Slot Start");
            m_TimeSlotLen = data.SafeGet<IIntParameter>("Time Slot Len");
            m_DataSource = data.SafeGet<IEnumParameter>("DataSource");
        }
        #endregion

        #region FirstChange
        /// <summary>
        /// Base handling first, then the DataSource rule.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            // A length of 2 or more forces DataSource to Raw; a length of 1 or less leaves it
            // alone.
            if (m_TimeSlotLen.Value > 1)
            {
                m_DataSource.Value = DataSourceSoapp.Raw;
            }
        }
        #endregion

        #region Adjust
        public override void Adjust()
        {
            // Start plus length may not exceed 40. Example: start 10 gives a maximum length of 30;
            // start 0 gives 40.
            m_TimeSlotLen.MaxValue = 40 - m_TimeSlotStart.Value;
        }
        #endregion
    }

    /// <summary>
    /// Wraps the "ModType" parameter with no logic of its own; listed among the restart superiors.
    /// </summary>
    public class CMMBModDepInfo : DataObjDepInfo
    {

        #region Constructor
        // Constructor
        public CMMBModDepInfo(IDataDictionary data)
            : base(
                            data.SafeGet<IEnumParameter>("ModType"),
                            data)
        {
        }
        #endregion
    }

    /// <summary>
    /// Wraps "EVM calculation reference"; a change to it reaches EVMRestartDepInfo through the
    /// superior list.
    /// </summary>
    public class EVMRefDepInfo : DataObjDepInfo
    {
        #region Constructor
        // Constructor
        public EVMRefDepInfo(IDataDictionary data)
            : base(
                            data.SafeGet<IEnumParameter>("EVM calculation reference"),
                            data)
        {
        }
        #endregion
    }

    /// <summary>
    /// Wraps "NumDemodSymbols" for the restart superior list.
    /// </summary>
    public class NumDemodSymbolsDepInfo : DataObjDepInfo
    {
        #region Constructor
        // Constructor
        public NumDemodSymbolsDepInfo(IDataDictionary data)
            : base(
                            data.SafeGet<IIntParameter>("NumDemodSymbols"),
                            data)
        {
        }
        #endregion
    }

    /// <summary>
    /// Wraps the "MirrorSpectrum" enum parameter.
    /// </summary>
    public class MirrorSpecFlagDepInfo : DataObjDepInfo
    {
        #region Constructor
        // Constructor
        public MirrorSpecFlagDepInfo(IDataDictionary data)
            : base(
                            data.SafeGet<IEnumParameter>("MirrorSpectrum"),
                            data)
        {
        }
        #endregion
    }
    /// <summary>
    /// Wraps "OutofBandFilteringFlag" with no logic of its own.
    /// </summary>
    public class OutofBandFilteringDepInfo : DataObjDepInfo
    {
        #region Constructor
        // Constructor
        public OutofBandFilteringDepInfo(IDataDictionary data)
            : base(
                 data.SafeGet<IBooleanParameter>("OutofBandFilteringFlag"),
                 data)
        {
        }
        #endregion
    }

    /// <summary>
    /// Pairs the sample rate with its state flag: editing the rate clears the flag, and a set flag
    /// restores the default rate.
    /// </summary>
    public class SampleRateDepInfo : DataObjDepInfo
    {

        /// <summary>
        /// Array of superior dependency information objects.
        /// </summary>
        private static Type[] m_superiors =
            new Type[] 
            {
                typeof(SampleRateStateDepInfo)
            };

        /// <summary>
        /// The parameter this object owns; Adjust may reset it to its default.
        /// </summary>
        private IFrequencyParameter m_SampleRate;
        /// <summary>
        /// Flag read by Adjust and cleared by FirstChange.
        /// </summary>
        private IBooleanParameter m_SampleRateState;

        #region Constructor
        // Constructor
        public SampleRateDepInfo(IDataDictionary data)
            : base(
                            data.SafeGet<IFrequencyParameter>("Sample Rate"),
                            data,
                            m_superiors)
        {
            m_SampleRate = data.SafeGet<IFrequencyParameter>("Sample Rate");
            m_SampleRateState = data.SafeGet<IBooleanParameter>("Sample Rate State");
        }
        #endregion

        #region FirstChange
        /// <summary>
        /// Any change to the sample rate itself clears the state, so a value the user typed is not
        /// reset by the next Adjust.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            // Runs after base.FirstChange, so the base handling sees the state as it was before
            // the edit.
            m_SampleRateState.Value = false;
        }
        #endregion

        #region Adjust
        /// <summary>
        /// Turning the sample rate state on resets the sample rate to its default value. Turning
        /// it off keeps the current sample rate.
        /// </summary>
        public override void Adjust()
        {
            if (m_SampleRateState.Value == true)
            {
                // DefaultValue is whatever the parameter declares; no value is computed here.
                m_SampleRate.Value = m_SampleRate.DefaultValue;
            }
        }
        #endregion

    }

    /// <summary>
    /// Wraps "Sample Rate State", the superior of SampleRateDepInfo.
    /// </summary>
    public class SampleRateStateDepInfo : DataObjDepInfo
    {
        #region Constructor
        // Constructor
        public SampleRateStateDepInfo(IDataDictionary data)
            : base(
                            data.SafeGet<IBooleanParameter>("Sample Rate State"),
                            data)
        {
        }
        #endregion

    }

    /// <summary>
    /// Wraps the "Equalization" flag for the restart superior list.
    /// </summary>
    public class EqualizationFlagDepInfo : DataObjDepInfo
    {
        #region Constructor
        // Constructor
        public EqualizationFlagDepInfo(IDataDictionary data)
            : base(
                            data.SafeGet<IBooleanParameter>("Equalization"),
                            data)
        {
        }
        #endregion
    }

    /// <summary>
    /// Wraps "MERLimitState", the superior of MERLimitDepInfo.
    /// </summary>
    public class MERLimitStateDepInfo : DataObjDepInfo
    {
        #region Constructor
        // Constructor
        public MERLimitStateDepInfo(IDataDictionary data)
            : base(
                            data.SafeGet<IBooleanParameter>("MERLimitState"),
                            data)
        {
        }
        #endregion
    }

    /// <summary>
    /// Same pattern as SampleRateDepInfo, applied to the MER limit and its state flag.
    /// </summary>
    public class MERLimitDepInfo : DataObjDepInfo
    {

        /// <summary>
        /// Array of superior dependency information objects.
        /// </summary>
        private static Type[] m_superiors =
            new Type[] 
            {
                typeof(MERLimitStateDepInfo)
            };

        /// <summary>
        /// MER limit, a relative amplitude; reset to its default by Adjust.
        /// </summary>
        private IRelativeAmplitudeParameter m_MERLimit;
        private IBooleanParameter m_MERLimitState;

        #region Constructor
        // Constructor
        public MERLimitDepInfo(IDataDictionary data)
            : base(
                            data.SafeGet<IRelativeAmplitudeParameter>("MERLimit"),
                            data,
                            m_superiors)
        {
            m_MERLimit = data.SafeGet<IRelativeAmplitudeParameter>("MERLimit");
            m_MERLimitState = data.SafeGet<IBooleanParameter>("MERLimitState");
        }
        #endregion

        #region FirstChange
        /// <summary>
        /// Editing the MER limit itself clears the state flag so the entered limit survives the
        /// next Adjust.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            m_MERLimitState.Value = false;
        }
        #endregion

        #region Adjust
        /// <summary>
        /// A set state flag restores the limit's declared default; a cleared flag keeps the current
        /// limit.
        /// </summary>
        public override void Adjust()
        {
            if (m_MERLimitState.Value == true)
            {
                m_MERLimit.Value = m_MERLimit.DefaultValue;
            }
        }
        #endregion
    }

    /// <summary>
    /// Wraps the "DetcTrigDelay" boolean with no logic of its own.
    /// </summary>
    public class DetcTrigDelayDepInfo : DataObjDepInfo
    {
        #region Constructor
        // Constructor
        public DetcTrigDelayDepInfo(IDataDictionary data)
            : base(
                 data.SafeGet<IBooleanParameter>("DetcTrigDelay"),
                 data)
        {
        }
        #endregion
    }

    /// <summary>
    /// Wraps "FFTStartPos" for the restart superior list.
    /// </summary>
    public class FFTStartPosDepInfo : DataObjDepInfo
    {
        #region Constructor
        // Constructor
        public FFTStartPosDepInfo(IDataDictionary data)
            : base(
                 data.SafeGet<IEnumParameter>("FFTStartPos"),
                 data)
        {
        }
        #endregion
    }

    /// <summary>
    /// Wraps the "FrameTracking" flag.
    /// </summary>
    public class FrameTrackingDepInfo : DataObjDepInfo
    {
        #region Constructor
        // Constructor
        public FrameTrackingDepInfo(IDataDictionary data)
            : base(
                 data.SafeGet<IBooleanParameter>("FrameTracking"),
                 data)
        {
        }
        #endregion
    }

    /// <summary>
    /// Wraps the "Phase Noise Opt" integer parameter.
    /// </summary>
    public class PhNoiseOptDepInfo : DataObjDepInfo
    {
        #region Constructor
        // Constructor
        public PhNoiseOptDepInfo(IDataDictionary data)
            : base(
                 data.SafeGet<IIntParameter>("Phase Noise Opt"),
                 data)
        {
        }
        #endregion
    }

    /// <summary>
    /// Owns no parameter; it only ranks below trigger, CMMB setup and demodulation dependency
    /// objects, and its Adjust restarts the measurement.
    /// </summary>
    public class EVMRestartDepInfo : DependencyInfo
    {
        /// <summary>
        /// Presetting flag; blocks the restart while a preset is running.
        /// </summary>
        private bool m_IsPresettingFlag;

        /// <summary>
        /// Array of superior dependency information objects.
        /// </summary>
        private static Type[] m_superiors =
            new Type[] 
            {
                typeof(TriggerSourceDepInfo), 
                typeof(TriggerDelayStateDepInfo),
                typeof(TriggerDelayDepInfo), 
                typeof(TriggerLevelDepInfo), 
                typeof(TriggerSlopeDepInfo), 
                typeof(TriggerHoldoffStateDepInfo),
                typeof(TriggerHoldoffDepInfo), 
                typeof(PeriodicTriggerPeriodDepInfo), 
                typeof(PeriodicTriggerSyncSourceDepInfo), 
                typeof(PeriodicTriggerOffsetDepInfo), 
                typeof(CMMBRadioBWDepInfo),
                typeof(CMMBModDepInfo),
                typeof(MeasTypeDepInfo),
                typeof(PLCHTypeDepInfo),
                typeof(TimeSlotStartDepInfo),
                typeof(TimeSlotLenDepInfo),
                typeof(SLCHIndexDepInfo),
                typeof(NumDemodSymbolsDepInfo),
                typeof(MirrorSpecFlagDepInfo),
                typeof(EqualizationFlagDepInfo),
                typeof(EVMRefDepInfo),
                typeof(OutofBandFilteringDepInfo),
                typeof(SampleRateDepInfo),
                typeof(MERLimitDepInfo),
                typeof(DetcTrigDelayDepInfo),
                typeof(FFTStartPosDepInfo),
                typeof(FrameTrackingDepInfo),
                typeof(PhNoiseOptDepInfo)
            };

        /// <summary>
        /// the parent Measurement object that uses this instance
        /// </summary>
        private readonly BriroDor.Application.MeasurementBase m_theMeasurement;

        /// <summary>
        /// Initializes a new instance of the EVMRestartDepInfo class
        /// </summary>
        /// <param name="aMeasurement"> 
        /// the parent Measurement object that uses this instance 
        /// </param>
        public EVMRestartDepInfo(BriroDor.Application.MeasurementBase aMeasurement)
            : base(m_superiors)
        {
            // The measurement must be non-null with a ParentApplication, since both events are
            // subscribed immediately.
            m_theMeasurement = aMeasurement;

            // The application's event lists hold references to this object for as long as the
            // handlers stay attached; nothing here detaches them.
            m_theMeasurement.ParentApplication.Presetting += app_Presetting;
            m_theMeasurement.ParentApplication.Presetted += app_Presetted;

        }

        /// <summary>
        /// Adjust() override does the restart 
        /// </summary>
        public override void Adjust()
        {
            // During a preset Adjust does nothing; once Presetted clears the flag, no restart is
            // issued for changes made during the preset.
            if (m_IsPresettingFlag)
            {
                return;
            }

            // Outside a preset, each Adjust call aborts and restarts the measurement.
            m_theMeasurement.AbortAndRestart();

        }

        /// <summary>
        /// Preset is starting so block the restart
        /// </summary>
        /// <param name="sender">the object that sent the event</param>
        /// <param name="e">the event arguments</param>
        protected void app_Presetting(object sender, EventArgs e)
        {
            // Set before preset changes begin, so every Adjust during the preset returns early.
            m_IsPresettingFlag = true;
        }

        /// <summary>
        /// Preset has finished so allow the restart
        /// </summary>
        /// <param name="sender">the object that sent the event</param>
        /// <param name="e">the event arguments</param>
        protected void app_Presetted(object sender, EventArgs e)
        {
            // Cleared only by this event; if Presetted never fires, restarts stay blocked.
            m_IsPresettingFlag = false;
        }
    }

    /// <summary>
    /// Carrier begin index dependency setting.
    /// </summary>
    public class StartNumDepInfo : DataObjDepInfo
    {
        #region Constructor
        // Constructor
        public StartNumDepInfo(IDataDictionary data)
            : base(
                            data.SafeGet<IIntParameter>("Start Carrier Number"),
                            data)
        {
        }
        #endregion
    }

    /// <summary>
    /// Carrier stop index dependency setting.
    /// </summary>
    public class StopNumDepInfo : DataObjDepInfo
    {

        #region ctor
        /// <summary>
        /// Initializes a new instance of the StopNumDepInfo class.
        /// </summary>
        public StopNumDepInfo(IDataDictionary data)
            : base(
                            data.SafeGet<IIntParameter>("Stop Carrier Number"),
                            data,
                            new Type[] { typeof(StartNumDepInfo) })
        {
            // Stop is the owned parameter; start is read to keep stop at or above it.
            m_stopNum = data.SafeGet<IIntParameter>("Stop Carrier Number");
            // Same key as the parameter StartNumDepInfo wraps, so this object sees each start
            // change.
            m_startCurrent = data.SafeGet<IIntParameter>("Start Carrier Number");
        }
        #endregion

        #region Adjust method
        /// <summary>
        /// Modify the value of the lower limit and upper limit of the object.
        /// </summary>
        public override void Adjust()
        {
            // if stop is less than start then set stop to max
            if (m_stopNum.Value < m_startCurrent.Value)
            {
                // Example: start 100 and stop 50 moves stop to its maximum; equal values keep
                // stop.
                m_stopNum.Value = m_stopNum.MaxValue;
            }
            // The minimum is raised after the value is moved, so stop is already at or above the
            // new minimum when the limit changes.
            m_stopNum.MinValue = m_startCurrent.Value;
        }
        #endregion

        #region Varibales
        // IIntParameter objects
        private IIntParameter m_stopNum;
        /// <summary>
        /// Start carrier parameter, read only.
        /// </summary>
        private IIntParameter m_startCurrent;
        #endregion
    }

    /// <summary>
    /// Timeslot Start dependency.
    /// </summary>
    public class CurrentTSStartDepInfo : DataObjDepInfo
    {

        #region Constructor
        // Constructor
        public CurrentTSStartDepInfo(IDataDictionary data)
            : base(
                            data.SafeGet<IIntParameter>("Current TS Start"),
                            data)
        {
        }
        #endregion
    }

    /// <summary>
    /// Timeslot Stop dependency.
    /// </summary>
    public class CurrentTSStopDepInfo : DataObjDepInfo
    {
        #region Constructor
        // Constructor
        public CurrentTSStopDepInfo(IDataDictionary data)
            : base(
                            data.SafeGet<IIntParameter>("Current TS Stop"),
                            data)
        {
        }
        #endregion
    }

    /// <summary>
    /// Time slot index dependency setting.
    /// </summary>
    public class TSIndexDepInfo : DataObjDepInfo
    {

        /// <summary>
        /// Array of superior dependency information objects.
        /// </summary>
        private static Type[] m_superiors =
            new Type[] 
            {
                typeof(CurrentTSStartDepInfo),
                typeof(CurrentTSStopDepInfo)
            };
        //set TS Index
        private IIntParameter m_currentTSStart;
        /// <summary>
        /// Upper bound source for the time slot index.
        /// </summary>
        private IIntParameter m_currentTSStop;
        /// <summary>
        /// The parameter this object owns and Adjust rewrites.
        /// </summary>
        private IIntParameter m_TSIndex;

        #region Constructor
        // Constructor
        public TSIndexDepInfo(IDataDictionary data)
            : base(
                            data.SafeGet<IIntParameter>("Timeslot Index"),
                            data,
                            m_superiors)
        {
            // Start and stop are read with the same keys as the objects in m_superiors.
            m_currentTSStart = data.SafeGet<IIntParameter>("Current TS Start");
            m_currentTSStop = data.SafeGet<IIntParameter>("Current TS Stop");
            m_TSIndex = data.SafeGet<IIntParameter>("Timeslot Index");
        }
        #endregion

        #region Adjust
        /// <summary>
        /// Rebounds the time slot index to the current start and stop, ordering the limit writes so
        /// the minimum never exceeds the maximum between steps.
        /// </summary>
        public override void Adjust()
        {
            // An inverted range leaves value and limits unchanged.
            if (m_currentTSStart.Value > m_currentTSStop.Value)
            {
                return;
            }
            // When the new start is below the old maximum, the minimum can be written first
            // without crossing it.
            if (m_currentTSStart.Value < m_TSIndex.MaxValue)
            {
                m_TSIndex.MinValue = m_currentTSStart.Value;
                // Example: old range 0..10 with index 8, new start 3 and stop 6: minimum becomes
                // 3, 8 > 6 moves the index to 3, then the maximum becomes 6.
                if (m_TSIndex.Value > m_currentTSStop.Value)
                {
                    // Reset to the new start rather than clamped to stop.
                    m_TSIndex.Value = m_TSIndex.MinValue;
                }
                m_TSIndex.MaxValue = m_currentTSStop.Value;
            }
            else
            {
               // New start at or above the old maximum, for example old maximum 10 with new start
               // 12 and stop 20: the maximum is raised to 20 first so the minimum of 12 never
               // exceeds it; the value itself is not changed in this branch.
               m_TSIndex.MaxValue = m_currentTSStop.Value;
               m_TSIndex.MinValue = m_currentTSStart.Value;
            }
        }
        #endregion
    }

  
    /// <summary>
    /// MeasType / TriggerSource dependency.
    /// </summary>
    public class MeasTypeTriggerDepInfo : DataObjDepInfo
    {

        /// <summary>
        /// Array of superior dependency information objects.
        /// </summary>
        private static Type[] m_superiors =
            new Type[] 
            {
                typeof(TriggerSourceDepInfo)
            };

        /// <summary>
        /// Trigger source, the only superior; read and written by both overrides.
        /// </summary>
        private IEnumParameter m_triggerSource;
        /// <summary>
        /// Owned "EVM Meas Type", the same parameter MeasTypeDepInfo wraps.
        /// </summary>
        private IEnumParameter m_EVMMeasType;

        #region Constructor
        // Constructor
        public MeasTypeTriggerDepInfo(IDataDictionary data)
            : base(
                            data.SafeGet<IEnumParameter>("EVM Meas Type"),
                            data,
                            m_superiors)
        {
            // Both keys are read here; the base receives the meas type.
            m_triggerSource = data.SafeGet<IEnumParameter>("TriggerSource");
            m_EVMMeasType = data.SafeGet<IEnumParameter>("EVM Meas Type");
        }
        #endregion

        #region FirstChange
        /// <summary>
        /// Changing the measurement type away from TimeSlot while the trigger is Immediate switches
        /// the trigger to Periodic.
        /// </summary>
        public override void FirstChange()
        {
            // TimeSlot keeps an Immediate trigger; any other trigger source is left alone.
            if (!m_EVMMeasType.Value.Equals(enumEVMMeasType.TimeSlot) && m_triggerSource.Value.Equals(TriggerSource.Immediate))
            {
                m_triggerSource.Value = TriggerSource.Periodic;
            }
        }
        #endregion

        #region Adjust
        /// <summary>
        /// The reverse rule: an Immediate trigger forces the measurement type to TimeSlot, so
        /// Immediate is only ever paired with TimeSlot.
        /// </summary>
        public override void Adjust()
        {
            if (m_triggerSource.Value.Equals(TriggerSource.Immediate))
            {
                m_EVMMeasType.Value = enumEVMMeasType.TimeSlot;
            }
        }
        #endregion
    }
}
