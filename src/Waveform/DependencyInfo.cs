using Common.DR;

using System;

using Keysight.Ccl.Api;
using Common.DR;
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.InstConfiguration;
using BriroDor.InstInterfaces;
using BriroDor.Physics;
using BriroDor.Serialize;
using BriroDor.Types;
using BriroDor.Utils;
using Agilent.SAPhysics;
using Keysight.SA.Data;
using Keysight.SA.InstConfInterfaces;

namespace BriroDor.Measurements.Waveform
{
    public class WavPeriodicTriggerPeriodDepInfo : DataObjDepInfo
    {
        private readonly ITimeParameter m_TrigPeriod;
        private readonly IIntParameter m_HwAvg;
        private readonly IBooleanParameter m_HwAvgAuto;
        private readonly ITimeParameter m_CaptureTime;

        public WavPeriodicTriggerPeriodDepInfo(IDataDictionary data)
            : base(data.SafeGet<ITimeParameter>("Periodic Timer Period"), data, m_superiors)
        {
            m_TrigPeriod = _externalObj as ITimeParameter;
            m_HwAvg = data.SafeGet<IIntParameter>("HwAveraging");
            m_HwAvgAuto = data.SafeGet<IBooleanParameter>("HwAveragingAuto");
            m_CaptureTime = data.SafeGet<ITimeParameter>("WAV_CaptureTime");
        }

        public override void FirstChange()
        {
            base.FirstChange();
        }

        public override void Adjust()
        {
            base.Adjust();
            // Only with hardware averaging on and in auto does the trigger period follow the
            // capture time, so one period spans one capture; otherwise the user value is kept.
            if (WavStateHelpers.IsHwAvgOn(_data) && m_HwAvgAuto.Value)
            {
                m_TrigPeriod.Value = m_CaptureTime.Value;
            }
        }

        private static Type[] m_superiors = new Type[]
        {
            typeof (HwAveragingDepInfo),
            typeof (HwAveragingAutoDepInfo),
            typeof (CaptureTimeDepInfo),
        };
    }

    /// <summary>
    /// DependencyInfo for the Results Updated parameter.
    /// </summary>
    public class ResultsUpdatedDepInfo : DataObjDepInfo
    {
        public ResultsUpdatedDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("WAV_ResultsUpdated"), data)
        {
        }
    }

    /// <summary>
    /// DependencyInfo for the RestartHook parameter.
    /// </summary>
    public class RestartHookDepInfo : DataObjDepInfo
    {
        public RestartHookDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("RestartHook"), data)
        {
        }
    }
    
    /// <summary>
    /// DependencyInfo class to determine when the wav marker falls on a dirty point
    /// </summary>
    public class DirtyMarkerDepInfo : DataObjDepInfo
    {
        private static Type[] m_superiors = new Type[]
        {
            typeof (AvgTypeDepInfo),
            typeof (AvgModeDepInfo),
            typeof (AvgStateDepInfo),
            typeof (AvgNumberDepInfo),
            
            typeof (CenterFrequencyDepInfo),
            typeof (CaptureTimeDepInfo),
            typeof (IFGainDepInfo),
            typeof (IFGainOffsetDepInfo),

            typeof (InfoBWTypeDepInfo),
            typeof (InfoBWDepInfo),

            typeof (TriggerRestartDepInfo),

            typeof (InputCouplingDepInfo),
            typeof(SignalInputDepInfo),
            typeof (SignalInputPortDepInfo),
            typeof (SystemRFInputPortDepInfo),
            typeof (RFInputPortDepInfo),
            typeof (ImpedanceDepInfo),

            typeof (ExtFreqRefDepInfo),
            typeof (RefOscDepInfo),
        
            typeof (BbiqIRangeDepInfo),
            typeof (BbiqQRangeDepInfo),
            typeof (ChannelFilterBwDepInfo),
            typeof (ChannelFilterBwAutoDepInfo),
            typeof (ChannelFilterBwRatioDepInfo),
            typeof (ChannelFilterAlphaDepInfo),
            typeof (VideoDecimationDepInfo),
            typeof (VideoDecimationOnOffDepInfo),

            typeof (IFPathSelectionDepInfo),
            typeof (IFPathBwcc),
            typeof (HwAveragingDepInfo),
            typeof (AdcDitherStateDepInfo),

            typeof (LoDitherDepInfo),
            typeof (LoMixingMode)
        };

        private readonly IBooleanParameter m_IsDirty;
        private readonly IBooleanParameter m_AvgState;
        private readonly IBooleanParameter m_IsSettingUp;
        private readonly MeasurementBase m_theMeasurement;
        private IMessageService m_MessageService;

        public DirtyMarkerDepInfo(IDataDictionary data, MeasurementBase theMeasurement)
            : base(data.SafeGet<IBooleanParameter>("DirtyMarker"), data, m_superiors)
        {
            m_IsDirty = data.SafeGet<IBooleanParameter>("DirtyMarker");
            m_AvgState = data.SafeGet<IBooleanParameter>("Average State");
            m_IsSettingUp = data.SafeGet<IBooleanParameter>("WAV_IsSettingUp");
            m_theMeasurement = theMeasurement;
            m_MessageService = InstrumentServiceProvider.GetService<IMessageService>();

            // Preset and measurement swap both mark the point dirty, since the results on screen
            // belong to the old state.
            m_theMeasurement.ParentApplication.Presetting += new EventHandler(app_Presetting);
            m_theMeasurement.ParentApplication.MeasurementSwappedEvent += new EventHandler(app_Presetting);
        }

        public override void FirstChange()
        {
            base.FirstChange();
            // A new change starts while the point is dirty, so the invalid-data status bit is
            // cleared first.
            if (m_IsDirty.Value)
            {
                m_MessageService.ClearStatusBit(StatusQuestionableIntegrity.InvalidData);
            }
        }

        public override void Adjust()
        {
            base.Adjust();
            if (m_theMeasurement.Name != "WAV")
                return;

            // Average Number and Average Type only affect results while averaging is on, so with
            // averaging off they leave the marker clean.
            if (_dependencyResolver.Instigator != null)
            {
                // We don't want to set the state to dirty when Average Number or Average Type changes, if Average isn't on.
                string instigatorName = _dependencyResolver.Instigator.Name;
                if (instigatorName == typeof (AvgNumberDepInfo).Name || instigatorName == typeof (AvgTypeDepInfo).Name)
                {
                    if (m_AvgState.Value == false)
                        return;
                }
            }
            // During setup (ex Preset) we don't want the state to be dirty...
            if (m_IsSettingUp.Value)
                return;
            // Any other superior change outside setup marks the marker point as dirty, meaning
            // shown results no longer match the settings.
            m_IsDirty.Value = true;
        }

        protected void app_Presetting(object sender, EventArgs e)
        {
            m_IsDirty.Value = true;
        }
    }

    /// <summary>
    /// DependencyInfo class to cause a WAV restart when 
    /// significant state changes have been made.
    /// </summary>
    public class WaveformRestartDepInfo : DependencyInfo
    {
        // This list of superiors/parameters need to cause a measurement restart in the current measurement when touched
        public static Type[] WaveformRestartSuperiors = new Type[]
        {
            typeof (AvgTypeDepInfo),
            typeof (AvgModeDepInfo),
            typeof (AvgNumberDepInfo),
            typeof (AvgStateDepInfo),
            
            typeof (CenterFrequencyDepInfo),
            typeof (CaptureTimeDepInfo),
            typeof (IFPathBwcc),
            typeof (InfoBWDepInfo),

            typeof (InfoBWTypeDepInfo),
            typeof (PreAdcFilterBwDepInfo),

            typeof (InternalPreampOnOffDepInfo),
            typeof (InternalPreampBandDepInfo),
            typeof (RangeDepInfoForFeGain),

            typeof (IFGainDepInfo),

            typeof (AdcDitherStateDepInfo),
            typeof (MicrowavePathControlDepInfo),

            typeof (TriggerRestartDepInfo),
            typeof (IFPathModeDepInfo),
            typeof (HwAveragingDepInfo),
            typeof (IFGainOffsetDepInfo),
            typeof (LoModeDepInfo),
            
            typeof (ChannelFilterBwDepInfo),
            typeof (ChannelFilterBwAutoDepInfo),
            typeof (ChannelFilterBwRatioDepInfo),
            typeof (ChannelFilterAlphaDepInfo),
            typeof (VideoDecimationDepInfo),
            typeof (VideoDecimationOnOffDepInfo),
            typeof (PhaseNoiseOptIQDepInfo),
            typeof (LoDitherDepInfo),
            typeof (LoMixingMode),
            typeof (DirectADCDepInfo),
            typeof (ImpedanceDepInfo),
            typeof (PeakToMeanRatioDepInfo),
            typeof (SystemRFInputPortDepInfo),
            typeof (RFInputPortDepInfo),
            typeof (RestartHookDepInfo),
        };

        /// <summary>
        /// Uses the shared default list of superiors, so touching any of them restarts the capture.
        /// </summary>
        public WaveformRestartDepInfo(MeasurementBase aMeasurement)
            : base(WaveformRestartSuperiors)
        {
            InitializeDepInfo(aMeasurement);
        }

        public WaveformRestartDepInfo(MeasurementBase aMeasurement, string[] superiors)
            : base(superiors)
        {
            InitializeDepInfo(aMeasurement);
        }
        
        
        /// <summary>
        /// Deferred DepInfo initialization
        /// </summary>
        /// <param name="aMeasurement"></param>
        private void InitializeDepInfo(MeasurementBase aMeasurement)
        {
            m_theMeasurement = aMeasurement;
            m_theMeasurement.ParentApplication.Presetting += new EventHandler(app_Presetting);
            m_theMeasurement.ParentApplication.Presetted += new EventHandler(app_Presetted);
        }

        private MeasurementBase m_theMeasurement;
        private bool m_IsPresettingFlag;

        public override void Adjust()
        {

            // The flag is set between the application's Presetting and Presetted events, so any
            // settings that change during preset never trigger a restart.
            if (m_IsPresettingFlag)
            {
                //Skip auto-restart on Preset
                return;
            }

            // A pass with no instigator was not started by a setting change, so there is nothing
            // to restart for.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }

            // These settings are shared with other measurements; only the waveform measurement
            // restarts here.
            if (m_theMeasurement.Name != "WAV")
                return;

            // instead of listing the dependency, exclude it here. It is reverted back by the call to RFInputPowerRangeSubstituteDepInfo.Adjust and will cause a second restart.
            if (_dependencyResolver.Instigator.Name == typeof(RFInputPowerRangeSubstituteDepInfo).Name)
            {
                return;
            }

            // Restart only when this measurement is the one currently running; a change made while
            // another measurement is active leaves the capture alone.
            if (m_theMeasurement != null &&
                m_theMeasurement.ParentApplication.CurrentMeasurement != null &&
                m_theMeasurement.ParentApplication.CurrentMeasurement.Name == m_theMeasurement.Name)
            {
                m_theMeasurement.AbortAndRestart();
            }

        }

        protected void app_Presetting(object sender, EventArgs e)
        {
            // Presetting has begun, set flag true
            m_IsPresettingFlag = true;
        }

        protected void app_Presetted(object sender, EventArgs e)
        {
            // Presetting has ended, set flag false
            m_IsPresettingFlag = false;

        }
    }

    /// <summary>
    /// Generick on/off dependency info that have an auto partner (wait for output to be dirty).
    /// </summary>
    public class OnOffDepInfo : DataObjDepInfo
    {
        private readonly IBooleanParameter m_OnOff;
        private readonly IBooleanParameter m_Auto;

        public OnOffDepInfo(IBooleanParameter onOffParameter, IDataDictionary dict, IBooleanParameter autoParameter)
            : base(onOffParameter, dict, new Type[] {typeof (AutoDepInfo)})
        {
            m_OnOff = onOffParameter;
            m_Auto = autoParameter;
        }

        public override void Adjust()
        {
            // Auto on has no effect here for either key; the value is left unchanged.
            if (m_Auto.Value)
            {
                if ((m_Auto as ISetting).Key == "WAV_AdcDitherAuto")
                {
                }
                else if ((m_Auto as ISetting).Key == "IFGainAuto")
                {
                }

            }
        }
    }


    /// <summary>
    /// Generick auto dependency info that have an on/off partner.
    /// </summary>
    public class AutoDepInfo : DataObjDepInfo
    {
        private readonly IBooleanParameter m_OnOff;
        private readonly IBooleanParameter m_Auto;

        public AutoDepInfo(IBooleanParameter autoParameter, IDataDictionary dict, IBooleanParameter onOffParameter)
            : base(autoParameter, dict, new Type[] {typeof (OnOffDepInfo)})
        {
            m_Auto = autoParameter;
            m_OnOff = onOffParameter;
        }

        public override void Adjust()
        {
            // Any change to the on/off partner drops the auto state to off.
            m_Auto.Value = false;
        }

    }

    /// <summary>
    /// Generic IF Gain Auto dependency info for IF Gain Auto.
    /// </summary>
    public class IFGainAutoDepInfo : DataObjDepInfo
    {
        public IFGainAutoDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("IFGainAuto"), data)
        {
        }
    }

    /// <summary>
    /// DependencyInfo class for the IF Gain Auto state. If sending out lvds triggers, only Low and High are allowed
    /// </summary>
    public class IFGainDepInfo : DataObjDepInfo
    {
        private static Type[] m_superiors = new Type[]
        {
            typeof (IFGainAutoDepInfo),
            typeof (DigitalBusLvdsOutDepInfo),
            typeof (IFPathSelectionDepInfo),
            typeof (InfoBwDepInfo)
        };

        private readonly IEnumParameter m_IFGain;
        private readonly IBooleanParameter m_IFGainAuto;
        private readonly IBooleanParameter m_DigitalBusLvdsOut;
        private readonly ActiveIFDatabase _activeIfDb;

        public IFGainDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("WAV_IFGain"), data, m_superiors)
        {
            m_IFGain = data.SafeGet<IEnumParameter>("WAV_IFGain");
            m_IFGainAuto = data.SafeGet<IBooleanParameter>("IFGainAuto");
            m_DigitalBusLvdsOut = data.SafeGet<IBooleanParameter>("Digital Bus LVDS Out");
            _activeIfDb = data.SafeGet<ActiveIFDatabase>("ActiveIFDB");
            ConnectDataTouchedEvent();
        }

        public override void FirstChange()
        {
            base.FirstChange();

            // On a direct user change an Autorange request with the digital bus out on is reported
            // as a settings conflict error; auto is then turned off because the user picked a
            // fixed gain.
            CheckLvdsOut(true);
            m_IFGainAuto.Value = false;

        }

        public override void Adjust()
        {
            // Auto gain never selects Autorange: Low when no IF path is known, High only when the
            // path's MaxIFGain is zero or below, Low otherwise.
            if (m_IFGainAuto.Value)
            {
                if (_activeIfDb.CurrentPath == null)
                {
                    m_IFGain.Value = AutoIfGainState.Low;
                }
                else
                {
                    var maxIfGain = (double) _activeIfDb.CurrentPath["MaxIFGain"];
                    // Disallow high auto gain (override ActiveIFDb logic)
                    if (maxIfGain <= 0)
                    {
                        // Path requires high IF gain
                        m_IFGain.Value = AutoIfGainState.High;
                    }
                    else
                    {
                        //Just set it to low
                        m_IFGain.Value = AutoIfGainState.Low;
                    }
                }
            }
            // Runs after the auto choice so the bus-out rule has the final say over the gain
            // value.
            CheckLvdsOut(false);
        }

        private void CheckLvdsOut(bool isFirstChange)
        {
            var i = (AutoIfGainState) m_IFGain.Value;
            // While LVDS output on the digital bus is active, Autorange is forced to Low and
            // disabled in the enum with the reason text; it is re-enabled once the output goes
            // off.
            if (m_DigitalBusLvdsOut.Value)
            {
                string reason = MessageResource.Common_IFGainAutorangeWithDBus;
                if (i == AutoIfGainState.Autorange)
                {
                    m_IFGain.Value = AutoIfGainState.Low;
                    var msgService = InstrumentServiceProvider.GetService<IMessageService>();
                    // A direct user request gets an error; a change forced by another setting gets
                    // only an advisory.
                    if (isFirstChange)
                        msgService.PostErrorMsg(ScpiStatusNumber.Settings_conflict, reason);
                    else
                    {
                        string errMessage = "IF Gain Autorange changed to Low";
                        msgService.PostAdvisoryMsg(errMessage);
                    }
                }
                m_IFGain.GetEnumMemberInfo(AutoIfGainState.Autorange).DisabledErrorMessage = reason;
                m_IFGain.GetEnumMemberInfo(AutoIfGainState.Autorange).Enabled = false;
            }
            else
            {
                if (!m_IFGain.GetEnumMemberInfo(AutoIfGainState.Autorange).Enabled)
                    m_IFGain.GetEnumMemberInfo(AutoIfGainState.Autorange).Enabled = true;
            }
        }
    }

    /// <summary>
    /// DependencyInfo class that enables and disables the IF gain offset setting.
    /// </summary>
    public class IFGainOffsetDepInfo : DataObjDepInfo
    {
        private readonly IRelativeAmplitudeParameter _ifGainOffset;

        private static Type[] m_superiors = new Type[]
        {
            typeof (IFPathSelectionDepInfo),
        };

        public IFGainOffsetDepInfo(IDataDictionary data)
            : base(data.SafeGet<IRelativeAmplitudeParameter>("IFGainOffset"), data, m_superiors)
        {
            _ifGainOffset = _externalObj as IRelativeAmplitudeParameter;

            ((ISaveRecallable) data).Presetted += OnData_Presetted;
        }

        private void OnData_Presetted(object sender, EventArgs e)
        {
            CheckEnabled();
        }

        public override void FirstChange()
        {
            base.FirstChange();
            // Without the IF gain offset option the requested value is refused: an error is posted
            // and the offset goes back to its default.
            if (!IFPathStateHelpers.IsIFGainOffsetAvailable)
            {
                //Post error message over remote interface...
                IFPathStateHelpers.PostErrorMsg_HwMissingOptionNotInstalled();
                //Revert to original value in data model...
                _ifGainOffset.Value = _ifGainOffset.DefaultValue;
            }
        }

        public override void Adjust()
        {
            base.Adjust();
            CheckEnabled();
        }

        private void CheckEnabled()
        {
            // The offset is editable only while the helper reports it active for the current data.
            _ifGainOffset.Enabled = IFPathStateHelpers.IsIFGainOffsetActive(_data);
        }
    }

    /// <summary>
    /// DependencyInfo class to update the status bit range capability values
    /// </summary>
    public class IFGainHWDepInfo : DataObjDepInfo
    {
        private static Type[] m_superiors = new Type[]
        {
            typeof (IFGainDepInfo),
        };
 
        private readonly IBooleanParameter m_IFGainHW;
        private readonly IEnumParameter m_IFGain;

        public IFGainHWDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("WAV_IFGainHW"), data, m_superiors)
        {
            m_IFGainHW = data.SafeGet<IBooleanParameter>("WAV_IFGainHW");
            m_IFGain = data.SafeGet<IEnumParameter>("WAV_IFGain");
        }

        public override void Adjust()
        {
            // The hardware status bit is only available with Autorange gain, so it is true exactly
            // in that state and false for any fixed gain.
            if(((AutoIfGainState) m_IFGain.Value) == AutoIfGainState.Autorange)
            {
                //Status bit only available for Autorange IF Gain
                m_IFGainHW.Value = true;
            }
            else
            {
                //Fixed IF Gain, status bit is not available, so set false
                m_IFGainHW.Value = false;
            }
        }
    }

    /// <summary>
    /// DependencyInfo class to update the info BW filter shape parameter value based on the info BW value entered
    /// </summary>
    public class InfoBWTypeDepInfo : DataObjDepInfo
    {
        private static Type[] m_superiors = new Type[]
        {
            typeof (InfoBWTypeBwccDepInfo),
            typeof (IFPathSelectionDepInfo),
            typeof (SignalInputPortDepInfo),
        };
 
        private readonly IEnumParameter _ifFilterShape;
        private readonly IEnumParameter _ifFilterShapeBwcc;
        private readonly IFrequencyParameter _infoBw;
        private readonly ChannelFilterType _defaultType;

        public InfoBWTypeDepInfo(IDataDictionary data) : base(data.SafeGet<IEnumParameter>("WAV_IFFilterShape"), data, m_superiors)
        {
            _ifFilterShape = data.SafeGet<IEnumParameter>("WAV_IFFilterShape");
            _ifFilterShapeBwcc = data.SafeGet<IEnumParameter>("WAV_IFFilterShapeBwcc");
            _infoBw = data.SafeGet<IFrequencyParameter>("WAV_InfoBw");
            _defaultType = (ChannelFilterType)_ifFilterShape.DefaultValue;

            ConnectDataTouchedEvent();
            ((ISaveRecallable) data).Presetted += OnPresetted;
        }

        void OnPresetted(object sender, EventArgs e)
        {
            // We can't just do a restart since widebw is not available, so set to default state (same as other option panel params)
            FilterUtilities.CheckChannelFilterEnabled(_data, _ifFilterShape, _infoBw, _defaultType, true);
            // Preset forces the shape back to its default after the enabled states are refreshed;
            // the check avoids a change when the value already matches.
            if (_ifFilterShape.Value != _ifFilterShape.DefaultValue)
            {
                _ifFilterShape.Value = _ifFilterShape.DefaultValue;
            }
        }

        public override void FirstChange()
        {
            base.FirstChange();
            // Without channel filter hardware only Windows and Flattop may be chosen; any other
            // requested shape posts a missing-option error and reverts to the previous value.
            if (!IFPathStateHelpers.IsChannelFilterAvailable)
            {
                var value = (ChannelFilterType) _externalObj.Value;
                if (value != ChannelFilterType.Windows && value != ChannelFilterType.Flattop)
                {
                    //Post error message over remote interface...
                    IFPathStateHelpers.PostErrorMsg_HwMissingOptionNotInstalled();
                    //Revert to original value in data model...
                    _externalObj.Value = (ChannelFilterType)_externalObj.PreviousValue;
                }
            }
        }

        public override void Adjust()
        {
            base.Adjust();
            if (_dependencyResolver.Instigator == null)
                return;

            string instigatorName = _dependencyResolver.Instigator.Name;

            // this will be called twice if the bwcc dependency is invoked but will keep the parameters matching each other
            // It is needed to enable/disable the Channel filter options based on the windowing function state here.
            FilterUtilities.CheckChannelFilterEnabled(_data, _ifFilterShape, _infoBw, _defaultType, false);

            // When the Bwcc shape instigated this pass, copy its mapped value straight into this
            // parameter so the two shapes stay matched; setting the value here does not start
            // another touch cycle back into the Bwcc class.
            if (instigatorName == typeof (InfoBWTypeBwccDepInfo).Name)
            {
                //Update value without touching to avoid infinite loop
                var value = (ChannelFilterTypeBwcc) _ifFilterShapeBwcc.Value;
                _externalObj.Value = EnumMappingUtils.MapChannelFilterTypeBwccToChannelFilterType(value);
            }

            // Check to make sure the currently set value is available for the input path
            if (!IFPathStateHelpers.IsChannelFilterActive(_data, _infoBw) &&
                (ChannelFilterType)_ifFilterShape.Value != ChannelFilterType.Windows &&
                (ChannelFilterType)_ifFilterShape.Value != ChannelFilterType.Flattop)
            {
                //set it back to the default value if the current value is not available
               _ifFilterShape.Value = (ChannelFilterType)_ifFilterShape.DefaultValue;
            }
        }
    }

    /// <summary>
    /// DependencyInfo class to update the info BW filter shape parameter value based on the info BW value entered
    /// </summary>
    public class InfoBWTypeBwccDepInfo : DataObjDepInfo
    {
        private static Type[] m_superiors = new Type[]
        {
            typeof (InfoBWTypeDepInfo),
            typeof (IFPathSelectionDepInfo)
        };
 
        private readonly IEnumParameter _ifFilterShapeBwcc;
        private readonly IEnumParameter _ifFilterShape;
        private readonly IFrequencyParameter _infoBw;
        private readonly ChannelFilterTypeBwcc _defaultType;

        public InfoBWTypeBwccDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("WAV_IFFilterShapeBwcc"), data, m_superiors)
        {
            _ifFilterShapeBwcc = data.SafeGet<IEnumParameter>("WAV_IFFilterShapeBwcc");
            _ifFilterShape = data.SafeGet<IEnumParameter>("WAV_IFFilterShape");
            _infoBw = data.SafeGet<IFrequencyParameter>("WAV_InfoBw");
            _defaultType = (ChannelFilterTypeBwcc)_ifFilterShapeBwcc.DefaultValue;

            ((ISaveRecallable) data).Presetted += OnPresetted;
        }
        
        void OnPresetted(object sender, EventArgs e)
        {
            // We can't just do a restart since widebw is not available, so set to default state (same as other option panel params)
            FilterUtilities.CheckChannelFilterBwccEnabled(_data, _ifFilterShapeBwcc, _infoBw, _defaultType, false);
            // The compare avoids setting, and so signalling a change, when the Bwcc shape already
            // holds its default.
            if (_ifFilterShapeBwcc.Value != _ifFilterShapeBwcc.DefaultValue)
            {
                _ifFilterShapeBwcc.Value = _ifFilterShapeBwcc.DefaultValue;
            }
        }

        public override void FirstChange()
        {
            base.FirstChange();
            // Unlike the main shape, this only posts the error and keeps the requested value; the
            // main shape's own revert and the later mirroring set it back.
            if (!IFPathStateHelpers.IsChannelFilterAvailable)
            {
                var value = (ChannelFilterTypeBwcc)_externalObj.Value;
                if (value != ChannelFilterTypeBwcc.Windows && value != ChannelFilterTypeBwcc.Flattop)
                {
                    //Post error message over remote interface...
                    IFPathStateHelpers.PostErrorMsg_HwMissingOptionNotInstalled();
                }
            }
        }

        public override void Adjust()
        {
            base.Adjust();
            if (_dependencyResolver.Instigator == null)
                return;
            // this will be called first to keep the filter applicable based on the windowing function.
            FilterUtilities.CheckChannelFilterBwccEnabled(_data, _ifFilterShapeBwcc, _infoBw, _defaultType, false);
            // Update value of the other parameter without touching
            var value = (ChannelFilterType)_ifFilterShape.Value;
            // Mirror the main filter shape into the Bwcc shape after every instigated pass, so the
            // Bwcc value always follows the mapped main value once the enabled states are checked.
            _ifFilterShapeBwcc.Value = EnumMappingUtils.MapChannelFilterTypeToChannelFilterTypeBwcc(value);
        }
    }
}
