using System;
using System.Collections.Generic;
using BriroDor.InstInterfaces;
using Common.DR;
using BriroDor.Utils;
using BriroDor.Measurements.Misc;
using BriroDor.Types;
using Agilent.Physics;
using BriroDor.Data;
using BriroDor.Application;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Waveform
{
/// <summary>
/// This data object dependency object represents the dependency that the
/// Center Frequency data object has on other data objects.
/// </summary>
    public class CenterFrequencyDepInfo : DataObjDepInfo
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the CenterFrequencyDepInfo class.
        /// </summary>
        /// <param name="data">The data dictionary for the waveform view.</param>
        public CenterFrequencyDepInfo(IDataDictionary data)
            : base(data.SafeGet<Keysight.SA.Data.IFrequencyParameter>("Center Frequency"), data)
        {
        }
        #endregion
    }

/// <summary>
/// This data object dependency object represents the dependency that the
/// WAV_SampleInterval data object has on other data objects.
/// </summary>
    public class SampleIntervalDepInfo : DataObjDepInfo
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the SampleIntervalDepInfo class.
        /// </summary>
        /// <param name="data">The data dictionary for the waveform view.</param>
        public SampleIntervalDepInfo(IDataDictionary data)
            : base(data.SafeGet<Keysight.SA.Data.ITimeParameter>("WAV_SampleInterval"), data)
        {
        }
        #endregion
    }

/// <summary>
/// This data object dependency object represents the dependency that the
/// WAV_CaptureTime data object has on other data objects.
/// </summary>
    public class CaptureTimeDepInfo : DataObjDepInfo
    {
        #region Private member variables
        /// <summary>
        /// _MeasTime is WAV_CaptureTime itself.
        /// </summary>
        private Keysight.SA.Data.ITimeParameter _MeasTime;
        private Keysight.SA.Data.ITimeParameter m_PeriodicTimerPeriod;
        private Keysight.SA.Data.IEnumParameter m_TriggerSource;
        private Keysight.SA.Data.IIntParameter m_HwAvg;
        private Keysight.SA.Data.IBooleanParameter m_HwAvgAuto;
        private Keysight.SA.Data.IEnumParameter _ifPathSelection;
        private Dictionary<string, double> _defaultValueData;
        private const string WAV_DEF_VALUES = "Waveform Default Values";
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the CaptureTimeDepInfo class.
        /// </summary>
        /// <param name="data">The data dictionary for the waveform view.</param>
        public CaptureTimeDepInfo(IDataDictionary data)
            : base(data.SafeGet<Keysight.SA.Data.ITimeParameter>("WAV_CaptureTime"), data, m_superiors)
        {
            _MeasTime = _externalObj as Keysight.SA.Data.ITimeParameter;
            // Store the Periodic Timer Period data object.
            m_PeriodicTimerPeriod = data.SafeGet<Keysight.SA.Data.ITimeParameter>("Periodic Timer Period");
            m_TriggerSource = data.SafeGet<Keysight.SA.Data.IEnumParameter>("TriggerSource");
            m_HwAvg = data.SafeGet<Keysight.SA.Data.IIntParameter>("HwAveraging");
            m_HwAvgAuto = data.SafeGet<Keysight.SA.Data.IBooleanParameter>("HwAveragingAuto");
            _ifPathSelection = data.SafeGet<IEnumParameter>("IFPathSelection");
        }
        #endregion

        #region Public methods
        /// <summary>
        /// The FirstChange method for the WAV_CaptureTime data object.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();

            // When hardware averaging is on and the capture time fails the averaging condition, it
            // is pulled back to the acquisition point limit.
            if (WavStateHelpers.IsHwAvgOn(_data))
            {
                // During a preset, CaptureTime is not updated yet, so latter check will be false. HwAverage::OnData_Presetted has handling for a preset case.
                // FirstChange is the safest place to check. At this point the state has already been updated, which eliminates the risk when having Meas.View open during a remote session.
                if(!HwAvgUtilities.CheckHwAvgCondition(_data, "WAV_SampleRate", "WAV_CaptureTime"))
                {
                    ActiveIFDatabase activeIF = _data.SafeGet<ActiveIFDatabase>("ActiveIFDB");
                    int point = activeIF.GetHwAvgAcqPointLimit();
                    // One point below the limit, so that (point − 1)/rate plus a tenth of a sample
                    // stays under it. For example, 1001 points at 1 MHz gives 1000/1e6 + 0.1 µs =
                    // 1.0001 ms.
                    --point;
                    double acqrate = ((IParameter<double>)_data.SafeGet<Keysight.SA.Data.IFrequencyParameter>("WAV_SampleRate")).Value;
                    // Dividing by a zero sample rate would give infinity, so the method returns
                    // and the capture time is left unchanged.
                    if(acqrate == 0.0)
                    {
                        // For safety
                        return;
                    }
                    double captureTime = point / acqrate;
                    double si = 1 / acqrate;
                    //adjust meas time by 10% of the sample interval of maximum time to meet requirement
                    _MeasTime.Value = captureTime + si/10;
                    
                    // Post an advisory message to indicate the adjustment happened.
                    IMessageService msg = InstrumentServiceProvider.GetService<IMessageService>();                    
                    msg.PostAdvisoryMsg("Meas Time adjusted to meet Time Avg criteria");

                }
            }
        }
        /// <summary>
        /// The Adjust method for the WAV_CaptureTime data object.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
            if (_dependencyResolver.Instigator == null)
            {
                // With no instigator, such as after a recall, an external front-end path still
                // forces the external-path capture time.
                IFPathSelection pathSel = (IFPathSelection)_ifPathSelection.Value;
                if(pathSel == IFPathSelection.EXTERNAL_FRONT_END_ADC || pathSel == IFPathSelection.EXTERNAL_FRONT_END_RF )
                {
                    UpdateForExtPath();
                }
                return;
            }
            string dependencyInstigatorName = _dependencyResolver.Instigator.Name;
            if (dependencyInstigatorName == typeof(IFPathModeDepInfo).Name)
            {
                UpdateForExtPath();
            }

            if (WavStateHelpers.IsHwAvgOn(_data) && m_HwAvgAuto.Value &&
                // Ensure we are in Periodic Trigger and have had the Periodic Timer Period change, only set measTime to this time.
                dependencyInstigatorName == typeof(WavPeriodicTriggerPeriodDepInfo).Name &&
                _MeasTime.Value != m_PeriodicTimerPeriod.Value)
            {
                // With auto hardware averaging on, the capture time follows the periodic timer
                // period, and only when that period is the instigator.
                _MeasTime.Value = m_PeriodicTimerPeriod.Value;
            }
        }

        /// <summary>
        /// On an external path the capture time is set to its minimum. When leaving an external
        /// path, the default and value are restored from the "Waveform Default Values" table.
        /// </summary>
        private void UpdateForExtPath()
        {
            IFPathSelection newPath = (IFPathSelection)_ifPathSelection.Value;
            IFPathSelection oldPath = (IFPathSelection)_ifPathSelection.PreviousValue;
            if(newPath == IFPathSelection.EXTERNAL_FRONT_END_ADC || newPath == IFPathSelection.EXTERNAL_FRONT_END_RF)
            {
                _MeasTime.Value = _MeasTime.MinValue;
            }
            else
            {
                if(_defaultValueData == null)
                {
                    _defaultValueData = _data[WAV_DEF_VALUES] as Dictionary<string, double>;
                }
                if(_defaultValueData == null)
                {
                    // Without the defaults table, the default and the value are left as they are.
                    return;
                }
                // This indexer throws if the table has no "WAV_CaptureTime" key.
                double captTime = _defaultValueData["WAV_CaptureTime"];
                if(_MeasTime.DefaultValue != captTime)
                {
                    _MeasTime.DefaultValue = captTime;
                }
                // The value is restored only when coming from an external path, so a user value on
                // an internal path is kept.
                if(oldPath == IFPathSelection.EXTERNAL_FRONT_END_RF || oldPath == IFPathSelection.EXTERNAL_FRONT_END_ADC)
                {
                    _MeasTime.Value = captTime;
                }
            }
        }
        #endregion

        #region Static member variables
        /// <summary>
        /// An array of the superiors that are components of <em>this</em> object.
        /// </summary>
        private static Type[] m_superiors = new Type[] {
                typeof(WavPeriodicTriggerPeriodDepInfo),
                typeof(WavTriggerSourceDepInfo),
                typeof(HwAveragingDepInfo),
                typeof(IFPathModeDepInfo)
        };
        #endregion
    }

    /// <summary>
    /// This data object dependency object represents the dependency that the
    /// WAV_UsedCaptureTime data object has on other data objects.
    /// </summary>
    public class UsedCaptureTimeDepInfo : DataObjDepInfo
    {
        #region Private member variables
        private Keysight.SA.Data.ITimeParameter m_UsedCaptureTime;
        private readonly Keysight.SA.Data.ITimeParameter m_CaptureTime;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the UsedCaptureTimeDepInfo class.
        /// </summary>
        /// <param name="data">The data dictionary for the waveform view.</param>
        public UsedCaptureTimeDepInfo(IDataDictionary data)
            : base(data.SafeGet<Keysight.SA.Data.ITimeParameter>("WAV_Used_CaptureTime"), data)
        {
            m_UsedCaptureTime = _externalObj as Keysight.SA.Data.ITimeParameter;
            m_CaptureTime = data.SafeGet<Keysight.SA.Data.ITimeParameter>("WAV_CaptureTime");
        }
        #endregion

        #region Public methods
        /// <summary>
        /// The Adjust method for the WAV_UsedCaptureTime data object.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
            if (_dependencyResolver.Instigator == null)
            {
                // The used capture time is copied from the capture time only when no instigator is
                // driving the change.
                m_UsedCaptureTime.Value = m_CaptureTime.Value;
            }
        }
        #endregion
    }

/// <summary>
/// This data object dependency object represents the dependency that the
/// WAV_ActualAcqPoints data object has on other data objects.
/// </summary>
    public class UsedAcqPointsDepInfo : DataObjDepInfo
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the UsedAcqPointsDepInfo class.
        /// </summary>
        /// <param name="data">The data dictionary for the waveform view.</param>
        public UsedAcqPointsDepInfo(IDataDictionary data)
            : base(data.SafeGet<Keysight.SA.Data.IIntParameter>("WAV_ActualAcqPoints"), data)
        {
        }
        #endregion
    }

/// <summary>
/// This data object dependency object represents the dependency that the
/// WAV_DeltaTime data object has on other data objects.
/// </summary>
    public class DeltaTimeDepInfo : DataObjDepInfo
    {
        #region Private member variables
        private Keysight.SA.Data.ITimeParameter m_DeltaTime;
        private Keysight.SA.Data.ITimeParameter m_SampleInterval;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the DeltaTimeDepInfo class.
        /// </summary>
        /// <param name="data">The data dictionary for the waveform view.</param>
        public DeltaTimeDepInfo(IDataDictionary data)
            : base(data.SafeGet<Keysight.SA.Data.ITimeParameter>("WAV_DeltaTime"), data, m_superiors)
        {
            m_DeltaTime = data.SafeGet<Keysight.SA.Data.ITimeParameter>("WAV_DeltaTime");
            m_SampleInterval = data.SafeGet<Keysight.SA.Data.ITimeParameter>("WAV_SampleInterval");
        }
        #endregion

        #region Public methods
        /// <summary>
        /// The Adjust method for the WAV_DeltaTime data object.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();

            // DeltaTime always mirrors the sample interval.
            m_DeltaTime.Value = m_SampleInterval.Value;
        }
        #endregion

        #region Static member variables
        /// <summary>
        /// An array of the superiors that are components of <em>this</em> object.
        /// </summary>
        private static Type[] m_superiors = new Type[]{
            typeof(SampleIntervalDepInfo) 
        };
        #endregion
    }

/// <summary>
/// This data object dependency object represents the dependency that the
/// WAV_LOW_BAND_SWITCH_BYPASS data object has on other data objects for
/// the SpecAn Waveform measurement.
/// </summary>
    public class LowBandSwitchBypassWaveformDepInfo :  LowBandSwitchBypassDepInfo
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the LowBandSwitchBypassWaveformDepInfo class.
        /// </summary>
        /// <param name="dataDictionary">The instance of the data dictionary object.</param>
        public LowBandSwitchBypassWaveformDepInfo(IDataDictionary dataDictionary)
            : base(dataDictionary, m_superiors)
        {
            InitializeCustomDataObjects(dataDictionary);
        }
        #endregion

        #region Methods
        /// <summary>
        /// InitializeCustomDataObjects - Initializes the custom data objects.
        /// </summary>
        /// <param name="dataDictionary"></param>
        protected override void InitializeCustomDataObjects(IDataDictionary dataDictionary)
        {
            // Waveform Specific Objects
            this.CenterFrequencyHw = _data.SafeGet<Keysight.SA.Data.IFrequencyParameter>("Center Frequency");
            // -1.0 marks a platform that has no "UWStopFreqMin" entry.
            this.StopUwMin = PlatformDatabase.ContainsKey("UWStopFreqMin") ? (double)PlatformDatabase["UWStopFreqMin"] : -1.0;

        }
        #endregion

        #region Static Members
        private static Type[] m_superiors = new Type[]{
            typeof(InternalPreampBandDepInfo), 
            typeof(InternalPreampOnOffDepInfo),
            typeof(CenterFrequencyDepInfo),
            typeof(InfoBWDepInfo)
        };
        #endregion
    }

/// <summary>
/// This data object dependency object represents the dependency that the
/// WAV_DIRECT_ADC data object has on other data objects for
/// the SpecAn Waveform measurement.
/// </summary>
    public class DirectADCDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// The state is reset to false by every FirstChange and Adjust while the option is
        /// unlicensed.
        /// </summary>
        private Keysight.SA.Data.IBooleanParameter m_DirectADCState;

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the DirectADCDepInfo class.
        /// </summary>
        /// <param name="data">The data dictionary for the waveform view.</param>
        public DirectADCDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("DirectADC"), data, m_superiors)
        {
            m_DirectADCState = data.SafeGet<IBooleanParameter>("DirectADC");
        }
        #endregion

        #region Public methods

        /// <summary>
        /// The FirstChange method for the WAV_DirectADC data object.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            CheckLicense();
        }

        /// <summary>
        /// The Adjust method for the WAV_DirectADC data object.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
            CheckLicense();
        }

        #endregion

        /// <summary>
        /// Check License
        /// </summary>
        private void CheckLicense()
        {
            // Without the license the error is posted and the value is forced off; this runs on
            // both the first change and each adjust.
            if (!LicenseUtil.IsFeatureLicensed("LicenseIQAEnhancementsXA10"))
            {
                string message = MessageResource.Common_OptionNotAvailable;
                IMessageService msg = InstrumentServiceProvider.GetService<IMessageService>();
                msg.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.SCPI_ERR_221, message);

                // Set the value back to false.
                m_DirectADCState.Value = false;
            }
        }

        #region Static member variables

        /// <summary>
        /// An array of the superiors that are components of <em>this</em> object.
        /// </summary>
        private static Type[] m_superiors = new Type[] { };

        #endregion
    }
}
