/*
 * Builds the parameter set for a Bluetooth transmit analysis measurement. For each parameter it
 * sets a key, range, defaults, formatting, knob and step-key behaviour and save/recall scope, and
 * many also get a SCPI command path, usually built from the measurement node name. All parameter
 * fields are filled by the constructor, which runs top to bottom and, when the UI is WPF, finishes
 * by giving the display axis parameters window-based SCPI paths. Three nested step providers
 * compute knob and step-key increments. ReferenceLevelStepProvider and the keyed mode of
 * RelativeStepProvider read another parameter's value by its string key at step time, so the keys
 * given here to the scale-per-division parameters must match those providers.
 * ScalePerDivisionRpgProvider moves in 0.1 steps below 1 and in whole units above.
 */
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.MAC.BTEnums;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using System;
using System.Collections;
using System.Globalization;

namespace BriroDor.Measurements.TransmitAnalysisMeasurement
{
    /// <summary>
    ///     Parameter state for ModAnalysis.
    /// </summary>
    public class ParameterStateFactory : StateFactoryBase
    {
        #region Fields

        // Definitions of new parameters for TXA.
        private IFrequencyParameter m_span;
        /// <summary>
        /// Either taken over from the incoming data dictionary under "BTModeAcqTime" or created
        /// here. In both cases the constructor then overwrites its visibility, format, step
        /// providers and save scope, so any other holder of a reused object sees those new
        /// settings.
        /// </summary>
        private ITimeParameter m_acquisitionTime;
        /// <summary>
        /// These three hidden values copy their defaults from the acquisition time once, during
        /// construction; nothing in this class updates them when the acquisition time changes
        /// later.
        /// </summary>
        private ITimeParameter m_centerOfAcquisition;
        private ITimeParameter m_demodTime;
        private ITimeParameter m_demodSampleInterval;
        private IDoubleParameter m_sampleInterval;  //do not send SCPI for this parameter
        private IAmplitudeParameter m_refValue_RF;
        private IRelativeAmplitudeParameter m_scalePerDiv_RF;
        private IEnumParameter m_refPosition_RF;
        private IBooleanParameter m_YAutoScale_RF;
        private IAmplitudeParameter m_refValue_FFT;
        private IRelativeAmplitudeParameter m_scalePerDiv_FFT;
        private IEnumParameter m_refPosition_FFT;
        private IBooleanParameter m_YAutoScale_FFT;
        private IFrequencyParameter m_refValue_Demod;
        private IFrequencyParameter m_scalePerDiv_Demod;
        private IEnumParameter m_refPosition_Demod;
        private IBooleanParameter m_DoYAutoScale_Demod;   // Flow control parameter. Do not send SCPI command forit.
        private IBooleanParameter m_YAutoScale_Demod;
        private IAmplitudeParameter m_yScalePerDivisionIQ;
        private ITimeParameter m_XReferenceValue_Demod;
        private ITimeParameter m_XScalePerDiv_Demod;
        private IEnumParameter m_XRefPosition_Demod;
        private IBooleanParameter m_XAutoScale_Demod;
        private ITimeParameter m_XReferenceValue_RF;
        private ITimeParameter m_XScalePerDiv_RF;
        private IEnumParameter m_XRefPosition_RF;
        private IBooleanParameter m_XAutoScale_RF;

        /// <summary>
        /// ViewSelect picks the view and defaults to Quad; ViewSelectNum is a separate integer
        /// limited to 1..5 with its own SCPI node.
        /// </summary>
        private IEnumParameter m_ViewSelect;
        private IIntParameter m_ViewSelectNum;

        /// <summary>
        /// The preamp pair only gets SCPI commands when the instrument reports an internal preamp;
        /// otherwise both still exist with their default values.
        /// </summary>
        private IBooleanParameter m_internalPreamp;
        private IEnumParameter m_internalPreampBand;

        /// <summary>
        /// Hold-result and burst-sync choices are enum parameters bound to SCPI paths under the
        /// measurement node.
        /// </summary>
        private IEnumParameter m_HoldResultType;
        private IEnumParameter m_BurstSyncType;
        /// <summary>
        /// Twelve integer elements keyed "0" to "11", each limited to 1..3.
        /// </summary>
        private IIntParameterArray m_MarkerTraceArray;

        /// <summary>
        /// Six percentage markers in start/stop pairs, one SCPI subtree per pair.
        /// </summary>
        private IDoubleParameter m_OutputPowerStartMarker;
        private IDoubleParameter m_OutputPowerStopMarker;
        private IDoubleParameter m_GFSKStartMarker;
        private IDoubleParameter m_GFSKStopMarker;
        private IDoubleParameter m_DPSKStartMarker;
        private IDoubleParameter m_DPSKStopMarker;
        private IEnumParameter m_UIPacketType;
        private IBooleanParameter m_PacketTypeDetectAuto;

        private IEnumParameter m_AverageType;
        private IIntParameter m_BlueToothPNSequenceLength;
        private IBooleanParameter m_BlueToothSearchDesiredPattern;
        private IIntParameter m_Iterationnumber;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="ParameterStateFactory"/> class.
        /// </summary>
        /// <param name="data">
        ///     The data dictionary.
        /// </param>
        /// <param name="app">
        ///     The application.
        /// </param>
        /// <param name="MeasNode">
        ///     The measurement scpi name.
        /// </param>
        public ParameterStateFactory
            (IDataDictionary data, ApplicationBase app, string MeasNode)
            : base("TAParameterStateFactory")
        {
            // The data dictionary must hold a Hashtable under "PlatformDatabase". If that entry is
            // some other type, the `as` cast yields null and the next line throws. An entry in the
            // table that is not a double array makes the explicit array cast throw, so
            // construction fails before any parameter exists.
            var platformDB = data["PlatformDatabase"] as Hashtable;
            var preSelectSettleArrayUnExtended = (double[])platformDB["RbwSetTenPercent"];

            var rbwFlattopPlatformArrayUnExtended = (double[])platformDB["RbwFlattopTable"];
            var rbwFlattopPlatformArray = InfoBwUtils.ExtendSequenceForBBIQ(rbwFlattopPlatformArrayUnExtended, platformDB, CommonPPDSequence.sixPPD);
            var flattopRbwProvider = new ExplicitSequenceProvider(new ExplicitSequence<double>(rbwFlattopPlatformArray));
            #region Acquisition Parameters
            // An acquisition time already registered in the dictionary is reused, so this factory
            // adopts that same object instead of creating a second parameter with the same key.
            if (data.Contains("BTModeAcqTime"))
            {
                // If the entry exists but is not an ITimeParameter, `as` returns null and the
                // first property assignment below throws NullReferenceException.
                m_acquisitionTime = data["BTModeAcqTime"] as ITimeParameter;
            }
            else
            {
                // A new parameter starts with only its key; every other setting comes from the
                // shared block below.
                m_acquisitionTime = new TimeParameter();
                m_acquisitionTime.Key = "BTModeAcqTime";
            }

            // These settings are applied on both paths, so a reused parameter loses the
            // visibility, format and step providers it had before.
            m_acquisitionTime.CustomerVisible = true;
            m_acquisitionTime.DisabledErrorMessage = "";
            m_acquisitionTime.Enabled = true;

            m_acquisitionTime.FormatString = "{0:A4}s";
            m_acquisitionTime.FormattedValue = "3.0 ms";
            // Reasserting the key keeps both branches identical, even if a reused object carried a
            // different Key than its dictionary name.
            m_acquisitionTime.Key = "BTModeAcqTime";
            // Proportional steps: knob ticks change the value by 1% and step keys by 10%. From 3
            // ms one step-key press up gives 3 ms + 3 ms × 0.1 × 1 = 3.3 ms, and one press down
            // gives 2.7 ms.
            m_acquisitionTime.RpgProvider = new RelativeStepProvider(0.01);

            m_acquisitionTime.SaveRecallType = RegistryLocation.MeasureLocal;
            m_acquisitionTime.StepProvider = new RelativeStepProvider(0.1);

            m_centerOfAcquisition = new TimeParameter();
            m_centerOfAcquisition.CustomerVisible = false;
            // Snapshot at construction time: with an acquisition time of 3 ms the default center
            // would be 1.5 ms. Later acquisition time edits do not reach this default through this
            // code.
            m_centerOfAcquisition.DefaultValue = m_acquisitionTime.Value / 2.0;
            m_centerOfAcquisition.Key = "CenterOfAcquisition";
            m_centerOfAcquisition.SaveRecallType = RegistryLocation.MeasureLocal;
            m_centerOfAcquisition.Value = m_centerOfAcquisition.DefaultValue;

            m_demodTime = new TimeParameter();
            m_demodTime.CustomerVisible = false;
            // Same snapshot rule: the demodulation time defaults to the whole acquisition time as
            // it stands during construction.
            m_demodTime.DefaultValue = m_acquisitionTime.Value;
            m_demodTime.Key = "DemodTime";
            m_demodTime.SaveRecallType = RegistryLocation.MeasureLocal;
            m_demodTime.Value = m_demodTime.DefaultValue;

            m_demodSampleInterval = new TimeParameter();
            m_demodSampleInterval.CustomerVisible = false;
            // Zero default; no range, visibility change or SCPI command is given to this hidden
            // value here.
            m_demodSampleInterval.DefaultValue = 0.0;
            m_demodSampleInterval.Key = "DemodSampleInterval";
            m_demodSampleInterval.SaveRecallType = RegistryLocation.MeasureLocal;
            m_demodSampleInterval.Value = m_demodSampleInterval.DefaultValue;

            m_sampleInterval = new DoubleParameter();
            m_sampleInterval.Key = "SampleInterval";

            m_sampleInterval.FormatString = "{0:A5}";
            m_sampleInterval.FormattedValue = "1.0000 ";
            m_sampleInterval.MinValue = 0;

            // 1 / 15e6 s is about 66.67 ns per sample, a 15 MHz sample rate; MinValue 0 puts zero
            // inside the range.
            m_sampleInterval.DefaultValue = 1 / 15000000.0;
            m_sampleInterval.Value = 1 / 15000000.0;
            m_sampleInterval.SaveRecallType = RegistryLocation.MeasureLocal;

            #endregion

            #region Input Parameters
            // invisible Preamp  DGF 907740 - if preamp isn't available, then don't display the preamp option
            m_internalPreamp = new BooleanParameter();
            m_internalPreamp.Key = "Internal Preamp";
            m_internalPreamp.DefaultValue = false;
            m_internalPreamp.Value = m_internalPreamp.DefaultValue;
            m_internalPreamp.SaveRecallType = RegistryLocation.MeasureLocal;
            // SCPI registration is skipped when no internal preamp is present, so on such
            // instruments the command path is never bound to this parameter.
            if (IoUtils.InternalPreampAvailable)
            {
                SetScpiCommand(m_internalPreamp, ScpiStrings.SensPowRfGainStat);
            }

            // Defaults to BYP and is bound to the band command under the same availability check
            // as the on/off parameter above.
            m_internalPreampBand = new EnumParameter<PreampBand>(true);
            m_internalPreampBand.Key = "Internal Preamp Band";
            m_internalPreampBand.DefaultValue = PreampBand.BYP;
            m_internalPreampBand.Value = m_internalPreampBand.DefaultValue;
            m_internalPreampBand.SaveRecallType = RegistryLocation.MeasureLocal;
            if (IoUtils.InternalPreampAvailable)
            {
                SetScpiCommand(m_internalPreampBand, ScpiStrings.SensPowRfGainBand);
            }


            // Bluetooth TXA - Burst Synchronization Type
            m_BurstSyncType = new EnumParameter<BurstSyncType>(true);
            m_BurstSyncType.CustomerVisible = true;
            m_BurstSyncType.DisabledErrorMessage = "";
            m_BurstSyncType.Enabled = true;
            m_BurstSyncType.Key = "BurstSyncType";
            m_BurstSyncType.DefaultValue = BurstSyncType.Preamble;
            m_BurstSyncType.Value = BurstSyncType.Preamble;
            m_BurstSyncType.SaveRecallType = RegistryLocation.MeasureLocal;
            // The node is spliced in as given: MeasNode "TX" gives "[:SENSe]:TX:BSYNc".
            SetScpiCommand(m_BurstSyncType, "[:SENSe]:" + MeasNode + ":BSYNc", true, true);

            m_span = new FrequencyParameter();
            m_span.FormatString = "{0:A5}Hz";
            m_span.Key = "Span";
            m_span.DisplayName = SoftpanelResources.Span;
            m_span.FormattedValue = "3.000000 MHz";

            // Span is limited to 10 Hz..4 MHz, and the default sits at the 4 MHz upper limit.
            m_span.MaxValue = 4e6;
            m_span.MinValue = 10;
            // Step keys use ThreePPDStepProvider, while the knob uses FreqRpgProvider, built from
            // the data dictionary and application, at 48 ticks per revolution.
            m_span.StepProvider = new ThreePPDStepProvider();
            m_span.RpgProvider = new FreqRpgProvider(data, app);

            m_span.RpgTicksPerRevolution = 48;
            m_span.DefaultValue = 4e6;
            m_span.Value = m_span.DefaultValue;
            m_span.SaveRecallType = RegistryLocation.MeasureLocal;

            SetScpiCommand(m_span, "[:SENSe]:" + MeasNode + ":FREQuency:SPAN",
                           true, true);

            #endregion

            #region View1 - RF Envelope

            // Y Parameter
            m_YAutoScale_RF = new BooleanParameter();
            m_YAutoScale_RF.Key = "YAutoScale_RF";
            m_YAutoScale_RF.DisplayName = "Y Auto Scaling";
            m_YAutoScale_RF.DefaultValue = true;
            m_YAutoScale_RF.Value = m_YAutoScale_RF.DefaultValue;
            m_YAutoScale_RF.SaveRecallType = RegistryLocation.MeasureLocal;
            // Each view's Y group binds under DISPlay:<node>:VIEWn:WINDow1; with node TX this line
            // gives DISPlay:TX:VIEW1:WINDow1:TRACe:Y[:SCALe]:COUPle.
            SetScpiCommand(m_YAutoScale_RF, "DISPlay:" + MeasNode + ":VIEW1:WINDow1:TRACe:Y[:SCALe]:COUPle");

            m_refValue_RF = new AmplitudeParameter();
            m_refValue_RF.CustomerVisible = true;
            m_refValue_RF.DefaultValue = 0.0;
            m_refValue_RF.DisabledErrorMessage = "";
            m_refValue_RF.DisplayName = SoftpanelResources.RefValue;
            m_refValue_RF.Enabled = true;
            m_refValue_RF.FormatString = "{0:F2}dBm";
            m_refValue_RF.FormattedValue = "-30.00 dBm";
            m_refValue_RF.InternalUnit = AntennaAmplitudeUnit.dBm; 
            m_refValue_RF.Key = "ReferenceLevel_RF";
            // Range is -100..30 dBm with NaN rejected; stepping of the reference level is tied to
            // the RF scale per division through its key name.
            m_refValue_RF.MaxValue = 30.0;
            m_refValue_RF.MinValue = -100.0;
            m_refValue_RF.NanAllowed = false;
            // Knob ticks move by 0.1 × the current ScalePerDivision_RF value and step keys by 1.0
            // × that value. At 10 dB/div a tick moves 1 dB and a key press 10 dB. The key string
            // must match m_scalePerDiv_RF.Key exactly for the lookup in GetNextValue to reach that
            // parameter.
            m_refValue_RF.RpgProvider = new ReferenceLevelStepProvider(data, "ScalePerDivision_RF", 0.1);
            m_refValue_RF.RpgTicksPerRevolution = 24;
            m_refValue_RF.SaveRecallType = RegistryLocation.MeasureLocal;
            m_refValue_RF.StepProvider = new ReferenceLevelStepProvider(data, "ScalePerDivision_RF", 1.0);
            m_refValue_RF.Value = 0.0;
            SetScpiCommand(m_refValue_RF, "DISPlay:" + MeasNode + ":VIEW1:WINDow1:TRACe:Y[:SCALe]:RLEVel");

            m_scalePerDiv_RF = new RelativeAmplitudeParameter();
            m_scalePerDiv_RF.CustomerVisible = true;
            m_scalePerDiv_RF.DefaultValue = 10.0;
            m_scalePerDiv_RF.DisabledErrorMessage = "";
            m_scalePerDiv_RF.DisplayName = SoftpanelResources.ScalePerDiv;
            m_scalePerDiv_RF.Enabled = true;
            m_scalePerDiv_RF.FormatString = "{0:F1}dB";
            m_scalePerDiv_RF.FormattedValue = "20.0 dB";
            m_scalePerDiv_RF.Key = "ScalePerDivision_RF";
            // 0.1..30 dB per division. The knob follows ScalePerDivisionRpgProvider (0.1 dB steps
            // below 1 dB, whole-dB steps above), and step keys follow the L125 sequence.
            m_scalePerDiv_RF.MaxValue = 30.0;
            m_scalePerDiv_RF.MinValue = 0.1;
            m_scalePerDiv_RF.NanAllowed = false;
            m_scalePerDiv_RF.RpgProvider = new ScalePerDivisionRpgProvider();
            m_scalePerDiv_RF.RpgTicksPerRevolution = 24;
            m_scalePerDiv_RF.SaveRecallType = RegistryLocation.MeasureLocal;
            m_scalePerDiv_RF.StepProvider = new LegacyLogarithmicSequenceProvider(
                LegacyLogarithmicSequenceProvider<double>.L125);
            m_scalePerDiv_RF.Value = 10.0;
            SetScpiCommand(m_scalePerDiv_RF, "DISPlay:" + MeasNode + ":VIEW1:WINDow1:TRACe:Y[:SCALe]:PDIVision");

            m_refPosition_RF = new EnumParameter<YRefPosition>(true);
            // The RF envelope and FFT views place the reference at the bottom of the grid; the
            // demodulation view uses Center.
            m_refPosition_RF.DefaultValue = YRefPosition.Bottom;
            m_refPosition_RF.DisabledErrorMessage = "";
            m_refPosition_RF.DisplayName = SoftpanelResources.ReferencePosition;
            m_refPosition_RF.Enabled = true;
            m_refPosition_RF.Key = "YRefPosition_RF";
            m_refPosition_RF.SaveRecallType = RegistryLocation.MeasureLocal;
            m_refPosition_RF.Value = YRefPosition.Bottom;
            SetScpiCommand(m_refPosition_RF, "DISPlay:" + MeasNode + ":VIEW1:WINDow1:TRACe:Y[:SCALe]:RPOSition");
            #endregion

            #region View2 - Demod

            // Y Parameter
            m_DoYAutoScale_Demod = new BooleanParameter();
            // Only a key and a default are set here: no save/recall scope, display name or
            // visibility is assigned.
            m_DoYAutoScale_Demod.Key = "DoYAutoScale_Demod";
            m_DoYAutoScale_Demod.DefaultValue = false;
            m_DoYAutoScale_Demod.Value = m_DoYAutoScale_Demod.DefaultValue;

            m_YAutoScale_Demod = new BooleanParameter();
            m_YAutoScale_Demod.Key = "YAutoScale_Demod";
            m_YAutoScale_Demod.DisplayName = "Y Auto Scaling";
            m_YAutoScale_Demod.DefaultValue = true;
            m_YAutoScale_Demod.Value = m_YAutoScale_Demod.DefaultValue;
            m_YAutoScale_Demod.SaveRecallType = RegistryLocation.MeasureLocal;
            SetScpiCommand(m_YAutoScale_Demod, "DISPlay:" + MeasNode + ":VIEW2:WINDow1:TRACe:Y[:SCALe]:COUPle");

            // The demod Y axis is a frequency quantity, so its reference and scale are
            // FrequencyParameters in Hz rather than amplitudes.
            m_refValue_Demod = new FrequencyParameter();
            m_refValue_Demod.CustomerVisible = true;
            m_refValue_Demod.DefaultValue = 0.0;
            m_refValue_Demod.DisabledErrorMessage = "";
            m_refValue_Demod.DisplayName = SoftpanelResources.RefValue;
            m_refValue_Demod.Enabled = true;
            m_refValue_Demod.FormatString = "{0:A9}Hz";
            m_refValue_Demod.FormattedValue = "1.0 Hz";
            m_refValue_Demod.Key = "ReferenceLevel_Demod";
            // The range is ±1e10 Hz, and NanAllowed is not set, unlike the amplitude reference
            // values.
            m_refValue_Demod.MaxValue = 1e10;
            m_refValue_Demod.MinValue = -1e10;
            // Same relative stepping as the RF reference level, but keyed to
            // ScalePerDivision_Demod: at 50 kHz/div a knob tick moves 5 kHz and a step key 50 kHz.
            m_refValue_Demod.RpgProvider = new ReferenceLevelStepProvider(data, "ScalePerDivision_Demod", 0.1);
            m_refValue_Demod.RpgTicksPerRevolution = 24;
            m_refValue_Demod.SaveRecallType = RegistryLocation.MeasureLocal;
            m_refValue_Demod.StepProvider = new ReferenceLevelStepProvider(data, "ScalePerDivision_Demod", 1.0);
            m_refValue_Demod.Value = 0.0;
            SetScpiCommand(m_refValue_Demod, "DISPlay:" + MeasNode + ":VIEW2:WINDow1:TRACe:Y[:SCALe]:RLEVel");

            m_scalePerDiv_Demod = new FrequencyParameter();
            m_scalePerDiv_Demod.CustomerVisible = true;
            // Range is 1 Hz..1e10 Hz with a default of 50 kHz per division; the knob and step-key
            // providers are the same types used by the amplitude scales.
            m_scalePerDiv_Demod.DefaultValue = 50000.0;
            m_scalePerDiv_Demod.DisabledErrorMessage = "";
            m_scalePerDiv_Demod.DisplayName = SoftpanelResources.ScalePerDiv;
            m_scalePerDiv_Demod.Enabled = true;
            m_scalePerDiv_Demod.FormatString = "{0:A9}Hz";
            m_scalePerDiv_Demod.FormattedValue = "50.000 kHz";
            m_scalePerDiv_Demod.Key = "ScalePerDivision_Demod";
            m_scalePerDiv_Demod.MaxValue = 1e10;
            m_scalePerDiv_Demod.MinValue = 1.0;
            m_scalePerDiv_Demod.RpgProvider = new ScalePerDivisionRpgProvider();
            m_scalePerDiv_Demod.RpgTicksPerRevolution = 24;
            m_scalePerDiv_Demod.SaveRecallType = RegistryLocation.MeasureLocal;
            m_scalePerDiv_Demod.StepProvider = new LegacyLogarithmicSequenceProvider(
                LegacyLogarithmicSequenceProvider<double>.L125);
            m_scalePerDiv_Demod.Value = m_scalePerDiv_Demod.DefaultValue;
            SetScpiCommand(m_scalePerDiv_Demod, "DISPlay:" + MeasNode + ":VIEW2:WINDow1:TRACe:Y[:SCALe]:PDIVision");

            m_refPosition_Demod = new EnumParameter<YRefPosition>(true);
            // With a centred reference, the demod trace is laid out around the reference value in
            // the middle of the grid.
            m_refPosition_Demod.DefaultValue = YRefPosition.Center;
            m_refPosition_Demod.DisabledErrorMessage = "";
            m_refPosition_Demod.DisplayName = SoftpanelResources.ReferencePosition;
            m_refPosition_Demod.Enabled = true;
            m_refPosition_Demod.Key = "YRefPosition_Demod";
            m_refPosition_Demod.SaveRecallType = RegistryLocation.MeasureLocal;
            m_refPosition_Demod.Value = YRefPosition.Center;
            SetScpiCommand(m_refPosition_Demod, "DISPlay:" + MeasNode + ":VIEW2:WINDow1:TRACe:Y[:SCALe]:RPOSition");
            #endregion

            #region View3 - FFT

            // Y Parameter
            m_YAutoScale_FFT = new BooleanParameter();
            // The FFT Y group mirrors the RF envelope group under VIEW3, with its own keys so that
            // its reference steps follow its own scale.
            m_YAutoScale_FFT.Key = "YAutoScale_FFT";
            m_YAutoScale_FFT.DisplayName = "Y Auto Scaling";
            m_YAutoScale_FFT.DefaultValue = true;
            m_YAutoScale_FFT.Value = m_YAutoScale_FFT.DefaultValue;
            m_YAutoScale_FFT.SaveRecallType = RegistryLocation.MeasureLocal;
            SetScpiCommand(m_YAutoScale_FFT, "DISPlay:" + MeasNode + ":VIEW3:WINDow1:TRACe:Y[:SCALe]:COUPle");

            m_refValue_FFT = new AmplitudeParameter();
            m_refValue_FFT.CustomerVisible = true;
            m_refValue_FFT.DefaultValue = 0.0;
            m_refValue_FFT.DisabledErrorMessage = "";
            m_refValue_FFT.DisplayName = SoftpanelResources.RefValue;
            m_refValue_FFT.Enabled = true;
            m_refValue_FFT.FormatString = "{0:A4}dBm";
            m_refValue_FFT.FormattedValue = "-30 dBm";
            m_refValue_FFT.InternalUnit = AntennaAmplitudeUnit.dBm;
            m_refValue_FFT.Key = "ReferenceLevel_FFT";
            m_refValue_FFT.MaxValue = 30.0;
            m_refValue_FFT.MinValue = -100.0;
            m_refValue_FFT.NanAllowed = false;
            // Keyed to ScalePerDivision_FFT; at 10 dB/div a knob tick moves 1 dB and a step key 10
            // dB.
            m_refValue_FFT.RpgProvider = new ReferenceLevelStepProvider(data, "ScalePerDivision_FFT", 0.1);
            m_refValue_FFT.RpgTicksPerRevolution = 24;
            m_refValue_FFT.SaveRecallType = RegistryLocation.MeasureLocal;
            m_refValue_FFT.StepProvider = new ReferenceLevelStepProvider(data, "ScalePerDivision_FFT", 1.0);
            m_refValue_FFT.Value = m_refValue_FFT.DefaultValue;
            SetScpiCommand(m_refValue_FFT, "DISPlay:" + MeasNode + ":VIEW3:WINDow1:TRACe:Y[:SCALe]:RLEVel");

            m_scalePerDiv_FFT = new RelativeAmplitudeParameter();
            m_scalePerDiv_FFT.CustomerVisible = true;
            m_scalePerDiv_FFT.DefaultValue = 10.0;
            m_scalePerDiv_FFT.DisabledErrorMessage = "";
            m_scalePerDiv_FFT.DisplayName = SoftpanelResources.ScalePerDiv;
            m_scalePerDiv_FFT.Enabled = true;
            m_scalePerDiv_FFT.FormatString = "{0:F2}dB";
            m_scalePerDiv_FFT.FormattedValue = "20.00 dB";
            m_scalePerDiv_FFT.Key = "ScalePerDivision_FFT";
            m_scalePerDiv_FFT.MaxValue = 30.0;
            m_scalePerDiv_FFT.MinValue = 0.1;
            m_scalePerDiv_FFT.NanAllowed = false;
            m_scalePerDiv_FFT.RpgProvider = new ScalePerDivisionRpgProvider();
            m_scalePerDiv_FFT.RpgTicksPerRevolution = 24;
            m_scalePerDiv_FFT.SaveRecallType = RegistryLocation.MeasureLocal;
            m_scalePerDiv_FFT.StepProvider = new LegacyLogarithmicSequenceProvider(
                LegacyLogarithmicSequenceProvider<double>.L125);
            m_scalePerDiv_FFT.Value = m_scalePerDiv_FFT.DefaultValue;
            SetScpiCommand(m_scalePerDiv_FFT, "DISPlay:" + MeasNode + ":VIEW3:WINDow1:TRACe:Y[:SCALe]:PDIVision");

            m_refPosition_FFT = new EnumParameter<YRefPosition>(true);
            m_refPosition_FFT.DefaultValue = YRefPosition.Bottom;
            m_refPosition_FFT.DisabledErrorMessage = "";
            m_refPosition_FFT.DisplayName = SoftpanelResources.ReferencePosition;
            m_refPosition_FFT.Enabled = true;
            m_refPosition_FFT.Key = "YRefPosition_FFT";
            m_refPosition_FFT.SaveRecallType = RegistryLocation.MeasureLocal;
            m_refPosition_FFT.Value = YRefPosition.Bottom;
            SetScpiCommand(m_refPosition_FFT, "DISPlay:" + MeasNode + ":VIEW3:WINDow1:TRACe:Y[:SCALe]:RPOSition");
            #endregion

            #region View4 - IQ Constellation

            // Hidden IQ constellation scale: only key, unit and a 0.1 default are set, with no
            // SCPI command or save/recall scope.
            m_yScalePerDivisionIQ = new AmplitudeParameter();
            m_yScalePerDivisionIQ.Key = "YScalePerDivisionIQ";
            m_yScalePerDivisionIQ.InternalUnit = AntennaAmplitudeUnit.LinearVoltagePeak; // ADS internal amp value - non-optioned.
            m_yScalePerDivisionIQ.DefaultValue = 0.1;
            m_yScalePerDivisionIQ.Value = m_yScalePerDivisionIQ.DefaultValue;

            #endregion

            #region ViewSelect Parameter

            // Defaults to Quad and is registered under VIEW1[:SELect] with the measurement node.
            m_ViewSelect = new EnumParameter<ViewSelect>(true);
            m_ViewSelect.CustomerVisible = true;
            m_ViewSelect.DefaultValue = ViewSelect.Quad;
            m_ViewSelect.DisabledErrorMessage = "";
            m_ViewSelect.DisplayName = "View Select";
            m_ViewSelect.Enabled = true;
            m_ViewSelect.Key = "ViewSelect";
            m_ViewSelect.SaveRecallType = RegistryLocation.MeasureLocal;
            m_ViewSelect.Value = ViewSelect.Quad;
            SetScpiCommand(m_ViewSelect, ":DISPlay:" + MeasNode + ":VIEW1[:SELect]", true, true);

            // Limited to 1..5 with default 1; no save/recall scope is assigned, unlike ViewSelect.
            m_ViewSelectNum = new IntParameter();
            m_ViewSelectNum.Key = "ViewSelectNum";
            m_ViewSelectNum.DefaultValue = 1;
            m_ViewSelectNum.MinValue = 1;
            m_ViewSelectNum.MaxValue = 5;
            m_ViewSelectNum.Value = 1;
            SetScpiCommand(m_ViewSelectNum, "DISPlay:" + MeasNode + ":VIEW1:NSELect");

            #endregion

            #region View2-View-demodulation time axis parameter

            // Demod: X-axis demod time parameters.
            m_XReferenceValue_Demod = new TimeParameter();
            // Demod X (time) axis group. Its SCPI paths use the fixed TX node rather than
            // MeasNode, so they do not change with the node name passed in.
            m_XReferenceValue_Demod.CustomerVisible = true;
            m_XReferenceValue_Demod.DefaultValue = 0;
            m_XReferenceValue_Demod.DisplayName = TaResources.XRefValueAF;
            m_XReferenceValue_Demod.Enabled = true;
            m_XReferenceValue_Demod.FormattedValue = "5.0 us";
            // Accuracy is seven fixed digits, and the reference time range is 0..100 s.
            m_XReferenceValue_Demod.Accuracy = AccuracyFactory.Fixed(7);
            m_XReferenceValue_Demod.Key = "XReferenceValue_Demod";
            m_XReferenceValue_Demod.MaxValue = 100.0;
            m_XReferenceValue_Demod.MinValue = 0.0;
            m_XReferenceValue_Demod.NanAllowed = false;
            // The keyed form reads XScalePerDivision_Demod from this factory's own DataDictionary,
            // not from the data argument. With 70 µs per division, a knob tick moves the reference
            // by 7 µs and a step key by 70 µs.
            m_XReferenceValue_Demod.RpgProvider = new RelativeStepProvider(0.1, "XScalePerDivision_Demod", this.DataDictionary);
            m_XReferenceValue_Demod.RpgTicksPerRevolution = 48;
            m_XReferenceValue_Demod.SaveRecallType = RegistryLocation.MeasureLocal;
            m_XReferenceValue_Demod.StepProvider = new RelativeStepProvider(1.0, "XScalePerDivision_Demod", this.DataDictionary);
            m_XReferenceValue_Demod.Value = 0;
            m_XReferenceValue_Demod.SaveRecallType = RegistryLocation.MeasureLocal;
            SetScpiCommand(m_XReferenceValue_Demod, ":DISPlay:TX:VIEW2:WINDow1:TRACe:X[:SCALe]:RLEVel", true, true);

            m_XScalePerDiv_Demod = new TimeParameter();
            m_XScalePerDiv_Demod.CustomerVisible = true;
            // DefaultValue is 300 µs, while the current value below starts at 70 µs; the range is
            // 1 µs..100 s.
            m_XScalePerDiv_Demod.DefaultValue = 0.0003;
            m_XScalePerDiv_Demod.DisplayName = TaResources.XScalePerDivAF;
            m_XScalePerDiv_Demod.Enabled = true;
            m_XScalePerDiv_Demod.FormattedValue = "5.0 us";
            m_XScalePerDiv_Demod.Accuracy = AccuracyFactory.Fixed(7);
            m_XScalePerDiv_Demod.Key = "XScalePerDivision_Demod";
            m_XScalePerDiv_Demod.MaxValue = 100.0;
            m_XScalePerDiv_Demod.MinValue = 1e-6;
            m_XScalePerDiv_Demod.NanAllowed = false;
            // Proportional steps without a reference key: a knob tick changes the value by 5% and
            // a key press by 10%, so from 70 µs one key press up gives 77 µs.
            m_XScalePerDiv_Demod.RpgProvider = new RelativeStepProvider(0.05);
            m_XScalePerDiv_Demod.SaveRecallType = RegistryLocation.MeasureLocal;
            m_XScalePerDiv_Demod.StepProvider = new RelativeStepProvider(0.1);
            m_XScalePerDiv_Demod.Value = 7e-5;
            m_XScalePerDiv_Demod.SaveRecallType = RegistryLocation.MeasureLocal;
            SetScpiCommand(m_XScalePerDiv_Demod, ":DISPlay:TX:VIEW2:WINDow1:TRACe:X[:SCALe]:PDIVision");

            // Members are listed explicitly here, each with a display name, a SCPI mnemonic (LEFT,
            // CENTer, RIGHt) and an index from 0 to 2.
            m_XRefPosition_Demod = new EnumParameter<XRefPosition>(false);
            m_XRefPosition_Demod.Key = "XRefPosition_Demod";
            m_XRefPosition_Demod.DisplayName = "X Ref Position";
            m_XRefPosition_Demod.Members.Add(new EnumMemberInfo(XRefPosition.Left, "Left", "LEFT", 0, true, true));
            m_XRefPosition_Demod.Members.Add(new EnumMemberInfo(XRefPosition.Center, "Center", "CENTer", 1, true, true));
            m_XRefPosition_Demod.Members.Add(new EnumMemberInfo(XRefPosition.Right, "Right", "RIGHt", 2, true, true));
            m_XRefPosition_Demod.DefaultValue = XRefPosition.Left;
            m_XRefPosition_Demod.Value = m_XRefPosition_Demod.DefaultValue;
            m_XRefPosition_Demod.SaveRecallType = RegistryLocation.MeasureLocal;
            SetScpiCommand(m_XRefPosition_Demod, ":DISPlay:TX:VIEW2:WINDow1:TRACe:X[:SCALe]:RPOSition");
            m_XAutoScale_Demod = new BooleanParameter();
            m_XAutoScale_Demod.Key = "XAutoScale_Demod";
            m_XAutoScale_Demod.DisplayName = "X Auto Scaling";
            m_XAutoScale_Demod.DefaultValue = true;
            m_XAutoScale_Demod.Value = true; //demod view x scale is always based on auto scale
            m_XAutoScale_Demod.SaveRecallType = RegistryLocation.MeasureLocal;
            SetScpiCommand(m_XAutoScale_Demod, ":DISPlay:TX:VIEW2:WINDow1:TRACe:X[:SCALe]:COUPle");

            #endregion

            #region View1-view-Rf Envelop time axis parameter
            // The RF envelope X group mirrors the demod X group under VIEW1, with the same ranges,
            // defaults and fixed TX node; its reference steps follow XScalePerDivision_RF.
            m_XReferenceValue_RF = new TimeParameter();
            m_XReferenceValue_RF.CustomerVisible = true;
            m_XReferenceValue_RF.DefaultValue = 0;
            m_XReferenceValue_RF.DisplayName = TaResources.XRefValueAF;
            m_XReferenceValue_RF.Enabled = true;
            m_XReferenceValue_RF.FormattedValue = "5.0 us";
            m_XReferenceValue_RF.Accuracy = AccuracyFactory.Fixed(7);
            m_XReferenceValue_RF.Key = "XReferenceValue_RF";
            m_XReferenceValue_RF.MinValue = 0.0;
            m_XReferenceValue_RF.MaxValue = 100.0;
            m_XReferenceValue_RF.NanAllowed = false;
            m_XReferenceValue_RF.RpgProvider = new RelativeStepProvider(0.1, "XScalePerDivision_RF", this.DataDictionary);
            m_XReferenceValue_RF.RpgTicksPerRevolution = 48;
            m_XReferenceValue_RF.SaveRecallType = RegistryLocation.MeasureLocal;
            m_XReferenceValue_RF.StepProvider = new RelativeStepProvider(1.0, "XScalePerDivision_RF", this.DataDictionary);
            m_XReferenceValue_RF.Value = 0;
            m_XReferenceValue_RF.SaveRecallType = RegistryLocation.MeasureLocal;
            SetScpiCommand(m_XReferenceValue_RF, ":DISPlay:TX:VIEW1:WINDow1:TRACe:X[:SCALe]:RLEVel", true, true);

            m_XScalePerDiv_RF = new TimeParameter();
            m_XScalePerDiv_RF.CustomerVisible = true;
            m_XScalePerDiv_RF.DefaultValue = 0.0003;
            m_XScalePerDiv_RF.DisplayName = TaResources.XScalePerDivAF;
            m_XScalePerDiv_RF.Enabled = true;
            m_XScalePerDiv_RF.FormattedValue = "5.0 us";
            m_XScalePerDiv_RF.Accuracy = AccuracyFactory.Fixed(7);
            m_XScalePerDiv_RF.Key = "XScalePerDivision_RF";
            m_XScalePerDiv_RF.MinValue = 1e-6;
            m_XScalePerDiv_RF.MaxValue = 100.0;
            m_XScalePerDiv_RF.NanAllowed = false;
            m_XScalePerDiv_RF.RpgProvider = new RelativeStepProvider(0.05);
            m_XScalePerDiv_RF.SaveRecallType = RegistryLocation.MeasureLocal;
            m_XScalePerDiv_RF.StepProvider = new RelativeStepProvider(0.1);
            m_XScalePerDiv_RF.Value = 7e-5;
            m_XScalePerDiv_RF.SaveRecallType = RegistryLocation.MeasureLocal;
            SetScpiCommand(m_XScalePerDiv_RF, ":DISPlay:TX:VIEW1:WINDow1:TRACe:X[:SCALe]:PDIVision");

            m_XRefPosition_RF = new EnumParameter<XRefPosition>(false);
            m_XRefPosition_RF.Key = "XRefPosition_RF";
            m_XRefPosition_RF.DisplayName = "X Ref Position";
            m_XRefPosition_RF.Members.Add(new EnumMemberInfo(XRefPosition.Left, "Left", "LEFT", 0, true, true));
            m_XRefPosition_RF.Members.Add(new EnumMemberInfo(XRefPosition.Center, "Center", "CENTer", 1, true, true));
            m_XRefPosition_RF.Members.Add(new EnumMemberInfo(XRefPosition.Right, "Right", "RIGHt", 2, true, true));
            m_XRefPosition_RF.DefaultValue = XRefPosition.Left;
            m_XRefPosition_RF.Value = m_XRefPosition_RF.DefaultValue;
            m_XRefPosition_RF.SaveRecallType = RegistryLocation.MeasureLocal;
            SetScpiCommand(m_XRefPosition_RF, ":DISPlay:TX:VIEW1:WINDow1:TRACe:X[:SCALe]:RPOSition");
            m_XAutoScale_RF = new BooleanParameter();
            m_XAutoScale_RF.Key = "XAutoScale_RF";
            m_XAutoScale_RF.DisplayName = "X Auto Scaling";
            m_XAutoScale_RF.DefaultValue = true;
            m_XAutoScale_RF.Value = true; //rf envelop view x scale is always based on auto scale
            m_XAutoScale_RF.SaveRecallType = RegistryLocation.MeasureLocal;
            SetScpiCommand(m_XAutoScale_RF, ":DISPlay:TX:VIEW1:WINDow1:TRACe:X[:SCALe]:COUPle");

            #endregion

            // BT Hold result type
            m_HoldResultType = new EnumParameter<HoldResultType>(true);
            // Hold result type is visible and enabled, and defaults to OFF.
            m_HoldResultType.CustomerVisible = true;
            m_HoldResultType.DisabledErrorMessage = "";
            m_HoldResultType.Enabled = true;
            m_HoldResultType.Key = "HoldResultType";
            m_HoldResultType.DefaultValue = HoldResultType.OFF;
            m_HoldResultType.Value = HoldResultType.OFF;
            m_HoldResultType.SaveRecallType = RegistryLocation.MeasureLocal;
            // Registered under CALCulate with an alias under SENSe, so both command trees address
            // this one parameter.
            SetScpiCommand(m_HoldResultType, "CALCulate:" + MeasNode + ":HRESult", true, true);
            SetScpiCommandAlias(m_HoldResultType, "[:SENSe]:" + MeasNode + ":HRESult", true, true);

            m_MarkerTraceArray = new IntParameterArray();
            m_MarkerTraceArray.Key = "MarkerTraceNum";
            // The loop bound repeats the size 12; changing one without the other would leave
            // elements unconfigured or index past the array.
            m_MarkerTraceArray.Size = 12;    //DPSK and GFSK Trace number
            for (int i = 0; i < 12; i++)
            {
                // Each element gets a culture-invariant key "0".."11", range 1..3 and default 1,
                // and is set to allow reentrant calls.
                m_MarkerTraceArray[i].Key = i.ToString(CultureInfo.InvariantCulture);
                m_MarkerTraceArray[i].MinValue = 1;
                m_MarkerTraceArray[i].MaxValue = 3;
                m_MarkerTraceArray[i].DefaultValue = 1;
                m_MarkerTraceArray[i].Value = m_MarkerTraceArray[i].DefaultValue;
                m_MarkerTraceArray[i].AllowReentrantCalls = true;
            }

            // Values are percentages shown with a "%" suffix. Start markers span 0..99 and stop
            // markers 1..100. Defaults are 20 and 80, while Value starts at 0. Nothing in this
            // constructor keeps a start below its stop.
            m_OutputPowerStartMarker = new DoubleParameter();
            m_OutputPowerStartMarker.Key = "OutputPowerStartMarker";
            m_OutputPowerStartMarker.DisplayName = "Output Power Start Marker";
            m_OutputPowerStartMarker.FormattedValueSuffix = "%";
            m_OutputPowerStartMarker.FormatString = "{0:A2}";
            m_OutputPowerStartMarker.FormattedValue = "1.0";
            m_OutputPowerStartMarker.MinValue = 0;
            m_OutputPowerStartMarker.MaxValue = 99;
            m_OutputPowerStartMarker.DefaultValue = 20.0;
            m_OutputPowerStartMarker.Value = 0;
            m_OutputPowerStartMarker.SaveRecallType = RegistryLocation.MeasureLocal;
            SetScpiCommand(
                m_OutputPowerStartMarker,
                "[:SENSe]:" + MeasNode + ":OPOWer:MARKer:STARt", true, true);

            // Same layout as the start marker, but for the stop edge, with range 1..100 and
            // default 80.
            m_OutputPowerStopMarker = new DoubleParameter();
            m_OutputPowerStopMarker.Key = "OutputPowerStopMarker";
            m_OutputPowerStopMarker.DisplayName = "Output Power Stop Marker";
            m_OutputPowerStopMarker.FormattedValueSuffix = "%";
            m_OutputPowerStopMarker.FormatString = "{0:A2}";
            m_OutputPowerStopMarker.FormattedValue = "1.0";
            m_OutputPowerStopMarker.MinValue = 1;
            m_OutputPowerStopMarker.MaxValue = 100;
            m_OutputPowerStopMarker.DefaultValue = 80.0;
            m_OutputPowerStopMarker.Value = 0;
            m_OutputPowerStopMarker.SaveRecallType = RegistryLocation.MeasureLocal;
            SetScpiCommand(
                m_OutputPowerStopMarker,
                "[:SENSe]:" + MeasNode + ":OPOWer:MARKer:Stop", true, true);

            // The GFSK pair repeats the output-power pair's ranges and defaults under the GFSK
            // subtree.
            m_GFSKStartMarker = new DoubleParameter();
            m_GFSKStartMarker.Key = "GFSKStartMarker";
            m_GFSKStartMarker.DisplayName = "GFSK Start Marker";
            m_GFSKStartMarker.FormattedValueSuffix = "%";
            m_GFSKStartMarker.FormatString = "{0:A2}";
            m_GFSKStartMarker.FormattedValue = "1.0";
            m_GFSKStartMarker.MinValue = 0;
            m_GFSKStartMarker.MaxValue = 99;
            m_GFSKStartMarker.DefaultValue = 20.0;
            m_GFSKStartMarker.Value = 0;
            m_GFSKStartMarker.SaveRecallType = RegistryLocation.MeasureLocal;
            SetScpiCommand(
                m_GFSKStartMarker,
                "[:SENSe]:" + MeasNode + ":GFSK:MARKer:STARt", true, true);

            m_GFSKStopMarker = new DoubleParameter();
            m_GFSKStopMarker.Key = "GFSKStopMarker";
            m_GFSKStopMarker.DisplayName = "GFSK Stop Marker";
            m_GFSKStopMarker.FormattedValueSuffix = "%";
            m_GFSKStopMarker.FormatString = "{0:A2}";
            m_GFSKStopMarker.FormattedValue = "1.0";
            m_GFSKStopMarker.MinValue = 1;
            m_GFSKStopMarker.MaxValue = 100;
            m_GFSKStopMarker.DefaultValue = 80.0;
            m_GFSKStopMarker.Value = 0;
            m_GFSKStopMarker.SaveRecallType = RegistryLocation.MeasureLocal;
            SetScpiCommand(
                m_GFSKStopMarker,
                "[:SENSe]:" + MeasNode + ":GFSK:MARKer:Stop", true, true);

            // The DPSK pair repeats the same ranges and defaults under the DPSK subtree.
            m_DPSKStartMarker = new DoubleParameter();
            m_DPSKStartMarker.Key = "DPSKStartMarker";
            m_DPSKStartMarker.DisplayName = "DPSK Start Marker";
            m_DPSKStartMarker.FormattedValueSuffix = "%";
            m_DPSKStartMarker.FormatString = "{0:A2}";
            m_DPSKStartMarker.FormattedValue = "1.0";
            m_DPSKStartMarker.MinValue = 0;
            m_DPSKStartMarker.MaxValue = 99;
            m_DPSKStartMarker.DefaultValue = 20.0;
            m_DPSKStartMarker.Value = 0;
            m_DPSKStartMarker.SaveRecallType = RegistryLocation.MeasureLocal;
            SetScpiCommand(
                m_DPSKStartMarker,
                "[:SENSe]:" + MeasNode + ":DPSK:MARKer:STARt", true, true);

            m_DPSKStopMarker = new DoubleParameter();
            m_DPSKStopMarker.Key = "DPSKStopMarker";
            m_DPSKStopMarker.DisplayName = "DPSK Stop Marker";
            m_DPSKStopMarker.FormattedValueSuffix = "%";
            m_DPSKStopMarker.FormatString = "{0:A2}";
            m_DPSKStopMarker.FormattedValue = "1.0";
            m_DPSKStopMarker.MinValue = 1;
            m_DPSKStopMarker.MaxValue = 100;
            m_DPSKStopMarker.DefaultValue = 80.0;
            m_DPSKStopMarker.Value = 0;
            m_DPSKStopMarker.SaveRecallType = RegistryLocation.MeasureLocal;
            SetScpiCommand(
                m_DPSKStopMarker,
                "[:SENSe]:" + MeasNode + ":DPSK:MARKer:Stop", true, true);

            // BT hidden SCPI command for setting packet type
            m_UIPacketType = new EnumParameter<PacketTypeEnum>(true);
            // Hidden packet-type setting with default UNKNOWN_PACKET; code that looks it up by key
            // must use "UIacketType" exactly as written.
            m_UIPacketType.CustomerVisible = false;
            m_UIPacketType.DisabledErrorMessage = "";
            m_UIPacketType.Enabled = true;
            m_UIPacketType.Key = "UIacketType";
            m_UIPacketType.DefaultValue = PacketTypeEnum.UNKNOWN_PACKET;
            m_UIPacketType.Value = m_UIPacketType.DefaultValue;
            m_UIPacketType.SaveRecallType = RegistryLocation.MeasureLocal;
            SetScpiCommand(m_UIPacketType, "[:SENSe]:" + MeasNode + ":PACKet:TYPE", true, true);

            // BT hidden SCPI command for setting auto detection
            m_PacketTypeDetectAuto = new BooleanParameter();
            // Auto detection of the packet type defaults to on and is bound to PACKet:AUTO.
            m_PacketTypeDetectAuto.Key = "PacketTypeDetectAuto";
            m_PacketTypeDetectAuto.DefaultValue = true;
            m_PacketTypeDetectAuto.Value = m_PacketTypeDetectAuto.DefaultValue;
            m_PacketTypeDetectAuto.SaveRecallType = RegistryLocation.MeasureLocal;
            SetScpiCommand(m_PacketTypeDetectAuto, "[:SENSe]:" + MeasNode + ":PACKet:AUTO", true, true);

            // BT hidden SCPI command for AverageType
            m_AverageType = new EnumParameter<Averaging.AverageType>(true);
            m_AverageType.CustomerVisible = false;
            m_AverageType.DisabledErrorMessage = "";
            m_AverageType.Enabled = true;
            m_AverageType.Key = "AverageType";
            m_AverageType.DefaultValue = Averaging.AverageType.Scalar;
            m_AverageType.Value = m_AverageType.DefaultValue;
            m_AverageType.SaveRecallType = RegistryLocation.MeasureLocal;
            // Four averaging types are disabled in the member list, so only the remaining members
            // of Averaging.AverageType stay selectable; the default Scalar is not among the
            // disabled ones.
            m_AverageType.GetEnumMemberInfo(Averaging.AverageType.Rms).Enabled = false;
            m_AverageType.GetEnumMemberInfo(Averaging.AverageType.AbsScalar).Enabled = false;
            m_AverageType.GetEnumMemberInfo(Averaging.AverageType.AbsMin).Enabled = false;
            m_AverageType.GetEnumMemberInfo(Averaging.AverageType.AbsMax).Enabled = false;
            SetScpiCommand(m_AverageType, "[:SENSe]:" + MeasNode + ":AVERage:TYPE", true, true);

            // BlueToothPNSequenceLength
            m_BlueToothPNSequenceLength = new IntParameter();
            m_BlueToothPNSequenceLength.CustomerVisible = true;
            // PN length has a minimum of 9 and no maximum here; it defaults to 9.
            m_BlueToothPNSequenceLength.DefaultValue = 9;
            m_BlueToothPNSequenceLength.DisabledErrorMessage = "";
            m_BlueToothPNSequenceLength.DisplayName = "PN Length";
            m_BlueToothPNSequenceLength.Enabled = true;
            m_BlueToothPNSequenceLength.Key = "BlueToothPNSequenceLength";
            m_BlueToothPNSequenceLength.MinValue = 9;
            m_BlueToothPNSequenceLength.SaveRecallType = RegistryLocation.MeasureLocal;
            m_BlueToothPNSequenceLength.Value = m_BlueToothPNSequenceLength.DefaultValue;
            SetScpiCommand(m_BlueToothPNSequenceLength, "[:SENSe]:" + MeasNode + ":PNSLength", true, true);

            // BlueToothSearchDesiredPattern
            m_BlueToothSearchDesiredPattern = new BooleanParameter();
            // Defaults to true, with no display name or visibility set here.
            m_BlueToothSearchDesiredPattern.Key = "BlueToothSearchDesiredPattern";
            m_BlueToothSearchDesiredPattern.DefaultValue = true;
            m_BlueToothSearchDesiredPattern.Value = m_BlueToothSearchDesiredPattern.DefaultValue;
            m_BlueToothSearchDesiredPattern.SaveRecallType = RegistryLocation.MeasureLocal;
            SetScpiCommand(m_BlueToothSearchDesiredPattern, "[:SENSe]:" + MeasNode + ":SPATtern", true, true);

            // Iteration number of tpms test in AML
            m_Iterationnumber = new IntParameter();
            // Minimum 1 with no upper limit set here; defaults to 1.
            m_Iterationnumber.CustomerVisible = true;
            m_Iterationnumber.DefaultValue = 1;
            m_Iterationnumber.DisabledErrorMessage = "";
            m_Iterationnumber.DisplayName = "Iteration number";
            m_Iterationnumber.Enabled = true;
            m_Iterationnumber.Key = "Iterationnumber";
            m_Iterationnumber.MinValue = 1;
            m_Iterationnumber.SaveRecallType = RegistryLocation.MeasureLocal;
            m_Iterationnumber.Value = m_Iterationnumber.DefaultValue;
            SetScpiCommand(m_Iterationnumber, "[:SENSe]:" + MeasNode + ":INUMber", true, true);

            // Set WPF SCPIs.
            if (EnumUtils.CurrentUiType == UiType.WPF)
            {
                // Runs last, after every VIEW-based registration, so under WPF the display axis
                // parameters are given WINDowN paths after their VIEW paths. On other UI types
                // only the VIEW paths are registered.
                SetScpiCommandsWpf(MeasNode);
            }
        }

        /// <summary>
        /// WPF-only registration for the three Y groups and two X groups. Window N stands for view
        /// N (RF envelope 1, demod 2, FFT 3), and the VIEW level is dropped. ViewSelect, markers
        /// and other non-display parameters keep their constructor bindings. The fields must
        /// already be assigned, which is why the constructor calls this at its end.
        /// </summary>
        private void SetScpiCommandsWpf(string MeasNode)
        {

            #region View1 -RF Envelop

            // Y Parameter
            SetScpiCommand(m_YAutoScale_RF, "DISPlay:" + MeasNode + ":WINDow1:TRACe:Y[:SCALe]:COUPle");
            SetScpiCommand(m_refValue_RF, "DISPlay:" + MeasNode + ":WINDow1:TRACe:Y[:SCALe]:RLEVel");
            SetScpiCommand(m_scalePerDiv_RF, "DISPlay:" + MeasNode + ":WINDow1:TRACe:Y[:SCALe]:PDIVision");
            SetScpiCommand(m_refPosition_RF, "DISPlay:" + MeasNode + ":WINDow1:TRACe:Y[:SCALe]:RPOSition");
            #endregion

            #region View2 -Demod

            // Y Parameter
            SetScpiCommand(m_YAutoScale_Demod, "DISPlay:" + MeasNode + ":WINDow2:TRACe:Y[:SCALe]:COUPle");
            SetScpiCommand(m_refValue_Demod, "DISPlay:" + MeasNode + ":WINDow2:TRACe:Y[:SCALe]:RLEVel");
            SetScpiCommand(m_scalePerDiv_Demod, "DISPlay:" + MeasNode + ":WINDow2:TRACe:Y[:SCALe]:PDIVision");
            SetScpiCommand(m_refPosition_Demod, "DISPlay:" + MeasNode + ":WINDow2:TRACe:Y[:SCALe]:RPOSition");
            #endregion

            #region View3 - FFT

            // Y Parameter
            SetScpiCommand(m_YAutoScale_FFT, "DISPlay:" + MeasNode + ":WINDow3:TRACe:Y[:SCALe]:COUPle");
            SetScpiCommand(m_refValue_FFT, "DISPlay:" + MeasNode + ":WINDow3:TRACe:Y[:SCALe]:RLEVel");
            SetScpiCommand(m_scalePerDiv_FFT, "DISPlay:" + MeasNode + ":WINDow3:TRACe:Y[:SCALe]:PDIVision");
            SetScpiCommand(m_refPosition_FFT, "DISPlay:" + MeasNode + ":WINDow3:TRACe:Y[:SCALe]:RPOSition");
            #endregion

            #region View1-view-Rf Envelop time axis parameter

            // The X axis paths keep the fixed TX node, as in the constructor.
            SetScpiCommand(
                m_XAutoScale_RF,
                ":DISPlay:TX:WINDow1:TRACe:X[:SCALe]:COUPle");
            SetScpiCommand(
                m_XReferenceValue_RF,
                ":DISPlay:TX:WINDow1:TRACe:X[:SCALe]:RLEVel", true, true);
            SetScpiCommand(
                m_XScalePerDiv_RF,
                ":DISPlay:TX:WINDow1:TRACe:X[:SCALe]:PDIVision");
            SetScpiCommand(
                m_XRefPosition_RF,
                ":DISPlay:TX:WINDow1:TRACe:X[:SCALe]:RPOSition");
            #endregion

            #region View2-view-demodulation time axis parameter
            SetScpiCommand(
                m_XAutoScale_Demod,
                ":DISPlay:TX:WINDow2:TRACe:X[:SCALe]:COUPle");
            SetScpiCommand(
                m_XReferenceValue_Demod,
                ":DISPlay:TX:WINDow2:TRACe:X[:SCALe]:RLEVel", true, true);
            SetScpiCommand(
                m_XScalePerDiv_Demod,
                ":DISPlay:TX:WINDow2:TRACe:X[:SCALe]:PDIVision");
            SetScpiCommand(
                m_XRefPosition_Demod,
                ":DISPlay:TX:WINDow2:TRACe:X[:SCALe]:RPOSition");
            #endregion
        }

        #endregion

        #region ReferenceLevelStepProvider

        /// <summary>
        /// Help class for step-provider used by RefValue
        /// </summary>
        public class ReferenceLevelStepProvider : INumericStepProvider
        {
            /// <summary>
            /// The dictionary is queried on every step rather than holding the parameter, so each
            /// step uses the scale per division current at that moment.
            /// </summary>
            private IDataDictionary m_data;
            /// <summary>
            /// In this file 0.1 is passed for knob providers and 1.0 for step keys.
            /// </summary>
            private double m_multiplier;
            private string m_scalePerDivisionKey;

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="data">Data dictionary used to look up ScalePerDivision needed for multiplication</param>
            /// <param name="scalePerDivisionKey">ScalePerDivisionKey</param>
            /// <param name="multiplier">multiplier</param>
            public ReferenceLevelStepProvider(IDataDictionary data, string scalePerDivisionKey, double multiplier)
            {
                this.m_data = data;
                this.m_scalePerDivisionKey = scalePerDivisionKey;
                this.m_multiplier = multiplier;
            }

            #region IStepProvider Members

            /// <summary>
            /// Implementation of specialized step provider used by RefValue to be "relative", i.e. based on value of
            /// ScalePerDiv parameter
            /// </summary>
            /// <param name="curValue">Current value</param>
            /// <param name="count">count</param>
            /// <returns>new value</returns>
            public double GetNextValue(double curValue, int count)
            {
                // NaN passes through unchanged, so no step arithmetic runs on an unset value.
                if (double.IsNaN(curValue))
                {
                    return curValue;
                }

                // The scale value is read through IDataObject and unboxed as double; a parameter
                // whose Value is not a boxed double makes this cast throw InvalidCastException.
                IParameter pdivParam = this.m_data.SafeGet<IParameter>(m_scalePerDivisionKey);
                double stepSize = this.m_multiplier * (double)((IDataObject)pdivParam).Value;
                // The floor keeps steps from vanishing: with 0.5 dB/div and multiplier 0.1, the
                // raw step 0.05 is raised to 0.1.
                if (stepSize < 0.1)
                {
                    stepSize = 0.1;
                }

                // No clamping happens here: at -20 dBm with 10 dB/div and multiplier 0.1, count -3
                // gives -20 + (-3 × 1) = -23 dBm.
                return curValue + (count * stepSize);
            }

            #endregion
        }
        #endregion

        #region Scale per division rpg provider

        /// <summary>
        /// Scale per division rotary pulse generator provider.
        /// </summary>
        public class ScalePerDivisionRpgProvider : INumericStepProvider
        {
            /// <summary>
            /// Get next value.
            /// </summary>
            /// <param name="curVal">Current value.</param>
            /// <param name="stepCount">Step count.</param>
            /// <returns>Next value.</returns>
            public double GetNextValue(double curVal, int stepCount)
            {
                // Positive counts move up; zero and negative counts take the lower branch.
                if (stepCount > 0)
                {
                    if (curVal < 1.0)
                    {
                        // Round(10 × (1 - curVal)) is the number of 0.1 steps left before 1.0.
                        // From 0.7 that is 3, so two ticks give 0.9.
                        if (Math.Round(10.0 * (1.0 - curVal)) >= stepCount)
                        {
                            return curVal + 0.1 * stepCount;
                        }

                        // When the count overshoots 1.0, the remaining steps become whole units:
                        // from 0.7 with five ticks, 5 + 1 - 3 = 3, i.e. 0.8, 0.9, 1.0, 2, 3.
                        return (double)stepCount + 1.0 - Math.Round(10.0 * (1.0 - curVal));
                    }

                    // At or above 1 the fraction is dropped before adding, so 2.5 with one tick
                    // gives 3.
                    return Math.Floor(curVal) + stepCount;
                }

                // Going down from above 1 uses whole steps from the ceiling. A zero count lands
                // here too, so 2.5 with count 0 returns 3.
                if (curVal > 1.0)
                {
                    // The result stays whole while it is positive: 3 with -2 gives 1.
                    if (Math.Ceiling(curVal) + stepCount > 0.0)
                    {
                        return Math.Ceiling(curVal) + (double)stepCount;
                    }

                    // Once past 1, each extra step is 0.1: 3 with -3 gives 1 + 0.1 × (3 - 3 - 1) =
                    // 0.9, and 3 with -4 gives 0.8.
                    return 1.0 + 0.1 * (Math.Ceiling(curVal) + (double)stepCount - 1.0);
                }

                // At or below 1, steps are 0.1 in either direction with no lower bound: 1.0 with
                // -2 gives 0.8, and 0.1 with -3 gives -0.2.
                return curVal + 0.1 * (double)stepCount;
            }
        }

        #endregion

        #region Relative step provider

        /// <summary>
        /// Relative step provider help class. Applies "stepCount * relativeStep * currentValue" step.
        /// </summary>
        public class RelativeStepProvider : INumericStepProvider
        {
            /// <summary>
            /// Fraction applied per step, either of the current value or of the referenced
            /// parameter's value.
            /// </summary>
            private double m_multiplier;

            /// <summary>
            /// Optional key; when it stays null, the proportional mode is used.
            /// </summary>
            private string m_relativeToParameter;

            private IDataDictionary m_data;

            /// <summary>
            /// Initializes a new instance of the <see cref="RelativeStepProvider"/> class.
            /// </summary>
            /// <param name="multiplier">
            /// The multiplier.
            /// </param>
            public RelativeStepProvider(double multiplier)
            {
                // Proportional form only; the key and dictionary stay null.
                m_multiplier = multiplier;
            }

            /// <summary>
            /// Initializes a new instance of the <see cref="RelativeStepProvider"/> class.
            /// </summary>
            /// <param name="multiplier">
            /// The multiplier.
            /// </param>
            /// <param name="relativeTo">
            /// The data dictinary key for the relative parameter.
            /// </param>
            /// <param name="dd">
            /// Data dictionary.
            /// </param>
            public RelativeStepProvider(double multiplier, string relativeTo, IDataDictionary dd)
                : this(multiplier)
            {
                // Steps are measured against the value stored under this key rather than against
                // the current value.
                m_relativeToParameter = relativeTo;
                m_data = dd;
            }

            /// <summary>
            /// Gets the next step value.
            /// </summary>
            /// <param name="currentValue">
            /// The current value.
            /// </param>
            /// <param name="stepCount">
            /// The step count.
            /// </param>
            /// <returns>
            /// The next value.
            /// </returns>
            public double GetNextValue(double currentValue, int stepCount)
            {
                double retValue;

                // The keyed mode needs both a key and a non-null dictionary entry; otherwise the
                // step falls back to the proportional form.
                if (m_relativeToParameter != null && m_data[m_relativeToParameter] != null)
                {
                    // Step = referenced value × multiplier × count: with a referenced 70 µs,
                    // multiplier 0.1 and count 2, the result is the current value + 14 µs.
                    retValue = currentValue + m_data.SafeGet<IDoubleParameter>(m_relativeToParameter).Value * m_multiplier
                               * stepCount;
                }
                else
                {
                    // Proportional step, current × (1 + multiplier × count). From 3 ms with
                    // multiplier 0.1 and count -1 this gives 2.7 ms. A current value of 0 never
                    // moves, and with multiplier 0.1 a count of -10 lands exactly on 0.
                    retValue = currentValue + currentValue * m_multiplier * stepCount;
                }

                return retValue;
            }
        }
        #endregion
    }
}
