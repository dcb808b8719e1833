/*
 * Connects parameter change events and marker commands to the measurement's control flow, and
 * builds a few front-end parameters from a platform database. Handlers in the first group call
 * AbortAndRestart, while those in the second only signal MeasControlEv.ForceUpdate, so which group
 * a handler sits in decides how a setting change takes effect. Marker search commands pass the
 * marker number straight to the shared peak handler. SwappedIn refreshes the microwave path
 * settings each time the measurement becomes active. The nested LocalStateFactory reads limits and
 * defaults from a Hashtable and adds parameters in a fixed order, attaching some SCPI commands
 * only when the hardware feature is available.
 */
using System;
using System.Collections;
using Agilent.TMFramework.DataVisualization;
using System.Threading;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Application;
using Keysight.SA.Data;
using BriroDor.Data;
using BriroDor.Graph;
using BriroDor.Graph.DrawEngine;
using BriroDor.Application;
using BriroDor.Hooks;
using static BriroDor.MAC.WcdmaDemodCommon;
using BriroDor.Measurement;
using BriroDor.Measurements;
using BriroDor.Physics;
using BriroDor.Application.ResourceCatalog;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using BriroDor.UI;
using BriroDor.Utils;
using Agilent.SAPhysics;

namespace BriroDor.Measurements.CodeDomainWcdma
{
    public partial class CdpWcdmaMeasurement : MeasurementBase, IIQCaptureMeasurement
    {
        #region Fields

        // .Value Changed Event Handlers
        #region ValueChanged Event Handlers

        private void syncCodeNumber_ValueChanged(object sender, EventArgs e) { AbortAndRestart(); }
        /// <summary>
        /// Each handler in this group ignores sender and event arguments and calls AbortAndRestart
        /// with no argument, so any change to these settings ends the running measurement and
        /// starts a new one.
        /// </summary>
        private void slotFormat_ValueChanged(object sender, EventArgs e) { AbortAndRestart(); }
        private void prachPreambleSignature_ValueChanged(object sender, EventArgs e) { AbortAndRestart(); }
        private void prachPreambleSignatureAuto_ValueChanged(object sender, EventArgs e) { AbortAndRestart(); }
        private void primaryScrambleCodeAuto_ValueChanged(object sender, EventArgs e) { AbortAndRestart(); }
        private void primaryScrambleCode_ValueChanged(object sender, EventArgs e) { AbortAndRestart(); }
        private void scrambleCodeOffset_ValueChanged(object sender, EventArgs e) { AbortAndRestart(); }
        private void scrambleCodeType_ValueChanged(object sender, EventArgs e) { AbortAndRestart(); }
        private void scrambleCode_ValueChanged(object sender, EventArgs e) { AbortAndRestart(); }
        /// <summary>
        /// The body is empty, so a change to this parameter causes neither a restart nor an update;
        /// only the SCPI capture interval handler on the next line restarts the measurement.
        /// </summary>
        private void captureIntervalFp_ValueChanged(object sender, EventArgs e) { }
        private void captureIntervalScpi_ValueChanged(object sender, EventArgs e) { AbortAndRestart(); }
        private void rrcFilter_ValueChanged(object sender, EventArgs e) { AbortAndRestart(); }
        private void chipRate_ValueChanged(object sender, EventArgs e) { AbortAndRestart(); }
        private void syncStartSlot_ValueChanged(object sender, EventArgs e) { AbortAndRestart(); }

        // MeasControlEv-Setting-Only Events

        private void measType_ValueChanged(object sender, EventArgs e) { SignalMeasControlEv(MeasControlEv.ForceUpdate); }
        /// <summary>
        /// Handlers in this group do not abort the measurement; they only signal
        /// MeasControlEv.ForceUpdate, so the change takes effect through the measurement control
        /// event.
        /// </summary>
        private void symbolRate_ValueChanged(object sender, EventArgs e) { SignalMeasControlEv(MeasControlEv.ForceUpdate); }
        private void codeNumber_ValueChanged(object sender, EventArgs e) { SignalMeasControlEv(MeasControlEv.ForceUpdate); }
        private void modScheme_ValueChanged(object sender, EventArgs e) { SignalMeasControlEv(MeasControlEv.ForceUpdate); }
        private void modSchemeAuto_ValueChanged(object sender, EventArgs e) { SignalMeasControlEv(MeasControlEv.ForceUpdate); }
        private void iqBranch_ValueChanged(object sender, EventArgs e) { SignalMeasControlEv(MeasControlEv.ForceUpdate); }
        private void measInterval_ValueChanged(object sender, EventArgs e) { SignalMeasControlEv(MeasControlEv.ForceUpdate); }
        private void measOffset_ValueChanged(object sender, EventArgs e) { SignalMeasControlEv(MeasControlEv.ForceUpdate); }
        private void spectrum_ValueChanged(object sender, EventArgs e) { SignalMeasControlEv(MeasControlEv.ForceUpdate); }
        private void symbolBoundary_ValueChanged(object sender, EventArgs e) { SignalMeasControlEv(MeasControlEv.ForceUpdate); }
        private void activeSetThreshold_ValueChanged(object sender, EventArgs e) { SignalMeasControlEv(MeasControlEv.ForceUpdate); }
        private void activeSetThresholdAuto_ValueChanged(object sender, EventArgs e) { SignalMeasControlEv(MeasControlEv.ForceUpdate); }
        private void dtxBurstDetect_ValueChanged(object sender, EventArgs e) { SignalMeasControlEv(MeasControlEv.ForceUpdate); }
        private void txDiversityIqAxisRotationFp_ValueChanged(object sender, EventArgs e) { SignalMeasControlEv(MeasControlEv.ForceUpdate); }
        private void txDiversityIqAxisRotationScpi_ValueChanged(object sender, EventArgs e)
        {
            // The SCPI rotation value is passed through CalculateUtil.RoundupIqRotation, and the
            // rounded result is written back into the same SCPI parameter before the update is
            // signaled, so the update works with the rounded value.
            double fpValue = CalculateUtil.RoundupIqRotation(m_txDiversityIqAxisRotationScpi.Value);
            m_txDiversityIqAxisRotationScpi.Value = fpValue;
            SignalMeasControlEv(MeasControlEv.ForceUpdate);
        }
        /// <summary>
        /// The PICH and MICH code numbers, compensation options, estimator settings and timing
        /// offsets below all follow the same ForceUpdate-only rule as the handlers above.
        /// </summary>
        private void pichCodeNumber_ValueChanged(object sender, EventArgs e) { SignalMeasControlEv(MeasControlEv.ForceUpdate); }
        private void michCodeNumber_ValueChanged(object sender, EventArgs e) { SignalMeasControlEv(MeasControlEv.ForceUpdate); }
        private void frequencyCompensation_ValueChanged(object sender, EventArgs e) { SignalMeasControlEv(MeasControlEv.ForceUpdate); }
        private void phaseCompensation_ValueChanged(object sender, EventArgs e) { SignalMeasControlEv(MeasControlEv.ForceUpdate); }
        private void frequencyErrorToleranceRange_ValueChanged(object sender, EventArgs e) { SignalMeasControlEv(MeasControlEv.ForceUpdate); }
        private void schSuppression_ValueChanged(object sender, EventArgs e) { SignalMeasControlEv(MeasControlEv.ForceUpdate); }
        private void multiChannelEstimator_ValueChanged(object sender, EventArgs e) { SignalMeasControlEv(MeasControlEv.ForceUpdate); }
        private void timingEstimation_ValueChanged(object sender, EventArgs e) { SignalMeasControlEv(MeasControlEv.ForceUpdate); }
        private void tDpch_ValueChanged(object sender, EventArgs e) { SignalMeasControlEv(MeasControlEv.ForceUpdate); }
        private void tDpchAuto_ValueChanged(object sender, EventArgs e) { SignalMeasControlEv(MeasControlEv.ForceUpdate); }
        private void tHsDpcch_ValueChanged(object sender, EventArgs e) { SignalMeasControlEv(MeasControlEv.ForceUpdate); }
        private void packedMode_ValueChanged(object sender, EventArgs e) { SignalMeasControlEv(MeasControlEv.ForceUpdate); }

        private void codeDomainComposite_ValueChanged(object sender, EventArgs e) { SignalMeasControlEv(MeasControlEv.ForceUpdate); }
        private void codeDomainCompositeSymbolRate_ValueChanged(object sender, EventArgs e) { SignalMeasControlEv(MeasControlEv.ForceUpdate); }
        /// <summary>
        /// SetCustomActiveChanneListChanged is called before the signal, so the changed-list mark
        /// is already set by the time the forced update is requested.
        /// </summary>
        private void customActiveChList_ValueChanged(object sender, EventArgs e) { SetCustomActiveChanneListChanged(); SignalMeasControlEv(MeasControlEv.ForceUpdate); }
        /// <summary>
        /// The uplink DPCH configuration change only forces an update and does not restart the
        /// measurement.
        /// </summary>
        private void UplinkDpchConfig_ValueChanged(object sender, EventArgs e) { SignalMeasControlEv(MeasControlEv.ForceUpdate); }
        // EnforceAutoAtten related event handlers
        private void optAttenMinClip_DataTouched(object sender, EventArgs e)
        {
            // EnforceAutoAtten is set to true before the restart is requested, so the restarted
            // measurement already sees the flag; the restart is called with true, unlike every
            // other restart handler in this file, which uses the default call.
            m_EnforceAutoAtten.Value = true;
            AbortAndRestart(true);
        }

        /// <summary>
        /// A change to the internal preamp setting restarts the measurement, like the first group
        /// of handlers.
        /// </summary>
        private void IntPreamp_ValueChanged(object sender, EventArgs e) { AbortAndRestart(); }

        #endregion

        #region Maker posting
        /// <summary>
        /// Any marker value change only asks for a status update; no search or restart is started
        /// here.
        /// </summary>
        public void MarkerValueChanged(object sender, EventArgs e)
        {
            SetStatusForUpdate();
        }

        public void MarkerMax(int markerNum)
        {
            // Each marker search method below passes markerNum unchanged to
            // _wcdmaCdpWcdmaPeakHandler, with no range check here, so any bounds handling is left
            // to the peak handler.
            _wcdmaCdpWcdmaPeakHandler.SearchMax(markerNum);
        }
        
        public void MarkerNextLower(int markerNum)
        {
            // Searches from the current marker position toward the next lower value, through the
            // same peak handler.
            _wcdmaCdpWcdmaPeakHandler.SearchNextLower(markerNum);
        }

        public void MarkerNextHigher(int markerNum)
        {
            // Searches toward the next higher value through the same peak handler.
            _wcdmaCdpWcdmaPeakHandler.SearchNextHigher(markerNum);
        }

        public void MarkerNextLeft(int markerNum)
        {
            // Moves the search to the left of the current marker through the peak handler.
            _wcdmaCdpWcdmaPeakHandler.SearchNextLeft(markerNum);
        }

        public void MarkerNextRight(int markerNum)
        {
            // Moves the search to the right of the current marker through the peak handler.
            _wcdmaCdpWcdmaPeakHandler.SearchNextRight(markerNum);
        }

        public void MarkerMin(int markerNum)
        {
            // Minimum search, also handled by the peak handler.
            _wcdmaCdpWcdmaPeakHandler.SearchMin(markerNum);
        }
        public void MarkerPkToPk(int markerNum)
        {
            // Peak-to-peak search, again handled by the peak handler for the given marker.
            _wcdmaCdpWcdmaPeakHandler.SearchPeakToPeak(markerNum);
        }

        public void MarkerAOff()
        {
            // Turning all markers off sets every marker to Off type, then asks for a status
            // update so the display reflects the change.
            foreach (Keysight.SA.Data.IEnumParameter markerType in m_markerType)
            {
                // Every entry of m_markerType is set to MarkerOff, whatever its current type, so
                // the status update below sees all markers off at once.
                markerType.Value = MarkerDepInfos.MarkerType.MarkerOff;
            }
            // A single status update is requested after the loop, not one per marker.
            SetStatusForUpdate();
        }

        public void MarkerDespread(int markerNum)
        {
            // The despread action for the marker is run by the same peak handler as the searches.
            _wcdmaCdpWcdmaPeakHandler.ExecuteMarkerDespread(markerNum);
        }

        #endregion

        /// <summary>
        /// Computed once when the type is initialized: 0.18 times DEFAULT_SAMPLING_RATE, truncated
        /// toward zero by the int cast, plus 100; for example, a rate of 10,000,000 gives 1,800,000
        /// + 100 = 1,800,100 points.
        /// </summary>
        private static readonly int MAX_ACQUISITION_POINTS =
            (int)(0.18 * DEFAULT_SAMPLING_RATE) + 100;

        #endregion

        #region CdpWcdmaMeasurement methods

        protected override void SwappedIn()
        {
            // The base class runs first, and only then is the microwave path state recomputed.
            base.SwappedIn();
            // The "Microwave Path Implemented" table is read from the shared data dictionary and
            // passed with that dictionary to UpdateValidSettings, which runs on every swap-in.
            Hashtable platformDb = _dataDictionary.SafeGet<Hashtable>("Microwave Path Implemented");
            MicrowavePathStateUtility.UpdateValidSettings(_dataDictionary, platformDb);
        }

        #endregion

        #region private constants

        // When adding a new parameter, let us not forget to add new parameter
        // to following array, so that autosave, template and other features work.
        private static readonly string[] m_keysInParameterArray = new string[]
        {
            "Radio Device",
            "Hsdpa Enable",
            "Hspa Plus Enable",

            "Center Frequency",
            "TotalAtten",
            "Electrical Atten Bypass",
            "Electrical Atten",
            "Electrical Atten Auto",
            "Electrical Atten State",
            "Mechanical Atten",
            "Mechanical Atten Auto",
            "IFGain",
            "IFGainAuto",
            "Internal Preamp",
            "Internal Preamp Band",
            "Internal Preamp Mode",
            "PreampHighBandGainDb",
            "PreampLowBandGainDb",
            "TriggerSource",
            "Video Trigger Delay",
            "Video Trigger Delay State",
            "Video Trigger Level",
            "Video Trigger Slope",
            "Line Trigger Delay",
            "Line Trigger Delay State",
            "Line Trigger Level",
            "Line Trigger Slope",
            "External1 Trigger Delay",
            "External1 Trigger Delay State",
            "External1 Trigger Level",
            "External1 Trigger Slope",
            "External2 Trigger Delay",
            "External2 Trigger Delay State",
            "External2 Trigger Level",
            "External2 Trigger Slope",
            "RFBurst Trigger Delay",
            "RFBurst Trigger Delay State",
            "RFBurst Trigger Level Abs",
            "RFBurst Trigger Level Rel",
            "RFBurst Trigger Level Type",
            "RFBurst Trigger Slope",
            "Periodic Timer Offset",
            "Periodic Timer Period",
            "Periodic Timer Sync Source",
            "Periodic Timer Trigger Delay",
            "Periodic Timer Trigger Delay State",
            "Automatic Trigger Time",
            "Automatic Trigger Time State",
            "Trigger Holdoff",
            "Trigger Holdoff State",

            NameStrings.SyncTypeBs,
            NameStrings.SyncTypeMs,
            NameStrings.SyncSymbolRate,
            NameStrings.SyncCodeNumber,
            NameStrings.SlotFormat,
            NameStrings.PrachPreambleSignature,
            NameStrings.PrachPreambleSignatureAuto,
            NameStrings.PrimaryScrambleCode,
            NameStrings.PrimaryScrambleCodeAuto,
            NameStrings.ScrambleCodeOffset,
            NameStrings.ScrambleCodeType,
            "Scramble Code",
            NameStrings.CaptureIntervalScpi,
            "Filter Alpha",
            "RRC Filter",
            NameStrings.ChipRate,
            "Symbol Boundary BTS",
            "Symbol Boundary MS",

            NameStrings.MeasType,
            NameStrings.SymbolRate,
            NameStrings.CodeNumber,
            NameStrings.ModScheme,
            NameStrings.IqBranch,
            NameStrings.MeasInterval,
            NameStrings.MeasOffset,
            NameStrings.Spectrum,
            NameStrings.ActiveSetThreshold,
            NameStrings.ActiveSetThresholdAuto,
            NameStrings.DtxBurstDetect,
            NameStrings.TxDiversityIqAxisRotationScpi,
            NameStrings.PichCodeNumber,
            NameStrings.FrequencyCompensation,
            NameStrings.PhaseCompensation,
            NameStrings.FrequencyErrorToleranceRange,
            NameStrings.SchSuppression,
            NameStrings.MultiChannelEstimator,
            NameStrings.TimingEstimation,
            NameStrings.TDpch,
            NameStrings.TDpchAuto,
            NameStrings.PackedMode,
            NameStrings.DemodBitsFormat,
            //Sync Slot Number
            NameStrings.SyncStartSlot,
            NameStrings.SyncStartSlotEnable,
            //THSDPCCH
            NameStrings.THsDpcch,
            //Hs-SCCH Tracking
            NameStrings.MichCodeNumber,
            NameStrings.MichCodeNumberEnable,
            NameStrings.ULDpchConfig,
            //S-CCPCH
            "S-CCPCH Sync Symbol Rate",
            "S-CCPCH Sync Code Number",
        };

        #endregion

        #region LocalStateFactory Local Class

        /// <summary>
        /// Builds front-end parameters from a platform database Hashtable and adds them to the
        /// factory; InitializeFactory depends on the keys it reads being present in that table.
        /// </summary>
        private class LocalStateFactory : StateFactoryBase
        {
            /// <summary>
            /// Holds the Hashtable given to the constructor; InitializeFactory reads every limit
            /// and default from it.
            /// </summary>
            private readonly Hashtable _platformDatatbase;

            public LocalStateFactory(Hashtable pdb)
                : base("LocalStateFactory")
            {
                _platformDatatbase = pdb;
                // SkipDataCollect is set to true in the constructor, before InitializeFactory
                // runs.
                this.SkipDataCollect = true;
            }

            protected override void InitializeFactory()
            {
                // Base initialization runs before any parameter is added.
                base.InitializeFactory();

                // The Platform Database will map directly to the InputFreqSetParameter.
                InputFreqSetParameter centerParm = InputFreqSetParameter.CreateInputFreqSetParameter(
                    "[:SENSe]:FREQuency",
                    ":CENTer",
                    _platformDatatbase,
                    "SPEC:CF");

                // This key matches the "Center Frequency" entry in the measurement's key array,
                // which is how it takes part in the features that walk that array.
                centerParm.Key = "Center Frequency";

                // Both frequency parameters in this method use CDM_VRES_DECODED_BITS for accuracy.
                centerParm.Accuracy = AccuracyFactory.Complex(CdpWcdmaMeasurement.CDM_VRES_DECODED_BITS, 0);
                centerParm.DisplayName = Application.ResourceCatalog.SoftpanelResources.CenterFreq;
                // Center frequency uses an A11 format, while the step parameter below uses A9 and
                // IF bandwidth uses A5.
                centerParm.FormatString = "{0:A11}Hz";

                // sets the step provider for the center freq.  For front end on instrument changes, it will
                // provide the appropriate step.
                centerParm.StepProvider =
                    new CellCommCenterFrequencyStepProvider(DataDictionary);
                // Both providers read DataDictionary, so step and knob increments can follow the
                // instrument front end; the knob provider is given 1000.
                centerParm.RpgProvider =
                    new CellCommCenterFrequencyRpgProvider(DataDictionary, 1000d);

                // The center frequency is added only after its format, accuracy and providers are
                // set.
                centerParm.SaveRecallType = SaveRecallType.RecallData;
                Add(centerParm);

                // connect min/max of PlatformDatabase for each device
                IFrequencyParameter rfDevice = centerParm.GetFreqParm(SignalInput.RF);
                // Each (double) cast unboxes a table entry, so a missing key throws
                // NullReferenceException and a value not boxed as double throws
                // InvalidCastException. Limits are pulled 5 in from the table: FreqMin 10 and
                // FreqMax 3.6e9 give a range of 15 to 3.6e9 minus 5.
                rfDevice.MaxValue = (double)_platformDatatbase["FreqMax"] - 5;
                rfDevice.MinValue = (double)_platformDatatbase["FreqMin"] + 5;
                rfDevice.DefaultValue = (double)_platformDatatbase["CFDefault"];
                // Value is set after the limits and default, so it is assigned inside the narrowed
                // range.
                rfDevice.Value = (double)_platformDatatbase["CFDefault"];

                // The IQ input is set up the same way from the Bbiq keys, with the same 5 margin
                // on each end.
                IFrequencyParameter iqDevice = centerParm.GetFreqParm(SignalInput.IQ);
                iqDevice.MaxValue = (double)_platformDatatbase["BbiqFreqMax"] - 5;
                iqDevice.MinValue = (double)_platformDatatbase["BbiqFreqMin"] + 5;
                iqDevice.DefaultValue = (double)_platformDatatbase["BbiqCFDefault"];
                iqDevice.Value = (double)_platformDatatbase["BbiqCFDefault"];

                // The step parameter ranges from 1 kHz to 1 GHz with a 5 MHz default; arrow steps
                // are fixed at 10 kHz and knob steps at 1 kHz.
                FrequencyParameter param = new FrequencyParameter
                {
                    FormatString = "{0:A9}Hz",
                    Accuracy = AccuracyFactory.Complex(CdpWcdmaMeasurement.CDM_VRES_DECODED_BITS, 0),
                    Key = "Center Frequency Step",
                    DisplayName = Application.ResourceCatalog.SoftpanelResources.CFStep,
                    MaxValue = 1e9,
                    MinValue = 1e3,
                    StepProvider = new ConstantStepProvider(1e4),
                    RpgProvider = new ConstantStepProvider(1e3),
                    DefaultValue = 5e6,
                    SaveRecallType = SaveRecallType.RecallData,
                };
                // The SCPI command is attached before Add, as it is for every parameter in this
                // method that gets one.
                SetScpiCommand(param, "[:SENSe]:FREQuency:CENTer:STEP[:INCRement]");
                Add(param);

                // This is the step auto state, on by default and recalled with data like the step
                // value.
                BooleanParameter param2 = new BooleanParameter
                {
                    Key = "Center Frequency Step State",
                    DefaultValue = true,
                    SaveRecallType = SaveRecallType.RecallData,
                };
                SetScpiCommand(param2, "[:SENSe]:FREQuency:CENTer:STEP:AUTO");
                Add(param2);

                // The IF bandwidth maximum comes from InfoBwUtils.GetMaxInfoBW on the platform
                // table, and both default and value are 6e6.
                FrequencyParameter factoryObject = new FrequencyParameter
                {
                    Key = NameStrings.IfBw,
                    FormatString = "{0:A5} Hz",
                    MaxValue = InfoBwUtils.GetMaxInfoBW(_platformDatatbase,true,false),
                    MinValue = 0,
                    DefaultValue = 6e6,
                    Value = 6e6,
                };
                // Unlike the step parameters, no SCPI command or SaveRecallType is set for the IF
                // bandwidth here.
                Add(factoryObject);

                //Internal Preamp ParameterFactory
                BooleanParameter factoryObjectIntPreamp = new BooleanParameter
                {
                    Key = "Internal Preamp",
                    DisabledErrorMessage =
                        ApplicationResourceHelper.GetMessage(Application.ResourceCatalog.files.Common.CommonResources.WarningSwitchedOffRfIn),
                    FormattedValue = "Off",
                    SaveRecallType = SaveRecallType.RecallData,
                    DefaultValue = false,
                    Value = false,
                };
                // The preamp parameter is always added, but it gets a SCPI command only when
                // IoUtils.InternalPreampAvailable is true, so without the preamp it exists with no
                // SCPI command.
                Add(factoryObjectIntPreamp);
                if (IoUtils.InternalPreampAvailable)
                {
                    SetScpiCommand(factoryObjectIntPreamp, ScpiStrings.SensPowRfGainStat);
                }

                //Operating Band in GHz
                EnumParameter<PreampBand> factoryObjectPreampBand =
                    new EnumParameter<PreampBand>(true, null)
                    {
                        Key = "Internal Preamp Band",
                        DefaultValue = PreampBand.Band1,
                        Value = PreampBand.Band1,
                        SaveRecallType = SaveRecallType.RecordBound
                    };
                // The band uses RecordBound for save and recall, unlike the RecallData used by the
                // other saved parameters here.
                Add(factoryObjectPreampBand);
                if(IoUtils.InternalPreampAvailable)
                {
                    // The band SCPI command depends on the same preamp availability check as the
                    // preamp state.
                    SetScpiCommand(factoryObjectPreampBand, ScpiStrings.SensPowRfGainBand);
                }

                // autoIFGain
                BooleanParameter factoryObjectIfGainAuto = new BooleanParameter
                {
                    AllowReentrantCalls = false,
                    CustomerVisible = true,
                    FormattedValue = "Off",
                    Key = "IFGainAuto",
                    DefaultValue = false,
                    Value = false,
                    WrapAround = true,
                };
                // Reentrant calls are turned off and WrapAround is on for auto IF gain; it is
                // added whether or not IF gain is available.
                Add(factoryObjectIfGainAuto);
                if (IoUtils.IFGainIsAvailable)
                {
                    SetScpiCommand(factoryObjectIfGainAuto, "[:SENSe]:CDPower:IF:GAIN:AUTO[:STATe]");
                }

                // IfGain
                BooleanParameter ifGain = new BooleanParameter
                {
                    Key = "IFGain",
                    DefaultValue = false,
                    SaveRecallType = SaveRecallType.RecallData
                };
                // The IF gain state is added in every case, and its SCPI command is attached only
                // when IoUtils.IFGainIsAvailable, the same check used for auto IF gain.
                Add(ifGain);
                if (IoUtils.IFGainIsAvailable)
                {
                    SetScpiCommand(ifGain, "[:SENSe]:CDPower:IF:GAIN[:STATe]");
                }
            }
        }
        #endregion
    }
}
