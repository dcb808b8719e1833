/*
 * Adapts a spectrum emission mask measurement to WLAN radio standards. GetWLANHash picks a
 * per-standard hashtable of offset frequencies and limits, then patches its limit arrays for the
 * chosen limit standard, for the 5 GHz boundary on 802.11n, and for the dual-segment 80+80 MHz
 * case. SetStandardOffsetLimits pushes that table into the offset parameters under deferred
 * dependency resolution; limit-state, limit-standard and center-frequency events trigger it. For
 * 80+80 standards, auto attenuation and power ranging run once per carrier segment and keep the
 * heavier result, while auto leveling is skipped. The class also creates the limit and per-segment
 * channel power and PSD parameters, and formats SCPI results, including an extra index 16.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using Common.DR;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using Keysight.SA.InstConfInterfaces;
using BriroDor.MAC;
using static BriroDor.MAC.Sem;
using BriroDor.Application;

using BriroDor.Instrument.Shared;
using BriroDor.InstInterfaces;

using BriroDor.Measurements.MeasurementOperation;
using BriroDor.Utils;
using BriroDor.Types;

namespace BriroDor.Measurements.Sem
{
	/// <summary>
	/// WLAN variant of the SEM measurement. Most behaviour comes from SemMeasurement; the overrides
	/// below branch on m_radioStandard, and the two 80+80 standards (AC and AX) take separate paths
	/// for ranging, leveling and result formatting.
	/// </summary>
	public class WlanSemMeasurement : SemMeasurement
	{
		#region Members
		/// <summary>
		/// Number of offsets handed to the base constructor. It also sizes the offset state array
		/// in Set80MPlus80MAutoMask, where only the first STD_LENG entries can be on and entries 8
		/// through 11 are forced off.
		/// </summary>
		public static int WLAN_NUM_OFFSET = 12;

	    /// <summary>
	    /// Boolean bound to the T80Mask:AUTO SCPI node. ResetMacParametersOnSetup copies it into
	    /// MacMeas.WlanAutoLimit before each setup.
	    /// </summary>
	    private IBooleanParameter m_two80MHzMask;		
		/// <summary>
		/// Per-segment channel power and PSD results for 80+80 standards. UpdateMetrics fills all
		/// four from m_MacMeas; ScpiIndex1Results and ScpiIndex16Results report them. Each starts
		/// at -200 and allows NaN.
		/// </summary>
		private IAmplitudeParameter m_chanPowerFirstSegment;		
		private IAmplitudeParameter m_chanPowerSecondSegment;
		private IAmplitudeParameter m_chanPsdFirstSegment;		
		private IAmplitudeParameter m_chanPsdSecondSegment;
	    /// <summary>
	    /// AUTO or MANual. In MANual, CenterFreqChanged and LimitStateChanged return early, so
	    /// user-edited offset limits are not overwritten. GetWLANHash also reads it for the 802.11n
	    /// floor choice.
	    /// </summary>
	    private IEnumParameter m_limitState;
	    /// <summary>
	    /// Selects among the IEEE, FCC class A to D and ETSI tables in GetWLANHash. Its
	    /// ValueChanged event is wired to LimitStateChanged, so changing it reloads offset limits
	    /// unless the limit state is MANual.
	    /// </summary>
	    private IEnumParameter m_limitStandard;

        /// <summary>
        /// internal use only
        /// </summary>
        /// 
        private MeasurementOperation.AutoLeveling m_autoLeveling;
        /// <summary>
        /// Immediate action whose callback is DoAutoLeveling. Its SCPI command is registered only
        /// on platforms whose database reports RF input power ranging.
        /// </summary>
        private ImmediateAction m_doAutoLeveling;

        /// <summary>
        /// Signature used to wrap DoAutoLeveling as the immediate action's callback.
        /// </summary>
        private delegate void AutoLevelingDelegate();
		#endregion

		/// <summary>
		/// The base reports this many SCPI traces. UpdateMeasReadFetchData leaves indexes up to 15
		/// to the base and handles index 16 itself.
		/// </summary>
		protected override int NUM_OF_SCPI_TRACES 
		{
			get 
			{
				// Count of SCPI result indexes this measurement exposes; it must stay consistent
				// with the index 16 branch in UpdateMeasReadFetchData.
				return 16;
			}
		}

		/// <summary>
		/// Length of every per-offset array that Set80MPlus80MAutoMask builds. It matches the eight
		/// entries of the stdOffsetRelLimit arrays that the loop there walks.
		/// </summary>
		private static int STD_LENG = 8;
        /// <summary>
        /// Absolute limit in dBm written to both the start and the stop of all eight offsets in the
        /// 80+80 auto mask.
        /// </summary>
        private const double stdOffsetAbsLimit = -69.0;

        //WLAN mask offset limits
        private readonly double[] stdOffsetRelLimitStart = { -40.0, -40.0, -28.0, -20.0, 0.0,    -20.0, -28.0, -40.0 };
        /// <summary>
        /// Together with the start array above, these give per-offset relative limits in dB,
        /// ramping from Start[i] to Stop[i]. The pair is mirrored: Start[i] equals Stop[7 - i]. For
        /// example, offset 3 rises from -20 to 0 and offset 4 falls from 0 to -20. Only
        /// Set80MPlus80MAutoMask uses them.
        /// </summary>
        private readonly double[] stdOffsetRelLimitStop = { -40.0, -28.0, -20.0, 0.0,    -20.0, -28.0, -40.0, -40.0 };

        //WLAN meas -> Limits -> Class A~D limits
        private readonly double[] pwrClassARelLimitStart = { 0.0, -10.0, -20.0, -28.0, -40.0, -40.0, -47.0, -47.0 };
        private readonly double[] pwrClassARelLimitStop = { -10.0, -20.0, -28.0, -40.0, -40.0, -40.0, -47.0, -47.0 };

        /// <summary>
        /// FCC class B: the same shape as class A except that the first offset falls from 0 to -16
        /// dB instead of -10 dB.
        /// </summary>
        private readonly double[] pwrClassBRelLimitStart = { 0.0, -16.0, -20.0, -28.0, -40.0, -40.0, -47.0, -47.0 };
        private readonly double[] pwrClassBRelLimitStop = { -16.0, -20.0, -28.0, -40.0, -40.0, -40.0, -47.0, -47.0 };

        /// <summary>
        /// FCC class C: a steeper mask that reaches a -50 dB floor from offset 4 onward.
        /// </summary>
        private readonly double[] pwrClassCRelLimitStart = { 0.0, -26.0, -32.0, -40.0, -50.0, -50.0, -50.0, -50.0 };
        private readonly double[] pwrClassCRelLimitStop = { -26.0, -32.0, -40.0, -50.0, -50.0, -50.0, -50.0, -50.0 };

        /// <summary>
        /// FCC class D: the steepest of the four, flattening at -65 dB from offset 4 onward.
        /// </summary>
        private readonly double[] pwrClassDRelLimitStart = { 0.0, -35.0, -45.0, -55.0, -65.0, -65.0, -65.0, -65.0 };
        private readonly double[] pwrClassDRelLimitStop = { -35.0, -45.0, -55.0, -65.0, -65.0, -65.0, -65.0, -65.0 };

        #region User Interface
        /// <summary>
        /// Fixes the base measurement mode to WLAN and the offset count to WLAN_NUM_OFFSET; all
        /// other state comes from the base and the factory hooks below.
        /// </summary>
        public WlanSemMeasurement(IApplication app, Xsa.Measurement.Core.IMeasConfig measConfig)
            : base(app, measConfig, MeasMode.WLAN, WLAN_NUM_OFFSET)
        {

        }

        /// <summary>
        /// When the measurement configuration supports amplitude correction, WLAN itself becomes
        /// the amplitude-correction mode. Otherwise the base decides.
        /// </summary>
        protected override void SetAmpCorrEnabledMode()
        {
            if (MeasConfig.SupportAmpcor)
            {
                m_ampcorEnabledMeasMode = MeasMode.WLAN;
            }
            else
            {
                base.SetAmpCorrEnabledMode();
            }
        }

		/// <summary>
		/// Registers the base state factories first, then adds the auto-level immediate action, its
		/// state factory, and preset tweaks for platforms without a sweeping LO. The gate and
		/// filter parameters fetched below are looked up only after the base call.
		/// </summary>
		protected override void CreateStateFactories(StateFactoryManager stateFactoryManager)
		{
            base.CreateStateFactories(stateFactoryManager);
            m_doAutoLeveling = new ImmediateAction();
            m_doAutoLeveling.CustomerVisible = true;
            m_doAutoLeveling.DisabledErrorMessage = "";
            m_doAutoLeveling.IsArray = false;
            m_doAutoLeveling.CallbackDelegate = new AutoLevelingDelegate(DoAutoLeveling);
            // The unboxing cast requires the "RFInputPowerRangingExists" entry to be present and
            // boolean. When it is false, the action exists without a SCPI command.
            if ((bool)_platformDatabase["RFInputPowerRangingExists"])
            {
                ScpiExtender.SetImmediateActionCommand(m_doAutoLeveling, "CALCulate:SEMask:LEVel:AUTO");
            }
            // The auto-leveling state factory is added whether or not the SCPI command was
            // registered above.
            stateFactoryManager.Add(new AutoLevelingStateFactory(this.ScpiName, _platformDatabase), true);

            #region Light preset values
            ISystemApplication systemApplication = InstrumentServiceProvider.GetService<ISystemApplication>();
            ProductFamilyEnum productFamily = systemApplication.ProductFamily;
            Hashtable platformDatabase = base.DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            bool bLOCanSweep = (bool)platformDatabase["LOCanSweep"];
            // Applies only to the SL and TulipSB families when the LO cannot sweep: gate delay 36
            // µs, gate length 32 µs and gate source TipTv become the new defaults.
            if ((productFamily == ProductFamilyEnum.SL || productFamily == ProductFamilyEnum.TulipSB) && (!bLOCanSweep))
            {
                ITimeParameter gateDelayParam = base.DataDictionary.SafeGet<ITimeParameter>("GateDelay");
                gateDelayParam.DefaultValue = 36.0e-6;
                // Value is set to the new default right away, so the current state matches without
                // waiting for a preset. The same pattern repeats for gate length and gate source
                // below.
                gateDelayParam.Value = gateDelayParam.DefaultValue;

                ITimeParameter GateLengthParam = base.DataDictionary.SafeGet<ITimeParameter>("GateLength");
                GateLengthParam.DefaultValue = 32.0e-6;
                GateLengthParam.Value = GateLengthParam.DefaultValue;

                IEnumParameter GateSourceParam = base.DataDictionary.SafeGet<IEnumParameter>("GateSource");
                GateSourceParam.DefaultValue = TriggerSource.TipTv;
                GateSourceParam.Value = GateSourceParam.DefaultValue;
            }
            #endregion Light preset values

			///BW filter type is forced Gaussian for WLAN since the meas always use gaussian shaping
			if (!bLOCanSweep)
			{
				// Unlike the gate presets above, this depends only on the LO flag, not on the
				// product family.
				IBooleanParameter param = base.DataDictionary.SafeGet<IBooleanParameter>("OffsetResolutionBWFilterTypeAutoSenseToGaussian");
				param.Value = true;
			}

		}

        /// <summary>
        /// Callback of the auto-level immediate action. It acts only if the application container
        /// and its current application resolve. It raises IsAutoLevelingRequired and turns the
        /// leveling dialog off, then starts the attenuation adjustment. DoAutoAttenation and
        /// AutoPowerRanging consume and clear the required flag, and AutoLevelingOperateForBeagle
        /// sets the dialog flag back to true after a silent run.
        /// </summary>
        void DoAutoLeveling()
        {
            IApplicationContainer appContainer = InstrumentServiceProvider.GetService<IApplicationContainer>();
            if (appContainer != null)
            {
                IApplication app = appContainer.CurrentApplication as IApplication;

                if (app != null)
                {
                    // this is mode auto level
                    IBooleanParameter param = base.DataDictionary.SafeGet<IBooleanParameter>("IsAutoLevelingRequired");
                    param.Value = true;

                    // no dialog message should be delivered
                    param = base.DataDictionary.SafeGet<IBooleanParameter>("IsDialogBoxPopUpDuringLeveling");
                    param.Value = false;

                    // Both flags are set before this call so that any leveling it leads to sees
                    // the request and runs without a message box.
                    AttenParamFactory.DoAdjustAttenForMinClip(app.CurrentMeasurement);
                }
            }
        }

        /// <summary>
        /// For any standard other than 80+80, the base computes attenuation; if leveling was
        /// requested, it then runs and the request is cleared. For 80+80, the auto attenuator runs
        /// separately at each segment's carrier frequency, and the segment that needs more total
        /// attenuation wins.
        /// </summary>
        protected override void DoAutoAttenation(AttenCombinationType attCombType)
        {
            if ((WLANRadioStandard)m_radioStandard.Value != WLANRadioStandard.IEEE80211AC80MHzPLUS80MHZ &&
                (WLANRadioStandard)m_radioStandard.Value != WLANRadioStandard.IEEE80211AX80MHzPLUS80MHZ)
            {
                base.DoAutoAttenation(attCombType);
                IBooleanParameter param = base.DataDictionary.SafeGet<IBooleanParameter>("IsAutoLevelingRequired");
                if (param.Value)
                {
                    AutoLevelingOperateForBeagle();
                    param.Value = false;
                }
                return;
            }

            // 80+80 case: evaluate both segments and keep the larger attenuation
            MeasurementOperation.AutoAttenuator.AttenAndMaxPowerValueResult firstSegmentResult;
            MeasurementOperation.AutoAttenuator.AttenAndMaxPowerValueResult secondSegmentResult;
            MeasurementOperation.AutoAttenuator.AttenAndMaxPowerValueResult result;

            // Parameter reads for the setup happen under the shared data lock. Operate runs
            // outside it, so the lock is not held during the hardware operation.
            lock (Keysight.SA.Data.DataObject.SyncRoot)
            {
                m_autoAttenMop.GeneralSetup((MeasMode)m_measMode.Value,
                    ((IParameter<double>)base.DataDictionary.SafeGet<IFrequencyParameter>("CarrierFreqSegment1")).Value,
                    ((IParameter<double>)m_MechAttenuation).Value,
                    ((IParameter<double>)m_peakToMeanRatio).Value,
                    false,
                    GetExtGainValue(),
                    ((IParameter<double>)m_ChanIntegBW[(int)((IParameter<RadioDevice>)m_Device).Value]).Value);
            }
            // The same attenuator object is reconfigured for segment 2 below, so this result must
            // be captured before the second GeneralSetup.
            firstSegmentResult = m_autoAttenMop.Operate();

            lock (Keysight.SA.Data.DataObject.SyncRoot)
            {
                m_autoAttenMop.GeneralSetup((MeasMode)m_measMode.Value,
                    ((IParameter<double>)base.DataDictionary.SafeGet<IFrequencyParameter>("CarrierFreqSegment2")).Value,
                    ((IParameter<double>)m_MechAttenuation).Value,
                    ((IParameter<double>)m_peakToMeanRatio).Value,
                    false,
                    GetExtGainValue(),
                    ((IParameter<double>)m_ChanIntegBW[(int)((IParameter<RadioDevice>)m_Device).Value]).Value);
            }
            secondSegmentResult = m_autoAttenMop.Operate();

            // Compares total attenuation, electronic plus mechanical, and a tie keeps segment 1.
            // Example: segment 1 with E=4 and M=10 (14 dB) against segment 2 with E=0 and M=16 (16
            // dB) selects segment 2.
            if (firstSegmentResult.EAttenValue + firstSegmentResult.MAttenValue >= secondSegmentResult.EAttenValue + secondSegmentResult.MAttenValue)
            {
                result = firstSegmentResult;
            }
            else
            {
                result = secondSegmentResult;
            }

            lock (Keysight.SA.Data.DataObject.SyncRoot)
            {
                // The chosen values are written back only when pre-adjust is not Off or auto
                // attenuation is enforced. Otherwise the computed result is discarded.
                if (!m_PreAdjustAtten.Value.Equals(PreAdjustAttenMethod.Off) || ((IParameter<bool>)m_EnforceAutoAtten).Value)
                {
                    ((IParameter<double>)m_AutoCalcElecAtten).Value = result.EAttenValue;
                    ((IParameter<double>)m_AutoCalcMechAtten).Value = result.MAttenValue;
                }
            }
        }

        /// <summary>
        /// For non-80+80 standards with a pending leveling request, auto leveling replaces base
        /// power ranging and the request is cleared. In every other case, including 80+80 with the
        /// flag set, the base ranging runs and the flag is left as it is.
        /// </summary>
        protected override void AutoPowerRanging()
        {
            IBooleanParameter param = base.DataDictionary.SafeGet<IBooleanParameter>("IsAutoLevelingRequired");
            if ((WLANRadioStandard)m_radioStandard.Value != WLANRadioStandard.IEEE80211AC80MHzPLUS80MHZ &&
                (WLANRadioStandard)m_radioStandard.Value != WLANRadioStandard.IEEE80211AX80MHzPLUS80MHZ &&
                param.Value)
            {
                AutoLevelingOperateForBeagle();
                param.Value = false;
                return;
            }

            base.AutoPowerRanging();
        }

        /// <summary>
        /// Non-80+80 standards use the base ranging. For 80+80, ranging runs once per segment
        /// carrier and the result with the higher peak power is kept.
        /// </summary>
        protected override void DoPowerRanging()
        {
            if ((WLANRadioStandard)m_radioStandard.Value != WLANRadioStandard.IEEE80211AC80MHzPLUS80MHZ &&
                (WLANRadioStandard)m_radioStandard.Value != WLANRadioStandard.IEEE80211AX80MHzPLUS80MHZ)
            {
                base.DoPowerRanging();
                return;
            }

            // If no power-ranging operation exists, the 80+80 path does nothing, and
            // AutoCalcRFInputPowerRange keeps its previous value.
            if (m_AutoPowerRangingMop != null)
            {
                lock (Keysight.SA.Data.DataObject.SyncRoot)
                {
                    // GeneralSetup receives the overall center frequency. CentFreq is then
                    // overwritten with each segment's carrier before each Operate.
                    m_AutoPowerRangingMop.GeneralSetup((MeasMode)m_measMode.Value,
                        ((IParameter<double>)CenterFrequencyDataObject).Value,
                        false,
                        ((IParameter<double>)m_ChanIntegBW[(int)((IParameter<RadioDevice>)m_Device).Value]).Value);
                }

                m_AutoPowerRangingMop.CentFreq = ((IParameter<double>)base.DataDictionary.SafeGet<IFrequencyParameter>("CarrierFreqSegment1")).Value;
                // PeakPower is set once from RangeInDbm and reused for the segment 2 run, since
                // only CentFreq changes in between.
                m_AutoPowerRangingMop.PeakPower = ((IParameter<double>)base.DataDictionary.SafeGet<IAmplitudeParameter>("RangeInDbm")).Value;
                MeasurementOperation.AutoPowerRanging.AutoRangeResults firstSegmentResults = m_AutoPowerRangingMop.Operate();

                m_AutoPowerRangingMop.CentFreq = ((IParameter<double>)base.DataDictionary.SafeGet<IFrequencyParameter>("CarrierFreqSegment2")).Value;
                MeasurementOperation.AutoPowerRanging.AutoRangeResults secondSegmentResults = m_AutoPowerRangingMop.Operate();

                // Keeps the larger peak power, and a tie keeps segment 1. Example: -10 dBm on
                // segment 1 and -5 dBm on segment 2 selects segment 2.
                m_AutoPowerRangingResults = firstSegmentResults.PeakPower >= secondSegmentResults.PeakPower ? firstSegmentResults : secondSegmentResults;

                // The chosen peak power is published as the auto-calculated RF input power range.
                IDoubleParameter rangeParam = base.DataDictionary.SafeGet<IDoubleParameter>("AutoCalcRFInputPowerRange");
                ((IParameter<double>)rangeParam).Value = m_AutoPowerRangingResults.PeakPower;
            }
        }

        /// <summary>
        /// After the base objects exist, this creates seven WLAN parameters: limit state, limit
        /// standard, the two-80 MHz mask flag, and the four per-segment power and PSD results. The
        /// first three also get SCPI command and query bindings. The four result parameters are
        /// kept only in their fields and reach clients through UpdateMetrics and the SCPI result
        /// methods.
        /// </summary>
        protected override void CreateMeasLocalDataObjects()
        {
            base.CreateMeasLocalDataObjects();

            // Defaults to AUTO, so offset limits follow the radio standard until a user selects
            // MANual.
            EnumParameter<LimitState> limitState = new EnumParameter<LimitState>(true, null);
            limitState.Key = "LimitState";
            limitState.DefaultValue = LimitState.AUTO;
            limitState.Value = LimitState.AUTO;
            limitState.SaveRecallType = 22;
            m_limitState = limitState;
            ScpiExtender.SetScpiCommand(m_limitState, "[:SENSe]:SEMask:LIMits[:STATe]");
            ScpiExtender.SetScpiQuery(m_limitState, "[:SENSe]:SEMask:LIMits[:STATe]");

            // Defaults to IEEE. The ETSI members are disabled in OnPresetted unless the radio
            // standard is the 10 MHz OFDM one.
            EnumParameter<WLANLimitStandard> limitStandard = new EnumParameter<WLANLimitStandard>(true, null);
            limitStandard.Key = "LimitStandard";
            limitStandard.DefaultValue = WLANLimitStandard.IEEE;
            limitStandard.Value = WLANLimitStandard.IEEE;
            limitStandard.SaveRecallType = 22;
            m_limitStandard = limitStandard;
            ScpiExtender.SetScpiCommand(m_limitStandard, "[:SENSe]:SEMask:LIMits:STANdard");
            ScpiExtender.SetScpiQuery(m_limitStandard, "[:SENSe]:SEMask:LIMits:STANdard");

            // Defaults to true; its value is passed to the measurement engine as WlanAutoLimit on
            // each setup.
            BooleanParameter two80MHzMask = new BooleanParameter();
            two80MHzMask.DefaultValue = true;
            two80MHzMask.Key = "Two80MHzMaskState";
            two80MHzMask.Value = true;
            two80MHzMask.SaveRecallType = 22;
            m_two80MHzMask = two80MHzMask;
            ScpiExtender.SetScpiCommand(m_two80MHzMask, "[:SENSe]:SEMask:T80Mask:AUTO");
            ScpiExtender.SetScpiQuery(m_two80MHzMask, "[:SENSe]:SEMask:T80Mask:AUTO");

            // Range is ±200 dBm with a -200 default and NaN allowed, and results display with two
            // decimal places. The field is assigned before Value is set, so the stored object
            // already holds its default.
            AmplitudeParameter chanPowerFirstSegment = new AmplitudeParameter();
            chanPowerFirstSegment.AllowReentrantCalls = false;
            chanPowerFirstSegment.DefaultValue = -200.0;
            chanPowerFirstSegment.DisabledErrorMessage = "";
            chanPowerFirstSegment.DynamicMax = null;
            chanPowerFirstSegment.DynamicMin = null;
            chanPowerFirstSegment.EntryQuantizer = null;
            chanPowerFirstSegment.FormattedValue = "0.000 dBm";
            chanPowerFirstSegment.FormatString = "{0:A5}dBm";
            chanPowerFirstSegment.Key = "WlanTwo80MChanPowerSegment1";
            chanPowerFirstSegment.MaxValue = 200.0;
            chanPowerFirstSegment.MinValue = -200.0;
            chanPowerFirstSegment.NanAllowed = true;
            chanPowerFirstSegment.SaveRecallType = 22;
            chanPowerFirstSegment.Accuracy = (Accuracy)AccuracyFactory.Fixed(2);
            m_chanPowerFirstSegment = chanPowerFirstSegment;
            chanPowerFirstSegment.Value = chanPowerFirstSegment.DefaultValue;

            // PSD result for segment 1. Besides the power settings, it has a step provider of 1.0
            // and an RpgProvider of 0.1.
            AmplitudeParameter chanPsdFirstSegment = new AmplitudeParameter();
            chanPsdFirstSegment.DefaultValue = -200.0;
            chanPsdFirstSegment.EntryQuantizer = null;
            chanPsdFirstSegment.FormattedValue = "0.000 dBm";
            chanPsdFirstSegment.FormatString = "{0:A5} dBm";
            chanPsdFirstSegment.Key = "WlanTwo80MChanPsdSegment1";
            chanPsdFirstSegment.MaxValue = 200.0;
            chanPsdFirstSegment.MinValue = -200.0;
            chanPsdFirstSegment.NanAllowed = true;
            chanPsdFirstSegment.Accuracy = (Accuracy)AccuracyFactory.Fixed(2);
            chanPsdFirstSegment.StepProvider = new ConstantStepProvider(1.0);
            chanPsdFirstSegment.RpgProvider = new ConstantStepProvider(0.1);
            chanPsdFirstSegment.SaveRecallType = 22;
            m_chanPsdFirstSegment = chanPsdFirstSegment;
            chanPsdFirstSegment.Value = chanPsdFirstSegment.DefaultValue;

            // Segment 2 power, configured the same way as segment 1 power.
            AmplitudeParameter chanPowerSecondSegment = new AmplitudeParameter();
            chanPowerSecondSegment.AllowReentrantCalls = false;
            chanPowerSecondSegment.DefaultValue = -200.0;
            chanPowerSecondSegment.DisabledErrorMessage = "";
            chanPowerSecondSegment.DynamicMax = null;
            chanPowerSecondSegment.DynamicMin = null;
            chanPowerSecondSegment.EntryQuantizer = null;
            chanPowerSecondSegment.FormattedValue = "0.000 dBm";
            chanPowerSecondSegment.FormatString = "{0:A5}dBm";
            chanPowerSecondSegment.Key = "WlanTwo80MChanPowerSegment2";
            chanPowerSecondSegment.MaxValue = 200.0;
            chanPowerSecondSegment.MinValue = -200.0;
            chanPowerSecondSegment.NanAllowed = true;
            chanPowerSecondSegment.SaveRecallType = 22;
            chanPowerSecondSegment.Accuracy = (Accuracy)AccuracyFactory.Fixed(2);
            m_chanPowerSecondSegment = chanPowerSecondSegment;
            chanPowerSecondSegment.Value = chanPowerSecondSegment.DefaultValue;

            // Segment 2 PSD, configured the same way as segment 1 PSD.
            AmplitudeParameter chanPsdSecondSegment = new AmplitudeParameter();
            chanPsdSecondSegment.DefaultValue = -200.0;
            chanPsdSecondSegment.EntryQuantizer = null;
            chanPsdSecondSegment.FormattedValue = "0.000 dBm";
            chanPsdSecondSegment.FormatString = "{0:A5} dBm";
            chanPsdSecondSegment.Key = "WlanTwo80MChanPsdSegment2";
            chanPsdSecondSegment.MaxValue = 200.0;
            chanPsdSecondSegment.MinValue = -200.0;
            chanPsdSecondSegment.NanAllowed = true;
            chanPsdSecondSegment.Accuracy = (Accuracy)AccuracyFactory.Fixed(2);
            chanPsdSecondSegment.StepProvider = new ConstantStepProvider(1.0);
            chanPsdSecondSegment.RpgProvider = new ConstantStepProvider(0.1);
            chanPsdSecondSegment.SaveRecallType = 22;
            m_chanPsdSecondSegment = chanPsdSecondSegment;
            chanPsdSecondSegment.Value = chanPsdSecondSegment.DefaultValue;
        }

        /// <summary>
        /// Extends the base list of dependency rule names used for abort-and-restart handling with
        /// both segment carrier frequency rules, the limit state rule and the mask standard rule.
        /// </summary>
        protected override List<string> CreateGeneralAbortAndRestartInfoSuperiors()
        {
            List<string> superiors = base.CreateGeneralAbortAndRestartInfoSuperiors();
            superiors.Add(typeof(CarrierFrequencySegment1DepInfo).Name);
            superiors.Add(typeof(CarrierFrequencySegment2DepInfo).Name);
            superiors.Add(typeof(WLANLimitStateDepInfo).Name);
            superiors.Add(typeof(WlanMaskStandardDepInfo).Name);
            return superiors;
        }

		/// <summary>
		/// create dependency objects installed in sem measurement, this method will be called in SemMeasurement::AddDependencyInfos
		/// 
		/// </summary>
		protected override void AddDependencyInfos()
		{
			//
			// add sem measurment rule object first
			//
			base.AddDependencyInfos();
			// For WLAN SEM measurement, we need to find the max span of 2 ch
			DependencyResolver.Remove("AcquisitionSpanDepInfo_BtsRefCh");
			// The base acquisition-span rule is removed by name before the WLAN version is added
			// under the same name. This avoids two rules sharing that name; the new rule works
			// from the first channel span and the center frequency.
			DependencyResolver.Add(new WlanAcquisitionSpanDepInfo(_dataDictionary, 
				m_ChanSpan[0], CenterFrequencyDataObject,null,"AcquisitionSpanDepInfo_BtsRefCh"));

			// Ties the two-80 MHz mask flag into dependency resolution, alongside the WLAN limit,
			// mask-standard, radio-standard and peak-to-mean rules added below.
			DependencyResolver.Add(new WlanSemTwo80MHzMaskStateDepInfo(_dataDictionary));

            DependencyResolver.Add(new WLANLimitStateDepInfo(_dataDictionary));
            DependencyResolver.Add(new WlanMaskStandardDepInfo(_dataDictionary));
            DependencyResolver.Add(new WlanModeSetupRadioStdDepInfo(_dataDictionary));
            DependencyResolver.Add(new WlanPeakToMeanRatioDepInfo(_dataDictionary));

			// Both segment carrier rules get this measurement instance as well as the data
			// dictionary.
			DependencyResolver.Add(new CarrierFrequencySegment1DepInfo(_dataDictionary, this));
			DependencyResolver.Add(new CarrierFrequencySegment2DepInfo(_dataDictionary, this));

			// The generic center-frequency rule is replaced by the WLAN one, which is given
			// UpperSideMaxSpanDepInfo as an extra type.
			DependencyResolver.Remove(typeof(CenterFreqDepInfo).Name);
			DependencyResolver.Add(new WlanCenterFreqDepInfo(DataDictionary, CenterFrequencyDataObject, 
				new Type[]{typeof(UpperSideMaxSpanDepInfo)}));

		}

		protected override void AddRadioDeviceRestrictDepInfos()
		{
			//need not apply any range table for WLAN mode
		}

		/// <summary>
		/// Left empty, so no radio-device preset is applied for WLAN.
		/// </summary>
		protected override void SetRadioDevicePresetValue()
		{
		}

		#endregion

		#region interface methods

		/// <summary>
		/// Runs the base preset, recomputes the span default for the current standard, and only
		/// then copies that default into the span. Reversing these two steps would preset the span
		/// to the previous standard's default. The ETSI limit standards are disabled for every
		/// standard except 10 MHz OFDM; nothing here re-enables them.
		/// </summary>
		protected override void OnPresetted(object sender, EventArgs e)
		{
			base.OnPresetted (sender, e);

            DoRadioStandard_ValueChanged();

			m_Span.Value = m_Span.DefaultValue;
            if ((WLANRadioStandard)m_radioStandard.Value != WLANRadioStandard.IEEE80211OFDM10M)
            {
                m_limitStandard.GetEnumMemberInfo(WLANLimitStandard.ESCH1).Enabled = false;
                m_limitStandard.GetEnumMemberInfo(WLANLimitStandard.ESCH2).Enabled = false;
                m_limitStandard.GetEnumMemberInfo(WLANLimitStandard.ESCH4).Enabled = false;
            }
		}
		/// <summary>
		/// Limit state and limit standard changes share one handler, and center frequency changes
		/// get their own handler. Both of them skip work in MANual limit state.
		/// </summary>
		protected override void InitializeEvents()
		{
			base.InitializeEvents ();
            m_limitState.ValueChanged += new EventHandler(LimitStateChanged);
            m_limitStandard.ValueChanged += new EventHandler(LimitStateChanged);
            CenterFrequencyDataObject.ValueChanged += new EventHandler(CenterFreqChanged);
		}
        /// <summary>
        /// Only 802.11n at 20 or 40 MHz depends on frequency: GetWLANHash uses a -40 dB relative
        /// floor at or above 5 GHz in AUTO and -45 dB otherwise. Limits reload only when the center
        /// frequency crosses 5 GHz. Example: moving from 4.9 to 5.2 GHz reloads, while 5.2 to 5.8
        /// GHz does not.
        /// </summary>
        void CenterFreqChanged(object sender, EventArgs e)
        {
            if ((LimitState)m_limitState.Value == LimitState.MANual)
            {
                return;
            }

            if ((WLANRadioStandard)m_radioStandard.Value == WLANRadioStandard.IEEE80211N20MHZ ||
                (WLANRadioStandard)m_radioStandard.Value == WLANRadioStandard.IEEE80211N40MHZ)
            {
                if ((((IParameter<double>)CenterFrequencyDataObject).Value >= 5.0e9 && ((IParameter<double>)CenterFrequencyDataObject).PreviousValue < 5.0e9)
                    || (((IParameter<double>)CenterFrequencyDataObject).Value < 5.0e9 && ((IParameter<double>)CenterFrequencyDataObject).PreviousValue >= 5.0e9))
                {
                    SetStandardOffsetLimits();
                }
            }
        }
        /// <summary>
        /// Fired by both limit state and limit standard changes. Any value other than MANual
        /// reloads the standard offset limits from GetWLANHash.
        /// </summary>
        void LimitStateChanged(object sender, EventArgs e)
        {
            if ((LimitState)m_limitState.Value == LimitState.MANual)
            {
                return;
            }

            SetStandardOffsetLimits();

        }
		#endregion

		#region Radio Standard Dependent State Change

        /// <summary>
        /// Returns the RadioStandardOnSem table for the current radio standard, chosen by limit
        /// standard where that matters, then overwrites some limit entries in that table. Standards
        /// with no matching case return null, which SetStandardOffsetLimits treats as nothing to
        /// do.
        /// </summary>
        protected override Hashtable GetWLANHash()
        {
            Hashtable wlanHash = null;

            switch ((WLANRadioStandard)m_radioStandard.Value)
            {
                // 802.11a and g use the 802.11a table under IEEE limits and the 802.11p 20 MHz
                // table under any other standard. The FCC class override further down covers
                // 802.11a but not g, so for g a class choice leaves the p20M table as it is.
                case WLANRadioStandard.IEEE80211A:
                case WLANRadioStandard.IEEE80211G:
                    if (((WLANLimitStandard)m_limitStandard.Value) == WLANLimitStandard.IEEE)
                    {
                        wlanHash = RadioStandardOnSem.RadioStdHashtableWlan80211a;
                    }
                    else 
                    {
                        wlanHash = RadioStandardOnSem.RadioStdHashtableWlan80211p20M;
                    }

                    break;
                // Any of the three ETSI choices maps to the shared ETSI 10 MHz table. The choice
                // among them only changes the absolute limits written later.
                case WLANRadioStandard.IEEE80211OFDM10M:
                    if ((WLANLimitStandard)m_limitStandard.Value == WLANLimitStandard.IEEE)
                    {
                        wlanHash = RadioStandardOnSem.RadioStdHashtableWlanOfdm10M;
                    }
                    else if ((WLANLimitStandard)m_limitStandard.Value == WLANLimitStandard.ESCH1
							 || (WLANLimitStandard)m_limitStandard.Value == WLANLimitStandard.ESCH2
							 || (WLANLimitStandard)m_limitStandard.Value == WLANLimitStandard.ESCH4)
                    {
                        wlanHash = RadioStandardOnSem.RadioStdHashtableWlanETSI10M;
                    }
                    else 
                    {
                        wlanHash = RadioStandardOnSem.RadioStdHashtableWlan80211p10M;
                    }

                    break;
                case WLANRadioStandard.IEEE80211OFDM5M:
                    if ((WLANLimitStandard)m_limitStandard.Value == WLANLimitStandard.IEEE)
                    {
                        wlanHash = RadioStandardOnSem.RadioStdHashtableWlanOfdm5M;
                    }
                    else 
                    {
                        wlanHash = RadioStandardOnSem.RadioStdHashtableWlan80211p5M;
                    }

                    break;
                case WLANRadioStandard.IEEE80211B:
                    wlanHash = RadioStandardOnSem.RadioStdHashtableWlan80211b;
                    break;
                case WLANRadioStandard.IEEE80211N20MHZ:
                    wlanHash = RadioStandardOnSem.RadioStdHashtableWlan80211n20M;
                    break;
                case WLANRadioStandard.IEEE80211N40MHZ:
                    wlanHash = RadioStandardOnSem.RadioStdHashtableWlan80211n40M;
                    break;
                case WLANRadioStandard.IEEE80211AC20MHZ:
                    wlanHash = RadioStandardOnSem.RadioStdHashtableWlan80211ac20M;
                    break;
                case WLANRadioStandard.IEEE80211AC40MHZ:
                    wlanHash = RadioStandardOnSem.RadioStdHashtableWlan80211ac40M;
                    break;
                case WLANRadioStandard.IEEE80211AC80MHZ:
                    wlanHash = RadioStandardOnSem.RadioStdHashtableWlan80211ac80M;
                    break;
                case WLANRadioStandard.IEEE80211AC160MHZ:
                    wlanHash = RadioStandardOnSem.RadioStdHashtableWlan80211ac160M;
                    break;
                case WLANRadioStandard.IEEE80211AC80MHzPLUS80MHZ:
                    wlanHash = RadioStandardOnSem.RadioStdHashtableWlan80211ac80MPlus80M;
                    break;
                case WLANRadioStandard.IEEE80211AX20MHZ:
                    wlanHash = RadioStandardOnSem.RadioStdHashtableWlan80211ax20M;
                    break;
                case WLANRadioStandard.IEEE80211AX40MHZ:
                    wlanHash = RadioStandardOnSem.RadioStdHashtableWlan80211ax40M;
                    break;
                case WLANRadioStandard.IEEE80211AX80MHZ:
                    wlanHash = RadioStandardOnSem.RadioStdHashtableWlan80211ax80M;
                    break;
                case WLANRadioStandard.IEEE80211AX160MHZ:
                    wlanHash = RadioStandardOnSem.RadioStdHashtableWlan80211ax160M;
                    break;
                case WLANRadioStandard.IEEE80211AX80MHzPLUS80MHZ:
                    wlanHash = RadioStandardOnSem.RadioStdHashtableWlan80211ax80MPlus80M;
                    break;
                case WLANRadioStandard.IEEEAH1M:
                    wlanHash = RadioStandardOnSem.RadioStdHashtableWlan80211ah1M;
                    break;
                case WLANRadioStandard.IEEEAH2M:
                    wlanHash = RadioStandardOnSem.RadioStdHashtableWlan80211ah2M;
                    break;
                case WLANRadioStandard.IEEEAH4M:
                    wlanHash = RadioStandardOnSem.RadioStdHashtableWlan80211ah4M;
                    break;
                case WLANRadioStandard.IEEEAH8M:
                    wlanHash = RadioStandardOnSem.RadioStdHashtableWlan80211ah8M;
                    break;
                case WLANRadioStandard.IEEEAH16M:
                    wlanHash = RadioStandardOnSem.RadioStdHashtableWlan80211ah16M;
                    break;
                case WLANRadioStandard.IEEE80211AF6MHZ:
                    wlanHash = RadioStandardOnSem.RadioStdHashtableWlan80211af6M;
                    break;
                case WLANRadioStandard.IEEE80211AF7MHZ:
                    wlanHash = RadioStandardOnSem.RadioStdHashtableWlan80211af7M;
                    break;
                case WLANRadioStandard.IEEE80211AF8MHZ:
                    wlanHash = RadioStandardOnSem.RadioStdHashtableWlan80211af8M;
                    break;
            }


            // The 802.11n relative limit arrays are always replaced here. The -40 dB floor applies
            // only in AUTO at 5 GHz or above; MANual state or a lower frequency gives -45 dB.
            if ((WLANRadioStandard)m_radioStandard.Value == WLANRadioStandard.IEEE80211N20MHZ ||
                       (WLANRadioStandard)m_radioStandard.Value == WLANRadioStandard.IEEE80211N40MHZ)
            {
                if ((LimitState)m_limitState.Value == LimitState.AUTO &&
                    ((IParameter<double>)CenterFrequencyDataObject).Value >= 5.0e9)
                {
                    wlanHash["OffsetLimitRelStartBTS"] = new double[] { 0.0, -20.0, -28.0, -40.0, -40.0, -40.0, -40.0, -40.0 };
                    wlanHash["OffsetLimitRelStopBTS"] = new double[] { -20.0, -28.0, -40.0, -40.0, -40.0, -40.0, -40.0, -40.0 };
                }
                else
                {
                    wlanHash["OffsetLimitRelStartBTS"] = new double[] { 0.0, -20.0, -28.0, -45.0, -45.0, -45.0, -45.0, -45.0 };
                    wlanHash["OffsetLimitRelStopBTS"] = new double[] { -20.0, -28.0, -45.0, -45.0, -45.0, -45.0, -45.0, -45.0 };
                }
            }

            // Both 80+80 standards rebuild their offset frequencies and limits from the current
            // segment spacing each time, rather than using the stored table's values.
            if ((WLANRadioStandard)m_radioStandard.Value == WLANRadioStandard.IEEE80211AC80MHzPLUS80MHZ
                || (WLANRadioStandard)m_radioStandard.Value == WLANRadioStandard.IEEE80211AX80MHzPLUS80MHZ)
            {
                ///IEEEP802dot11acD1.1-Table 22-8
                Set80MPlus80MAutoMask(wlanHash);
            }

            // Applies to 802.11a and the 10 and 5 MHz OFDM standards only. The FCC classes replace
            // the relative limits, the ETSI choices replace the absolute limits, and IEEE leaves
            // the table untouched.
            if ((WLANRadioStandard)m_radioStandard.Value == WLANRadioStandard.IEEE80211A ||
                (WLANRadioStandard)m_radioStandard.Value == WLANRadioStandard.IEEE80211OFDM10M ||
                (WLANRadioStandard)m_radioStandard.Value == WLANRadioStandard.IEEE80211OFDM5M)
            {
                if ((WLANLimitStandard)m_limitStandard.Value == WLANLimitStandard.ACLASS)
                {
                    wlanHash["OffsetLimitRelStartBTS"] =
                        new double[] { 0.0, -10.0, -20.0, -28.0, -40.0, -40.0, -47.0, -47.0 };
                    wlanHash["OffsetLimitRelStopBTS"] = 
                        new double[] { -10.0, -20.0, -28.0, -40.0, -40.0, -40.0, -47.0, -47.0 };
                }
                else if ((WLANLimitStandard)m_limitStandard.Value == WLANLimitStandard.BCLASS)
                {
                    wlanHash["OffsetLimitRelStartBTS"] =
                        new double[] { 0.0, -16.0, -20.0, -28.0, -40.0, -40.0, -47.0, -47.0 };
                    wlanHash["OffsetLimitRelStopBTS"] = 
                        new double[] { -16.0, -20.0, -28.0, -40.0, -40.0, -40.0, -47.0, -47.0 };
                }
                else if ((WLANLimitStandard)m_limitStandard.Value == WLANLimitStandard.CCLASS)
                {
                    wlanHash["OffsetLimitRelStartBTS"] =
                        new double[] { 0.0, -26.0, -32.0, -40.0, -50.0, -50.0, -50.0, -50.0 };
                    wlanHash["OffsetLimitRelStopBTS"] = 
                        new double[] { -26.0, -32.0, -40.0, -50.0, -50.0, -50.0, -50.0, -50.0 };
                }
                else if ((WLANLimitStandard)m_limitStandard.Value == WLANLimitStandard.DCLASS)
                {
                    wlanHash["OffsetLimitRelStartBTS"] =
                        new double[] { 0.0, -35.0, -45.0, -55.0, -65.0, -65.0, -65.0, -65.0 };
                    wlanHash["OffsetLimitRelStopBTS"] =
                        new double[] { -35.0, -45.0, -55.0, -65.0, -65.0, -65.0, -65.0, -65.0 };

                }
                else if ((WLANLimitStandard)m_limitStandard.Value == WLANLimitStandard.ESCH1)
                {
                    // ETSI absolute limits in dBm per offset. The first offset for ESCH1 runs from
                    // 13 down to -13, and offsets 5 to 7 hold flat at -60.
                    wlanHash["OffsetLimitAbsStartBTS"] =
                        new double[] { 13.0, -13.0, -19.0, -27.0, -37.0, -60.0, -60.0, -60.0 };
                    wlanHash["OffsetLimitAbsStopBTS"] =
                        new double[] { -13.0, -19.0, -27.0, -37.0, -37.0, -60.0, -60.0, -60.0 };
                }
                else if ((WLANLimitStandard)m_limitStandard.Value == WLANLimitStandard.ESCH2)
                {
                    wlanHash["OffsetLimitAbsStartBTS"] =
                        new double[] { 3.0, -23.0, -29.0, -37.0, -47.0, -60.0, -60.0, -60.0 };
                    wlanHash["OffsetLimitAbsStopBTS"] =
                        new double[] { -23.0, -29.0, -37.0, -47.0, -47.0, -60.0, -60.0, -60.0 };
                }
                else if ((WLANLimitStandard)m_limitStandard.Value == WLANLimitStandard.ESCH4)
                {
                    wlanHash["OffsetLimitAbsStartBTS"] =
                        new double[] { -20.0, -46.0, -52.0, -60.0, -70.0, -60.0, -60.0, -60.0 };
                    wlanHash["OffsetLimitAbsStopBTS"] =
                        new double[] { -46.0, -52.0, -60.0, -70.0, -70.0, -60.0, -60.0, -60.0 };
                }
            }

            return wlanHash;
        }

        /// <summary>
        /// Loads the current standard's offset limits into the offset parameters. When resolution
        /// is not already deferred, it defers, applies the changes, and resolves once, so the many
        /// parameter writes settle together. When a caller has already deferred, that caller's
        /// Resolve finishes the job. A null table does nothing.
        /// </summary>
        void SetStandardOffsetLimits()
        {
            Hashtable hash = GetWLANHash();
            if (hash == null)
            {
                return;
            }

            if (DependencyResolver.IsDeferResolve)
            {
                // don't defer resolve if it's already deferred
                SetRadioStdDependentPresetValuesForOuterOffsets(hash, false);
            }
            else
            {
                DependencyResolver.DeferResolve();
                SetRadioStdDependentPresetValuesForOuterOffsets(hash, false);
                DependencyResolver.Resolve();
            }
        }

        /// <summary>
        /// Builds the 80+80 offset table from the distance between the two carriers. Offset
        /// frequencies come from OffsetUtil with that spacing, relative limits from the mirrored
        /// standard arrays, and absolute limits from stdOffsetAbsLimit. All of it is written into
        /// the given hashtable.
        /// </summary>
        private void Set80MPlus80MAutoMask(Hashtable radioStdHash)
        {
            double[] startArray = new double[STD_LENG];
            double[] stopArray = new double[STD_LENG];
            double[] absStartArray = new double[STD_LENG];
            double[] absStopArray = new double[STD_LENG];
            double[] relStartArray = new double[STD_LENG];
            double[] relStopArray = new double[STD_LENG];
            bool[] stateArray = new bool[WLAN_NUM_OFFSET];
            bool[] abStopAutoArray = new bool[STD_LENG];
            Enum[] failMaskArray = new Enum[STD_LENG];

            IFrequencyParameter freqSeg1Param = DataDictionary.SafeGet("CarrierFreqSegment1") as IFrequencyParameter;
            IFrequencyParameter freqSeg2Param = DataDictionary.SafeGet("CarrierFreqSegment2") as IFrequencyParameter;
            // The absolute value means it does not matter which segment is the higher carrier.
            double centSpacing = Math.Abs(freqSeg2Param.Value - freqSeg1Param.Value);

            // This changes the first element of the table's ChanSpan array in place. Example:
            // carriers at 5.21 and 5.53 GHz are 320 MHz apart, so the span is raised to at least
            // 400 MHz.
            if (((double[])radioStdHash["ChanSpan"])[0] < centSpacing + 80.0e+6)
            {// make sure that the offset such as the 10M offset in 160M mask can be covered and displayed.
                ((double[])radioStdHash["ChanSpan"])[0] = centSpacing + 80.0e+6;
            }

            // Fills the eight standard offsets. An offset whose start and stop frequencies come
            // back equal is turned off. The relative stop auto flags are all cleared, so the
            // explicit stop limits apply.
            for (int i = 0; i < stdOffsetRelLimitStart.Length; ++i)
            {
                double offsetStart = OffsetUtil.GetOffsetStartFreq(i, centSpacing);
                double offsetStop = OffsetUtil.GetOffsetStopFreq(i, centSpacing);

                startArray[i] = offsetStart;
                stopArray[i] = offsetStop;
                stateArray[i] = offsetStart != offsetStop;
                failMaskArray[i] = OffsetUtil.GetOffsetFailMask(i);
                absStartArray[i] = stdOffsetAbsLimit;
                absStopArray[i] = stdOffsetAbsLimit;
                abStopAutoArray[i] = false;
                relStartArray[i] = stdOffsetRelLimitStart[i];
                relStopArray[i] = stdOffsetRelLimitStop[i];
            }

            // Offsets 8 through 11 exist only for the measurement's twelve-offset layout and are
            // always disabled in the 80+80 mask.
            for (int i = stdOffsetRelLimitStart.Length; i < WLAN_NUM_OFFSET; i++)
            {
                stateArray[i] = false;
            }

            // These keys replace whatever the stored table held, so later reads of this table see
            // the 80+80 layout.
            radioStdHash["OffsetStartFrequencyBTS"] = startArray;
            radioStdHash["OffsetStopFrequencyBTS"] = stopArray;
            radioStdHash["OffsetStateBTS"] = stateArray;
            radioStdHash["OffsetLimitFailMaskBTS"] = failMaskArray;

            radioStdHash["OffsetLimitAbsStartBTS"] = absStartArray;
            radioStdHash["OffsetLimitAbsStopBTS"] = absStopArray;
            radioStdHash["OffsetLimitRelStopAutoBTS"] = abStopAutoArray;

            radioStdHash["OffsetLimitRelStartBTS"] = relStartArray;
            radioStdHash["OffsetLimitRelStopBTS"] = relStopArray;
        }

        /// <summary>
        /// After the base applies the outer-offset values, this applies the side and list settings
        /// for the BTS and MS offset arrays. The table entry is looked up by the array parameter's
        /// own key, and a missing entry skips that array.
        /// </summary>
        protected override void SetRadioStdDependentPresetValuesForOuterOffsets(Hashtable radioStdHash, bool doDefaultChanges)
        {
            base.SetRadioStdDependentPresetValuesForOuterOffsets(radioStdHash, doDefaultChanges);
            Collection<OffsetDefaultsParams> offsetList = new Collection<OffsetDefaultsParams>()
            {
                new OffsetDefaultsParams(m_OffsetSideArrayBTS, m_OffsetSideListArray[0]),
                new OffsetDefaultsParams(m_OffsetSideArrayMS, m_OffsetSideListArray[1])
            };


            foreach (OffsetDefaultsParams param in offsetList)
            {
                Enum[] failmask = (Enum[])radioStdHash[param.OffsetParameterArray.Key];
                if (failmask != null)
                {
                    SemUtilities.SetOffsetPreset(failmask, param.OffsetParameterArray, doDefaultChanges);
                    SemUtilities.SetOffsetList<OffsetSide>(param.OffsetListArray, param.OffsetParameterArray, doDefaultChanges);
                }
            }
        }

        /// <summary>
        /// Sets only the span default for each standard; OnPresetted copies it into the span value.
        /// Wider channels get wider spans: 100 MHz for 20 MHz channels, 400 MHz for 80 MHz
        /// channels, and 520 MHz for 80+80. Standards without a case, such as 802.11g, keep
        /// whatever default was set before.
        /// </summary>
        protected override void DoRadioStandard_ValueChanged()
        {
            base.DoRadioStandard_ValueChanged();
            switch ((WLANRadioStandard)m_radioStandard.Value)
            {
                case WLANRadioStandard.IEEE80211OFDM10M:
                    m_Span.DefaultValue = 50.0e+6;
                    break;
                case WLANRadioStandard.IEEE80211OFDM5M:
                    m_Span.DefaultValue = 25.0e+6;
                    break;
                case WLANRadioStandard.IEEE80211A:
                case WLANRadioStandard.IEEE80211B:
                case WLANRadioStandard.IEEE80211N20MHZ:
                case WLANRadioStandard.IEEE80211AC20MHZ:
                case WLANRadioStandard.IEEE80211AX20MHZ:
                    m_Span.DefaultValue = 100.0e+6;
                    break;
                case WLANRadioStandard.IEEE80211N40MHZ:
                case WLANRadioStandard.IEEE80211AC40MHZ:
                case WLANRadioStandard.IEEE80211AX40MHZ:
                    m_Span.DefaultValue = 200.0e+6;
                    break;
                case WLANRadioStandard.IEEE80211AC80MHzPLUS80MHZ:
                case WLANRadioStandard.IEEE80211AX80MHzPLUS80MHZ:
                    m_Span.DefaultValue = 520.0e+6;
                    break;
                case WLANRadioStandard.IEEE80211AC80MHZ:
                case WLANRadioStandard.IEEE80211AX80MHZ:
                    m_Span.DefaultValue = 400.0e+6;
                    break;
                case WLANRadioStandard.IEEE80211AC160MHZ:
                case WLANRadioStandard.IEEE80211AX160MHZ:
                    m_Span.DefaultValue = 800.0e+6;
                    break;
                case WLANRadioStandard.IEEEAH1M:
                    m_Span.DefaultValue = 5.0e+6;
                    break;
                case WLANRadioStandard.IEEEAH2M:
                    m_Span.DefaultValue = 10.0e+6;
                    break;
                case WLANRadioStandard.IEEEAH4M:
                    m_Span.DefaultValue = 20.0e+6;
                    break;
                case WLANRadioStandard.IEEEAH8M:
                    m_Span.DefaultValue = 40.0e+6;
                    break;
                case WLANRadioStandard.IEEEAH16M:
                    m_Span.DefaultValue = 80.0e+6;
                    break;
                case WLANRadioStandard.IEEE80211AF6MHZ:
                    m_Span.DefaultValue = 30.0e+6;
                    break;
                case WLANRadioStandard.IEEE80211AF7MHZ:
                    m_Span.DefaultValue = 35.0e+6;
                    break;
                case WLANRadioStandard.IEEE80211AF8MHZ:
                    m_Span.DefaultValue = 40.0e+6;
                    break;
            }

            // The RRC filter stays available for single-segment standards. For 80+80 it is
            // switched off and disabled.
            if ((WLANRadioStandard)m_radioStandard.Value != WLANRadioStandard.IEEE80211AC80MHzPLUS80MHZ &&
                (WLANRadioStandard)m_radioStandard.Value != WLANRadioStandard.IEEE80211AX80MHzPLUS80MHZ)
            {
				m_RrcFilter.Enabled = true;
            }
            else
            {
				// Setting the value before disabling leaves the filter off rather than frozen at a
				// user setting.
				m_RrcFilter.Value = false; //revert to default of NONE
                m_RrcFilter.Enabled = false;
            }
        }

		/// <summary>
		/// After the base presets, applies the table's LimitState entry if it has one, updating the
		/// default only when doDefaultChanges is set. Tables without the key leave the limit state
		/// untouched.
		/// </summary>
		protected override void SetRadioStdDependentPresetValues(Hashtable radioStdHash, bool doDefaultChanges)
		{
            base.SetRadioStdDependentPresetValues(radioStdHash, doDefaultChanges);
            object value;

            value = radioStdHash["LimitState"];
            if (value != null)
            {
                if (doDefaultChanges)
                {
                    m_limitState.DefaultValue = value;
                }

                m_limitState.Value = value;
            }
		}

        /// <summary>
        /// Before each setup, tells the measurement engine that this is WLAN mode and passes the
        /// auto-limit flag, the radio standard and both segment carrier frequencies. Combined sweep
        /// is forced on when the LO cannot sweep; this method never turns it off.
        /// </summary>
        protected override void ResetMacParametersOnSetup()
        {
            base.ResetMacParametersOnSetup();

            MacMeas.IsWlanMode = true;
            MacMeas.WlanAutoLimit = m_two80MHzMask.Value;
            MacMeas.WlanRadioStd = (WLANRadioStandard)m_radioStandard.Value;

            IFrequencyParameter freqSeg1Param = DataDictionary.SafeGet("CarrierFreqSegment1") as IFrequencyParameter;
            IFrequencyParameter freqSeg2Param = DataDictionary.SafeGet("CarrierFreqSegment2") as IFrequencyParameter;

            MacMeas.CenterFrequencySegment1 = freqSeg1Param.Value;
			MacMeas.CenterFrequencySegment2 = freqSeg2Param.Value;

			bool LOCanSweep = (bool)_platformDatabase["LOCanSweep"];

			if (!LOCanSweep)
			{
				MacMeas.UseCombinedSweep = true;
			}
        }

        protected override void UpdateMetrics()
        {
            /// Using core-2 stream Mechanism, if "MacMeas" property was used in core-1, it will lead to a error: m_Results is null.
            /// This because  the property return a metas object and can not trigger the resync action of core2.
            base.UpdateMetrics();

			// Copies the four per-segment results after the base update, so the SCPI result
			// methods read values from the same update.
			m_chanPowerFirstSegment.Value = m_MacMeas.ChanPowerSegment1;
            m_chanPsdFirstSegment.Value = m_MacMeas.ChanPsdSegment1;
			m_chanPowerSecondSegment.Value = m_MacMeas.ChanPowerSegment2;
			m_chanPsdSecondSegment.Value = m_MacMeas.ChanPsdSegment2;
        }

        /// <summary>
        /// Indexes 15 and below, including negative ones, go to the base. Index 16 is built here
        /// under the measurement's sync lock, and any higher index returns null.
        /// </summary>
        protected override ListValue UpdateMeasReadFetchData(int index)
        {
			if (index <= 15)
			{
				return base.UpdateMeasReadFetchData(index);
			}
			else
			{
				lock (SyncRoot)
				{
					if (index == 16)
					{
						return new ListValue(ScpiIndex16Results());
					}

					return null;
				}
			}
        }

        /// <summary>
        /// Outside 80+80, the base layout is returned. For 80+80, it returns 82 values: slots 0 to
        /// 9 hold the reference and per-segment header, slots 10 to 69 hold five values for each of
        /// offsets 2 to 13, and slots 70 to 81 hold their minimum margins. Unused slots are -999.
        /// </summary>
        public override double[] ScpiIndex1Results()
        {
            // if standard is normal, use base return.
            if ((WLANRadioStandard)m_radioStandard.Value != WLANRadioStandard.IEEE80211AC80MHzPLUS80MHZ &&
                (WLANRadioStandard)m_radioStandard.Value != WLANRadioStandard.IEEE80211AX80MHzPLUS80MHZ)
            {
                return base.ScpiIndex1Results();
            }
            else // special handling for 80+80 case.
            {
				int index;

                // A new double array starts at zero, so a reference type not handled below returns
                // 82 zeros.
                double[] results = new double[82];
				RefType refType = (RefType)m_MeasType.Value;

				switch (refType)
				{
					case RefType.ChannelPower:
						results[0] = -999.0;
						results[1] = m_ChanPwrRef.Value;
						results[2] = m_chanPowerFirstSegment.Value;
						results[3] = m_chanPowerSecondSegment.Value;
						results[4] = m_OffsetMinMarginFrequency[0].Value;
						results[5] = -999.0;
						results[6] = -999.0;
						results[7] = -999.0;
						results[8] = -999.0;
						results[9] = -999.0;
						index = 10;

						// Offset i starts at slot 10 + 5 * (i - 2). For example, offset 2 fills
						// slots 10 to 14 and offset 13 fills slots 65 to 69, ending just before
						// the margin block at 70.
						for (int i = 2; i < 14; i++)
						{
							results[index + 0] = m_OffsetIntegRatio[i].Value;
							results[index + 1] = m_OffsetIntegLevel[i].Value;
							results[index + 2] = m_OffsetMinMarginLevelRatio[i].Value;
							results[index + 3] = m_OffsetMinMarginLevel[i].Value;
							results[index + 4] = m_OffsetMinMarginFrequency[i].Value;
							index = index + 5;
						}

						results[70] = m_OffsetMinMargin[2].Value;
						results[71] = m_OffsetMinMargin[3].Value;
						results[72] = m_OffsetMinMargin[4].Value;
						results[73] = m_OffsetMinMargin[5].Value;
						results[74] = m_OffsetMinMargin[6].Value;
						results[75] = m_OffsetMinMargin[7].Value;
						results[76] = m_OffsetMinMargin[8].Value;
						results[77] = m_OffsetMinMargin[9].Value;
						results[78] = m_OffsetMinMargin[10].Value;
						results[79] = m_OffsetMinMargin[11].Value;
						results[80] = m_OffsetMinMargin[12].Value;
						results[81] = m_OffsetMinMargin[13].Value;

						break;
					// The PSD reference reports segment PSDs in slots 2 and 3, and uses PSD ratio
					// and PSD where the channel-power case uses margin ratio and margin level.
					case RefType.ChannelPsd:
						results[0] = -999.0;
						results[1] = m_ChanPSDRef.Value;
						results[2] = m_chanPsdFirstSegment.Value; 
						results[3] = m_chanPsdSecondSegment.Value;
						results[4] = m_OffsetMinMarginFrequency[0].Value;
						results[5] = -999.0;
						results[6] = -999.0;
						results[7] = -999.0;
						results[8] = -999.0;
						results[9] = -999.0;
						index = 10;

						for (int i = 2; i < 14; i++)
						{
							results[index + 0] = m_OffsetIntegRatio[i].Value;
							results[index + 1] = m_OffsetIntegLevel[i].Value;
							results[index + 2] = m_OffsetPSDRatio[i].Value;
							results[index + 3] = m_OffsetPSD[i].Value;
							results[index + 4] = m_OffsetMinMarginFrequency[i].Value;
							index = index + 5;
						}

						results[70] = m_OffsetMinMargin[2].Value;
						results[71] = m_OffsetMinMargin[3].Value;
						results[72] = m_OffsetMinMargin[4].Value;
						results[73] = m_OffsetMinMargin[5].Value;
						results[74] = m_OffsetMinMargin[6].Value;
						results[75] = m_OffsetMinMargin[7].Value;
						results[76] = m_OffsetMinMargin[8].Value;
						results[77] = m_OffsetMinMargin[9].Value;
						results[78] = m_OffsetMinMargin[10].Value;
						results[79] = m_OffsetMinMargin[11].Value;
						results[80] = m_OffsetMinMargin[12].Value;
						results[81] = m_OffsetMinMargin[13].Value;

						break;
					// The peak reference has no per-segment or integrated values, so those slots
					// are -999, and only PSD, margin frequency and margin data are filled.
					case RefType.SpecialPeak:
						results[0] = -999.0;
						results[1] = m_ChanPeakRef.Value;
						results[2] = -999.0;
						results[3] = -999.0;
						results[4] = m_OffsetMinMarginFrequency[0].Value;
						results[5] = -999.0;
						results[6] = -999.0;
						results[7] = -999.0;
						results[8] = -999.0;
						results[9] = -999.0;
						index = 10;

						for (int i = 2; i < 14; i++)
						{
							results[index + 0] = -999.0;
							results[index + 1] = -999.0;
							results[index + 2] = m_OffsetPSDRatio[i].Value;
							results[index + 3] = m_OffsetPSD[i].Value;
							results[index + 4] = m_OffsetMinMarginFrequency[i].Value;
							index = index + 5;
						}

						results[70] = m_OffsetMinMargin[2].Value;
						results[71] = m_OffsetMinMargin[3].Value;
						results[72] = m_OffsetMinMargin[4].Value;
						results[73] = m_OffsetMinMargin[5].Value;
						results[74] = m_OffsetMinMargin[6].Value;
						results[75] = m_OffsetMinMargin[7].Value;
						results[76] = m_OffsetMinMargin[8].Value;
						results[77] = m_OffsetMinMargin[9].Value;
						results[78] = m_OffsetMinMargin[10].Value;
						results[79] = m_OffsetMinMargin[11].Value;
						results[80] = m_OffsetMinMargin[12].Value;
						results[81] = m_OffsetMinMargin[13].Value;
						break;
				}

                return results;
            }
        }

		/// <summary>
		/// Index 16 returns a single -999 outside 80+80; otherwise it returns the two segment
		/// channel powers, segment 1 first.
		/// </summary>
		private double[] ScpiIndex16Results()
		{
			if ((WLANRadioStandard)m_radioStandard.Value != WLANRadioStandard.IEEE80211AC80MHzPLUS80MHZ &&
				(WLANRadioStandard)m_radioStandard.Value != WLANRadioStandard.IEEE80211AX80MHzPLUS80MHZ)
			{
				// return -999.0 if not the 80+80 case
				return new double[] { -999.0 };
			}
			else
			{
				double[] results = new double[2];
		
				results[0] = m_chanPowerFirstSegment.Value;
				results[1] = m_chanPowerSecondSegment.Value;

				return results;
			}
		}

        #endregion

        #region AST Related

        /// <summary>
        /// After the base links the measurement engine, the auto-leveling operation is created only
        /// when an IQ acquisition object exists and automatic front-end gain is not available.
        /// </summary>
        public override void ConstructRelationWithMac(string appName)
        {
            base.ConstructRelationWithMac(appName);

            if (m_commonIQAcq != null && !IoUtils.AutoFeGainAvailable())
            {
                m_autoLeveling = new MeasurementOperation.AutoLeveling(m_commonIQAcq, DataDictionary, _platformDatabase);
            }

        }

        /// <summary>
        /// Configures and runs auto leveling, then stores its trigger level, packet length, peak
        /// level and burst length in the data dictionary. The radio standard is read from the
        /// "WLANRadioStd" dictionary entry rather than from m_radioStandard.
        /// </summary>
        public void AutoLevelingOperateForBeagle()
        {
            if (m_autoLeveling == null)
            {
                return;
            }

			WLANRadioStandard radioStd = (WLANRadioStandard)DDUtil.ExtractEnumVal(DataDictionary, "WLANRadioStd");
			if (radioStd == WLANRadioStandard.IEEE80211AC80MHzPLUS80MHZ ||
				radioStd == WLANRadioStandard.IEEE80211AX80MHzPLUS80MHZ)
			{
				// Do not execute auto leveling for 80+80case because itherwise that will set the wrong number of symbols
				return;
			}

            AutoLevelingResult result;

            // All leveling inputs are read under the shared data lock, while Operate runs after
            // the lock is released.
            lock (Keysight.SA.Data.DataObject.SyncRoot)
            {
                m_autoLeveling.CentFreq = DDUtil.ExtractDoubleVal(DataDictionary, "Center Frequency");
                m_autoLeveling.IfBw = ((IParameter<double>)m_ChanIntegBW[(int)((IParameter<RadioDevice>)m_Device).Value]).Value;
				m_autoLeveling.AmplitudeAdjustment = InputOutputUtility.GetExtGainValue(DataDictionary, false);
				m_autoLeveling.HoldOffPointNumber = DDUtil.ExtractIntVal(DataDictionary, "HoldOffPointForAutoLevel");
                m_autoLeveling.RadioStandard = radioStd;

                // On platforms with RF input power ranging, a single-acquisition range at the
                // center frequency is attached, using the range, peak-to-mean and mixer offset
                // parameters in AutoLevel mode.
                if (IoUtils.RFInputPowerRangingAvailable)
                {
                    RFInputPowerRange rfInput = new RFInputPowerRange();
                    rfInput.NumAcquistions = 1;
                    rfInput.CenterFrequency[0] = DDUtil.ExtractDoubleVal(DataDictionary, "Center Frequency");
                    rfInput.PeakPower[0] = ((IParameter<double>)DataDictionary.SafeGet<IAmplitudeParameter>("RangeInDbm")).Value;
                    rfInput.PeakToAveragePowerRatio[0] = ((IParameter<double>)DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Peak To Mean Ratio For Standard")).Value;
                    rfInput.MixerLevelOffset[0] = ((IParameter<double>)DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Mixer Level Offset")).Value;
                    rfInput.RangingMode[0] = PowerRangingMode.AutoLevel;
                    m_autoLeveling.RFInputPowerRange = rfInput;
                }

                // Guard interval parameter keys are formed by appending this SCPI name, so each
                // standard reads its own guard interval settings.
                String radioStdScpiName = EnumUtils.GetScpiName(radioStd);
                switch (radioStd)
                {
                    case WLANRadioStandard.IEEE80211A:
                    case WLANRadioStandard.IEEE80211G:
                    case WLANRadioStandard.IEEE80211OFDM10M:
                    case WLANRadioStandard.IEEE80211OFDM5M:
                        // For the legacy OFDM group, quarter, eighth and thirty-second map to
                        // 0.25, 0.125 and 0.0625, and any other value uses the standard's
                        // "OtherGuardInterval" entry.
                        switch ((WLANGuardInterval)((IEnumParameter)DataDictionary.SafeGet("GuardInterval" + radioStdScpiName)).Value)
                        {
                            case WLANGuardInterval.QUARTER:
                                m_autoLeveling.GiLength = 0.25;
                                break;
                            case WLANGuardInterval.EIGHTH:
                                m_autoLeveling.GiLength = 0.125;
                                break;
                            case WLANGuardInterval.THIRTYSECOND:
                                m_autoLeveling.GiLength = 0.0625;
                                break;
                            default:
                                m_autoLeveling.GiLength = DDUtil.ExtractDoubleVal(DataDictionary, "OtherGuardInterval" + radioStdScpiName);
                                break;
                        }
                        break;
                    case WLANRadioStandard.IEEE80211N20MHZ:
                    case WLANRadioStandard.IEEE80211N40MHZ:
                    case WLANRadioStandard.IEEE80211AC20MHZ:
                    case WLANRadioStandard.IEEE80211AC40MHZ:
                    case WLANRadioStandard.IEEE80211AC80MHZ:
                    case WLANRadioStandard.IEEE80211AC160MHZ:
                    case WLANRadioStandard.IEEEAH1M:
                    case WLANRadioStandard.IEEEAH2M:
                    case WLANRadioStandard.IEEEAH4M:
                    case WLANRadioStandard.IEEEAH8M:
                    case WLANRadioStandard.IEEEAH16M:
                    case WLANRadioStandard.IEEE80211AX20MHZ:
                    case WLANRadioStandard.IEEE80211AX40MHZ:
                    case WLANRadioStandard.IEEE80211AX80MHZ:
                    case WLANRadioStandard.IEEE80211AX160MHZ:
                        // For the newer standards, ARBITRARY uses the "OtherGuardInterval" entry
                        // and any unlisted value falls back to 0.25. Standards without a case
                        // here, such as 802.11b, keep the GiLength from the previous run.
                        switch ((WLANGuardInterval)((IEnumParameter)DataDictionary.SafeGet("GuardInterval" + radioStdScpiName)).Value)
                        {
                            case WLANGuardInterval.EIGHTH:
                                m_autoLeveling.GiLength = 0.125;
                                break;
                            case WLANGuardInterval.THIRTYSECOND:
                                m_autoLeveling.GiLength = 0.0625;
                                break;
                            case WLANGuardInterval.ARBITRARY:
                                m_autoLeveling.GiLength = DDUtil.ExtractDoubleVal(DataDictionary, "OtherGuardInterval" + radioStdScpiName);
                                break;
                            default:
                                m_autoLeveling.GiLength = 0.25;
                                break;
                        }
                        break;
                    default:
                        break;
                }
            }
            // The IF type is forced to automatic on every run, outside the lock.
            m_autoLeveling.IfTypeAuto = MAC.MiscEnums.IFAutomationType.Auto;
            result = m_autoLeveling.Operate();

            ((IParameter<double>)DataDictionary.SafeGet<IDoubleParameter>("EstimateTriggerLevel")).Value = result.EstimatedTriggerLevel;
            ((IParameter<int>)DataDictionary.SafeGet<IIntParameter>("SymbolOrChipNumberForAutoLevel")).Value = result.EstimatedPacketLength;
            ((IParameter<double>)DataDictionary.SafeGet<IDoubleParameter>("PeakLevelForAutoLevel")).Value = result.PeakPowerLevel;
            ((IParameter<double>)DataDictionary.SafeGet<IDoubleParameter>("EstimateBurstLength")).Value = result.EstimatedPacketTime;

            // When the dialog flag is on, a message box shows the results, with packet time scaled
            // by 1e6 into microseconds. When it is off, as DoAutoLeveling sets it, the flag is
            // turned back on, so the suppression lasts for one run only.
            IBooleanParameter param = DataDictionary.SafeGet<IBooleanParameter>("IsDialogBoxPopUpDuringLeveling");
            if (param.Value)
            {
                MessageBox.Show("Peak Power: " + result.PeakPowerLevel.ToString("F2") + " dBm\n\n" +
                    "Trigger Level: " + result.EstimatedTriggerLevel.ToString("F2") + " dBm\n\n" +
                    "Max Packet Length: " + (1e6 * result.EstimatedPacketTime).ToString("F2") + " us\n\n" +
                    "Max Symbol/Chip Used: " + result.EstimatedPacketLength + "\n\n",
                    "Auto Leveling Results",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
            }
            else
            {
                param.Value = true;
            }
        }
        #endregion
		
		/// <summary>
		/// Without a sweeping LO, a custom trigger factory is registered with immediate as its only
		/// trigger source, and trigger events are wired for it. With a sweeping LO, the base builds
		/// the trigger parameters.
		/// </summary>
		protected override void CreateTriggerParams(StateFactoryManager factoryManager)
		{
			Hashtable platformDatabase = base.DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
			bool bLOCanSweep = (bool)platformDatabase["LOCanSweep"];

			if (!bLOCanSweep)
			{
				factoryManager.Add(new TriggerParamFactory(
					true, base.DataDictionary, base.ScpiName, true, true, base.MeasConfig.SupportBBIQ,
					new TriggerSource[] { TriggerSource.IMMediate },
					PeriodTrigSyncSource.DISable, false, true, false
					), true);

				_triggerParamEvents = new TriggerParamEvents(base.DataDictionary, base.EventsManager);
			}
			else
			{
				base.CreateTriggerParams(factoryManager);
            }

			#region Light preset values
			ISystemApplication systemApplication = InstrumentServiceProvider.GetService<ISystemApplication>();
			ProductFamilyEnum productFamily = systemApplication.ProductFamily;
			// Uses the same family and LO condition as the gate presets: holdoff type immediate
			// and a 2 µs holdoff become both the default and the current value.
			if ((productFamily == ProductFamilyEnum.SL || productFamily == ProductFamilyEnum.TulipSB) && (!bLOCanSweep))
			{
				IEnumParameter triggerHoldoffTypeParam = _dataDictionary.SafeGet<IEnumParameter>("Trigger Holdoff Type");
				triggerHoldoffTypeParam.DefaultValue = TriggerHoldoffType.IMMediate;
				triggerHoldoffTypeParam.Value = triggerHoldoffTypeParam.DefaultValue;
				ITimeParameter triggerHoldoffParam = _dataDictionary.SafeGet<ITimeParameter>("Trigger Holdoff");
				triggerHoldoffParam.DefaultValue = 2.0e-6;
				triggerHoldoffParam.Value = triggerHoldoffParam.DefaultValue;
			}
			#endregion Light preset values
		}

        #region WLAN Param Name

        /// <summary>
        /// Limit standards selectable through LIMits:STANdard. IEEE is fixed at 0 and the rest
        /// follow in declaration order. GetWLANHash maps each one to a table or to a limit
        /// override.
        /// </summary>
        public enum WLANLimitStandard
        {
			[EnumGuiName("IEEE")]
			[ScpiName("IEEE")]
			[GuiName("IEEE")]
            IEEE = 0,
			[EnumGuiName("FCC A")]
            [ScpiName("FCA")]
			[GuiName("FCC Class A")]
            ACLASS,
			[EnumGuiName("FCC B")]
            [ScpiName("FCB")]
			[GuiName("FCC Class B")]
            BCLASS,
			[EnumGuiName("FCC C")]
            [ScpiName("FCC")]
			[GuiName("FCC Class C")]
            CCLASS,
			[EnumGuiName("FCC D")]
            [ScpiName("FCD")]
			[GuiName("FCC Class D")]
            DCLASS,
			/// <summary>
			/// All three ETSI members show the same short GUI name and differ only in their SCPI
			/// and long names. OnPresetted disables them unless the radio standard is 10 MHz OFDM.
			/// </summary>
			[EnumGuiName("ETSI")]
            [ScpiName("ESCH1")]
            [GuiName("ETSI CCH SCH1/5/6")]
			ESCH1,
			[EnumGuiName("ETSI")]
			[ScpiName("ESCH2")]
            [GuiName("ETSI SCH2/3")]
			ESCH2,
			[EnumGuiName("ETSI")]
			[ScpiName("ESCH4")]
            [GuiName("ETSI SCH4")]
            ESCH4,        
        }
        #endregion
	}
}
