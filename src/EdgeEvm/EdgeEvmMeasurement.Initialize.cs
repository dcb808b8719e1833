/*
 * Drives an EDGE EVM measurement through its whole life cycle: wiring parameter events and the
 * dependency network at initialization, preparing and releasing trace memory, and running setup
 * and acquisition on the underlying MAC measurement object. Initialize subscribes parameter
 * handlers first, then builds the dependency resolver and commits it with a single Init call.
 * PrepareResources and ReleaseResources bracket a run: they allocate the trace segments, enable
 * the MAC measurement and save the BBIQ range shadow, then undo those steps. OnSetup pushes
 * parameters and optional gain ranging into the MAC object before OnAcquisition executes it. The
 * SCPI read, fetch and calculate paths read traces through UpdateMeasReadFetchData and
 * GetCalcDataParameters.
 */
using System;
using System.Windows;
using System.Diagnostics;
using System.Collections.Generic;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Data;
using BriroDor.Utils;
using Keysight.SA.Data;
using Keysight.NativeMemory.Arrays;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI;
using Keysight.SA.InstConf;

namespace BriroDor.Measurements.EdgeEvm
{
    /// <summary>
    /// EDGE EVMMeasurement
    /// </summary>
    public partial class EdgeEvmMeasurement : MeasurementBase
    {
        /// <summary>
        /// Runs the base initialization first, then the event subscriptions, then the dependency
        /// network. The handlers subscribed here can rely on m_data, because m_data is assigned
        /// before SubscribeEventToParameter runs.
        /// </summary>
        protected override void Initialize()
        {
            // Initialize base.
            base.Initialize();

            // Registers "EDGE EVM" as the display title, in the Scpi display-title form of the
            // view adapter.
            _viewAdapter.InitializeDisplayTitle("EDGE EVM", MeasurementViewAdapter.DisplayTitleScpi.Scpi);

            IDataContainer dataContainer = this;    // Because DataDictionary is decared in IDataContainer as explicit interface implementation.
            m_data = dataContainer.DataDictionary;

            // ParamSet
            m_arrayManagerDouble = GetArrayManagerMeas<double>();

            // 1.edgeEvm parameter subscribe parameter's event
            SubscribeEventToParameter();

            // Initalize Dependency Resolver
            InitalizeDependencyResolver();
        }

        /// <summary>1.Subscribe events of measurement parameters</summary>
        private void SubscribeEventToParameter()
        {
            // 1.1.subscribe parameter's event (DataTouched, StateChanged, ValueChanged etc...) in this function
            // 1.2.edgeEvm's event will notify by Diag Data Acq parameter
            m_diagDataAcqEventHandlers.UpdateDiagAcqData += DiagDataAcqParamUpdateDiagAcqData;

            //Limit subscribe event
            EventHandler valueChanged = OnLimit_ValueChanged;

            // Every limit parameter from here to the frequency-error limits shares the single
            // OnLimit_ValueChanged handler. A new limit parameter reaches that handler only if it
            // is added to this list.
            m_limitTest.ValueChanged += valueChanged;
            m_limitEvmRmsBtsNormal.ValueChanged += valueChanged;
            m_limitEvmRmsBtsExtreme.ValueChanged += valueChanged;
            m_limitEvmRmsMsNormal.ValueChanged += valueChanged;
            m_limitEvmRmsMsExtreme.ValueChanged += valueChanged;

            m_limitEvmRmsBtsNormalNsrQam16.ValueChanged += valueChanged;
            m_limitEvmRmsBtsNormalNsrQam32.ValueChanged += valueChanged;
            m_limitEvmRmsBtsExtremeNsrQam16.ValueChanged += valueChanged;
            m_limitEvmRmsBtsExtremeNsrQam32.ValueChanged += valueChanged;

            m_limitEvmRmsMsNormalNsrQam16.ValueChanged += valueChanged;
            m_limitEvmRmsMsNormalNsrQam32.ValueChanged += valueChanged;
            m_limitEvmRmsMsExtremeNsrQam16.ValueChanged += valueChanged;
            m_limitEvmRmsMsExtremeNsrQam32.ValueChanged += valueChanged;

            m_limitEvmRmsBtsNormalHsrQpsk.ValueChanged += valueChanged;
            m_limitEvmRmsBtsNormalHsrQam16.ValueChanged += valueChanged;
            m_limitEvmRmsBtsNormalHsrQam32.ValueChanged += valueChanged;

            m_limitEvmRmsBtsExtremeHsrQpsk.ValueChanged += valueChanged;
            m_limitEvmRmsBtsExtremeHsrQam16.ValueChanged += valueChanged;
            m_limitEvmRmsBtsExtremeHsrQam32.ValueChanged += valueChanged;

            m_limitEvmRmsMsNormalHsrQpsk.ValueChanged += valueChanged;
            m_limitEvmRmsMsNormalHsrQam16.ValueChanged += valueChanged;
            m_limitEvmRmsMsNormalHsrQam32.ValueChanged += valueChanged;

            m_limitEvmRmsMsExtremeHsrQpsk.ValueChanged += valueChanged;
            m_limitEvmRmsMsExtremeHsrQam16.ValueChanged += valueChanged;
            m_limitEvmRmsMsExtremeHsrQam32.ValueChanged += valueChanged;

            m_limitEvmPeakBtsNormal.ValueChanged += valueChanged;
            m_limitEvmPeakBtsExtreme.ValueChanged += valueChanged;
            m_limitEvmPeakMsNormal.ValueChanged += valueChanged;
            m_limitEvmPeakMsExtreme.ValueChanged += valueChanged;

            m_limitEvm95percentBtsNormal.ValueChanged += valueChanged;
            m_limitEvm95percentBtsExtreme.ValueChanged += valueChanged;
            m_limitEvm95percentMsNormal.ValueChanged += valueChanged;
            m_limitEvm95percentMsExtreme.ValueChanged += valueChanged;

            m_limitIqOffsetBtsNormal.ValueChanged += valueChanged;
            m_limitIqOffsetBtsExtreme.ValueChanged += valueChanged;
            m_limitIqOffsetMsNormal.ValueChanged += valueChanged;
            m_limitIqOffsetMsExtreme.ValueChanged += valueChanged;

            // The BTS frequency-error limits come in normal, micro and pico variants for each test
            // condition, while the MS limits have only normal and extreme entries.
            m_limitFreqErrBtsNormal.ValueChanged += valueChanged;
            m_limitFreqErrBtsMicroNormal.ValueChanged += valueChanged;
            m_limitFreqErrBtsPicoNormal.ValueChanged += valueChanged;

            m_limitFreqErrBtsExtreme.ValueChanged += valueChanged;
            m_limitFreqErrBtsMicroExtreme.ValueChanged += valueChanged;
            m_limitFreqErrBtsPicoExtreme.ValueChanged += valueChanged;

            m_limitFreqErrMsNormal.ValueChanged += valueChanged;
            m_limitFreqErrMsExtreme.ValueChanged += valueChanged;

            // IF-BW, center frequency changed event subscribe.
            SubscribeToFrequencyChangeEvents(m_centerFrequency, m_ifBw);

            // Hold State Param Event        
            IBooleanParameter boolParamMaxHoldState = m_data.SafeGet<IBooleanParameter>("MaxHoldState");
            // MaxHoldState and MinHoldState share one handler, so it must work out which hold
            // state changed by reading the parameters, not from which event fired.
            boolParamMaxHoldState.ValueChanged += OnMaxMinHoldState_ValueChanged;

            IBooleanParameter boolParamMinHoldState = m_data.SafeGet<IBooleanParameter>("MinHoldState");
            boolParamMinHoldState.ValueChanged += OnMaxMinHoldState_ValueChanged;


            // Optimize Mechnical Atten Range
            IEnumParameter optAttenMinClip = base.DataDictionary.SafeGet<IEnumParameter>("Optimize Mechanical Atten Range");
            // This parameter is subscribed only when the dictionary lookup returns it, so the
            // measurement also initializes when "Optimize Mechanical Atten Range" is absent.
            if (optAttenMinClip != null)
            {
                optAttenMinClip.DataTouched += new EventHandler(optAttenMinClip_DataTouched);
            }
        }

        /// <summary>
        /// Fills the dependency resolver and commits it with Init at the end. Insertion order
        /// matters for some entries, as the notes on the device, band and BBIQ entries record, so
        /// new entries should be added with their superiors already in place and before Init.
        /// </summary>
        private void InitalizeDependencyResolver()
        {
            // Initalize
            TriggerDepFactory.AddDeps(_dependencyResolver, base.DataDictionary, true, true, true, true);

            // The GSM mode dependencies are registered immediately after the trigger dependencies;
            // the four true flags passed to TriggerDepFactory select options inside that factory.
            GsmModeDepFactory.AddDeps(_dependencyResolver, base.DataDictionary);

            // ModuleDeviceParams : Refresh selection options of Device parameters
            // Note : RadioDeviceDepInfo must be processed before RadioBandDepInfo
            //  because RadioBandDepInfo depends on the newed RadioDevice value
            //  (GSM sometimes generated wrong result about this because of delayed device refreshing) 
            DependencyResolver.Add(new RadioDeviceDepInfo(base.DataDictionary));
            DependencyResolver.Add(new RadioBandDepInfo(base.DataDictionary));
            DependencyResolver.Add(new CarrierDepInfo(base.DataDictionary));

            // The center frequency is wrapped as a pure superior. Its type is also named in the
            // skip lists used by the attenuation, band-zero and low-band entries further down.
            DependencyResolver.Add(new PureSuperiorCenterFrequencyDepInfo(m_centerFrequency));
            DependencyResolver.Add(new TimeSlotDepInfo(base.DataDictionary));
            DependencyResolver.Add(new TimeSlotStateDepInfo(base.DataDictionary));

            DependencyResolver.Add(new AvgModeDepInfo(base.DataDictionary));
            DependencyResolver.Add(new AvgStateDepInfo(base.DataDictionary));
            DependencyResolver.Add(new AvgNumberDepInfo(base.DataDictionary));

            DependencyResolver.Add(new BurstSyncDepInfo(base.DataDictionary));
            DependencyResolver.Add(new DroopCompDepInfo(base.DataDictionary));
            DependencyResolver.Add(new FreqErrorTolRangeDepInfo(base.DataDictionary));
            DependencyResolver.Add(new PolarModAlignDepInfo(base.DataDictionary));

            DependencyResolver.Add(new TestConditionDepInfo(base.DataDictionary));

            DependencyResolver.Add(new DepInfoLoMode(base.DataDictionary));

            // X,Y scale dep info for I/Q Trace
            string[] traceDepInfoRestartSuperiors = DepInfoUtility.ConvertTypeToStringArray(RestartDepInfo.EgdeEvmRestartSuperiors);

            // Builds the list of restart superior names from two sources: the EDGE EVM restart
            // superior types converted to name strings, followed by the GSM mode restart names. A
            // change to any parameter in this combined list restarts the measurement through
            // RestartDepInfo.
            traceDepInfoRestartSuperiors = DepInfoUtility.ConcatStringArrays(new string[][]
            {
                traceDepInfoRestartSuperiors, GsmModeParamFactory.GsmRestartDepInfoNameList
            });

            DependencyResolver.Add(new RestartDepInfo(this, traceDepInfoRestartSuperiors));

            // Polar Vector
            DependencyResolver.Add(new YScaleAutoMagErrorDepInfo(m_yScaleAutoMagError));
            // The magnitude-error Y scale entries pass the same integer and 10d alongside
            // m_traceArray, together with the CenterZero coupling rule. The X scale entries below
            // repeat that integer, so it must be changed consistently across all of them.
            DependencyResolver.Add(new YScaleDivMagErrorDepInfo(m_yScaleDivMagError, m_yScaleAutoMagError, m_traceArray, 3, 10d, YScalingCouplingRuleType.CenterZero));
            DependencyResolver.Add(new YScaleRefMagErrorDepInfo(m_yScaleRefMagError, m_yScaleRefPosMagError, m_yScaleDivMagError, m_yScaleAutoMagError, m_traceArray, 3, 10d, YScalingCouplingRuleType.CenterZero));
            DependencyResolver.Add(new YScaleRefPosMagErrorDepInfo(m_yScaleRefPosMagError));

            DependencyResolver.Add(new XScaleAutoMagErrorDepInfo(m_xScaleAutoMagError));
            DependencyResolver.Add(new XScaleDivMagErrorDepInfo(m_xScaleDivMagError, m_xScaleAutoMagError, m_traceArray, m_dispPointsPerSymbol, 3, 10d));
            DependencyResolver.Add(new XScaleRefMagErrorDepInfo(m_xScaleRefMagError, m_xScaleRefPosMagError, m_xScaleAutoMagError, m_traceArray, m_dispPointsPerSymbol, 3));
            DependencyResolver.Add(new XScaleRefPosMagErrorDepInfo(m_xScaleRefPosMagError));

            DependencyResolver.Add(new YScaleAutoPhaseErrorDepInfo(m_yScaleAutoPhaseError));
            // The phase-error scale group follows the same pattern as the magnitude-error group,
            // with its own integer shared by all its Div and Ref entries and the same CenterZero
            // coupling.
            DependencyResolver.Add(new YScaleDivPhaseErrorDepInfo(m_yScaleDivPhaseError, m_yScaleAutoPhaseError, m_traceArray, 4, 10d, YScalingCouplingRuleType.CenterZero));
            DependencyResolver.Add(new YScaleRefPhaseErrorDepInfo(m_yScaleRefPhaseError, m_yScaleRefPosPhaseError, m_yScaleDivPhaseError, m_yScaleAutoPhaseError, m_traceArray, 4, 10d, YScalingCouplingRuleType.CenterZero));
            DependencyResolver.Add(new YScaleRefPosPhaseErrorDepInfo(m_yScaleRefPosPhaseError));

            DependencyResolver.Add(new XScaleAutoPhaseErrorDepInfo(m_xScaleAutoPhaseError));
            DependencyResolver.Add(new XScaleDivPhaseErrorDepInfo(m_xScaleDivPhaseError, m_xScaleAutoPhaseError, m_traceArray, m_dispPointsPerSymbol, 4, 10d));
            DependencyResolver.Add(new XScaleRefPhaseErrorDepInfo(m_xScaleRefPhaseError, m_xScaleRefPosPhaseError, m_xScaleAutoPhaseError, m_traceArray, m_dispPointsPerSymbol, 4));
            DependencyResolver.Add(new XScaleRefPosPhaseErrorDepInfo(m_xScaleRefPosPhaseError));

            // Rectangular Vector
            DependencyResolver.Add(new YScaleAutoEvmDepInfo(m_yScaleAutoEvm));
            // The EVM scale group uses BottomZero coupling, unlike the CenterZero coupling of the
            // two error groups, and its shared integer must stay the same across its Y and X
            // entries.
            DependencyResolver.Add(new YScaleDivEvmDepInfo(m_yScaleDivEvm, m_yScaleAutoEvm, m_traceArray, 2, 10d, YScalingCouplingRuleType.BottomZero));
            DependencyResolver.Add(new YScaleRefEvmDepInfo(m_yScaleRefEvm, m_yScaleRefPosEvm, m_yScaleDivEvm, m_yScaleAutoEvm, m_traceArray, 2, 10d, YScalingCouplingRuleType.BottomZero));
            DependencyResolver.Add(new YScaleRefPosEvmDepInfo(m_yScaleRefPosEvm));

            DependencyResolver.Add(new XScaleAutoEvmDepInfo(m_xScaleAutoEvm));
            DependencyResolver.Add(new XScaleDivEvmDepInfo(m_xScaleDivEvm, m_xScaleAutoEvm, m_traceArray, m_dispPointsPerSymbol, 2, 10d));
            DependencyResolver.Add(new XScaleRefEvmDepInfo(m_xScaleRefEvm, m_xScaleRefPosEvm, m_xScaleAutoEvm, m_traceArray, m_dispPointsPerSymbol, 2));
            DependencyResolver.Add(new XScaleRefPosEvmDepInfo(m_xScaleRefPosEvm));

            DependencyResolver.Add(new TraceUpdatedDepInfo(this));

            // Used for trace spectrum amptd clear
            DependencyResolver.Add(new MeasRestartedDepInfo(this));

            // Attenuation
            Type[] skip1 = new Type[]
            {
                typeof(PureSuperiorCenterFrequencyDepInfo),
                typeof(InternalPreampOnOffDepInfo)
            };
            // skip1 and skip2 are both handed to AddAttenDepInfos. They differ only in their
            // second type, InternalPreampOnOffDepInfo versus ElecAttenOnDepInfo; both contain the
            // center frequency type.
            Type[] skip2 = new Type[]
            {
                typeof(PureSuperiorCenterFrequencyDepInfo),
                typeof(ElecAttenOnDepInfo)
            };

            //DepInfo for Internal preamp control
            DependencyResolver.Add(new InternalPreampOnOffDepInfo(m_data));
            DependencyResolver.Add(new InternalPreampBandDepInfo(m_data));

            _dependencyResolver.Add(new ExtGainBtsDepInfo(DataDictionary));
            _dependencyResolver.Add(new ExtGainMsDepInfo(DataDictionary));
            // The external gain abort-and-restart entry is tied to the two external gain
            // dependency types registered just above, so it must follow them.
            _dependencyResolver.Add(new ExtGainAbortAndRestartDepInfo(this, true, new Type[] { typeof(ExtGainBtsDepInfo), typeof(ExtGainMsDepInfo) }));

            // Front-end gain dependencies, including their abort-and-restart entry, are registered
            // only when IoUtils reports front-end gain available. On other hardware these entries
            // are absent from the network.
            if (IoUtils.FeGainAvailable())
            {
                FeGainStateFactory.AddFeGainDepInfo(DataDictionary, DependencyResolver);
                FeGainStateFactory.AddFeGainAbortAndRestartDepInfo(DataDictionary, DependencyResolver, this);
            }

            // The attenuation entries are registered after the preamp, external gain and front-end
            // gain entries. Each factory call receives m_ifBw, and the last one adds the
            // abort-and-restart handling with this measurement as its target.
            AttenParamFactory.AddAttenDepInfos(DataDictionary, DependencyResolver, m_ifBw, skip1, skip2);
            AttenParamFactory.AddPreAdjustAutoAttenDepInfos(DataDictionary, DependencyResolver, m_ifBw);
            AttenParamFactory.AddAttenAbortAndRestartDepInfos(DataDictionary, DependencyResolver, this, true);

            DependencyResolver.Add(new RefOscDepInfo(m_data));
            DependencyResolver.Add(new ExtFreqRefDepInfo(m_data));

            _dependencyResolver.Add(new IsBandZeroDepInfo(DataDictionary, m_ifBw, new Type[] { typeof(PureSuperiorCenterFrequencyDepInfo) }));

            Type[] skipForLowBand = new Type[]
            {
                typeof(InternalPreampOnOffDepInfo),
                typeof(InternalPreampBandDepInfo),
                typeof(PureSuperiorCenterFrequencyDepInfo)
            };

            // Adds the MAC-specific microwave path entries and passes in a low-band switch bypass
            // entry that is built with the preamp and center frequency skip types.
            MicrowavePathStateUtility.AddMACSpecificDepInfos(DependencyResolver, this, null, true, true,
                new LowBandSwitchBypassDepInfo(DataDictionary, skipForLowBand));

            // IF Gain   
            DependencyResolver.Add(new IfGainAutoManDepInfo(m_ifGainAutoMan));
            // IF gain state is built from the auto/manual parameter, total attenuation, the
            // internal preamp state, center frequency and IF bandwidth, so it is registered after
            // all of those have their own entries.
            DependencyResolver.Add(new IfGainStateDepInfo(m_ifGainState,
                m_ifGainAutoMan,
                DataDictionary.SafeGet<IRelativeAmplitudeParameter>("TotalAtten"),
                m_internalPreampOnOff,
                m_centerFrequency, m_ifBw));

            // BBIQ Range
            // For GSM, it's useful to initialize the IQ range settings after
            //  center frequency parameter is ready.
            //  (because GSM sometimes generated wrong result in FPS-related test.)
            DependencyResolver.Add(new BbiqQSameAsIDepInfo(m_data));
            DependencyResolver.Add(new BbiqIRangeDepInfo(m_data));
            DependencyResolver.Add(new BbiqQRangeDepInfo(m_data));

            // ViewSelect ( ScpiView and GuiView*)
            DependencyResolver.Add(new ViewSwitchDepInfo(m_viewSwitch, m_viewSwitchNum));
            DependencyResolver.Add(new ViewSwitchNumDepInfo(m_viewSwitch, m_viewSwitchNum));
            // The name "ScpiViewSwitchDepInfo" given here is the one WpfSimpleViewSwitchDepInfo
            // lists below, so the two strings must be renamed together.
            DependencyResolver.Add(new ScpiViewSwitchDepInfo(m_data.SafeGet<IParameter>("ViewSwitch"), "ScpiViewSwitchDepInfo"));

            // Maps each selectable view to the view name that the WPF view switch shows. A view
            // type missing from this table has no name entry for that switch.
            Dictionary<Enum, string> viewTable = new Dictionary<Enum, string>()
            {
                { ViewSelectType.Polar,      "IQ Measured Polar Graph" },
                { ViewSelectType.IqError,    "IQ Error" },
                { ViewSelectType.DemodBits,  "Data Bits" }
            };

            // The WPF view switch reads the "ViewSwitch" entry through ViewSwitchDataKey and takes
            // its names from viewTable.
            DependencyResolver.Add(new WpfSimpleViewSwitchDepInfo(m_data, new string[] { "ScpiViewSwitchDepInfo" })
            {
                Measinfo = MeasurementInfo,
                ViewSwitchDataKey = "ViewSwitch",
                ViewNameTable = viewTable
            });

            // Commit dependency info network.
            DependencyResolver.Init();
        }


        /// <summary>
        /// Start Meas
        /// </summary>
        public override void Start()
        {
            // Keeps the "Burst Sync" setting consistent with the burst type. For example, if sync
            // is a non-Midamble value X and a start sees a Random burst type, X goes into
            // BurstSyncTemp, the flag is set, sync becomes Midamble and is disabled. The next
            // start with a non-Random type finds sync disabled, re-enables it, restores X and
            // clears the flag.
            base.Start();

            IEnumParameter burstType = base.DataDictionary.SafeGet<IEnumParameter>("BurstType");
            IEnumParameter burstSync = base.DataDictionary.SafeGet<IEnumParameter>("Burst Sync");
            IEnumParameter burstSyncTemp = base.DataDictionary.SafeGet<IEnumParameter>("BurstSyncTemp");
            IBooleanParameter burstSyncFlag = base.DataDictionary.SafeGet<IBooleanParameter>("BurstSyncTempFlag");

            if ((GsmBurstType)burstType.Value == GsmBurstType.Random)
            {
                // If Burst type is Random, Dis-allow user to change burst sync type (always Midamble).
                if ((GsmBurstSyncType)burstSync.Value != GsmBurstSyncType.Midamble)
                {
                    // The parameter is re-enabled before its value is written, because an earlier
                    // Random start may have left it disabled.
                    burstSync.Enabled = true;

                    burstSyncTemp.Value = burstSync.Value;
                    burstSyncFlag.Value = true;

                    burstSync.Value = GsmBurstSyncType.Midamble;
                }
                // Burst sync ends up disabled on every Random start, including one where it was
                // already Midamble. In that case nothing is saved and the flag stays as it was.
                burstSync.Enabled = false;
            }
            else
            {

                // Restore the burstSync value and Enable the burstSync Parameter
                if (!burstSync.Enabled)
                {
                    burstSync.Enabled = true;
                    // The stored value is restored only when a Random start actually replaced it.
                    // If sync was already Midamble, the parameter is just re-enabled and keeps
                    // Midamble.
                    if (burstSyncFlag.Value == true)
                    {
                        burstSync.Value = burstSyncTemp.Value;
                        burstSyncFlag.Value = false;
                    }
                }
            }
        }

        /// <summary>
        /// AddScpi
        /// </summary>
        /// <param name="theTree"></param>
        public override void AddScpi(ScpiTree theTree)
        {
            // The base SCPI commands are added first. The diagnostic store commands then get
            // StoreBebopParams and StoreBebopOutputs as their file-path callbacks, and the EDGE
            // EVO limit commands follow.
            base.AddScpi(theTree);

            StoreBebopInfo.AddDiagStoreBebopCommands(theTree, base.ScpiName, StoreBebopParams, StoreBebopOutputs, null, null);
            AddEdgeEvoLimitsCommands(theTree);
        }

        /// <summary>
        /// Meas data get from MAC function by Scpi command..
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private ListValue UpdateMeasReadFetchData(int index)
        {
            // Index 0 returns a fresh copy of the raw I/Q data instead of a trace entry. Any other
            // index returns m_traceArray[index], or ListValue(0.0) when that trace is null or has
            // zero length, so the caller never receives null.
            if (index == 0)
            {
                return CopyIqRawData();
            }

            // 1.Check trace data is null or not
            if (m_traceArray[index].Value == null ||
               ((ListValue)m_traceArray[index].Value).Length == 0)
            {
                return new ListValue(0.0);
            }

            return m_traceArray[index].Value;
        }

        private ListValue CopyIqRawData()
        {
            // Falls back to ListValue(0.0) when the MAC object has no raw I/Q vector yet.
            // Otherwise the data is copied into the preallocated m_iqRawData segment.
            if (m_macMeas.IqRawDataVr == null)
            {
                return new ListValue(0.0);
            }

            return BriroDor.Instrument.Shared.Utils.ListValueUtil.CopyAndGetSAListValue(m_macMeas.IqRawDataVr, m_iqRawData);
        }

        /// <summary>
        /// rendering data's X-normalized value (default = 1)
        /// because does not have a scalable X values of the measurement data. (used only Y-axis)
        /// </summary>
        /// <param name="index"></param>
        /// <param name="xMagnifier"></param>
        /// <param name="isComplex"></param>
        /// <returns></returns>
        protected override bool GetCalcDataParameters(
            CalcDataCommandType commandType, int index,
            out double xMagnifier, out bool isComplex)
        {
            // Indices 0 through 24 are enabled, with exceptions. Calculate turns off 1 and 8, and
            // Fetch turns off 0, 1 and 8. For example, Calculate with index 0 stays enabled, with
            // xMagnifier equal to the MAC sample rate and isComplex true, while Fetch with index 0
            // is disabled.
            xMagnifier = GetXMagnifierOfTrace(index);
            isComplex = IsComplexTrace(index);

            bool bEnable;
            if (index >= 0 && index < 25)
            {
                bEnable = true;
            }
            else
            {
                bEnable = false;
            }

            // Exceptional rule
            if (commandType == CalcDataCommandType.Calculate)
            {
                if (index == 1 || index == 8)
                {
                    // Empty response for this scpi command on GSM Edge EVM measurements.
                    bEnable = false;
                }
            }

            if (commandType == CalcDataCommandType.Fetch)
            {
                if (index == 0 || index == 1 || index == 8)
                {
                    // Empty response for this scpi command on GSM Edge EVM measurements.
                    bEnable = false;
                }
            }

            return bEnable;
        }

        /// <summary>
        /// Gets the x axis value conversion factor
        /// </summary>
        /// <param name="index">Index of read scratch trace buffer, extension SCPI.</param>
        /// <returns>Returns x axis value conversion factor</returns>
        protected virtual double GetXMagnifierOfTrace(int index)
        {
            // Only index 0, the raw I/Q trace, is scaled by the MAC sample rate; every other index
            // keeps 1.0. The sample rate is read at call time, so it reflects the latest setup.
            double value = 1.0;

            if (index == 0)
            {
                value = m_macMeas.SampleRateSr;
            }
            else
            {
                // Normalized to symbol rate.
                value = 1.0;
            }

            return value;
        }

        /// <summary>
        /// Checks whether the specified trace contains complex data.
        /// </summary>
        /// <param name="index">Index of read scratch trace buffer, extension SCPI.</param>
        /// <returns>Returns true if the specified trace contains complex data; false otherwise.</returns>
        protected virtual bool IsComplexTrace(int index)
        {
            bool isComplex = false;
            // Indices 0, 5 and 9 report complex data; every other index, including ones outside
            // the trace range, reports real data.
            switch (index)
            {
                case 0:
                case 5:
                case 9:
                    isComplex = true;
                    break;
                default:
                    break;
            }

            return isComplex;
        }

        private void DiagDataAcqParamUpdateDiagAcqData(object sender, EventArgs e)
        {
            // Copies the physical source location type, location and simulation type from the
            // event into the MAC measurement, then restarts the sweep so the next cycle reads from
            // the new source.
            EventArgsDiagAcq diagAcqEvent = e as EventArgsDiagAcq;
            m_macMeas.DataSourceLocationType = diagAcqEvent.PhysicsSourceLocationType;
            m_macMeas.DataSourceLocation = diagAcqEvent.PhysicsSourceLocation;
            m_macMeas.DataSourceSimulationType = diagAcqEvent.SimulationType;

            // Trigger restart entire sweep cycle from the preset.
            AbortAndRestart();
        }

        private void StoreBebopParams(string filePath)
        {
            // An empty path is replaced by a fixed default directory before the MAC object writes
            // its parameter dump.
            if (filePath == String.Empty)
            {
                filePath = @"C:\temp";
            }

            m_macMeas.StoreBebopParams(filePath);
        }

        public void StoreBebopOutputs(string filePath)
        {
            if (filePath == String.Empty)
            {
                // This is the same empty-path fallback as in StoreBebopParams, used here for the
                // output dump.
                filePath = @"C:\temp";
            }

            m_macMeas.StoreBebopOutputs(filePath);
        }

        protected override void OnPresetted(object sender, EventArgs e)
        {
            base.OnPresetted(sender, e);
        }

        protected override void OnPresetting(object sender, EventArgs e)
        {
            base.OnPresetting(sender, e);

            // After the base preset, the electrical attenuation state parameter is forced back to
            // enabled, whatever state it was left in before the preset.
            IBooleanParameter paramElectricalAttenOn = base.DataDictionary.SafeBind("Electrical Atten State", typeof(IBooleanParameter)) as IBooleanParameter;
            paramElectricalAttenOn.Enabled = true;
        }

        /// <summary>
        /// Prepare all the computational resources for running the computation, including resources for backup measurement results.
        /// </summary>
        public override void PrepareResources()
        {
            // Each working vector is allocated at its maximum length and then resized to zero, so
            // it starts empty. The corrected I/Q vectors get twice the symbol-trace maximum.
            base.PrepareResources();

            // Memory allocate
            // I/Q Raw data shared with Symbol trace.
            const int maxLengthIqRawData = DefValue.MAX_LENGTH_IQ_RAWDATA;
            base.AllocSegment(m_iqRawData, maxLengthIqRawData);
            m_iqRawData.Resize(0);
            //Trace memory allocate
            base.AllocSegment(m_symbolEvmVr, DefValue.MAX_LENGTH_SYMBOL_TRACE);
            m_symbolEvmVr.Resize(0);
            base.AllocSegment(m_symbolMagErrorVr, DefValue.MAX_LENGTH_SYMBOL_TRACE);
            m_symbolMagErrorVr.Resize(0);
            base.AllocSegment(m_symbolPhaseErrorVr, DefValue.MAX_LENGTH_SYMBOL_TRACE);
            m_symbolPhaseErrorVr.Resize(0);
            base.AllocSegment(m_correctedIqVr, DefValue.MAX_LENGTH_SYMBOL_TRACE * 2);
            m_correctedIqVr.Resize(0);
            base.AllocSegment(m_correctedDerotatedIqVr, DefValue.MAX_LENGTH_SYMBOL_TRACE * 2);
            m_correctedDerotatedIqVr.Resize(0);

            //Demod bits
            base.AllocSegment(m_demodBitsVr, DefValue.MAX_LENGTH_DEMOD_BITS_TRACE);
            m_demodBitsVr.Resize(0);
            base.AllocSegment(m_demodBitsOsc0Vr, DefValue.MAX_LENGTH_DEMOD_BITS_TRACE);
            m_demodBitsOsc0Vr.Resize(0);
            base.AllocSegment(m_demodBitsOsc1Vr, DefValue.MAX_LENGTH_DEMOD_BITS_TRACE);
            m_demodBitsOsc1Vr.Resize(0);
            base.AllocSegment(m_demodBitsPayLoadOsc0Vr, DefValue.MAX_LENGTH_DEMOD_BITS_TRACE);
            m_demodBitsPayLoadOsc0Vr.Resize(0);
            base.AllocSegment(m_demodBitsPayLoadOsc1Vr, DefValue.MAX_LENGTH_DEMOD_BITS_TRACE);
            m_demodBitsPayLoadOsc1Vr.Resize(0);

            // Hold Function Used Trace.
            base.AllocSegment(m_magErrMaxHoldTrace, 24167);
            base.AllocSegment(m_magErrMinHoldTrace, 24167);

            base.AllocSegment(m_phaseErrMaxHoldTrace, 24167);
            base.AllocSegment(m_phaseErrMinHoldTrace, 24167);

            base.AllocSegment(m_evmMaxHoldTrace, 24167);
            base.AllocSegment(m_evmMinHoldTrace, 24167);

            // logical
             m_macMeas.Enabled = true;

            // The BBIQ range auto settings saved into the shadow here are restored by
            // ReleaseResources, so the two methods must stay paired.
            BBIQRangeParamFactory.SaveRangeAutoShadow(_dataDictionary);
            _triggerParamEvents.PrepareResources();
        }

        public override void ReleaseResources()
        {
            // logical
            m_macMeas.Enabled = false;

			// ReleaseResources undoes PrepareResources in reverse order: it disables the MAC
			// measurement, restores the BBIQ range auto settings from the shadow, and then
			// releases the base resources.
			BBIQRangeParamFactory.RestoreRangeAutoFromShadow(_dataDictionary);
            base.ReleaseResources();
        }

        protected override void OnSetup()
        {
            // Clears the abort and acquisition flags and marks a restarted cycle before any
            // hardware or MAC setup is done.
            m_isAborted = false;

            m_isRestartedCycle = true;

            m_isAcquisitionExecuted = false;

            // Set up Physics input data (from DiagDataAcq to GSM)
            InputOutputUtility.SetOutputValues(m_data, m_macMeas);

            // Gain ranging runs only when the hardware lets center frequency and power range be
            // set. MAC21Auto runs AutoAtten. Any other non-Manual mode runs power ranging and
            // front-end gain, each only where IoUtils reports it available. Manual skips all of
            // them.
            if (IoUtils.HwRxCFreqAndPwrRangeSettable())
            {
                // If AutoAtten flag is true (preferences)
                if ((ManualAutoOff)m_FeGainMode.Value == ManualAutoOff.MAC21Auto)
                {
                    AutoAtten();
                }
                else if ((ManualAutoOff)m_FeGainMode.Value != ManualAutoOff.Manual)
                {
                    // Hw Controler execute Function(AutoRanging_Always)
                    if (IoUtils.RFInputPowerRangingAvailable)
                    {
                        AutoPowerRanging();
                    }

                    // Hw Controler execute Function() 
                    if (IoUtils.AutoFeGainAvailable())
                    {
                        AutoFeGain();
                    }
                }
            }
            //Set up the Param Interface
            SetupParametersToMac();

            // Physics setup assistant
            m_setupAssistantMac.Run();

            // Wiring ParamInterface and logic, RunSetup to MAC Library
            m_macMeas.Setup();
        }

        protected override void OnAcquisition()
        {
            // Runs the configured MAC measurement; this relies on OnSetup having already called
            // Setup on it.
            m_macMeas.Execute();
        }

        private void UpdateMacAndResultValid()
        {
            /* if TotalNumSymbols is wrong, GUI thread stops updating on Zooming I/Q  trace. */
            int len = m_macMeas.TotalNumSymbols;

            // Marks a sync failure when the MAC object reports one or when the symbol EVM vector
            // holds fewer points than TotalNumSymbols. For example, 100 total symbols with only 80
            // EVM points counts as a failure.
            if (m_macMeas.IsSyncFailured || m_macMeas.SymbolEvmVr.Length < len)
            {
                m_isSyncFailured = true;
            }
            else
            {
                m_isSyncFailured = false;
            }
        }
    }
}
