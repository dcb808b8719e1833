/*
 * Builds the noise figure measurement's dependency resolver and hooks up its parameter change
 * handlers. InitializeDepInfos first creates the validator and subscribes two handlers to the
 * resolver's DoneResolvingEvent. It then gives the resolver the DataObject lock and adds one dep
 * info object after another, most built over the shared DataDictionary. Some groups are added only
 * when a signal path config exists, when the new uncertainty calculation is off, when the
 * presentation is WPF, or when the instrument is an NFA. Init runs last. InitializeEvents wires
 * ValueChanged handlers onto many parameters and then asks four helper objects to connect their
 * own events.
 */
using System;
using System.Collections.Generic;
using BriroDor.Application;
using BriroDor.Measurements.MarkerDepInfos;
using BriroDor.Types;
using Keysight.SA.Data;
using FrequencyValue = System.Double;
using LossValueType = System.Double;
using ParamList = BriroDor.Application.ParameterList;
using FixupMethod = BriroDor.Application.FixupMethodDelegate;
using DependencyMethod = BriroDor.Application.DependencyMethodDelegate;
namespace BriroDor.Measurements.NoiseFigure
{
    public partial class NoiseFigureMeasurement : MeasurementBase, INoiseFigureActions, IOptimizePresel
    {
        #region Private methods
        /// <summary>
        /// Initialize info object for dependecyresolver
        /// </summary>
        private void InitializeDepInfos()
        {
            // The validator must exist before the subscription below. Building a delegate from an
            // instance method on a null reference throws, so moving this line after the
            // subscription breaks initialization.
            m_MeasValidator = new MeasValidator(DataDictionary);

            // Both the frequency resolver and the validator are told when a resolve pass finishes.
            // With a default event, handlers run in the order they were added, so the frequency
            // resolver's handler is called before the validator's.
            DependencyResolver.DoneResolvingEvent += this.m_NoiseFigureFrequencyResolver.OnDoneResolvingEvent;
            DependencyResolver.DoneResolvingEvent += m_MeasValidator.OnDoneResolvingEvent;

            // The resolver gets the same lock object as DataObject.SyncRoot. This is set before
            // any dep info is added or Init runs, so all resolver state is guarded by that one
            // lock from the start.
            DependencyResolver.StateLock = DataObject.SyncRoot;

            //pure
            DependencyResolver.Add(new VSA.PureSuperiorDepInfo(
                DataDictionary, "Resolution Band Width"));
            // Like RBWDepInfo, AttenuationDepInfo, the external source and LO address dep infos,
            // the meter view dep infos and SignalPathParamDepInfo, this one receives the
            // measurement itself as well as the dictionary. That lets it reach measurement state
            // beyond the parameters.
            DependencyResolver.Add(new FrequencyModeDepInfo(DataDictionary, this));
            DependencyResolver.Add(new RFCFDepInfo(DataDictionary));
            DependencyResolver.Add(new LOCFDepInfo(DataDictionary));
            DependencyResolver.Add(new IFCFDepInfo(DataDictionary));
            DependencyResolver.Add(new RFSpanDepInfo(DataDictionary));
            DependencyResolver.Add(new LOSpanDepInfo(DataDictionary));
            DependencyResolver.Add(new IFSpanDepInfo(DataDictionary));


            DependencyResolver.Add(new DUTTypeDepInfo(DataDictionary));
            DependencyResolver.Add(new SysDownconvDepInfo(DataDictionary));
            DependencyResolver.Add(new FrequencyContextDepInfo(DataDictionary));
            DependencyResolver.Add(new DownconvSideBandDepInfo(DataDictionary));
            DependencyResolver.Add(new UpconvSideBandDepInfo(DataDictionary));
            DependencyResolver.Add(new SysDownconvSideBandDepInfo(DataDictionary));
            DependencyResolver.Add(new LOModeDepInfo(DataDictionary));
            DependencyResolver.Add(new SysDownconvLOModeDepInfo(DataDictionary));
            DependencyResolver.Add(new RFFixedDepInfo(DataDictionary));
            DependencyResolver.Add(new RFStartDepInfo(DataDictionary));
            DependencyResolver.Add(new RFStopDepInfo(DataDictionary));
            DependencyResolver.Add(new LOFixedDepInfo(DataDictionary));
            DependencyResolver.Add(new SysLOFixedDepInfo(DataDictionary));
            DependencyResolver.Add(new LOStartDepInfo(DataDictionary));
            DependencyResolver.Add(new LOStopDepInfo(DataDictionary));
            DependencyResolver.Add(new IFFixedDepInfo(DataDictionary));
            DependencyResolver.Add(new SysIFFixedDepInfo(DataDictionary));
            DependencyResolver.Add(new IFStartDepInfo(DataDictionary));
            DependencyResolver.Add(new IFStopDepInfo(DataDictionary));
            // Unlike its neighbours, this dep info is built from one dictionary entry rather than
            // the whole dictionary. The explicit cast throws InvalidCastException if the
            // MarkerIntTraceArray entry does not implement IIntParameterArray.
            DependencyResolver.Add(new MarkerTraceArrayDepInfo((IIntParameterArray)DataDictionary[NameStrings.MarkerIntTraceArray]));
            DependencyResolver.Add(new LossCompBeforeFrequenciesDepInfo(DataDictionary));
            DependencyResolver.Add(new LossCompAfterFrequenciesDepInfo(DataDictionary));
            DependencyResolver.Add(new LossCompBeforeValuesDepInfo(DataDictionary));
            DependencyResolver.Add(new LossCompAfterValuesDepInfo(DataDictionary));
            DependencyResolver.Add(new LossCompBeforeFixedValueDepInfo(DataDictionary));
            DependencyResolver.Add(new LossCompAfterFixedValueDepInfo(DataDictionary));
            DependencyResolver.Add(new AvgTimePPointAutoDepInfo(DataDictionary));
            DependencyResolver.Add(new AvgTimePPointDepInfo(DataDictionary));
            DependencyResolver.Add(new RBWAutoDepInfo(DataDictionary));
            DependencyResolver.Add(new RBWDepInfo(DataDictionary, this));
            DependencyResolver.Add(new LayoutDepInfo(DataDictionary));
            DependencyResolver.Add(new LayoutAutoDepInfo(DataDictionary));
            DependencyResolver.Add(new MeasFrequencyListDepInfo(DataDictionary));
            DependencyResolver.Add(new RFFrequencyListDepInfo(DataDictionary));
            DependencyResolver.Add(new LOFrequencyListDepInfo(DataDictionary));
            DependencyResolver.Add(new IFFrequencyListDepInfo(DataDictionary));
            DependencyResolver.Add(new SweepPointsDepInfo(DataDictionary));

            // The dependency list depends on whether a signal path config exists. With one,
            // attenuation depends on three names: SignalPathConfig, UserDefinedAtten and
            // SignalPathConfigAttenResults. Without one, null is passed instead.
            string[] attenDeps = (m_SignalPathConfig != null)
                                       ? new string[]
                                             {
                                                 NameStrings.SignalPathConfig,
                                                 NameStrings.UserDefinedAtten,
                                                 NameStrings.SignalPathConfigAttenResults
                                             }
                                       : null;
            // AttenuationDepInfo gets the measurement, the dictionary and the attenDeps array
            // chosen above, which may be null.
            DependencyResolver.Add(new AttenuationDepInfo(
                                this,
                                DataDictionary,
                                attenDeps));
            DependencyResolver.Add(new MinAttenuationDepInfo(DataDictionary));
            DependencyResolver.Add(new MaxAttenuationDepInfo(DataDictionary));


            // The literal "Internal Preamp Auto" is used here and twice more in the array below.
            // Changing one spelling without the others makes the names stop matching.
            DependencyResolver.Add(new VSA.PureSuperiorDepInfo(DataDictionary,
                               "Internal Preamp Auto", "Internal Preamp Auto"));
            // Dependency names mix parameter names and dep info class names taken through
            // typeof(...).Name, so renaming a dep info class changes its key. Without a signal
            // path config the list has two entries: the USB preamp connection and "Internal Preamp
            // Auto". With one, SignalPathConfig and UserDefinedIntPA are appended, giving four.
            string[] intPreampAdvisorDependencies = (m_SignalPathConfig != null)
                                                ? new string[]
                                                      {
                                                          typeof(UsbPreampConnectionDepInfo).Name,
                                                          "Internal Preamp Auto",
                                                          NameStrings.SignalPathConfig,
                                                          NameStrings.UserDefinedIntPA
                                                      }
                                                : new string[]
                                                      {
                                                          typeof(UsbPreampConnectionDepInfo).Name,
                                                          "Internal Preamp Auto"
                                                      };
            DependencyResolver.Add(new InternalPreampDepInfo(DataDictionary, intPreampAdvisorDependencies));

            //superior
            DependencyResolver.Add(new FreqDiagramDepInfo(DataDictionary));

            // The below dependencies become irrelevant after the new uncertainty calculation is added.
            if (!m_EnableNewUncertCalc.Value)
            {
            // These twelve dep infos are added only when m_EnableNewUncertCalc.Value is false. The
            // flag is read once, here, so m_EnableNewUncertCalc must already be assigned. Changing
            // the flag later does not add or remove them within this method.
            DependencyResolver.Add(new DUTGainDepInfo(DataDictionary));
            DependencyResolver.Add(new DUTInputMatchDepInfo(DataDictionary));
            DependencyResolver.Add(new DUTNoiseFigureDepInfo(DataDictionary));
            DependencyResolver.Add(new DUTOutputMatchDepInfo(DataDictionary));
            DependencyResolver.Add(new ENRUncertaintyDepInfo(DataDictionary));
            DependencyResolver.Add(new InstrGainUncertaintyDepInfo(DataDictionary));
            DependencyResolver.Add(new InstrInputMatchDepInfo(DataDictionary));
            DependencyResolver.Add(new InstrNoiseFigureDepInfo(DataDictionary));
            DependencyResolver.Add(new InstrNoiseFigureUncertaintyDepInfo(DataDictionary));
            DependencyResolver.Add(new NoiseSourceMatchDepInfo(DataDictionary));
            DependencyResolver.Add(new NoiseSourceModelDepInfo(DataDictionary));
            DependencyResolver.Add(new RSSNoiseFigureUncertaintyDepInfo(DataDictionary));
            }

            DependencyResolver.Add(new UserFrequencyListDepInfo(DataDictionary));
            DependencyResolver.Add(new RFUserFreqListDepInfo(DataDictionary));
            DependencyResolver.Add(new IFUserFreqListDepInfo(DataDictionary));
            DependencyResolver.Add(new LOUserFreqListDepInfo(DataDictionary));
            DependencyResolver.Add(new MeasENRFrequenciesDepInfo(DataDictionary));
            DependencyResolver.Add(new MeasENRValuesDepInfo(DataDictionary));
            DependencyResolver.Add(new CalENRFrequenciesDepInfo(DataDictionary));
            DependencyResolver.Add(new ENRModeDepInfo(DataDictionary));
            DependencyResolver.Add(new DUTLOControlDepInfo(DataDictionary));
            DependencyResolver.Add(new SysLOControlDepInfo(DataDictionary));
            // ExternalSourceIPAddressDepInfo, ExtLOAddressDepInfo and SysLOAddressDepInfo each
            // take the measurement as well as the dictionary.
            DependencyResolver.Add(new ExternalSourceIPAddressDepInfo(DataDictionary, this));
            DependencyResolver.Add(new SelectedFreqListDepInfo(DataDictionary));
            DependencyResolver.Add(new ExtLOAddressDepInfo(DataDictionary, this));
            DependencyResolver.Add(new SysLOConnectionValidDepInfo(DataDictionary));
            DependencyResolver.Add(new SysLOAddressDepInfo(DataDictionary, this));
            DependencyResolver.Add(new DUTLOConnectionValidDepInfo(DataDictionary));
            // This dep info is handed the m_ENR object, so m_ENR must be assigned before
            // InitializeDepInfos runs.
            DependencyResolver.Add(new ENRStateDepInfo(DataDictionary, m_ENR));                 
            DependencyResolver.Add(new SNSTColdDepInfo(DataDictionary));
            DependencyResolver.Add(new UserTColdDepInfo(DataDictionary));
            DependencyResolver.Add(new SpotTHotDepInfo(DataDictionary));
            DependencyResolver.Add(new LOFrequencyMinDepInfo(DataDictionary));
            DependencyResolver.Add(new LOFrequencyMaxDepInfo(DataDictionary));
            DependencyResolver.Add(new MultiplierNumeratorDepInfo(DataDictionary));
            DependencyResolver.Add(new MultiplierDenominatorDepInfo(DataDictionary));
            DependencyResolver.Add(new SysLOFrequencyMinDepInfo(DataDictionary));
            DependencyResolver.Add(new SysLOFrequencyMaxDepInfo(DataDictionary));
            DependencyResolver.Add(new SysMultiplierNumeratorDepInfo(DataDictionary));
            DependencyResolver.Add(new SysMultiplierDenominatorDepInfo(DataDictionary));
            DependencyResolver.Add(new CalTypeDepInfo(DataDictionary));
            DependencyResolver.Add(new TColdModeDepInfo(DataDictionary));
            DependencyResolver.Add(new TColdOnOffDepInfo(DataDictionary));
            DependencyResolver.Add(new LossCompModeAfterDepInfo(DataDictionary));
            DependencyResolver.Add(new BWCCLossCompModeAfterDepInfo(DataDictionary));
            DependencyResolver.Add(new LossCompModeBeforeDepInfo(DataDictionary));
            DependencyResolver.Add(new BWCCLossCompModeBeforeDepInfo(DataDictionary));
            DependencyResolver.Add(new OverlayedTracesDepInfo(DataDictionary));
            DependencyResolver.Add(new BWCCOverlayedTracesDepInfo(DataDictionary));
            DependencyResolver.Add(new DataDisplayDepInfo(DataDictionary));
            DependencyResolver.Add(new RefTraceValidDepInfo(DataDictionary));

            // Everything up to the end of this block is registered only for a WPF presentation.
            // That covers the meter view scales, the view switch and the show-result entries, plus
            // the nested NFA group.
            if (NoiseFigureFunctions.IsWpfPresentation())
            {
                // Seven reference values are registered here and seven scale-per-div values below,
                // one of each per result type. The two meter view dep infos that follow take the
                // measurement as well.
                DependencyResolver.Add(new VSA.PureSuperiorDepInfo(DataDictionary, NameStrings.meterViewNfigYRefValue));
                DependencyResolver.Add(new VSA.PureSuperiorDepInfo(DataDictionary, NameStrings.meterViewNfacYRefValue));
                DependencyResolver.Add(new VSA.PureSuperiorDepInfo(DataDictionary, NameStrings.meterViewGainYRefValue));
                DependencyResolver.Add(new VSA.PureSuperiorDepInfo(DataDictionary, NameStrings.meterViewYfacYRefValue));
                DependencyResolver.Add(new VSA.PureSuperiorDepInfo(DataDictionary, NameStrings.meterViewTeffYRefValue));
                DependencyResolver.Add(new VSA.PureSuperiorDepInfo(DataDictionary, NameStrings.meterViewPHotYRefValue));
                DependencyResolver.Add(new VSA.PureSuperiorDepInfo(DataDictionary, NameStrings.meterViewPColdYRefValue));

                DependencyResolver.Add(new VSA.PureSuperiorDepInfo(DataDictionary, NameStrings.meterViewNfigYScalePerDiv));
                DependencyResolver.Add(new VSA.PureSuperiorDepInfo(DataDictionary, NameStrings.meterViewNfacYScalePerDiv));
                DependencyResolver.Add(new VSA.PureSuperiorDepInfo(DataDictionary, NameStrings.meterViewGainYScalePerDiv));
                DependencyResolver.Add(new VSA.PureSuperiorDepInfo(DataDictionary, NameStrings.meterViewYfacYScalePerDiv));
                DependencyResolver.Add(new VSA.PureSuperiorDepInfo(DataDictionary, NameStrings.meterViewTeffYScalePerDiv));
                DependencyResolver.Add(new VSA.PureSuperiorDepInfo(DataDictionary, NameStrings.meterViewPHotYScalePerDiv));
                DependencyResolver.Add(new VSA.PureSuperiorDepInfo(DataDictionary, NameStrings.meterViewPColdYScalePerDiv));

                DependencyResolver.Add(new MeterViewYRefValueDepInfo(DataDictionary, this));
                DependencyResolver.Add(new MeterViewScalePerDivDepInfo(DataDictionary, this));

                DependencyResolver.Add(new VSA.PureSuperiorDepInfo(DataDictionary, NameStrings.MarkerTable));

                // Maps each ViewType value to a view name string, with six entries in all.
                // Dictionary.Add throws on a duplicate key, so each enum value may appear only
                // once.
                var viewNameTable = new Dictionary<Enum, string>();
                viewNameTable.Add(NoiseFigureEnums.ViewType.Graph, "NoiseFigureGraph");
                viewNameTable.Add(NoiseFigureEnums.ViewType.Table, "NoiseFigureTable");
                viewNameTable.Add(NoiseFigureEnums.ViewType.Meter, "NoiseFigureMeter");
                viewNameTable.Add(NoiseFigureEnums.ViewType.MarkerTable, "NoiseFigureGraph+MarkerTable");
                viewNameTable.Add(NoiseFigureEnums.ViewType.Overlay, "NoiseFigureOverlay");
                viewNameTable.Add(NoiseFigureEnums.ViewType.OverlayMarkerTable, "NoiseFigureOverlay+MarkerTable");

                // The view switch dep info depends on the layout dep info, the marker table
                // parameter and the overlayed traces dep info. The first and third are keyed by
                // class name through typeof(...).Name. This call goes through the
                // _dependencyResolver and _dataDictionary fields rather than the properties used
                // elsewhere.
                _dependencyResolver.Add(
                    new NfigWpfViewSwitchDepInfo(_dataDictionary, new string[]
                    {
                        typeof(LayoutDepInfo).Name,
                        NameStrings.MarkerTable,
                        typeof(OverlayedTracesDepInfo).Name
                    })
                    {
                        // The object initializer sets the measurement info, the data key
                        // "ViewType" and the name table after construction but before the object
                        // is added to the resolver.
                        Measinfo = MeasurementInfo,
                        ViewSwitchDataKey = "ViewType",
                        ViewNameTable = viewNameTable
                    });

                // Only the first two traces get their data type registered as a pure superior
                // entry.
                DependencyResolver.Add(new VSA.PureSuperiorDepInfo(DataDictionary, NameStrings.Trace1DataType));
                DependencyResolver.Add(new VSA.PureSuperiorDepInfo(DataDictionary, NameStrings.Trace2DataType));

                // One ShowResultDepInfo is added per result type, seven in all, each pairing a
                // Show parameter name with its NFTraceDataType.
                DependencyResolver.Add(new ShowResultDepInfo(NameStrings.ShowNfig, DataDictionary, NFTraceDataType.NoiseFigure));
                DependencyResolver.Add(new ShowResultDepInfo(NameStrings.ShowGain, DataDictionary, NFTraceDataType.Gain));
                DependencyResolver.Add(new ShowResultDepInfo(NameStrings.ShowNFac, DataDictionary, NFTraceDataType.NoiseFactor));
                DependencyResolver.Add(new ShowResultDepInfo(NameStrings.ShowYFac, DataDictionary, NFTraceDataType.YFactor));
                DependencyResolver.Add(new ShowResultDepInfo(NameStrings.ShowTeff, DataDictionary, NFTraceDataType.TEffective));
                DependencyResolver.Add(new ShowResultDepInfo(NameStrings.ShowPHot, DataDictionary, NFTraceDataType.PHot));
                DependencyResolver.Add(new ShowResultDepInfo(NameStrings.ShowPCold, DataDictionary, NFTraceDataType.PCold));

                // Nested inside the WPF block, so this group is added only when the presentation
                // is WPF and the dictionary indicates an NFA.
                if (NoiseFigureFunctions.IsNfa(DataDictionary))
                {
                    // Fifteen names: seven scale-per-div values, seven reference values and
                    // SelectedTrace. Each becomes its own pure superior entry in the loop below.
                    var meterViewScalesRange = new string[]
                        {
                            NameStrings.noiseFigureYScalePerDiv,
                            NameStrings.gainYScalePerDiv,
                            NameStrings.noiseFactorYScalePerDiv,
                            NameStrings.yFactorYScalePerDiv,
                            NameStrings.tEffectiveYScalePerDiv,
                            NameStrings.pHotYScalePerDiv,
                            NameStrings.pColdYScalePerDiv,

                            NameStrings.noiseFigureYRefValue,
                            NameStrings.gainYRefValue,
                            NameStrings.noiseFactorYRefValue,
                            NameStrings.yFactorYRefValue,
                            NameStrings.tEffectiveYRefValue,
                            NameStrings.pHotYRefValue,
                            NameStrings.pColdYRefValue,

                            NameStrings.SelectedTrace
                        };
                    foreach (var s in meterViewScalesRange)
                    {
                        DependencyResolver.Add(new VSA.PureSuperiorDepInfo(DataDictionary, s));
                    }
                    // Two instances of the same class, one built with isTop true and one with
                    // false.
                    DependencyResolver.Add(new YScaleTopBottomValueUiDepInfo(DataDictionary, isTop: true));
                    DependencyResolver.Add(new YScaleTopBottomValueUiDepInfo(DataDictionary, isTop: false));
                }
            }

            // This uses the same null test as the two dependency arrays above. With a signal path
            // config, attenuation and the internal preamp list already name SignalPathConfig, and
            // this block registers those signal path names themselves.
            if (m_SignalPathConfig != null)
            {
                DependencyResolver.Add(new VSA.PureSuperiorDepInfo(DataDictionary, NameStrings.SignalPathConfig));
                DependencyResolver.Add(new VSA.PureSuperiorDepInfo(DataDictionary, NameStrings.SignalPathConfigAttenResults));
                DependencyResolver.Add(new SignalPathOnOffListDepInfo(DataDictionary));
                DependencyResolver.Add(new SignalPathUserDefinedOnOffDepInfo(DataDictionary));
                DependencyResolver.Add(new SignalPathUserDefinedUsbPaDepInfo(DataDictionary));
                DependencyResolver.Add(new SignalPathUserDefinedAttenDepInfo(DataDictionary));
                DependencyResolver.Add(new SignalPathUserDefinedIntPaDepInfo(DataDictionary));
                // Seven SignalPathParamDepInfo instances, one per signal path parameter name. Each
                // is built from the measurement instead of the dictionary.
                DependencyResolver.Add(new SignalPathParamDepInfo(this, NameStrings.SignalPathConfigExpDutNF));
                DependencyResolver.Add(new SignalPathParamDepInfo(this, NameStrings.SignalPathConfigExpDutGain));
                DependencyResolver.Add(new SignalPathParamDepInfo(this, NameStrings.SignalPathConfigDutBw));
                DependencyResolver.Add(new SignalPathParamDepInfo(this, NameStrings.SignalPathConfigDutInMatch));
                DependencyResolver.Add(new SignalPathParamDepInfo(this, NameStrings.SignalPathConfigDutOutMatch));
                DependencyResolver.Add(new SignalPathParamDepInfo(this, NameStrings.SignalPathConfigNoiseSource));
                DependencyResolver.Add(new SignalPathParamDepInfo(this, NameStrings.SignalPathConfigUsbPreamp));
            }

            // Init is called once, after every Add in this method, including the conditional ones.
            DependencyResolver.Init();
        }

        /// <summary>
        /// register events
        /// </summary>
        private void InitializeEvents()
        {
            #region data object events
            // Each handler is attached with +=. Calling this method twice would attach every
            // handler twice, so each change would be handled twice.
            m_MeasValid.ValueChanged += EventHandleMeasValidChanged;
            m_UserFrequencyList.ValueChanged += EventHandleUserFrequencyListChanged;
            // One delegate instance is shared by the IF, RF and LO user frequency lists. A change
            // to any of the three calls the same handler.
            var frequencyChanged = new EventHandler(EventHandleConverterUserFrequencyListChanged);
            m_IFUserFreqList.ValueChanged += frequencyChanged;
            m_RFUserFreqList.ValueChanged += frequencyChanged;
            m_LOUserFreqList.ValueChanged += frequencyChanged;
            m_RFFixedFrequency.ValueChanged += EventHandleRfFixedFrequencyChanged;
            m_NumCalPoints.ValueChanged += EventHandleCalSizeChange;
            m_ResolutionBW.ValueChanged += EventHandleRbwValueChanged;
            m_SweepTime.ValueChanged += EventHandleSwpTimeValueChanged;
            m_ApplyCal.ValueChanged += ApplyCalValueChanged;
            m_CalType.ValueChanged += CalTypeValueChanged;
            m_SNSChanged.ValueChanged += EventHandleIsSNSChanged;
            m_TCold.ValueChanged += EventHandleTColdValueChanged;
            m_DUT.ValueChanged += EventHandleDutChanged;
            m_SystDownConv.ValueChanged += EventHandleSystDownConv;
            m_MechAtten.ValueChanged += EventHandleMechAttenChanged;
            m_SweepAverageState.ValueChanged += EventHandleAverageStateChanged;
            // Both trace data type parameters share one handler. Likewise the two trace auto
            // scaling parameters and the meter view auto scaling parameter share one handler
            // below.
            m_Trace1DataType.ValueChanged += EventHandleDataTypeTraceChanged;
            m_Trace2DataType.ValueChanged += EventHandleDataTypeTraceChanged;
            m_AutoScaling1.ValueChanged += EventHandleAutoScalingChanged;
            m_AutoScaling2.ValueChanged += EventHandleAutoScalingChanged;
            m_AutoScalingMeterView.ValueChanged += EventHandleAutoScalingChanged;
            // Changes to the measured frequency list go straight to the base class handler rather
            // than to a handler in this class.
            m_MeasFrequencyList.ValueChanged += base.OnFrequencyChanged;
            m_StripChartViewEnabled.ValueChanged += StripChartViewEnabledValueChanged;
            m_FrequencyContext.ValueChanged += EventHandleFrequencyContextChanged;
            m_FrequencyMode.ValueChanged += EventHandleFreqModeChanged;
            // These two parameters are looked up by string key instead of through fields. Each
            // result is used without a null check.
            IEnumParameter sysDownconvSidebandValue = DataDictionary.SafeGet<IEnumParameter>("SystDownConvSideband");
            IEnumParameter downconvSidebandValue = DataDictionary.SafeGet<IEnumParameter>("DownconvSideband");
            // The downconverter and system downconverter sideband parameters share one handler.
            downconvSidebandValue.ValueChanged += DownconvSidebandValueChanged;
            sysDownconvSidebandValue.ValueChanged += DownconvSidebandValueChanged;

            // The noise source preference and the noise source state share one handler, so a
            // change to either one is handled the same way.
            IEnumParameter noiseSourcePreferenceValue = DataDictionary.SafeGet<IEnumParameter>(NameStrings.NoiseSourcePreference);
            noiseSourcePreferenceValue.ValueChanged += EventHandleNoiseSourceStateChanged;
            m_NoiseSourceState.ValueChanged += EventHandleNoiseSourceStateChanged;

            #endregion

            // Called after every parameter subscription above and before the helper objects
            // connect their own events.
            ConnectAbourtAndRestartEvents();

            // Each of these four helper fields must already be assigned. Each is asked to connect
            // its own event handlers, in the order SNS, ENR, external LO controller, limit
            // adapter.
            m_SNS.ConnectEvents();
            m_ENR.ConnectEvents();
            m_ExtLOController.ConnectEvents();
            m_LimitAdapter.ConnectEvents();
        }
        #endregion
    }
}
