/*
 * Configures the adjacent channel power measurement before each run and exposes its parameters by
 * looking them up by name in DataDictionary. PrepareResources enables the ACPR engine, clears
 * traces and attaches the shared-RBW handlers, and ReleaseResources undoes this under
 * DisplaySyncRoot. OnSetup snapshots carrier and offset settings under DataObject.SyncRoot and
 * chooses the sweep type, averaging, method and noise-correction flags. It then merges the carrier
 * power ranges into frequency boundaries and hands everything to m_acprEngine. After the lock it
 * runs the setup assistant and then the engine's Setup. Several members switch on MeasurementMode
 * and on the BTS/MS device selection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.IO;
using Agilent.Physics;
using BriroDor.Application;
using BriroDor.Types;
using Keysight.SA.Data;
using BriroDor.Utils;
using BriroDor.MAC;
using static BriroDor.MAC.Aclr;
using AverageModeSelection = BriroDor.MAC.Aclr.AverageModeSelection;
using BriroDor.GPSA.Rules;
using BriroDor.Measurements;
using BriroDor.UIElementsAndTheirInfo;
using BriroDor.Vsa.UI;
using BriroDor.Vsa.Interfaces;
using AclrEnum = BriroDor.MAC.AclrEnum;

namespace BriroDor.Measurements.Acpr
{
    public partial class AcprMeasurement : MeasurementBase, IAcprSpanCalculation,IAcpOuterOffsetSetupValueProvider,IAcpTraceAndNumericResults
    {
        #region InnerOffsetAutoPowerRefTypeArray

        /// <summary>
        /// Mobile-station counterpart of InnerOffsetAutoPowerRefTypeArrayBS; the getter below picks
        /// one of the two at each read.
        /// </summary>
        protected IBooleanParameterArray InnerOffsetAutoPowerRefTypeArrayMS { get; set; }

        /// <summary>
        /// InnerOffsetAutoPowerRefTypeArray based on device.
        /// </summary>
        protected IBooleanParameterArray InnerOffsetAutoPowerRefTypeArray
        {
            get
            {
                // The choice is made again on every access, so a later device change takes effect
                // with no reassignment.
                return GetDeviceSelectedObject(InnerOffsetAutoPowerRefTypeArrayBS, InnerOffsetAutoPowerRefTypeArrayMS);
            }
        }

        #endregion InnerOffsetAutoPowerRefTypeArray

        /// <summary>
        /// Returns the base-station object in BASE mode whatever the device selection is. Otherwise
        /// it follows m_deviceSelection: BTS gives paramBs and MS gives paramMs. Any other device
        /// value throws InvalidDataException, so a new RadioDevice member needs a case here.
        /// </summary>
        protected T GetDeviceSelectedObject<T>(T paramBs, T paramMs) where T : class
        {
            if (MeasurementMode == MeasMode.BASE)
            {
                return paramBs;
            }

            switch (m_deviceSelection.Value)
            {
                case RadioDevice.BTS:
                    return paramBs;
                case RadioDevice.MS:
                    return paramMs;
            }

            throw new InvalidDataException("Unexpected device value.");
        }

        /// <summary>
        /// These accessors fetch the parameter from DataDictionary on each read and store nothing;
        /// the as cast yields null when the entry has another type.
        /// </summary>
        public ITimeParameter SweepTime
        {
            get { return DataDictionary.SafeGet("Sweep Time") as ITimeParameter; }
        }

        public IBooleanParameter SweepTimeAutoState
        {
            get { return DataDictionary.SafeGet("Sweep Time Auto") as IBooleanParameter; }
        }

        public IIntParameter SweepPoints
        {
            get { return DataDictionary.SafeGet("Sweep Points") as IIntParameter; }
        }

        public IEnumParameter SweepType
        {
            get { return DataDictionary.SafeGet<IEnumParameter>("MeasSweepTypeUI"); }
        }

        public IBooleanParameter GateState
        {
            get { return DataDictionary.SafeGet<IBooleanParameter>("GateState"); }
        }

        protected IEnumParameter GateSource
        {
            get { return DataDictionary.SafeGet<IEnumParameter>("GateSource"); }
        }

        public AcprMarkerDataHandler MarkerDataHandler
        {
            get { return m_markerDataHandler; }
        }

        public IFrequencyParameterArray MarkerXValueArray
        {
            get { return DataDictionary["MarkerXValue"] as IFrequencyParameterArray; }
        }

        /// <summary>
        /// The cast targets the concrete ExtendedDoubleParameterArray, so an entry that is some
        /// other IDoubleParameterArray implementation reads as null.
        /// </summary>
        public IDoubleParameterArray MarkerXIndexArray
        {
            get { return DataDictionary["MarkerXPosition"] as ExtendedDoubleParameterArray; }
        }

        public IDoubleParameterArray MarkerAbsXValueArray
        {
            get { return DataDictionary["MarkerAbsX"] as IDoubleParameterArray; }
        }

        public IDoubleParameterArray MarkerYValueArray
        {
            get { return DataDictionary["MarkerYValue"] as IDoubleParameterArray; }
        }

        public IIntParameter SelectedMarker
        {
            get { return DataDictionary["SelectedMarker"] as IIntParameter; }
        }

        public IEnumParameterArray MarkerTypeArray
        {
            get { return DataDictionary["MarkerTypeEnum"] as IEnumParameterArray; }
        }

        public IEnumParameterArray MarkerTraceArray
        {
            get { return DataDictionary.SafeGet<IEnumParameterArray>("MarkerTraceEnum"); }
        }

        public IIntParameterArray RelativeToMarkerArray
        {
            get { return DataDictionary["ReferenceTo"] as IIntParameterArray; }
        }

        public IBooleanParameterArray MarkerStateArray
        {
            get { return DataDictionary["MarkerState"] as IBooleanParameterArray; }
        }

        public IBooleanParameter MarkerCoupling
        {
            get { return DataDictionary["CoupleMarkers"] as IBooleanParameter; }
        }

        public IBooleanParameterArray MarkerContinuousPeakSearch
        {
            get { return DataDictionary["AcpContinuousPeakSearch"] as IBooleanParameterArray; }
        }

        /// <summary>
        /// The three result holders have protected setters, so this class or a subclass assigns
        /// them; PrepareResources iterates TraceResults and skips null entries.
        /// </summary>
        public IZeroSpanTraceHolder ZeroSpanTrace { get; protected set; }
        public IXYPairResultTraceHolder[] TraceResults { get; protected set; }
        public IAcpResultBarDataCollectionHolder BarDataResult { get; protected set; }
        public IAcpResultsHolder AcpResults
        {
            get { return m_acpResultsHolder; }
        }
        #region command tree only for Scpi

        /// <summary>
        /// Hidden from editor browsing; each read calls ScpiResult1 again rather than returning a
        /// stored array.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public double[] ScpiRes1
        {
            get { return ScpiResult1(); }
        }

        #endregion command tree only for Scpi

        /// <summary>
        /// True in MSR, FDD/TDD LTE-Advanced and NR5G modes. It controls whether OnSetup snapshots
        /// the inner offset arrays and is passed to the SCPI tree builder.
        /// </summary>
        public bool SupportNonContiguous
        {
            get
            {
                return MeasurementMode == MeasMode.MSR
                       || MeasurementMode == MeasMode.FDDLTEADV
                       || MeasurementMode == MeasMode.TDDLTEADV
                       || MeasurementMode == MeasMode.NR5G;
            }
        }

        /// <summary>
        /// Covers the same modes as SupportNonContiguous except MSR.
        /// </summary>
        public bool SupportInnerOffsetAutoPowerRefType
        {
            get
            {
                return MeasurementMode == MeasMode.FDDLTEADV
                       || MeasurementMode == MeasMode.TDDLTEADV
                       || MeasurementMode == MeasMode.NR5G;
            }
        }

        /// <summary>
        /// False only in MSR; the SCPI builder receives it to decide whether carrier nodes are
        /// added.
        /// </summary>
        public bool BuildCarrierNodes
        {
            get
            {
                return MeasurementMode != MeasMode.MSR;
            }
        }

        protected IDictionary<string, InnerResultIndex> InnerOffsetNameDictionary
        {
            // Created empty on first read, so callers never see null unless a setter call stores
            // null, which the next get then replaces.
            get { return _innerOffsetNameDictionary ?? (_innerOffsetNameDictionary = new Dictionary<string, InnerResultIndex>()); }
            set { _innerOffsetNameDictionary = value; }
        }

        /// <summary>
        /// Virtual so a derived measurement can report a different SCPI trace count.
        /// </summary>
        protected internal virtual int NumOfScpiTraces
        {
            get { return 7; }
        }

        #region Private methods

        private const string CodeContext = "AcprMeasurement";

        #endregion Private methods

        #region public Methods
        /// <summary>
        /// The base tree is built first, then ScpiTreeBuilder adds the ACP commands using the
        /// current mode, carrier-node and non-contiguous flags.
        /// </summary>
        public override void AddScpi(Keysight.Ccl.Api.UI.Scpi.ScpiTree theTree)
        {
            base.AddScpi(theTree);
            
            ScpiTreeBuilder builder = new ScpiTreeBuilder(this, DataDictionary, MeasurementMode);
            builder.Execute(theTree, BuildCarrierNodes, SupportNonContiguous);
        }

        public override void PrepareResources()
        {
            base.PrepareResources();

            // Enabling the engine and clearing both zero-span segments and every non-null result
            // trace means a new run does not show data from the previous one.
            m_acprEngine.Enabled = true;
            ReAcqNoiseCorrection(this, null);
            m_zeroSpanTraceSegment.Resize(0);
            m_zeroSpanSyncTraceSegment.Resize(0);
            foreach (var tr in TraceResults)
            {
                if (tr != null)
                {
                    tr.Clear();
                }
            }

            // Only in BASE mode is the shared RBW handler attached, to both DataTouched and
            // ValueChanged; ReleaseResources detaches the same pair in the same mode, and the two
            // must stay matched or the handler stays attached after release.
            if (MeasurementMode == MeasMode.BASE)
            {
                var sharedRbwParam = DataDictionary.SafeGet("Shadow Resolution Band Width") as IFrequencyParameter;
                if (sharedRbwParam != null)
                {
                    sharedRbwParam.DataTouched += OnValueChanged_sharedRbw;
                    sharedRbwParam.ValueChanged += OnValueChanged_sharedRbw;
                }
            }

            // The Y-axis format gets the unit text appended to the "{0:A5}" pattern; a null unit
            // leaves the existing format untouched.
            if (DataDictionary.Contains("UnitConversionForYAxisUnit"))
            {
                IAmplitudeParameter ampl = DataDictionary.SafeGet<IAmplitudeParameter>("UnitConversionForYAxisUnit");
                if (ampl.AmplitudeUnit != null)
                {
                    ampl.FormatString = "{0:A5}" + ampl.AmplitudeUnit.ToString();
                }
            }

            _triggerParamEvents.PrepareResources();
        }

        public override void Start()
        {
            // The compensated gate length is calculated before base.Start runs.
            var item = (CompensatedGateLengthDepInfo)DependencyResolver.GetDependencyInfo("CompensatedGateLengthDepInfo");
            item.CalculateCompensatedGateLength();

            base.Start();
        }

        public override void ReleaseResources()
        {
            // All teardown happens under DisplaySyncRoot, so code taking the same lock sees
            // results either fully present or fully cleared.
            lock (DisplaySyncRoot)
            {
                base.ReleaseResources();

                m_acprEngine.Enabled = false;
                // Both ready flags drop and the averaged results and snapshot arrays are released;
                // OnSetup rebuilds the snapshots on the next setup.
                m_acpResultsHolder.IsDataReady = false;
                m_isScpiResultReady = false;
                m_averagedAbsResults = null;
                m_averagedRelResults = null;
                m_carrierSpacingArrayCopy = null;
                m_carrierMeasurementNoiseBandWidthArrayCopy = null;
                m_carrierPowerPresentArrayCopy = null;
                m_offsetFrequencyStateArrayCopy = null;
                m_offsetFrequencyArrayCopy = null;
                m_offsetIntegrationBandwidthArrayCopy = null;
                m_offsetMethodArrayCopy = null;

                if (MeasurementMode == MeasMode.BASE)
                {
                    var sharedRbwParam = DataDictionary.SafeGet("Shadow Resolution Band Width") as IFrequencyParameter;
                    if (sharedRbwParam != null)
                    {
                        sharedRbwParam.DataTouched -= OnValueChanged_sharedRbw;
                        sharedRbwParam.ValueChanged -= OnValueChanged_sharedRbw;
                    }
                }

                // Clears the alert on the same dependency item whose gate length Start calculated.
                var item = (CompensatedGateLengthDepInfo)DependencyResolver.GetDependencyInfo(typeof(CompensatedGateLengthDepInfo));
                item.ClearSettingAlert();
            }
        }
        #endregion public methods

        #region Private Methods

        /// <summary>
        /// Builds the complete engine configuration in a fixed order. It resets results, applies
        /// gain ranging and snapshots parameters under the data lock. It then sets sweep,
        /// averaging, method and noise options, builds channel parameters and boundary frequencies,
        /// and finally runs the setup assistant and engine Setup outside the lock.
        /// </summary>
        protected override void OnSetup()
        {
            Trace.WriteLineIf(_debug.TraceInfo, "Entering OnSetup", "Acp Measurement");

            // Marks a restart and invalidates partial and full results; existing averagers are
            // reinitialized rather than recreated, and null ones are left null.
            m_flagRestarted = true;
            m_acpResultsHolder.IsDataReady = false;
            m_acpResultsHolder.IsEntireDataReady = false;
            if (m_averagedAbsResults != null)
            {
                m_averagedAbsResults.Initialize();
            }

            if (m_averagedRelResults != null)
            {
                m_averagedRelResults.Initialize();
            }

            // Receives lower/upper frequency pairs from OnSetupForCarrierParams, so its count is
            // expected to be even and element 2k is a lower edge and 2k+1 the matching upper edge.
            var powerRangeList = new List<double>();

            // Infinite sentinels passed by ref to SetupChannelParameters; if it does not narrow
            // them, the min/max choice at the boundary step yields these infinities.
            double firstElementOfLowerPowerRefCollector = double.NegativeInfinity;
            double lastElementOfHigherPowerRefCollector = double.PositiveInfinity;

            #region Power Ranging and FeGaining

            // Runs only when the hardware allows RX frequency and power range to be set. Auto
            // calls AutoAtten alone, Off does nothing, and any other mode runs power ranging and
            // FE gain, each only when available.
            if (IoUtils.HwRxCFreqAndPwrRangeSettable())
            {
                if ((ManualAutoOff)m_FeGainMode.Value == ManualAutoOff.Auto)
                {
                    AutoAtten();
                }
                else if ((ManualAutoOff)m_FeGainMode.Value != ManualAutoOff.Off)
                {
                    if (IoUtils.RFInputPowerRangingAvailable)
                    {
                        AutoPowerRanging();
                    }

                    if (IoUtils.AutoFeGainAvailable())
                    {
                        AutoFeGain();
                    }
                }
            }

            #endregion Power Ranging and FeGaining

            // Copies are taken under DataObject.SyncRoot so the engine works from one consistent
            // snapshot even if UI parameters change during the run.
            lock (DataObject.SyncRoot)
            {
                // Carrier arrays are sized by NumberOfCarriers, so a count of zero gives empty
                // arrays and the loop does nothing.
                m_carrierSpacingArrayCopy = new double[NumberOfCarriers.Value];
                m_carrierMeasurementNoiseBandWidthArrayCopy = new double[NumberOfCarriers.Value];
                m_carrierPowerPresentArrayCopy = new bool[NumberOfCarriers.Value];
                for (int i = 0; i < NumberOfCarriers.Value; i++)
                {
                    m_carrierSpacingArrayCopy[i] = CarrierSpacing[i].Value;
                    m_carrierMeasurementNoiseBandWidthArrayCopy[i] = CarrierMeasurementNoiseBandwidth[i].Value;
                    m_carrierPowerPresentArrayCopy[i] = IndexedCarrierPwrPresent(i);
                }

                // Offset arrays always hold six entries, one per outer offset, regardless of which
                // offsets are enabled; the state array records which are on.
                m_offsetFrequencyStateArrayCopy = new bool[6];
                m_offsetFrequencyArrayCopy = new double[6];
                m_offsetIntegrationBandwidthArrayCopy = new double[6];
                m_offsetMethodArrayCopy = new bool[6];
                m_offsetSideArrayCopy = new OffsetSideSelection[6];
                for (int i = 0; i < 6; i++)
                {
                    m_offsetFrequencyStateArrayCopy[i] = OffsetFrequencyState[i].Value;
                    m_offsetFrequencyArrayCopy[i] = OffsetFrequency[i].Value;
                    m_offsetIntegrationBandwidthArrayCopy[i] = OffsetIntegrationBandWidth[i].Value;
                    m_offsetMethodArrayCopy[i] = this.OffsetMethod[i].Value;
                    m_offsetSideArrayCopy[i] = (OffsetSideSelection)OffsetSide[i].Value;
                }

                // Inner offsets are copied only in non-contiguous modes; in other modes the
                // ForInner arrays keep whatever they held before.
                if (SupportNonContiguous)
                {
                    m_offsetFrequencyStateArrayCopyForInner = new bool[6];
                    m_offsetFrequencyArrayCopyForInner = new double[6];
                    m_offsetIntegrationBandwidthArrayCopyForInner = new double[6];
                    m_offsetMethodArrayCopyForInner = new bool[6];
                    m_offsetSideArrayCopyForInner = new OffsetSideSelection[6];

                    for (int i = 0; i < 6; i++)
                    {
                        m_offsetFrequencyStateArrayCopyForInner[i] = InnerOffsetFrequencyState[i].Value;
                        m_offsetFrequencyArrayCopyForInner[i] = InnerOffsetFrequency[i].Value;
                        m_offsetIntegrationBandwidthArrayCopyForInner[i] = InnerOffsetIntegrationBandWidth[i].Value;
                        m_offsetMethodArrayCopyForInner[i] = InnerOffsetMethod[i].Value;
                        m_offsetSideArrayCopyForInner[i] = InnerOffsetSideArray[i].Value;
                    }
                }
                var deviceSelection = this.DeviceSelectionValue;
                var numberOfCarriers = m_numberOfCarriers[(int)deviceSelection].Value;
                var inputPort = DataDictionary.SafeGet<IEnumParameter>("Input Port");
                var SigIDParam = DataDictionary.SafeGet<IBooleanParameter>("SigID");

                // The sweep type is picked in priority order: FFT method forces FFT, then
                // frequency-discovery input with SigID on forces Y-factor low-pass, and otherwise
                // SweepTypeRule chooses from span, sweep time, RBW, filter shape and detector.
                if ((AclrEnum.MeasurementMethod)MeasurementMethod.Value == AclrEnum.MeasurementMethod.FFT)
                {
                    SweepType.Value = AcquisitionTech.FFT;
                }
                else if (inputPort.Value.Equals(SignalInput.Freqcy_Discovery) && SigIDParam.Value)
                {
                    SweepType.Value = AcquisitionTech.YFactor_LowPass;
                }
                else
                {
                    var sweepTime = DataDictionary.SafeGet("Sweep Time") as ITimeParameter;
                    SweepType.Value = SweepTypeRule.OptimalSweepType(Span.Value, sweepTime.Value,
                                                                     ResBwHw.Value, (GPSA.RbwShape)m_filterType.Value,
                                                                     (Detector)m_detectorMode.Value,
                                                                     GPSA.SwpTypeAutoRule.RbwQualityDetector,
                                                                     false);
                }
                // Must follow the sweep type choice, because the noise bandwidth ratio depends on
                // the acquisition technique just set.
                m_acprEngine.NoiseBandwidth = GetNoiseBwRatio((FilterType)m_filterType.Value, ResBwHw.Value, (AcquisitionTech)SweepType.Value);

                // The amplitude adjustment is external gain minus reference level offset, and
                // external attenuation is its negation; for example 10 dB gain and a 3 dB offset
                // give an adjustment of 7 and attenuation of -7.
                double value = GetExtGainValue();
                if (RefLevelOffsetUI != null)
                {
                    value -= RefLevelOffsetUI.Value;
                }

                m_acprEngine.AmplitudeAdjustment = value;
                m_acprEngine.ExternalAtten = -value; //ExternalAtten should be measured in the reverse direction.
                m_acprEngine.FeGain = m_FeGain.Value;
                m_acprEngine.FeGainMode = (ManualAutoOff)m_FeGainMode.Value;
                m_acprEngine.AverageNumber = _averageNumber.Value;

                // Only Exponential and Repeat are mapped; any other average mode leaves the
                // engine's previous AverageMode in place.
                if (_averageMode.Value == ExpRepeatParameter.ExpRepeat.Exponential)
                    m_acprEngine.AverageMode = AverageModeSelection.Exponential;
                if (_averageMode.Value == ExpRepeatParameter.ExpRepeat.Repeat)
                    m_acprEngine.AverageMode = AverageModeSelection.Cumulative;

                // Each trace's type maps to an engine averaging type: Write turns averaging off,
                // MaxHold and MinHold keep extremes, and Average uses video averaging; other types
                // leave that trace's setting unchanged.
                for (int i = 0; i < TRACE_NUM; i++)
                {
                    if (this.m_traceTypeArray[i].Value.Equals(TraceType.Write))
                        m_acprEngine.AverageType[i] = AverageTypeSelection.AverageOff;
                    else if (this.m_traceTypeArray[i].Value.Equals(TraceType.MaxHold))
                        m_acprEngine.AverageType[i] = AverageTypeSelection.Maximum;
                    else if (this.m_traceTypeArray[i].Value.Equals(TraceType.MinHold))
                        m_acprEngine.AverageType[i] = AverageTypeSelection.Minimum;
                    else if (this.m_traceTypeArray[i].Value.Equals(TraceType.Average))
                        m_acprEngine.AverageType[i] = AverageTypeSelection.Video;

                    // Looked up on every iteration; if the trace-update array is absent,
                    // TraceUpdateOn keeps its previous values.
                    var paramTraceUpdateArray = DataDictionary.SafeGet(AcprNameStrings.TraceUpdateArray) as IBooleanParameterArray;

                    if (paramTraceUpdateArray != null)
                    {
                        m_acprEngine.TraceUpdateOn[i] = paramTraceUpdateArray[i].Value;
                    }
                }
                // Trigger and output settings are copied from DataDictionary into the engine, with
                // the peak power holder value passed to the trigger setup.
                Misc.TriggerUtils.SetMacParameters(m_acprEngine, DataDictionary, m_peakPowerHolder.Value);
                InputOutputUtility.SetOutputValues(DataDictionary, m_acprEngine);

                // Applies the power reference type for the current device before the measurement
                // method is set.
                OnSetupForPowerRefType(deviceSelection);
                #region Measurement Method
                // FFT also sets the power RBW mode and an IF gain offset; Convert.ToInt32 rounds
                // the offset to the nearest integer with halves going to even, so 2.5 becomes 2.
                if (MeasurementMethod.Value.Equals(AclrEnum.MeasurementMethod.FFT))
                {
                    m_acprEngine.MeasurementMethod = AclrEnum.MeasurementMethod.FFT;  
                    var fpowRbwMode = DataDictionary.SafeGet<IEnumParameter>("FpowRbwMode");
                    m_acprEngine.FpowRbwMode = ((FpowRbwMode)fpowRbwMode.Value == FpowRbwMode.Explicit)
				                                ? PowerResolutionBandwidthMode.Explicit : PowerResolutionBandwidthMode.ResBwHw;
                    m_acprEngine.IFGainOffset = Convert.ToInt32(DataDictionary.SafeGet<IRelativeAmplitudeParameter>("FpowIfGainOffset").Value);
                }
                else if (MeasurementMethod.Value.Equals(AclrEnum.MeasurementMethod.Measured))
                {
                    // A Measured method becomes NonSa for CDMA2K mode or for BASE mode with the
                    // cdma2000 standard; otherwise it passes through as Measured.
                    if(MeasurementMode == MeasMode.CDMA2K ||
                        (MeasurementMode == MeasMode.BASE && m_radioStandard.Value.Equals(BriroDor.Types.RadioStandard.CDMAcdma2000)) )
                    {
                        m_acprEngine.MeasurementMethod = AclrEnum.MeasurementMethod.NonSa;
                    }
                    else
                    {
                        m_acprEngine.MeasurementMethod = AclrEnum.MeasurementMethod.Measured;
                    }
                }
                else
                {
                    m_acprEngine.MeasurementMethod = (AclrEnum.MeasurementMethod)MeasurementMethod.Value;
                }
                #endregion

                #region CDMA1XEVDO Gate
                // Only 1xEV-DO mode turns on gate support and passes the offset gate delay; other
                // modes leave those engine settings as they were.
                if (MeasurementMode == MeasMode.CDMA1XEVDO)
                {
                    m_acprEngine.NeedGateSupport = true;

                    var ACP_ofsetGateDelay = DataDictionary.SafeGet<ITimeParameter>("CDMA1xEVDO_ACP_OffsetGateDelay");
                    m_acprEngine.OffsetGateDelay = ACP_ofsetGateDelay.Value;
                }
                #endregion

                m_acprEngine.PhaseNoiseOpt = DataDictionary.SafeGet<IIntParameter>("Phase Noise Opt").Value;
                m_acprEngine.LOMode = (BriroDor.MAC.PhysicsEnums.LOMode)99; //This is to indicate use of Rules.

                var tempChannelParametersList = new ArrayList();

                double baseline_lowerSideFrequency = 0;
                double baseline_upperSideFrequency = 0;
                // Produces the baseline lower and upper side frequencies that
                // OnSetupForCarrierParams builds the carrier layout from.
                OnSetupForCalcBoundaryFreq(deviceSelection,out baseline_lowerSideFrequency,out baseline_upperSideFrequency);

                // NoisePowAcqNeeded is only ever raised here; it is lowered on the engine side by
                // nothing in this method, while the parameter is reset after engine Setup.
                m_acprEngine.NoiseCorrection = NoiseCorrection.Value;
                if (m_noisePowAcqNeeded.Value)
                {
                    m_acprEngine.NoisePowAcqNeeded = true;
                }

                // With NoiseCorrection on, the separate NoiseCorrections flag is forced off.
                // Otherwise it follows the On/Off parameter, and the adaptive flag is read only
                // when that parameter exists.
                if (NoiseCorrection.Value)
                {
                    m_acprEngine.NoiseCorrections = false;
                }
                else
                {
                    var param = DataDictionary["NoiseCorrections"] as IOnOffParameter;
                    if (param!= null)
                    {
                        switch (param.Value)
                        {
                            case OnOffValue.On:
                                m_acprEngine.NoiseCorrections = true;
                                break;
                            case OnOffValue.Off:
                                m_acprEngine.NoiseCorrections = false;
                                break;
                        }

                        var paramNC = DataDictionary["NoiseCorrectionsAdaptive"] as IOnOffParameter;
                        if (paramNC != null)
                        {
                            m_acprEngine.NoiseCorrectionsAdaptive = paramNC.Value == OnOffValue.On ? true : false;
                        }
                    }
                }

                // Both base frequencies are zeroed before the carrier parameters are built, so no
                // value from a previous setup carries over.
                m_upperSideBaseFrequency = 0;
                m_lowerSideBaseFrequency = 0;

                // Appends channel parameter objects to tempChannelParametersList and lower/upper
                // frequency pairs to powerRangeList.
                OnSetupForCarrierParams(deviceSelection,baseline_lowerSideFrequency,baseline_upperSideFrequency, tempChannelParametersList, powerRangeList);

                // Finishes the channel table and can narrow the two power reference sentinels
                // through ref.
                SetupChannelParameters(tempChannelParametersList, ref firstElementOfLowerPowerRefCollector, ref lastElementOfHigherPowerRefCollector);

                // Cast throws InvalidCastException if any list element is not an
                // AcpChannelParameters.
                SetupReferencCollectors(tempChannelParametersList.Cast<AcpChannelParameters>());
                
                // The engine receives the same list object that was filled above.
                m_acprEngine.ChannelParametersTable = tempChannelParametersList;
    
                #region  The Final BoundaryFrequencyArray

                // Merges the power range pairs into sorted, non-overlapping intervals in
                // powerRefList by comparing each pair with the last merged interval. Pairs
                // [10,20],[15,30],[40,50] give [10,30],[40,50]: the second extends the first and
                // the third is appended.
                var powerRefList = new List<double>();
                int j = 0;

                while (j < powerRangeList.Count/2)
                {
                    int k = powerRefList.Count;
                    double thisLower = powerRangeList[j * 2];
                    double thisUpper = powerRangeList[j * 2 + 1];
                    if (powerRefList.Count == 0)	
                    {
                        powerRefList.Add(thisLower);
                        powerRefList.Add(thisUpper);
                        j++;
                    }
                    else
                    {
                        var otherLower = powerRefList[k-2];
                        var otherUpper = powerRefList[k-1];

                        // Disjoint to the right: start a new interval.
                        if (otherUpper <= thisLower)
                        {
                            powerRefList.Add(thisLower);
                            powerRefList.Add(thisUpper);
                            j++;
                        }
                        else if( otherLower <  thisLower && otherUpper > thisLower && otherUpper <= thisUpper)
                        {
                            otherUpper = thisUpper;
                            powerRefList[k-1] = otherUpper;
                            j++;

                        }
                        else if( otherLower <= thisLower && otherUpper > thisLower && otherLower < thisUpper && otherUpper >= thisUpper)
                        {
                            j++;
                        }
                        else if ( otherLower >= thisLower && otherUpper <= thisUpper)
                        {
                            powerRefList.RemoveAt(k - 1);
                            powerRefList.RemoveAt(k - 2);
                        }
                        else if( otherLower >= thisLower && otherLower < thisUpper && otherUpper > thisUpper)
                        {
                            thisUpper = otherUpper;
                            powerRangeList[j*2+1] = thisUpper;

                            powerRefList.RemoveAt(k - 1);
                            powerRefList.RemoveAt(k - 2);
                        }
                        else if ( otherLower >= thisUpper)
                        {
                            powerRangeList[j*2 -2] = thisLower;
                            powerRangeList[j*2 -1] = thisUpper; 
                            thisLower = otherLower;
                            thisUpper = otherUpper;
                            powerRangeList[j*2] = thisLower;
                            powerRangeList[j*2 + 1] = thisUpper; 

                            powerRefList.RemoveAt(k - 1);
                            powerRefList.RemoveAt(k - 2);
                            j--;
                        }
                        else
                        {
                            // should not occur.
                            AssertUtil.DebugAssert((CodeContext + ".OnSetup"), false, "Unexpected Condition",
                                "Carrier boundary merge operation detected unexpected condition.");
                        }
                    }
                }
                // Boundaries run from the span start through the merged edges to the span end;
                // center 1 GHz with 100 MHz span gives 950 MHz first and 1050 MHz last.
                var boundaryList = new List<double>();

                boundaryList.Add(CenterFrequency.Value - Span.Value / 2);
                // Uses the lower of the collector's first element and the first merged edge;
                // powerRefList[0] requires at least one range pair from the carrier setup.
                if (firstElementOfLowerPowerRefCollector > powerRefList[0])
                {
                    boundaryList.Add(powerRefList[0]);
                }
                else
                {
                    boundaryList.Add(firstElementOfLowerPowerRefCollector);
                }
                foreach (double d in powerRefList)
                {
                    boundaryList.Add(d);
                }

                // Likewise uses the higher of the collector's last element and the last merged
                // edge.
                if (lastElementOfHigherPowerRefCollector < powerRefList[powerRefList.Count - 1])
                {
                    boundaryList.Add(powerRefList[powerRefList.Count - 1]);
                }
                else
                {
                    boundaryList.Add(lastElementOfHigherPowerRefCollector);
                }

                boundaryList.Add(CenterFrequency.Value + Span.Value / 2);

                m_acprEngine.BoundaryFrequencyArray = boundaryList.ToArray();
                #endregion

                // External Mixing
                if (base.MeasConfig.SupportExternalMixing)
                {
                    // With external mixing, the engine's signal ID state follows the SigID
                    // parameter.
                    m_acprEngine.SignalIdActive = DataDictionary.SafeGet<IBooleanParameter>("SigID").Value;
                }

                if (base.MeasConfig.Support_SW_Preselection)
                {
                    // Each trace type is converted to its GPSA form so software preselection can
                    // be assigned per trace.
                    GPSA.TraceType[] gpsaTraceTypes = new GPSA.TraceType[TRACE_NUM];
                    for (int i2 = 0; i2 < TRACE_NUM; i2++)
                    {
                        TraceType measTraceType = (TraceType)m_traceTypeArray[i2].Value;

                        gpsaTraceTypes[i2] = TraceConversion.MeasTraceType2GpsaTraceType(measTraceType);
                    }

                    AssignOperationUtility.AssignSwPreselection(m_setupAssistant, gpsaTraceTypes);
                }
 			}

            // The setup assistant runs after the data lock is released.
            m_setupAssistant.Run();

            // Invalid results are reported as quiet NaN.
            m_acprEngine.InvalidValueTypeSelection = BriroDor.MAC.Aclr.InvalidValueType.QNaN;

            // Setup runs only after every engine property above is set; the acquisition request is
            // then cleared so the next setup does not repeat it unless it is raised again.
            m_acprEngine.Setup();
            m_noisePowAcqNeeded.Value = false;

            ZeroSpanTrace.EnableUnseenTrace = false;
            Trace.WriteLineIf(_debug.TraceInfo, "Exiting OnSetup", "Acp Measurement");
        }

        #endregion Private Methods
    }
}
