/*
 * Builds the full parameter set for the spot-frequency measurement on top of a shared frequency
 * state factory. The constructor retunes the inherited carrier frequency parameter, then creates
 * each measurement setting, display scale and result value as a parameter object with a key,
 * limits, formatting, save/recall flags and, for the user-facing ones, SCPI command paths. Result
 * traces, SSB values and status flags start empty or unset and are marked InDisabled for
 * save/recall. Construction order matters: the display scale parameters must exist before their
 * commands are bound, and the spot offset limit and span default are derived from values set
 * earlier.
 */
namespace BriroDor.Measurements.SpotFrequency
{
    using BriroDor.Application;
    using BriroDor.Framework.MarkerControl;
    using BriroDor.Framework.MarkerControl.UI;
    using BriroDor.InstInterfaces;
    using BriroDor.Types;
    using Keysight.Ccl.Api.UI;
    using Keysight.SA.Data;
    using System;
    using System.Collections;
    using System.ComponentModel;

    /// <summary>
    /// An empty designer category stops Visual Studio from opening this class in its component
    /// designer.
    /// </summary>
    [DesignerCategory("")]
    public class SpotFrequencyStateFactory : SharedFreqStateFactory
    {
        /// <summary>
        /// Default carrier frequency in hertz (1 GHz), given to the inherited carrier parameter in
        /// the constructor.
        /// </summary>
        public const double DEFAULT_CF_RF = 1e9;
        /// <summary>
        /// Lowest allowed spot offset in hertz, and the margin kept below the carrier maximum when
        /// the spot offset's upper limit is computed; the constructor also uses it as the upper
        /// limit of the phase noise Y reference value.
        /// </summary>
        public const double SPOT_OFFSET_MIN = 10;

        // phase noise
        private IFrequencyParameter m_initialFrequency;

        private IFrequencyParameter m_deltaFrequency;

        private IAmplitudeParameter m_carrierPower;

        // display
        private IDoubleParameter m_phaseNoiseYRefValue;

        private IFrequencyParameter m_freqDeltaYRefValue;

        private IRelativeAmplitudeParameter m_phaseNoiseScalePerDiv;

        private IFrequencyParameter m_freqDeltaScalePerDiv;

        private IFrequencyParameter m_spotOffset;

        private IDoubleParameter m_rbwSpotOffset;

        private IDoubleParameter m_vbwRbwRatio;

        private IBooleanParameter m_vbwRbwRatioAuto;

        /// <summary>
        /// Measurement method selector, defaulting to MeasType.PhaseNoise and bound to the
        /// SFRequency METHod command.
        /// </summary>
        private IEnumParameter m_measType;

        private IBooleanParameter m_InternalPreamp;

        private IEnumParameter m_InternalPreampBand;
        private IEnumParameter m_viewSelect;

        /// <summary>
        /// Span value that is never bound to a command here; its default is derived from the spot
        /// offset default.
        /// </summary>
        private IFrequencyParameter m_dummySpan;

        /// <summary>
        /// Row selector for the table view, limited to 1 through 101.
        /// </summary>
        private IIntParameter m_tableIndex;

        private IBooleanParameter m_autoScalingSSB;

        private IBooleanParameter m_autoScalingDeltaFreq;

        /// <summary>
        /// Selects which of two graph or table views is displayed.
        /// </summary>
        private IIntParameter m_viewNSel;

        private IEnumParameter m_detector;

        // results
        private IListParameter m_resultTrace;

        private IListParameter m_resultAvgTrace;

        private IListParameter m_resultDeltaTrace;

        private IListParameter m_carrierPowerTrace;

        private IDoubleParameter m_ssbResult;

        private IDoubleParameter m_ssbAvgResult;

        /// <summary>
        /// Starts true, so the marker state counts as dirty until something clears it.
        /// </summary>
        private IBooleanParameter m_dirtyMarker;

        private IBooleanParameter m_resultsUpdated;

        /// <summary>
        /// Builds a table of four parameter names, each mapped to true, which the constructor hands
        /// to the base factory; adding a name here changes what the base receives for every
        /// instance.
        /// </summary>
        private static Hashtable CreateParmsToExcludeTable()
        {
            Hashtable result = new Hashtable();
            result.Add("Center Frequency UI", true);
            result.Add("Frequency Offset", true);
            result.Add("Center Frequency Step", true);
            result.Add("Center Frequency Step State", true);

            return result;
        }

        /// <summary>
        /// Creates every parameter in a fixed order; later steps read values set by earlier ones,
        /// so moving blocks can change limits or leave command bindings pointing at null fields.
        /// </summary>
        public SpotFrequencyStateFactory(IDataDictionary data, IApplication parent)
            : base(data, parent, CreateParmsToExcludeTable(), false, true, ":CARRier")
        {
            Hashtable PDMHash = (Hashtable)data["PlatformDatabase"];

            // Repurposes the base carrier parameter: 1 GHz default, the "Carrier Freq" label, and
            // the same step and knob providers the spot offset uses.
            _centerHW.DefaultValue = DEFAULT_CF_RF;
            _centerHW.DisplayName = "Carrier Freq";
            _centerHW.StepProvider = new SixPPDStepProvider();
            _centerHW.RpgProvider = new SixPPDRpgProvider();

            // Initial frequency, delta frequency and carrier power are marked InDisabled, so a
            // recalled state does not load them.
            m_initialFrequency = new FrequencyParameter();
            m_initialFrequency.Key = NameStrings.InitialFrequency;
            m_initialFrequency.Accuracy = AccuracyFactory.Complex(12, 0);
            m_initialFrequency.FormatString = "{0:A11}Hz";
            m_initialFrequency.DefaultValue = 0;
            m_initialFrequency.SaveRecallType = SaveRecallDirections.InDisabled;

            m_deltaFrequency = new FrequencyParameter();
            m_deltaFrequency.Key = NameStrings.DeltaFrequency;
            m_deltaFrequency.DefaultValue = 0;
            m_deltaFrequency.Accuracy = AccuracyFactory.Fixed(3);
            m_deltaFrequency.SaveRecallType = SaveRecallDirections.InDisabled;

            m_carrierPower = new AmplitudeParameter();
            m_carrierPower.Accuracy = AccuracyFactory.Complex(12, 0);
            m_carrierPower.Key = NameStrings.CarrierPower;
            m_carrierPower.FormatString = "{0:F3}dBm";
            m_carrierPower.Accuracy = AccuracyFactory.Fixed(4);
            m_carrierPower.SaveRecallType = SaveRecallDirections.InDisabled;

            // Phase noise reference level in dBc/Hz, limited to -200 through 10 with a default of
            // -50, shown with two decimals.
            m_phaseNoiseYRefValue = new DoubleParameter();
            m_phaseNoiseYRefValue.Key = NameStrings.PhaseNoiseYRefValue;
            m_phaseNoiseYRefValue.DisplayName = "Y Ref Value";
            m_phaseNoiseYRefValue.FormattedValueSuffix = "dBc/Hz";
            m_phaseNoiseYRefValue.FormatString = "{0:A4}";
            m_phaseNoiseYRefValue.DefaultValue = -50;
            m_phaseNoiseYRefValue.MaxValue = SPOT_OFFSET_MIN;
            m_phaseNoiseYRefValue.MinValue = -200;
            m_phaseNoiseYRefValue.Accuracy = AccuracyFactory.Fixed(2);
            // The knob moves in linear steps of 0.1 and the step keys in steps of 1.0; the other
            // display scale parameters follow the same pattern.
            m_phaseNoiseYRefValue.RpgProvider = new Keysight.Ccl.Api.UI.LinearSequenceProvider(0.1);
            m_phaseNoiseYRefValue.StepProvider = new LinearSequenceProvider(1.0);
            // Display settings combine the In and Out enabled flags with both AppOnly flags; the
            // two autoscaling flags below set only the enabled flags.
            m_phaseNoiseYRefValue.SaveRecallType = SaveRecallDirections.InEnabled | SaveRecallDirections.OutEnabled | SaveRecallDirections.InAppOnly | SaveRecallDirections.OutAppOnly;

            // Frequency-delta reference level, limited to plus or minus 3e10 Hz (30 GHz) with a
            // default of 0 Hz.
            m_freqDeltaYRefValue = new FrequencyParameter();
            m_freqDeltaYRefValue.Key = NameStrings.FreqDeltaYRefValue;
            m_freqDeltaYRefValue.DisplayName = "Y Ref Value";
            m_freqDeltaYRefValue.FormatString = "{0:A4}Hz";
            m_freqDeltaYRefValue.DefaultValue = 0;
            m_freqDeltaYRefValue.MaxValue = 3e10;
            m_freqDeltaYRefValue.MinValue = -3e10;
            m_freqDeltaYRefValue.Accuracy = AccuracyFactory.Fixed(3);
            m_freqDeltaYRefValue.RpgProvider = new Keysight.Ccl.Api.UI.LinearSequenceProvider(0.1);
            m_freqDeltaYRefValue.StepProvider = new LinearSequenceProvider(1.0);
            m_freqDeltaYRefValue.SaveRecallType = SaveRecallDirections.InEnabled | SaveRecallDirections.OutEnabled | SaveRecallDirections.InAppOnly | SaveRecallDirections.OutAppOnly;

            // Phase noise scale per division in dB, limited to 0.1 through 20 with a default of
            // 10.
            m_phaseNoiseScalePerDiv = new RelativeAmplitudeParameter();
            m_phaseNoiseScalePerDiv.Key = NameStrings.PhaseNoiseScalePerDiv;
            m_phaseNoiseScalePerDiv.DisplayName = "Y Scle/Div";
            m_phaseNoiseScalePerDiv.FormatString = "{0:A4}dB";
            m_phaseNoiseScalePerDiv.DefaultValue = 10;
            m_phaseNoiseScalePerDiv.MaxValue = 20;
            m_phaseNoiseScalePerDiv.MinValue = 0.1;
            m_phaseNoiseScalePerDiv.Accuracy = AccuracyFactory.Fixed(2);
            m_phaseNoiseScalePerDiv.RpgProvider = new Keysight.Ccl.Api.UI.LinearSequenceProvider(0.1);
            m_phaseNoiseScalePerDiv.StepProvider = new LinearSequenceProvider(1.0);
            m_phaseNoiseScalePerDiv.SaveRecallType = SaveRecallDirections.InEnabled | SaveRecallDirections.OutEnabled | SaveRecallDirections.InAppOnly | SaveRecallDirections.OutAppOnly;

            // Frequency-delta scale per division, from 0.001 Hz up to 3e9 Hz, with a default of 10
            // Hz.
            m_freqDeltaScalePerDiv = new FrequencyParameter();
            m_freqDeltaScalePerDiv.Key = NameStrings.FreqDeltaScalePerDiv;
            m_freqDeltaScalePerDiv.DisplayName = "Y Scle/Div";
            m_freqDeltaScalePerDiv.FormatString = "{0:A4}Hz";
            m_freqDeltaScalePerDiv.DefaultValue = 10;
            m_freqDeltaScalePerDiv.MaxValue = 3e9;
            m_freqDeltaScalePerDiv.MinValue = 0.001;
            m_freqDeltaScalePerDiv.Accuracy = AccuracyFactory.Complex(3, 3);
            m_freqDeltaScalePerDiv.RpgProvider = new Keysight.Ccl.Api.UI.LinearSequenceProvider(0.1);
            m_freqDeltaScalePerDiv.StepProvider = new LinearSequenceProvider(1.0);
            m_freqDeltaScalePerDiv.SaveRecallType = SaveRecallDirections.InEnabled | SaveRecallDirections.OutEnabled | SaveRecallDirections.InAppOnly | SaveRecallDirections.OutAppOnly;

            // Autoscaling for the phase noise (SSB) window and the frequency-delta window; both
            // start off.
            m_autoScalingSSB = new BooleanParameter();
            m_autoScalingSSB.Key = NameStrings.AutoScalingSSB;
            m_autoScalingSSB.DefaultValue = false;
            m_autoScalingSSB.SaveRecallType = SaveRecallDirections.InEnabled | SaveRecallDirections.OutEnabled;

            m_autoScalingDeltaFreq = new BooleanParameter();
            m_autoScalingDeltaFreq.Key = NameStrings.AutoScalingDeltaFreq;
            m_autoScalingDeltaFreq.DefaultValue = false;
            m_autoScalingDeltaFreq.SaveRecallType = SaveRecallDirections.InEnabled | SaveRecallDirections.OutEnabled;

            // Must run after the six display parameters above are created, because it binds
            // commands to those fields.
            SetDisplayYscaleScpiCommand();

            // Spot offset defaults to 10 kHz and cannot go below SPOT_OFFSET_MIN.
            m_spotOffset = new FrequencyParameter();
            m_spotOffset.Key = NameStrings.SpotOffset;
            m_spotOffset.DisplayName = "Spot Offset";
            m_spotOffset.DefaultValue = 10e3;
            m_spotOffset.MinValue = SPOT_OFFSET_MIN;
            // The limit is computed once from the carrier maximum the base set; if that maximum
            // later changes, this limit keeps its old value.
            m_spotOffset.MaxValue = _centerHW.MaxValue - SPOT_OFFSET_MIN;
            m_spotOffset.Accuracy = AccuracyFactory.Complex(3, 0);
            m_spotOffset.FormatString = "{0:A3}Hz";
            m_spotOffset.RpgProvider = new SixPPDRpgProvider();
            m_spotOffset.StepProvider = new SixPPDStepProvider();
            m_spotOffset.SaveRecallType = SaveRecallDirections.InEnabled | SaveRecallDirections.OutEnabled | SaveRecallDirections.InAppOnly | SaveRecallDirections.OutAppOnly;
            SetScpiCommand(m_spotOffset, "[:SENSe]:SFRequency:SOFFset");

            // RBW as a percentage of the spot offset, from 1 to 100 with a default of 10 and shown
            // with no decimals; the knob moves in steps of 1 and the step keys in steps of 10.
            m_rbwSpotOffset = new DoubleParameter();
            m_rbwSpotOffset.Key = NameStrings.RbwSpotOffsetRatio;
            m_rbwSpotOffset.DisplayName = "RBW / Spot Offset";
            m_rbwSpotOffset.Accuracy = AccuracyFactory.Fixed(0);
            m_rbwSpotOffset.FormattedValueSuffix = "%";
            m_rbwSpotOffset.FormatString = "{0:F0}";
            m_rbwSpotOffset.DefaultValue = 10;
            m_rbwSpotOffset.MinValue = 1;
            m_rbwSpotOffset.MaxValue = 100;
            m_rbwSpotOffset.RpgProvider = new LinearSequenceProvider(1.0);
            m_rbwSpotOffset.StepProvider = new LinearSequenceProvider(10);
            m_rbwSpotOffset.SaveRecallType = SaveRecallDirections.InEnabled | SaveRecallDirections.OutEnabled | SaveRecallDirections.InAppOnly | SaveRecallDirections.OutAppOnly;

            // Each bandwidth command is also registered under the BWIDth spelling, so both forms
            // reach the same parameter.
            this.SetScpiCommand(m_rbwSpotOffset, "[:SENSe]:SFRequency:SOFFset:BANDwidth[:RESolution]:RATio");
            SetScpiCommandAlias(m_rbwSpotOffset, "[:SENSe]:SFRequency:SOFFset:BWIDth[:RESolution]:RATio");

            // VBW/RBW ratio from 0.001 to 10, defaulting to 0.1; displayed with four decimals but
            // stored with five.
            m_vbwRbwRatio = new DoubleParameter();
            m_vbwRbwRatio.Key = NameStrings.VbwRbwRatio;
            m_vbwRbwRatio.DisplayName = "VBW/RBW Ratio";
            m_vbwRbwRatio.FormatString = "{0:F4}";
            m_vbwRbwRatio.DefaultValue = .1;
            m_vbwRbwRatio.MinValue = .001;
            m_vbwRbwRatio.MaxValue = 10;
            m_vbwRbwRatio.Accuracy = AccuracyFactory.Fixed(5);
            m_vbwRbwRatio.RpgProvider = new LinearSequenceProvider(0.1);
            m_vbwRbwRatio.StepProvider = new LinearSequenceProvider(1.0);
            m_vbwRbwRatio.SaveRecallType = SaveRecallDirections.InEnabled | SaveRecallDirections.OutEnabled | SaveRecallDirections.InAppOnly | SaveRecallDirections.OutAppOnly;

            this.SetScpiCommand(m_vbwRbwRatio, "[:SENSe]:SFRequency:BANDwidth:VIDeo:RATio");
            SetScpiCommandAlias(m_vbwRbwRatio, "[:SENSe]:SFRequency:BWIDth:VIDeo:RATio");

            // Auto mode for the VBW/RBW ratio starts on.
            m_vbwRbwRatioAuto = new BooleanParameter();
            m_vbwRbwRatioAuto.Key = NameStrings.VbwRbwRatioAuto;
            m_vbwRbwRatioAuto.DefaultValue = true;
            m_vbwRbwRatioAuto.SaveRecallType = SaveRecallDirections.InEnabled | SaveRecallDirections.OutEnabled | SaveRecallDirections.InAppOnly | SaveRecallDirections.OutAppOnly;

            this.SetScpiCommand(m_vbwRbwRatioAuto, "[:SENSe]:SFRequency:BANDwidth:VIDeo:RATio:AUTO");
            SetScpiCommandAlias(m_vbwRbwRatioAuto, "[:SENSe]:SFRequency:BWIDth:VIDeo:RATio:AUTO");

            // Detector defaults to Positive and is also set to Positive right away, so it holds a
            // value before any reset.
            m_detector = new EnumParameter<Detector>(true, null);
            m_detector.Key = NameStrings.Detector;
            m_detector.DefaultValue = Detector.Positive;
            m_detector.Value = Detector.Positive;
            m_detector.SaveRecallType = SaveRecallDirections.InEnabled;
            SetScpiCommand(m_detector, "[:SENSe]:SFRequency:DETector[:FUNCtion]", false, true);

            // Enum parameters built with true get no hand-added members, unlike the preamp band
            // below.
            m_measType = new EnumParameter<MeasType>(true, null);
            m_measType.Key = NameStrings.MeasType;
            m_measType.DefaultValue = MeasType.PhaseNoise;
            m_measType.SaveRecallType = SaveRecallDirections.InEnabled | SaveRecallDirections.OutEnabled | SaveRecallDirections.InAppOnly | SaveRecallDirections.OutAppOnly;
            SetScpiCommand(m_measType, "[:SENSe]:SFRequency:METHod");

            // View selector, defaulting to graphs, bound to the DISPlay SFRequency VIEW command.
            m_viewSelect = new EnumParameter<ViewSelect>(true, null);
            m_viewSelect.Key = NameStrings.ViewSelect;
            m_viewSelect.DefaultValue = ViewSelect.Graphs;
            m_viewSelect.SaveRecallType = SaveRecallDirections.InEnabled | SaveRecallDirections.OutEnabled | SaveRecallDirections.InAppOnly | SaveRecallDirections.OutAppOnly;
            SetScpiCommand(m_viewSelect, ":DISPlay:SFRequency:VIEW[:SELect]");

            // Internal preamp state and band get no command binding and no explicit save/recall
            // flags here.
            m_InternalPreamp = new BooleanParameter();
            m_InternalPreamp.Key = "Internal Preamp";
            m_InternalPreamp.DefaultValue = false;
            m_InternalPreamp.Value = false;

            // The band members are added by hand, each with a display name, an uppercase token and
            // a number: Low with 1 and Full with 2; Low is both the default and the starting
            // value.
            m_InternalPreampBand = new EnumParameter<PreampBand>(false, null);
            m_InternalPreampBand.Key = "Internal Preamp Band";
            m_InternalPreampBand.Members.Add(new EnumMemberInfo(PreampBand.Low, "Low", "LOW", 1, true, true));
            m_InternalPreampBand.Members.Add(new EnumMemberInfo(PreampBand.Full, "Full", "FULL", 2, true, true));
            m_InternalPreampBand.DefaultValue = PreampBand.Low;
            m_InternalPreampBand.Value = m_InternalPreampBand.DefaultValue;

            // Default span is twice the spot offset default: 10e3 × 2 = 20 kHz, so the spot offset
            // must be built first.
            m_dummySpan = new FrequencyParameter();
            m_dummySpan.Key = "Span";
            m_dummySpan.DefaultValue = m_spotOffset.DefaultValue * 2.0d;
            m_dummySpan.SaveRecallType = SaveRecallDirections.InDisabled;

            // selector for N:1 table view
            m_tableIndex = new IntParameter();
            // Minimum and default are both 1; the step keys move by 10 and the knob by 1.
            m_tableIndex.Key = NameStrings.TableIndex;
            m_tableIndex.DisplayName = "Table Index";
            m_tableIndex.DefaultValue = 1;
            m_tableIndex.MinValue = 1;
            m_tableIndex.MaxValue = 101;
            m_tableIndex.StepProvider = new LinearSequenceProvider(10);
            m_tableIndex.RpgProvider = new LinearSequenceProvider(1);
            m_tableIndex.SaveRecallType = SaveRecallDirections.InEnabled | SaveRecallDirections.OutEnabled;

            SetScpiCommand(m_tableIndex, ":DISPlay:SFRequency:VIEW2:WINDow1:TRACe:Y[:SCALe]:RLEVel");

            // selectors for displayed graph/table view index.  
            m_viewNSel = new IntParameter();
            // Starts at 1 and is limited to 1 or 2.
            m_viewNSel.Key = NameStrings.ViewNSel;
            m_viewNSel.DefaultValue = 1;
            m_viewNSel.Value = 1;
            m_viewNSel.MinValue = 1;
            m_viewNSel.MaxValue = 2;
            m_viewNSel.SaveRecallType = SaveRecallDirections.InEnabled | SaveRecallDirections.OutEnabled | SaveRecallDirections.InAppOnly | SaveRecallDirections.OutAppOnly;

            SetScpiCommand(m_viewNSel, ":DISPlay:SFRequency:VIEW:NSELect");

            // results
            m_resultTrace = new ListParameter();
            // Each result trace starts as an empty list rather than null, so readers see zero
            // points before any data arrives.
            m_resultTrace.Key = NameStrings.ResultTrace;
            m_resultTrace.Value = new ListValue(new double[0]);
            m_resultTrace.SaveRecallType = SaveRecallDirections.InDisabled;

            m_resultAvgTrace = new ListParameter();
            m_resultAvgTrace.Key = NameStrings.ResultAvgTrace;
            m_resultAvgTrace.Value = new ListValue(new double[0]);
            m_resultAvgTrace.SaveRecallType = SaveRecallDirections.InDisabled;

            m_resultDeltaTrace = new ListParameter();
            m_resultDeltaTrace.Key = NameStrings.ResultDeltaTrace;
            m_resultDeltaTrace.Value = new ListValue(new double[0]);
            m_resultDeltaTrace.SaveRecallType = SaveRecallDirections.InDisabled;

            m_carrierPowerTrace = new ListParameter();
            m_carrierPowerTrace.Key = NameStrings.ResultCarrierPowerTrace;
            m_carrierPowerTrace.Value = new ListValue(new double[0]);
            m_carrierPowerTrace.SaveRecallType = SaveRecallDirections.InDisabled;

            // Both SSB results allow NaN, and no default is set for either of them here.
            m_ssbResult = new DoubleParameter();
            m_ssbResult.Key = NameStrings.SsbResult;
            m_ssbResult.NanAllowed = true;
            m_ssbResult.SaveRecallType = SaveRecallDirections.InDisabled;

            m_ssbAvgResult = new DoubleParameter();
            m_ssbAvgResult.Key = NameStrings.SsbAvgResult;
            m_ssbAvgResult.NanAllowed = true;
            m_ssbAvgResult.SaveRecallType = SaveRecallDirections.InDisabled;

            // Flag parameters that are not saved or recalled; only the dirty marker gets an
            // explicit default.
            m_dirtyMarker = new BooleanParameter();
            m_dirtyMarker.Key = "DirtyMarker";
            m_dirtyMarker.DefaultValue = true;
            m_dirtyMarker.SaveRecallType = SaveRecallDirections.InDisabled;

            // No default is set here, so its starting value is whatever BooleanParameter provides.
            m_resultsUpdated = new BooleanParameter();
            m_resultsUpdated.Key = NameStrings.ResultsUpdated;
            m_resultsUpdated.SaveRecallType = SaveRecallDirections.InDisabled;
        }

        /// <summary>
        /// Binds each display scale parameter to two command paths, one with the VIEW node and one
        /// without; window 1 carries the phase noise settings and window 2 the frequency-delta
        /// settings.
        /// </summary>
        private void SetDisplayYscaleScpiCommand()
        {
            SetScpiCommand(m_phaseNoiseYRefValue, ":DISPlay:SFRequency:VIEW:WINDow1:TRACe:Y[:SCALe]:RLEVel");
            SetScpiCommand(m_phaseNoiseYRefValue, ":DISPlay:SFRequency:WINDow1:TRACe:Y[:SCALe]:RLEVel");

            SetScpiCommand(m_freqDeltaYRefValue, ":DISPlay:SFRequency:VIEW:WINDow2:TRACe:Y[:SCALe]:RLEVel");
            SetScpiCommand(m_freqDeltaYRefValue, ":DISPlay:SFRequency:WINDow2:TRACe:Y[:SCALe]:RLEVel");

            SetScpiCommand(m_phaseNoiseScalePerDiv, ":DISPlay:SFRequency:VIEW:WINDow1:TRACe:Y[:SCALe]:PDIVision");
            SetScpiCommand(m_phaseNoiseScalePerDiv, ":DISPlay:SFRequency:WINDow1:TRACe:Y[:SCALe]:PDIVision");

            SetScpiCommand(m_freqDeltaScalePerDiv, ":DISPlay:SFRequency:VIEW:WINDow2:TRACe:Y[:SCALe]:PDIVision");
            SetScpiCommand(m_freqDeltaScalePerDiv, ":DISPlay:SFRequency:WINDow2:TRACe:Y[:SCALe]:PDIVision");

            // The COUPle commands control the autoscaling flags for their windows.
            SetScpiCommand(m_autoScalingSSB, ":DISPlay:SFRequency:VIEW:WINDow1:TRACe:Y[:SCALe]:COUPle");
            SetScpiCommand(m_autoScalingSSB, ":DISPlay:SFRequency:WINDow1:TRACe:Y[:SCALe]:COUPle");

            SetScpiCommand(m_autoScalingDeltaFreq, ":DISPlay:SFRequency:VIEW:WINDow2:TRACe:Y[:SCALe]:COUPle");
            SetScpiCommand(m_autoScalingDeltaFreq, ":DISPlay:SFRequency:WINDow2:TRACe:Y[:SCALe]:COUPle");
        }
    }
}
