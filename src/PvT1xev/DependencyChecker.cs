/*
 * Binds named instrument parameters from an IDataDictionary into dependency-info objects, each
 * wrapping one parameter and sometimes reading or writing others when the dependency resolver
 * calls FirstChange or Adjust. Types passed to a base constructor as superiors tie one object to
 * others, for example capture time to stop time and info bandwidth to video decimation. Several
 * classes enforce rules on a change, either by rolling an invalid choice back to PreviousValue or
 * by deriving a dependent value. PvTRestartDepInfo sits over a long superiors list and aborts and
 * restarts the measurement, except while the application is presetting or when SampleRateDepInfo
 * is the instigator.
 */
using System;
using System.Collections;

using Common.DR;
using BriroDor.Utils;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.InstInterfaces;
using static BriroDor.MAC.PvT1xev;
using BriroDor.MAC.PhysicsEnums;
using Keysight.Ccl.Api.UI;
using BriroDor.Instrument;
using BriroDor.Application;
using static BriroDor.MAC.PvT;

namespace BriroDor.Measurements.PvT1xev
{
    /// <summary>
    /// Binds the "Radio Device" key twice: once cast to IParameter for the base constructor and
    /// once as the typed enum field. It appears in PvTRestartDepInfo's superiors.
    /// </summary>
    public class ModeRadioDeviceDepInfo : DataObjDepInfo
   	{
   		private readonly IEnumParameter<RadioDevice> m_RadioDevice = null;

   		public ModeRadioDeviceDepInfo(IDataDictionary data) : base(data.SafeBind("Radio Device", typeof(IEnumParameter<RadioDevice>)) as IParameter)
   		{
            m_RadioDevice = data.SafeBind("Radio Device", typeof(IEnumParameter<RadioDevice>)) as IEnumParameter<RadioDevice>;
   		}
   	}

    /// <summary>
    /// Wraps the "PvT_RadioDevice" key, which is separate from the "Radio Device" key used by
    /// ModeRadioDeviceDepInfo.
    /// </summary>
    public class RadioDeviceDepInfo : DataObjDepInfo
    {
        private readonly IEnumParameter m_RadioDevice = null;

        public RadioDeviceDepInfo(IDataDictionary data)
            : base(data.SafeBind("PvT_RadioDevice", typeof(IEnumParameter))	as IParameter)
        {
            m_RadioDevice = data.SafeBind("PvT_RadioDevice",  typeof(IEnumParameter)) as IEnumParameter;
        }
    }

    /// <summary>
    /// Restricts the trigger source to the three values this measurement accepts by undoing any
    /// other choice on its first change.
    /// </summary>
    public class CDMA1XEVDOTriggerSourceDepInfo : DataObjDepInfo
    {
        private IEnumParameter m_TriggerSource;
        public CDMA1XEVDOTriggerSourceDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IEnumParameter>("TriggerSource"), data)
        {
            m_TriggerSource = data.SafeGet<IEnumParameter>("TriggerSource");
        }


        public override void FirstChange()
        {
            base.FirstChange();
            // Only External, IF and Free pass. Any other TriggerSource member is replaced with
            // PreviousValue, so the parameter stays at its last accepted setting.
            if (((TriggerSource)m_TriggerSource.Value != TriggerSource.TriggerSourceExternal)
                && ((TriggerSource)m_TriggerSource.Value != TriggerSource.TriggerSourceIF)
                && ((TriggerSource)m_TriggerSource.Value != TriggerSource.TriggerSourceFree))
            {
                m_TriggerSource.Value = m_TriggerSource.PreviousValue;
            }
        }
    }

    /// <summary>
    /// Same rollback pattern as the trigger source, but here Video is the only rejected periodic
    /// timer sync source.
    /// </summary>
    public class CDMA1XEVDOPeriodicTriggerSourceDepInfo : DataObjDepInfo
    {
        private IEnumParameter m_PeriodicTriggerSource;
        public CDMA1XEVDOPeriodicTriggerSourceDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IEnumParameter>("Periodic Timer Sync Source"), data)
        {
            m_PeriodicTriggerSource = data.SafeGet<IEnumParameter>("Periodic Timer Sync Source");
        }

        public override void FirstChange()
        {
            base.FirstChange();
            // Selecting Video restores PreviousValue. Every other PeriodTrigSyncSource value is
            // kept as entered.
            if ((PeriodTrigSyncSource)m_PeriodicTriggerSource.Value == PeriodTrigSyncSource.Video)
            {
                m_PeriodicTriggerSource.Value = m_PeriodicTriggerSource.PreviousValue;
            }
        }
    }

    /// <summary>
    /// Keeps the view selection consistent with burst sync. BurstSyncDepInfo is its superior, so a
    /// burst sync change reaches this Adjust.
    /// </summary>
    public class ViewSwitchDepInfo : DataObjDepInfo
    {
        static private System.Type[] m_superiors = { typeof(BurstSyncDepInfo) };
        private IEnumParameter m_ViewSwitch;
        private IEnumParameter m_BurstSync;
        
        public ViewSwitchDepInfo(IDataDictionary data)
            : base((IParameter)(DicUtil.SafeBind(data, "ViewSwitch", typeof(IEnumParameter))	as IEnumParameter), data, m_superiors)
        {
            m_ViewSwitch = data.SafeBind("ViewSwitch", typeof(IEnumParameter)) as IEnumParameter;
            m_BurstSync = data.SafeBind("PvT_BurstSync", typeof(IEnumParameter)) as IEnumParameter;
        }

        public override void Adjust()
        {
            base.Adjust();
            // The burst sync value is read after base.Adjust, so it reflects the resolved state.
            BurstSyncType b = (BurstSyncType)m_BurstSync.Value;
            switch (b)
            {
                case BurstSyncType.Off:
                    break;
              
                case BurstSyncType.On:
                    // Only On forces a view change, to Burst. Off and any other value leave the
                    // current view as it is, so turning burst sync off does not switch the view
                    // back.
                    m_ViewSwitch.Value = ViewSelect.Burst;
                    break;
                
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Plain wrapper over the averaging state. It exists so PvTRestartDepInfo can list it as a
    /// superior; the averaging number, mode and type wrappers below do the same.
    /// </summary>
    public class AvgStateDepInfo : DataObjDepInfo
    {
        public AvgStateDepInfo(IDataDictionary data)
            : base((IParameter)(data.SafeGet<IBooleanParameter>("Average State")), data)
        {
        }
    }

    public class AvgNumberDepInfo : DataObjDepInfo
    {
        public AvgNumberDepInfo(IDataDictionary data)
            : base((IParameter)(data.SafeGet<IIntParameter>("Average Number")), data)
        {
        }
    }

    public class AvgModeDepInfo : DataObjDepInfo
    {
        public AvgModeDepInfo(IDataDictionary data)
            : base((IParameter)(data.SafeGet<IEnumParameter>("Average Mode")), data)
        {
        }
    }

    /// <summary>
    /// The key is "Average Type PvT", not a generic "Average Type".
    /// </summary>
    public class AvgTypeDepInfo : DataObjDepInfo
    {
        public AvgTypeDepInfo(IDataDictionary data)
            : base((IParameter)(data.SafeGet<IEnumParameter>("Average Type PvT")), data)
        {
        }
    }

    /// <summary>
    /// Ties the center frequency step size to the separate step parameter. CFStepDepInfo is its
    /// superior, so a step change re-runs Adjust.
    /// </summary>
    public class CenterFrequencyDepInfo : DataObjDepInfo
    {
        static private System.Type[] m_superiors = { typeof(CFStepDepInfo)};
        private IFrequencyParameter m_CenterFrequency;
        private IBooleanParameter m_CFStepAutoMan;
        private IFrequencyParameter m_CFStep;

        public CenterFrequencyDepInfo(IDataDictionary data)
            : base(data.SafeGet<IFrequencyParameter>("Center Frequency"), data, m_superiors)
        {
            m_CenterFrequency = data.SafeGet<IFrequencyParameter>("Center Frequency");
            m_CFStepAutoMan = data.SafeGet<IBooleanParameter>("Center Frequency Step State");
            m_CFStep = data.SafeGet<IFrequencyParameter>("Center Frequency Step");
        }

        public override void Adjust()
        {
            base.Adjust();
            // A new provider is built from the step value at the moment of this call. A later step
            // change takes effect only when Adjust runs again; for example, a 1 MHz step makes
            // center frequency steps 1 MHz until the next Adjust.
            m_CenterFrequency.StepProvider = new ConstantStepProvider(m_CFStep.Value);
        }
    }

    // Handle the sample rate
    public class SampleRateDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// PvTRestartDepInfo compares its instigator's type name with this class's name and skips
        /// the restart when they match.
        /// </summary>
        public SampleRateDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IDoubleParameter>("PVT_SampleRate"), data)
        {
        }
    }

    /// <summary>
    /// Capture frame count, bound through DicUtil.SafeBind and listed as a restart superior.
    /// </summary>
    public class CaptureNumFramesDepInfo : DataObjDepInfo
    {
        public CaptureNumFramesDepInfo(IDataDictionary data)
            : base((IParameter)(DicUtil.SafeBind(data, "PvT_CaptureNumFrames", typeof(IIntParameter)) as IIntParameter), data)
        {
        }
    }

    /// <summary>
    /// Burst sync on/off. It is a superior of both ViewSwitchDepInfo and PvTRestartDepInfo, so one
    /// change can both switch the view and restart the measurement.
    /// </summary>
    public class BurstSyncDepInfo : DataObjDepInfo
    {
        public BurstSyncDepInfo(IDataDictionary data)
            : base((IParameter)(DicUtil.SafeBind(data, "PvT_BurstSync", typeof(IEnumParameter)) as IEnumParameter), data)
        {
        }
    }

    /// <summary>
    /// Idle slot filtering flag, listed as a restart superior.
    /// </summary>
    public class IdleSlotFilteringDepInfo : DataObjDepInfo
    {
        public IdleSlotFilteringDepInfo(IDataDictionary data)
            : base((IParameter)(DicUtil.SafeBind(data, "PvT_IdleSlotFiltering", typeof(IBooleanParameter)) as IBooleanParameter), data)
        {
        }
    }

    // Handle the result capture time
    public class ResultCaptureTimeDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Capture time. StopTimeDepInfo lists this type as its superior and copies the value.
        /// </summary>
        public ResultCaptureTimeDepInfo(IDataDictionary data)
            : base((IParameter)(DicUtil.SafeBind(data, "PVT_CaptureTime", typeof(ITimeParameter)) as ITimeParameter), data)
        {
        }
    }

    public class StartTimeDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Binds the key "Start Frequency" but requests it as a time parameter.
        /// </summary>
        public StartTimeDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<ITimeParameter>("Start Frequency"), data)
        {
        }
    }

    // Handle the stop time
    public class StopTimeDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// ResultCaptureTimeDepInfo is the only superior, so stop time follows capture time.
        /// </summary>
        static private System.Type[] m_superiors = { typeof(ResultCaptureTimeDepInfo) };
        private ITimeParameter m_StopTime;
        private ITimeParameter m_resultCaptureTime;

        public StopTimeDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<ITimeParameter>("Stop Frequency"), data, m_superiors)
        {
            // The base receives the parameter through SafeGet, while the fields are bound through
            // DicUtil.SafeBind on the same keys.
            m_StopTime = DicUtil.SafeBind(data, "Stop Frequency", typeof(ITimeParameter)) as ITimeParameter;
            m_resultCaptureTime = DicUtil.SafeBind(data, "PVT_CaptureTime", typeof(ITimeParameter)) as ITimeParameter;
        }

        public override void Adjust()
        {
            base.Adjust();
            // Stop time is overwritten with the capture time on every Adjust. For example, a 5 ms
            // capture time makes the stop time 5 ms, and any separate stop time entry is replaced.
            m_StopTime.Value = m_resultCaptureTime.Value;
        }
    }

    public class DeltaTimeDepInfo : DataObjDepInfo
    {
        public DeltaTimeDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<ITimeParameter>("PVT_DeltaTime"), data)
        {
        }
    }

	/// <summary>
	/// The way to synchronize the relationship of a pairs of EnumParameterArray.
	/// </summary>
	public class FakeMarkerTraceArrayDepInfo : ParameterArrayDepInfo
	{
		/// <summary>
		/// Enum array whose changes drive the integer array. It is also the array handed to the
		/// base class.
		/// </summary>
		private IEnumParameterArray m_MarkerTraceArray;
		/// <summary>
		/// Integer array kept one above the enum array, element by element.
		/// </summary>
		private IIntParameterArray m_FakeMarkerTraceArray;
		
        /// <summary>
        /// No dictionary and no superiors are passed to the base, so this object reacts only to
        /// element changes in the marker trace array.
        /// </summary>
        public FakeMarkerTraceArrayDepInfo(IEnumParameterArray markerTrace, IIntParameterArray fakeMarkerTrace)
            : base(markerTrace, (IDataDictionary)null, (System.Type[])null)
		{
			m_MarkerTraceArray = markerTrace;
			m_FakeMarkerTraceArray = fakeMarkerTrace;
		}

		/// <summary>
		/// Only support ElementFirstChanged, because we only need the EnumParameterArray to change and 
		/// stay with the it values forever
		/// </summary>
		/// <param name="indexThatChanged">Element that changed</param>
		public override void ElementFirstChanged(int indexThatChanged)
		{
            // Copies the same index only. An enum value of 0 writes 1 and a value of 2 writes 3.
            // Both arrays must have the changed index, or the indexer fails.
            m_FakeMarkerTraceArray[indexThatChanged].Value = (int)(m_MarkerTraceArray[indexThatChanged].Value) + 1;
		}
	}

    /// <summary>
    /// Wraps the actual acquisition point count.
    /// </summary>
    public class AcqPointsDepInfo : DataObjDepInfo
    {
        public AcqPointsDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IDoubleParameter>("PVT_ActualAcqPoints"), data)
        {
        }
    }

    #region EnforceAutoAtten

    /// <summary>
    /// Input coupling wrapper, listed as a restart superior.
    /// </summary>
    public class InputCouplingDepInfo : DataObjDepInfo
    {
        public InputCouplingDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("Input Coupling"), data)
        {
        }
    }

    /// <summary>
    /// Restarts the measurement when the enforce-auto-attenuation flag is turned on.
    /// </summary>
    public class EnforceAutoAttenDepInfo : DataObjDepInfo
    {
        private IBooleanParameter m_EnforceAutoAtten;
        private readonly BriroDor.Application.MeasurementBase m_theMeasurement;

        public EnforceAutoAttenDepInfo(IDataDictionary data, BriroDor.Application.MeasurementBase aMeasurement)
            : base(DicUtil.SafeBind(data, "_EnforceAutoAtten", typeof(IBooleanParameter)) as IBooleanParameter)
        {
            // Takes the typed field from _externalObj, the object given to the base constructor,
            // instead of binding the key a second time.
            m_EnforceAutoAtten = _externalObj as IBooleanParameter;
            m_theMeasurement = aMeasurement;
        }

        public override void FirstChange()
        {
            base.FirstChange();
            // Only a change to true restarts. Setting the flag to false leaves the running
            // measurement alone.
            if (m_EnforceAutoAtten.Value == true)
            {
                m_theMeasurement.AbortAndRestart();
            }
        }
    }

    #endregion EnforceAutoAtten

    #region global dependency

    /// <summary>
    /// Should restart the job if parameters listed in m_superiors are changed.
    /// </summary>
    public class PvTRestartDepInfo : DependencyInfo
    {
        #region Variables

        /// <summary>
        /// Any of these types instigating a change makes Adjust consider a restart.
        /// SampleRateDepInfo is not in the list; it appears only in the instigator check.
        /// </summary>
        static private System.Type[] m_superiors = 
                { 
                    typeof(ModeRadioDeviceDepInfo),
                    typeof(CenterFrequencyDepInfo),      
                    typeof(AvgTypeDepInfo),
                    typeof(AvgNumberDepInfo),
                    typeof(AvgModeDepInfo),
                    typeof(AvgStateDepInfo),
                    typeof(CaptureNumFramesDepInfo),
                    typeof(BurstSyncDepInfo),
                    typeof(IdleSlotFilteringDepInfo),
                    typeof(InfoBWDepInfo),
                    typeof(InfoBWTypeDepInfo),   
                    typeof(PreAdcFilterBwDepInfo),
                    typeof(PreAdcFilterOnOffDepInfo),
                    typeof(IfGainAutoManDepInfo),
                    typeof(IfGainStateDepInfo),
                    typeof(ThresholdTypeDepInfo),
                    typeof(ThresholdLvlDepInfo),
                    typeof(AbsAmplitudeThresholdLvlInputBufferDepInfo),                    
                    typeof(RelAmplitudeThresholdLvlInputBufferDepInfo),
                    typeof(BurstSlopeThresholdDepInfo),
                    typeof(BurstSlopeDetectPeriodDepInfo),
                    typeof(IdleSlotThresholdDepInfo),
                    typeof(PointsInResultTraceDepInfo),
                    typeof(NoiseFloorDepInfo),
                    typeof(HWVideoDecimationDepInfo),
                    typeof(TriggerRestartDepInfo),
                    typeof(InputCouplingDepInfo),
                    typeof(SignalInputDepInfo),   
                    typeof(RefOscDepInfo),      
                    typeof(ExtFreqRefDepInfo),  /*External Frequency Reference */
                    typeof(InternalPreampOnOffDepInfo),
                    typeof(InternalPreampBandDepInfo)
               };

        /// <summary>
        /// True between the application's Presetting and Presetted events.
        /// </summary>
        private bool m_IsPresettingFlag;

        private readonly BriroDor.Application.MeasurementBase m_theMeasurement;

        #endregion Variables
        public PvTRestartDepInfo(BriroDor.Application.MeasurementBase aMeasurement)
            : base(m_superiors)
        {
            m_theMeasurement = aMeasurement;

            // The handlers are attached once, here, and the shown code never detaches them.
            m_theMeasurement.ParentApplication.Presetting += new EventHandler(app_Presetting);
            m_theMeasurement.ParentApplication.Presetted += new EventHandler(app_Presetted);
        }

        /// <summary>
        /// Abort and Restart the job if any involved parameter is changed
        /// </summary>
        public override void Adjust()
        {
            // During a preset, Adjust returns at once, so the many parameter writes a preset makes
            // do not each abort and restart the measurement.
            if (m_IsPresettingFlag)
            {
                return;
            }
            // With no instigator, the type name needed for the sample-rate check is unavailable,
            // so no restart happens.
            if (null == _dependencyResolver.Instigator)
            {
                return;
            }
            String instigator = _dependencyResolver.Instigator.Name;

            // do not restart measure
            // while change sample rate
            if (instigator == typeof(SampleRateDepInfo).Name)
            {
                ;
            }
            else
            {
                // Every other instigator aborts and restarts the measurement.
                m_theMeasurement.AbortAndRestart();
            }
        }

        protected void app_Presetting(object sender, EventArgs e)
        {
            m_IsPresettingFlag = true;
        }

        protected void app_Presetted(object sender, EventArgs e)
        {
            m_IsPresettingFlag = false;
        }
    }
    #endregion // global depinfo

    /// <summary>
    /// Burst slope threshold. This wrapper and the next four are listed as restart superiors.
    /// </summary>
    public class BurstSlopeThresholdDepInfo : DataObjDepInfo
    {
        public BurstSlopeThresholdDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IDoubleParameter>("PvT_BurstSlopeThreshold"), data)
        {
        }
    }

    public class BurstSlopeDetectPeriodDepInfo : DataObjDepInfo
    {
        public BurstSlopeDetectPeriodDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IDoubleParameter>("PvT_BurstSlopeDetectPeriod"), data)
        {
        }
    }

    /// <summary>
    /// Idle slot threshold, bound as a relative amplitude parameter.
    /// </summary>
    public class IdleSlotThresholdDepInfo : DataObjDepInfo
    {
        public IdleSlotThresholdDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IRelativeAmplitudeParameter>("PvT_IdleSlotThreshold"), data)
        {
        }
    }

    public class PointsInResultTraceDepInfo : DataObjDepInfo
    {
        public PointsInResultTraceDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IIntParameter>("PVT_PointsInResultTrace"), data)
        {
        }
    }

    /// <summary>
    /// Noise floor, bound as an absolute amplitude parameter.
    /// </summary>
    public class NoiseFloorDepInfo : DataObjDepInfo
    {
        public NoiseFloorDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IAmplitudeParameter>("PvT_NoiseFloor"), data)
        {
        }
    }

    // when use info BW=5MHz and rbw filter flatTop, use a different video decimation
    public class HWVideoDecimationDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// InfoBWDepInfo is the superior, so a bandwidth change recomputes the decimation.
        /// </summary>
        static private System.Type[] m_superiors = { typeof(InfoBWDepInfo) };
        private IEnumParameter m_InfoBwType;
        private IIntParameter m_HWVideoDecimation;
        private IFrequencyParameter m_InfoBw;

        public HWVideoDecimationDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IIntParameter>("PVT_HWVideoDecimation"), data, m_superiors)
        {
            m_InfoBwType = data.SafeBind("PVT_IFFilterType", typeof(IEnumParameter)) as IEnumParameter;
            m_HWVideoDecimation = data.SafeBind("PVT_HWVideoDecimation", typeof(IIntParameter)) as IIntParameter;
            m_InfoBw = data.SafeBind("PVT_InfoBw", typeof(IFrequencyParameter)) as IFrequencyParameter;
            
        }

        override public void Adjust()
        {
            base.Adjust();

            // Uses an exact equality test against 5000000 Hz. Only FlatTop at exactly 5 MHz gets
            // 3.
            if ((RBWType)(m_InfoBwType.Value) == RBWType.FlatTop && m_InfoBw.Value == 5000000)
            {
                m_HWVideoDecimation.Value = 3;
            }
            else
            {
                // All other cases split at 500 kHz. For example, Gaussian at 5 MHz gives 4,
                // FlatTop at 1 MHz gives 4, and 300 kHz gives 1.
                if (m_InfoBw.Value >= 500 * 1000)
                {
                    m_HWVideoDecimation.Value = 4;
                }
                else
                {
                    m_HWVideoDecimation.Value = 1;
                }
            }
        }
    }

    /// <summary>
    /// Keeps the SCPI-facing gain enum and the boolean IFGain parameter in step, in both
    /// directions.
    /// </summary>
    public class IFGainForScpiDepInfo : DataObjDepInfo
    {
        static private System.Type[] m_superiors = { typeof(IfGainStateDepInfo) };
        private readonly IEnumParameter m_IFGainForScpi = null;
        private readonly IBooleanParameter m_IFGain = null;
        private readonly IBooleanParameter m_IFGainAuto = null;

        public IFGainForScpiDepInfo(IDataDictionary data)
            : base(data.SafeBind("PVT_IFGainForScpi", typeof(IEnumParameter)) as IParameter, m_superiors)
        {
            m_IFGainForScpi = data.SafeBind("PVT_IFGainForScpi", typeof(IEnumParameter)) as IEnumParameter;
            m_IFGain = data.SafeBind("IFGain", typeof(IBooleanParameter)) as IBooleanParameter;
            m_IFGainAuto = data.SafeBind("IFGainAuto", typeof(IBooleanParameter)) as IBooleanParameter;
        }

        /// <summary>
        /// An SCPI write forces manual gain by setting IFGainAuto to false, then maps LowGain to
        /// false and HighGain to true.
        /// </summary>
        public override void FirstChange()
        {
            m_IFGainAuto.Value = false;
            IFGain ifGainForScpi = (IFGain)m_IFGainForScpi.Value;
            // No default branch: any other IFGain member still turns auto off but leaves IFGain
            // unchanged.
            switch (ifGainForScpi)
            {
                case IFGain.LowGain:
                    m_IFGain.Value = false;
                    break;

                case IFGain.HighGain:
                    m_IFGain.Value = true;
                    break;
            }
        }

        /// <summary>
        /// Runs when IfGainStateDepInfo changes. It mirrors the boolean back into the enum, with
        /// true giving HighGain and false giving LowGain.
        /// </summary>
        public override void Adjust()
        {
            if (m_IFGain.Value == true)
            {
                m_IFGainForScpi.Value = IFGain.HighGain;
            }
            else
            {
                m_IFGainForScpi.Value = IFGain.LowGain;
            }
        }
    }

    /// <summary>
    /// Filter type wrapper. It is the superior of InfoBWDepInfo, which swaps step tables on a
    /// change.
    /// </summary>
    public class InfoBWTypeDepInfo : DataObjDepInfo
    {
        public InfoBWTypeDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IEnumParameter>("PVT_IFFilterType"), data)
        {
        }
    }

    /// <summary>
    /// To distinguish the IF bandwidth type and set the matching step providers.
    /// </summary>
    public class InfoBWDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// InfoBWTypeDepInfo is the superior, so a filter type change reaches Adjust and the
        /// bandwidth step tables are swapped.
        /// </summary>
        static private System.Type[] m_superiors = { typeof(InfoBWTypeDepInfo) };
        private IEnumParameter m_IFBwType;
        private IFrequencyParameter m_IFBW;
        private double m_MaxIFBW;
        private ExplicitSequenceProvider m_GausStepProvider;
        private ExplicitSequenceProvider m_FlattopStepProvider;
        private Hashtable m_Platform;

        public InfoBWDepInfo(IDataDictionary data)
            : base(data.SafeGet<IFrequencyParameter>("PVT_InfoBw"), data, m_superiors)
        {
            m_IFBwType = data.SafeGet<IEnumParameter>("PVT_IFFilterType");
            m_IFBW = data.SafeGet<IFrequencyParameter>("PVT_InfoBw");
            // The platform hashtable must hold "MaxIFBW" as a double and both RBW tables as double
            // arrays, or the casts below throw during construction.
            m_Platform = data.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
            m_MaxIFBW = (double)m_Platform["MaxIFBW"];
            // Both providers are built once per instance, and SwitchGaussAndFlat chooses between
            // them.
            m_FlattopStepProvider = new ExplicitSequenceProvider(new ExplicitSequence((double[])m_Platform["RbwFlattopTable"]));
            m_GausStepProvider = new ExplicitSequenceProvider(new ExplicitSequence((double[])m_Platform["RbwSetTenPercent"]));
        }

        /// <summary>
        /// On a first change, the tables are switched only when the instigator check in
        /// SelectiveIFBw matches.
        /// </summary>
        public override void FirstChange()
        {
            SelectiveIFBw();
        }

        override public void Adjust()
        {
            SwitchGaussAndFlat();
        }

        private void SelectiveIFBw()
        {
            if (null == _dependencyResolver.Instigator)
            {
                return;
            }

            String instigator = _dependencyResolver.Instigator.Name;
            // Matches only an instigator whose type name is exactly "IFBWTypeDepInfo".
            if (instigator == "IFBWTypeDepInfo")
            {
                SwitchGaussAndFlat();
            }
        }

        private void SwitchGaussAndFlat()
        {
            // The current bandwidth is saved before the providers are replaced, so it can be
            // written back under the new table.
            double value = 0;
            value = m_IFBW.Value;

            m_IFBW.EntryQuantizer = null;
            m_IFBW.StepProvider = null;
            m_IFBW.RpgProvider = null;

            // FlatTop uses the flat-top table. Every other filter type uses the ten-percent
            // Gaussian table, which serves as step, knob and entry quantizer.
            if ((RBWType)(m_IFBwType.Value) == RBWType.FlatTop)
            {
                m_IFBW.StepProvider = m_FlattopStepProvider;
                m_IFBW.RpgProvider = m_FlattopStepProvider;
                m_IFBW.EntryQuantizer = m_FlattopStepProvider;
            }
            else
            {
                m_IFBW.StepProvider = m_GausStepProvider;
                m_IFBW.RpgProvider = m_GausStepProvider;
                m_IFBW.EntryQuantizer = m_GausStepProvider;
            }

            // With 1 MHz saved, the parameter is set to 999999 Hz and then back to 1 MHz, so the
            // saved value is assigned again after the new providers are in place.
            m_IFBW.Value = value - 1;
            m_IFBW.Value = value;
        }
    }

    public class PreAdcFilterOnOffDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Binds the pre-ADC filter on/off flag under the key "PVT_PreAdcFilterBwOnOff".
        /// </summary>
        public PreAdcFilterOnOffDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IBooleanParameter>("PVT_PreAdcFilterBwOnOff"), data)
        {
        }
    }               
}
