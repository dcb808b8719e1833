/*
 * Sets up how this WCDMA code-domain measurement's parameters are coupled to each other and how
 * their ranges are prepared for save/recall. InitalizeDependencyResolver first binds the resolver
 * to the data object's SyncRoot lock. It then registers dep-info objects built over the
 * measurement's parameter fields or DataDictionary entries, covering trigger, input path, capture
 * timing, symbol rates and code numbers, markers, per-trace X/Y scaling, attenuation and gain, and
 * the view switch. It calls Init only after all of them are added. AddNonClippingForSaveRecall
 * adds parameter names to the dictionary's NonClippingList. SetMinMaxValuesForSaveRecall
 * recomputes interval, offset, symbol-rate and code-number limits from the current capture
 * interval and symbol rates.
 */
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.Measurements.MarkerDepInfos;
using BriroDor.Measurements.WcdmaDeps;
using BriroDor.Measurements.WcdmaEnums;
using BriroDor.Serialize;
using BriroDor.Utils;
using Agilent.TMFramework.DataVisualization;
using Common.DR;
using Keysight.SA.Data;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BriroDor.Measurements.CodeDomainWcdma
{
    public partial class CdpWcdmaMeasurement : MeasurementBase, IIQCaptureMeasurement
    {
        /// <summary>
        /// Builds the whole resolver graph in one pass. Several dep infos receive the same
        /// parameter objects, for example m_captureIntervalScpi, m_radioDevice or m_traceArray, so
        /// a change to one parameter can reach every info that holds it. Registration ends with
        /// DependencyResolver.Init, so any new dep info must be added before that call.
        /// </summary>
        private void InitalizeDependencyResolver()
        {
            // The lock is assigned before any dep info is added, so the resolver and the data
            // object share one lock object for all later resolution.
            DependencyResolver.StateLock = DataObject.SyncRoot;
            IIQCaptureApplication app = ParentApplication as IIQCaptureApplication;
            // Helps command output be in a correct order.
            TriggerDepFactory.AddDeps(DependencyResolver, DataDictionary, true, true, true, true);


            // Add base measurement dep info
            BBIQRangeParamFactory.AddBbiqRangeDepInfos(DataDictionary, _dependencyResolver);
            // Unlike the range infos on the line before, the abort-and-restart infos get the
            // measurement itself, so BBIQ range changes can act on this measurement and not only
            // on dictionary values.
            BBIQRangeParamFactory.AddBbiqRangeAbortAndRestartDepInfos(DataDictionary, _dependencyResolver, this);
            // Input-path infos (signal input port, BBIQ input, IF bandwidth limits) read their
            // parameters from DataDictionary by key instead of taking fields directly.
            DependencyResolver.Add(new SignalInputPortDepInfo(DataDictionary));
            DependencyResolver.Add(new BbiqSignalInputDepInfo(DataDictionary));
            DependencyResolver.Add(new IfbwMaxAndStepDepInfo(DataDictionary));
            DependencyResolver.Add(new RecallEventDepInfo(DataDictionary));
            // Trace-updated and restart infos are given the measurement instance, not parameters.
            DependencyResolver.Add(new TraceUpdatedDepInfo(this));
            DependencyResolver.Add(new MeasRestartedDepInfo(this));
            // The restart list is built here but only used two lines below, where it is passed as
            // an array to GeneralAbortAndRestartDepInfo; amplitude-correction infos are registered
            // in between.
            List<string> list = CreateRestartDepInfoList();
            AmplitudeCorrectionUtilities.AddDepInfos(MeasConfig, this, DependencyResolver);
            DependencyResolver.Add(new GeneralAbortAndRestartDepInfo(this, list.ToArray()));
            DependencyResolver.Add(new BriroDor.Measurements.WcdmaDeps.DeviceSelectionDepInfo(DataDictionary));
            DependencyResolver.Add(new HsdpaEnableDepInfo(DataDictionary));
            DependencyResolver.Add(new HspaPlusEnableDepInfo(DataDictionary));
            // The type of this center-frequency info is reused further down inside the Type arrays
            // handed to the attenuation, band-zero and low-band bypass infos.
            DependencyResolver.Add(new PureSuperiorCenterFrequencyDepInfo(_centerFrequency));
            DependencyResolver.Add(new DataSourceDepInfo(m_dataSource));
            DependencyResolver.Add(new CaptureIntervalAndViewEnumDepInfo(m_captureIntervalScpi, m_ViewSwitch));
            // Capture interval, measurement interval and measurement offset are each given the
            // same three parameters, so each of the three infos can react when any of them
            // changes.
            DependencyResolver.Add(new CaptureIntervalScpiDepInfo(m_captureIntervalScpi, m_measInterval, m_measOffset));
            DependencyResolver.Add(new MeasIntervalDepInfo(m_measInterval, m_measOffset, m_captureIntervalScpi));
            DependencyResolver.Add(new MeasOffsetDepInfo(m_measInterval, m_measOffset, m_captureIntervalScpi));
            // Base-station sync type is coupled to the capture interval as well.
            DependencyResolver.Add(new SyncTypeBsDepInfo(m_syncTypeBs, m_captureIntervalScpi));
            DependencyResolver.Add(new BriroDor.Measurements.WcdmaDeps.SymbolBoundaryDepInfoBts(DataDictionary, "Symbol Boundary BTS"));
            DependencyResolver.Add(new FineTimingFlagDepInfo(DataDictionary, "fineTimingFlag"));
            // Each code-number info takes the symbol-rate parameter it belongs to, pairing
            // m_symbolRate with m_codeNumber and m_syncSymbolRate with m_syncCodeNumber.
            DependencyResolver.Add(new CodeNumberDepInfo(m_symbolRate, m_codeNumber));
            // All three symbol-rate infos (main, composite, sync) take m_radioDevice and
            // m_hsdpaEnable alongside their own rate.
            DependencyResolver.Add(new SymbolRateDepInfo(m_symbolRate, m_radioDevice, m_hsdpaEnable));
            DependencyResolver.Add(new CompositeOffSymbolRateDepInfo(m_codeDomainCompositeSymbolRate, m_radioDevice, m_hsdpaEnable));
            DependencyResolver.Add(new SyncSymbolRateDepInfo(m_syncSymbolRate, m_radioDevice, m_hsdpaEnable));
            DependencyResolver.Add(new SyncCodeNumberDepInfo(m_syncSymbolRate, m_syncCodeNumber));
            // The front-panel and SCPI forms of the IQ axis rotation are both passed to each of
            // the two infos, so a change to either form is seen by both.
            DependencyResolver.Add(new IqAxisRotationFpDepInfo(m_txDiversityIqAxisRotationFp, m_txDiversityIqAxisRotationScpi));
            DependencyResolver.Add(new IqAxisRotationScpiDepInfo(m_txDiversityIqAxisRotationFp, m_txDiversityIqAxisRotationScpi));
            DependencyResolver.Add(new ModSchemeDepInfoBts(DataDictionary, NameStrings.ModScheme));
            // The automatic signature info is registered before the value info. The value info
            // receives the auto key and an SRES key in addition to its own name.
            DependencyResolver.Add(new BriroDor.Measurements.WcdmaDeps.PrachPreambleSignatureBafAutoDepInfo(_dataDictionary, NameStrings.PrachPreambleSignatureAuto));
            DependencyResolver.Add(new BriroDor.Measurements.WcdmaDeps.PrachPreambleSignatureBafDepInfo(_dataDictionary, NameStrings.PrachPreambleSignature, NameStrings.PrachPreambleSignatureAuto, NameStrings.SresPrachPreambleSignature));
            // Active-set threshold and T-DPCH follow the same auto/value pairing; the T-DPCH value
            // info also receives an SRES parameter.
            DependencyResolver.Add(new ActiveSetThresholdBafAutoDepInfo(m_activeSetThresholdAuto, m_activeSetThreshold));
            DependencyResolver.Add(new ActiveSetThresholdBafDepInfo(m_activeSetThreshold));
            DependencyResolver.Add(new TDpchBafAutoDepInfo(m_tDpchAuto, m_tDpch));
            DependencyResolver.Add(new TDpchBafDepInfo(m_tDpch, m_tDpchAuto, m_sresTDpch));
            // Composite chip power is another parameter tied to the capture interval.
            DependencyResolver.Add(new ChipPowerCompositeDepInfo(m_chipPowerComposite, m_captureIntervalScpi));
            DependencyResolver.Add(new UlDpchConfigDepInfo(m_uplinkDpchConfig, m_hsdpaEnable));
            // The S-CCPCH symbol-rate and code-number infos, and their enable infos, read their
            // parameters from _dataDictionary.
            DependencyResolver.Add(new SccpchSymbolRateBtsDepInfo(_dataDictionary));
            DependencyResolver.Add(new ScchcpCodeNumberBtsDepInfo(_dataDictionary));
            DependencyResolver.Add(new SccpchSymbolRateEnableDepInfo(_dataDictionary));
            DependencyResolver.Add(new SccpchCodeNumberEnableDepInfo(_dataDictionary));

            // The equalizer-mode parameter is fetched by its literal key "MEqualizer Mode" and
            // wrapped in an InstigationDepInfo.
            DependencyResolver.Add(new InstigationDepInfo(DataDictionary.SafeGet<IParameter>("MEqualizer Mode"), "MEqualizerModeDepInfo"));

            // The view switch is coupled to the capture interval, and its numeric form is coupled
            // back to the enum form.
            DependencyResolver.Add(new ViewSwitchDepInfo(m_ViewSwitch, m_ViewSwitchNum, m_captureIntervalScpi));
            DependencyResolver.Add(new ViewSwitchNumDepInfo(m_ViewSwitch, m_ViewSwitchNum));
            // Marker infos share one set of arrays (absolute X, relative X, X index, Y, state,
            // type, reference) plus the trace array and the placeholder center frequency and span,
            // so changing any marker array can reach every marker info that holds it.
            DependencyResolver.Add(new ResultTraceDepInfo(m_traceArray));
            DependencyResolver.Add(new MarkerCouplingDepInfo(m_markerAbsXArray, m_markerStateArray, m_markerCoupling));
            // The fake marker trace array is derived from the marker trace, the marker X array and
            // the radio device. MarkerTraceArrayDepInfo, MarkerInSymbolDepInfo and several marker
            // X/Y infos below depend on it.
            DependencyResolver.Add(new FakeMarkerTraceArrayDepInfo(m_markerTrace, m_fakeMarkerTraceArray, m_markerXArray, m_radioDevice));
            DependencyResolver.Add(new MarkerTraceArrayDepInfo(m_fakeMarkerTraceArray));
            DependencyResolver.Add(new MarkerStateArrayDepInfo(m_markerStateArray, m_markerYArray, m_markerXIndexArray, m_markerType));
            DependencyResolver.Add(new IsAnyMarkerOnDepInfo(m_isAnyMarkerOn, m_markerStateArray));
            DependencyResolver.Add(new CdpMarkerYDepInfo(m_traceArray, m_markerYArray, m_markerAbsXArray, m_fakeMarkerTraceArray, m_markerStateArray, m_markerType, m_markerRefArray, m_isMarkerFctnOnArray, m_isAnyMarkerOn, m_fakeCenterFreq, m_fakeSpan, m_radioDevice));
            DependencyResolver.Add(new CdpMarkerTypeArrayDepInfo(m_markerType, m_markerAbsXArray, m_markerXArray, m_markerRefArray, m_markerStateArray, m_markerCoupling, m_fakeCenterFreq, m_markerTrace));
            DependencyResolver.Add(new CdpMarkerAbsXArrayDepInfo(m_markerAbsXArray, m_markerXArray, m_markerXIndexArray, m_markerStateArray, m_fakeMarkerTraceArray, m_markerType, m_traceArray, m_markerRefArray, m_fakeCenterFreq, m_fakeSpan, m_radioDevice));
            // Relative X and absolute X are tied through marker type and reference array by both
            // the relative-X info and the rel/abs resolve info.
            DependencyResolver.Add(new MarkerRelXArrayDepInfo(m_markerXArray, m_markerAbsXArray, m_markerType, m_markerRefArray));
            DependencyResolver.Add(new MarkerRelAbsResolveDepInfo(m_markerAbsXArray, m_markerXArray, m_markerType, m_markerRefArray));
            DependencyResolver.Add(new CdpMarkerXIndexArrayDepInfo(m_markerXIndexArray, m_markerAbsXArray, m_markerStateArray, m_fakeMarkerTraceArray, m_traceArray, m_isAnyMarkerOn, m_fakeCenterFreq, m_fakeSpan, m_radioDevice));
            DependencyResolver.Add(new RelativeToArrayDepInfo(m_markerRefArray));
            // Marker-in-symbol takes the symbol rate and measurement interval as well as the fake
            // marker trace.
            DependencyResolver.Add(new MarkerInSymbolDepInfo(m_symbolRate, m_measInterval, m_markerInSymbol, m_fakeMarkerTraceArray));
            DependencyResolver.Add(new CodeSpanExpandDepInfo(m_codeSpanExpand));
            // Code-span start and stop infos receive the same argument list, including both code
            // numbers, so each limit sees the other, the radio device, the expand flag and the
            // selected marker.
            DependencyResolver.Add(new CodeSpanStartCodeNumberDefInfo(m_codeSpanStartCodeNumber, m_codeSpanStopCodeNumber, m_radioDevice, m_codeSpanExpand, m_markerAbsXArray, m_selectedMarker, m_markerType, m_markerTrace));
            DependencyResolver.Add(new CodeSpanStopCodeNumberDefInfo(m_codeSpanStartCodeNumber, m_codeSpanStopCodeNumber, m_radioDevice, m_codeSpanExpand, m_markerAbsXArray, m_selectedMarker, m_markerType, m_markerTrace));
            //Y scaling
            DependencyResolver.Add(new YScaleAutoMagErrorDepInfo(m_yScaleAutoMagError));
            // Each scaling block registers four infos per axis in a fixed shape: Auto, then Div
            // taking Auto, then Ref taking RefPos, Div and Auto, then RefPos. This block passes 6
            // to every magnitude-error info and uses CenterZero for both Y infos.
            DependencyResolver.Add(new YScaleDivMagErrorDepInfo(m_yScaleDivMagError, m_yScaleAutoMagError, m_traceArray, 6, 10, YScalingCouplingRuleType.CenterZero));
            DependencyResolver.Add(new YScaleRefMagErrorDepInfo(m_yScaleRefMagError, m_yScaleRefPosMagError, m_yScaleDivMagError, m_yScaleAutoMagError, m_traceArray, 6, 10, YScalingCouplingRuleType.CenterZero));
            DependencyResolver.Add(new YScaleRefPosMagErrorDepInfo(m_yScaleRefPosMagError));

            DependencyResolver.Add(new XScaleAutoMagErrorDepInfo(m_xScaleAutoMagError));
            DependencyResolver.Add(new XScaleDivMagErrorDepInfo(m_xScaleDivMagError, m_xScaleAutoMagError, m_traceArray, 6, 10));
            DependencyResolver.Add(new XScaleRefMagErrorDepInfo(m_xScaleRefMagError, m_xScaleRefPosMagError, m_xScaleAutoMagError, m_traceArray, 6));
            DependencyResolver.Add(new XScaleRefPosMagErrorDepInfo(m_xScaleRefPosMagError));

            // Phase-error scaling repeats the magnitude-error shape with 7 in place of 6, again
            // with CenterZero on Y.
            DependencyResolver.Add(new YScaleAutoPhaseErrorDepInfo(m_yScaleAutoPhaseError));
            DependencyResolver.Add(new YScaleDivPhaseErrorDepInfo(m_yScaleDivPhaseError, m_yScaleAutoPhaseError, m_traceArray, 7, 10, YScalingCouplingRuleType.CenterZero));
            DependencyResolver.Add(new YScaleRefPhaseErrorDepInfo(m_yScaleRefPhaseError, m_yScaleRefPosPhaseError, m_yScaleDivPhaseError, m_yScaleAutoPhaseError, m_traceArray, 7, 10, YScalingCouplingRuleType.CenterZero));
            DependencyResolver.Add(new YScaleRefPosPhaseErrorDepInfo(m_yScaleRefPosPhaseError));

            DependencyResolver.Add(new XScaleAutoPhaseErrorDepInfo(m_xScaleAutoPhaseError));
            DependencyResolver.Add(new XScaleDivPhaseErrorDepInfo(m_xScaleDivPhaseError, m_xScaleAutoPhaseError, m_traceArray, 7, 10));
            DependencyResolver.Add(new XScaleRefPhaseErrorDepInfo(m_xScaleRefPhaseError, m_xScaleRefPosPhaseError, m_xScaleAutoPhaseError, m_traceArray, 7));
            DependencyResolver.Add(new XScaleRefPosPhaseErrorDepInfo(m_xScaleRefPosPhaseError));

            // EVM scaling uses 5 and the BottomZero Y coupling rule instead of CenterZero.
            DependencyResolver.Add(new YScaleAutoEvmDepInfo(m_yScaleAutoSymbolEvm));
            DependencyResolver.Add(new YScaleDivEvmDepInfo(m_yScaleDivSymbolEvm, m_yScaleAutoSymbolEvm, m_traceArray, 5, 10, YScalingCouplingRuleType.BottomZero));
            DependencyResolver.Add(new YScaleRefEvmDepInfo(m_yScaleRefSymbolEvm, m_yScaleRefPosSymbolEvm, m_yScaleDivSymbolEvm, m_yScaleAutoSymbolEvm, m_traceArray, 5, 10, YScalingCouplingRuleType.BottomZero));
            DependencyResolver.Add(new YScaleRefPosEvmDepInfo(m_yScaleRefPosSymbolEvm));

            DependencyResolver.Add(new XScaleAutoEvmDepInfo(m_xScaleAutoSymbolEvm));
            DependencyResolver.Add(new XScaleDivEvmDepInfo(m_xScaleDivSymbolEvm, m_xScaleAutoSymbolEvm, m_traceArray, 5, 10));
            DependencyResolver.Add(new XScaleRefEvmDepInfo(m_xScaleRefSymbolEvm, m_xScaleRefPosSymbolEvm, m_xScaleAutoSymbolEvm, m_traceArray, 5));
            DependencyResolver.Add(new XScaleRefPosEvmDepInfo(m_xScaleRefPosSymbolEvm));

            // The three symbol-power blocks all pass 9 and use MinMax on Y. Blocks 1 and 2 pass an
            // extra 10 to their Y Div and Ref infos that block 3 does not.
            DependencyResolver.Add(new YScaleAutoDualSymbolPower1DepInfo(m_yScaleAutoSymbolPower1));
            DependencyResolver.Add(new YScaleDivDualSymbolPower1DepInfo(m_yScaleDivSymbolPower1, m_yScaleAutoSymbolPower1, m_traceArray, 9, 10, 10, YScalingCouplingRuleType.MinMax));
            DependencyResolver.Add(new YScaleRefDualSymbolPower1DepInfo(m_yScaleRefSymbolPower1, m_yScaleRefPosSymbolPower1, m_yScaleDivSymbolPower1, m_yScaleAutoSymbolPower1, m_traceArray, 9, 10, 10, YScalingCouplingRuleType.MinMax));
            DependencyResolver.Add(new YScaleRefPosDualSymbolPower1DepInfo(m_yScaleRefPosSymbolPower1));

            DependencyResolver.Add(new XScaleAutoSymbolPower1DepInfo(m_xScaleAutoSymbolPower1));
            DependencyResolver.Add(new XScaleDivSymbolPower1DepInfo(m_xScaleDivSymbolPower1, m_xScaleAutoSymbolPower1, m_traceArray, 9, 10));
            DependencyResolver.Add(new XScaleRefSymbolPower1DepInfo(m_xScaleRefSymbolPower1, m_xScaleRefPosSymbolPower1, m_xScaleAutoSymbolPower1, m_traceArray, 9));
            DependencyResolver.Add(new XScaleRefPosSymbolPower1DepInfo(m_xScaleRefPosSymbolPower1));

            DependencyResolver.Add(new YScaleAutoDualSymbolPower2DepInfo(m_yScaleAutoSymbolPower2));
            DependencyResolver.Add(new YScaleDivDualSymbolPower2DepInfo(m_yScaleDivSymbolPower2, m_yScaleAutoSymbolPower2, m_traceArray, 9, 10, 10, YScalingCouplingRuleType.MinMax));
            DependencyResolver.Add(new YScaleRefDualSymbolPower2DepInfo(m_yScaleRefSymbolPower2, m_yScaleRefPosSymbolPower2, m_yScaleDivSymbolPower2, m_yScaleAutoSymbolPower2, m_traceArray, 9, 10, 10, YScalingCouplingRuleType.MinMax));
            DependencyResolver.Add(new YScaleRefPosDualSymbolPower2DepInfo(m_yScaleRefPosSymbolPower2));

            DependencyResolver.Add(new XScaleAutoSymbolPower2DepInfo(m_xScaleAutoSymbolPower2));
            DependencyResolver.Add(new XScaleDivSymbolPower2DepInfo(m_xScaleDivSymbolPower2, m_xScaleAutoSymbolPower2, m_traceArray, 9, 10));
            DependencyResolver.Add(new XScaleRefSymbolPower2DepInfo(m_xScaleRefSymbolPower2, m_xScaleRefPosSymbolPower2, m_xScaleAutoSymbolPower2, m_traceArray, 9));
            DependencyResolver.Add(new XScaleRefPosSymbolPower2DepInfo(m_xScaleRefPosSymbolPower2));

            DependencyResolver.Add(new YScaleAutoDualSymbolPower3DepInfo(m_yScaleAutoSymbolPower3));
            DependencyResolver.Add(new YScaleDivDualSymbolPower3DepInfo(m_yScaleDivSymbolPower3, m_yScaleAutoSymbolPower3, m_traceArray, 9, 10, YScalingCouplingRuleType.MinMax));
            DependencyResolver.Add(new YScaleRefDualSymbolPower3DepInfo(m_yScaleRefSymbolPower3, m_yScaleRefPosSymbolPower3, m_yScaleDivSymbolPower3, m_yScaleAutoSymbolPower3, m_traceArray, 9, 10, YScalingCouplingRuleType.MinMax));
            DependencyResolver.Add(new YScaleRefPosDualSymbolPower3DepInfo(m_yScaleRefPosSymbolPower3));

            DependencyResolver.Add(new XScaleAutoSymbolPower3DepInfo(m_xScaleAutoSymbolPower3));
            DependencyResolver.Add(new XScaleDivSymbolPower3DepInfo(m_xScaleDivSymbolPower3, m_xScaleAutoSymbolPower3, m_traceArray, 9, 10));
            DependencyResolver.Add(new XScaleRefSymbolPower3DepInfo(m_xScaleRefSymbolPower3, m_xScaleRefPosSymbolPower3, m_xScaleAutoSymbolPower3, m_traceArray, 9));
            DependencyResolver.Add(new XScaleRefPosSymbolPower3DepInfo(m_xScaleRefPosSymbolPower3));


            // Add SA only dep info
            Type[] exceptForCenterFreqInfo = new Type[] { typeof(PureSuperiorCenterFrequencyDepInfo), typeof(InternalPreampOnOffDepInfo) };
            // These two Type arrays are passed to AddAttenDepInfos. Each lists
            // PureSuperiorCenterFrequencyDepInfo together with one further info type, the internal
            // preamp for the first and electronic atten for the second.
            Type[] exceptForCenterFreqInfo2 = new Type[] { typeof(PureSuperiorCenterFrequencyDepInfo), typeof(ElecAttenOnDepInfo) };

            DependencyResolver.Add(new InternalPreampOnOffDepInfo(m_data));
            DependencyResolver.Add(new InternalPreampBandDepInfo(m_data));
            DependencyResolver.Add(new ExtGainPreampDepInfo(m_data));
            // Front-end gain infos, both the abort-and-restart and the value ones, are registered
            // only when IoUtils reports front-end gain as available. Otherwise no such infos exist
            // in the resolver.
            if (IoUtils.FeGainAvailable())
            {
                FeGainStateFactory.AddFeGainAbortAndRestartDepInfo(DataDictionary, DependencyResolver, this);
                FeGainStateFactory.AddFeGainDepInfo(DataDictionary, DependencyResolver);
            }

            // Attenuation infos get the IF bandwidth parameter and the two Type arrays above. The
            // abort-and-restart variant gets this measurement and a true flag.
            AttenParamFactory.AddAttenDepInfos(DataDictionary, DependencyResolver, _ifBw, exceptForCenterFreqInfo, exceptForCenterFreqInfo2);
            AttenParamFactory.AddPreAdjustAutoAttenDepInfos(DataDictionary, DependencyResolver, _ifBw);
            AttenParamFactory.AddAttenAbortAndRestartDepInfos(DataDictionary, DependencyResolver, this, true);

            DependencyResolver.Add(new RefOscDepInfo(m_data));
            DependencyResolver.Add(new ExtFreqRefDepInfo(m_data));

            // The band-zero info gets its own Type array that holds only the center-frequency info
            // type.
            _dependencyResolver.Add(new IsBandZeroDepInfo(DataDictionary, _ifBw, new Type[] { typeof(PureSuperiorCenterFrequencyDepInfo) }));
            DependencyResolver.Add(new IfGainAutoManDepInfo(_ifGainAutoMan));
            // IF gain state depends on its auto/manual setting, total attenuation fetched by the
            // key "TotalAtten", the internal preamp state, the center frequency and the IF
            // bandwidth.
            DependencyResolver.Add(new IfGainStateDepInfo(_ifGainState, _ifGainAutoMan, DataDictionary.SafeGet<IRelativeAmplitudeParameter>("TotalAtten"), _internalPreampOnOff, _centerFrequency, _ifBw));

            Type[] LowBandExceptForCenterFreqInfo = new Type[] { typeof(InternalPreampOnOffDepInfo), typeof(InternalPreampBandDepInfo), typeof(PureSuperiorCenterFrequencyDepInfo) };
            // The low-band bypass info is created here with a three-type array and handed to the
            // microwave-path utility along with null and two true flags.
            MicrowavePathStateUtility.AddMACSpecificDepInfos(DependencyResolver, this, null, true, true, new LowBandSwitchBypassDepInfo(DataDictionary, LowBandExceptForCenterFreqInfo));

            // php file dependent parameters
            DependencyResolver.Add(new ScpiViewSwitchDepInfo(DataDictionary.SafeGet<IParameter>(NameStrings.ViewSwitch), "ScpiViewSwitchDepInfo"));

            // Maps six ViewSelect values to display names for the WPF view-switch info. It is
            // linked to the SCPI view-switch info registered just above by the shared
            // "ScpiViewSwitchDepInfo" string.
            Dictionary<Enum, string> viewNameTable = new Dictionary<Enum, string>();
            viewNameTable.Add(ViewSelect.CdpAndMetricsView, "Power Graph & Metrics");
            viewNameTable.Add(ViewSelect.CdpAndCdeView, "CDP Graph & CDE Graph");
            viewNameTable.Add(ViewSelect.IqErrorView, "IQ Error");
            viewNameTable.Add(ViewSelect.IqSymbolPolarView, "Code Domain");
            viewNameTable.Add(ViewSelect.DemodBitsView, "Demod Bits");
            viewNameTable.Add(ViewSelect.DemodBitsLongCaptureView, "Demod Bits Long Capture");
            // The initializer sets the measurement info, the dictionary key of the view switch and
            // the name table on the WPF info after its construction.
            DependencyResolver.Add(new WpfSimpleViewSwitchDepInfo(DataDictionary, "ScpiViewSwitchDepInfo")
            {
                Measinfo = MeasurementInfo,
                ViewSwitchDataKey = NameStrings.ViewSwitch,
                ViewNameTable = viewNameTable,
            });

            // Finishes registration; nothing is added to the resolver after this point in this
            // method.
            DependencyResolver.Init();
        }
        /// <summary>
        /// Adds ten names to the NonClippingList exposed through the ISaveRecallable cast of
        /// DataDictionary. The names come from NameStrings, DisplayNameStrings, one literal, and
        /// for the code-span entries from concatenating the CodeSpan prefix with the start or stop
        /// name. The literal "S-CCPCH Sync Code Number" matches the key read in
        /// SetMinMaxValuesForSaveRecall.
        /// </summary>
        private void AddNonClippingForSaveRecall()
        {
            ((ISaveRecallable)DataDictionary).NonClippingList.Add(NameStrings.MeasInterval);
            ((ISaveRecallable)DataDictionary).NonClippingList.Add(NameStrings.MeasOffset);
            ((ISaveRecallable)DataDictionary).NonClippingList.Add(NameStrings.SymbolRate);
            ((ISaveRecallable)DataDictionary).NonClippingList.Add(NameStrings.CodeNumber);
            ((ISaveRecallable)DataDictionary).NonClippingList.Add(NameStrings.SyncSymbolRate);
            ((ISaveRecallable)DataDictionary).NonClippingList.Add(NameStrings.SyncCodeNumber);
            ((ISaveRecallable)DataDictionary).NonClippingList.Add(DisplayNameStrings.CodeDomainCompositeSymbolRate);
            ((ISaveRecallable)DataDictionary).NonClippingList.Add("S-CCPCH Sync Code Number");
            ((ISaveRecallable)DataDictionary).NonClippingList.Add(DisplayNameStrings.CodeSpan + DisplayNameStrings.StartCodeNumber);
            ((ISaveRecallable)DataDictionary).NonClippingList.Add(DisplayNameStrings.CodeSpan + DisplayNameStrings.StopCodeNumber);
        }
        /// <summary>
        /// Recomputes limits from the current capture interval and symbol rates, so it must run
        /// after those values are set.
        /// </summary>
        private void SetMinMaxValuesForSaveRecall()
        {

            // The measurement length is the capture interval times 15. For a capture interval of 2
            // this gives 30, so the offset range becomes 0 to 29 and the interval range becomes 1
            // to 30. The offset maximum is one less than the length, so the offset can never reach
            // maxMeasLength.
            int maxMeasLength = (int)(m_captureIntervalScpi.Value * 15);
            m_measOffset.MaxValue = maxMeasLength - 1;
            m_measOffset.MinValue = 0;
            m_measInterval.MaxValue = maxMeasLength;
            m_measInterval.MinValue = 1;
            // Each symbol-rate range is adjusted before the code number that depends on it, since
            // AdjustMinMaxCodeNumber receives the rate parameter as its second argument.
            AdjustMinMaxSymbolRate(m_symbolRate);
            AdjustMinMaxCodeNumber(m_codeNumber, m_symbolRate);
            AdjustMinMaxSymbolRate(m_syncSymbolRate);
            AdjustMinMaxCodeNumber(m_syncCodeNumber, m_syncSymbolRate);
            // The composite symbol rate has its range adjusted, but no code-number partner follows
            // it here.
            AdjustMinMaxSymbolRate(m_codeDomainCompositeSymbolRate);
            // The S-CCPCH sync pair is fetched from the dictionary by literal keys instead of
            // fields. Its code-number range is then adjusted from the fetched rate in the same way
            // as the pairs above.
            IIntParameter syncCodeNum = DataDictionary.SafeGet<IIntParameter>("S-CCPCH Sync Code Number");
            IIntParameter syncRate = DataDictionary.SafeGet<IIntParameter>("S-CCPCH Sync Symbol Rate");
            AdjustMinMaxCodeNumber(syncCodeNum, syncRate);

        }

    }
}
