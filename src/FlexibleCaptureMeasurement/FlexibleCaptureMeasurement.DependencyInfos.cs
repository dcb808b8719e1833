/*
 * Builds the dependency-resolver setup for the flexible-capture measurement in one private method,
 * InitializeDR. It first sets the resolver's state lock to the data object's sync root. It then
 * registers a long run of dependency-info objects: most are built from the shared _dataDictionary,
 * and a few also take this measurement, the internal source controller, or that controller's own
 * dictionary. Several acquisition entries are registered only when a two-flag check about RF input
 * power ranging and FlexCapConstants.OPTIMIZED_MEMORY allows them. The method then collects a list
 * of dependency-info types, hands it to a SeqAnAbortAndRestartDepInfo as the last registration,
 * and ends by calling Init on the resolver.
 */
using System;
using System.Collections.Generic;
using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.InternalSource;
using BriroDor.Types;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    public partial class FlexibleCaptureMeasurement : MeasurementBase, ISAMMeasurement, IFlexCaptureMeasurement, IDataContainer
    {
        /// <summary>
        /// The work happens in a fixed order: the state lock first, then every Add, then one Init
        /// call at the very end. Every object this method registers is therefore already in the
        /// resolver when Init runs. Any new registration belongs above the
        /// SeqAnAbortAndRestartDepInfo line and the Init call, not after them. The method has no
        /// return value. It reads m_IntSrcCtrl, m_IncludeSource and _dataDictionary, which must be
        /// set before it is called.
        /// </summary>
        private void InitializeDR()
        {
            // Set up the State lock:
            base.DependencyResolver.StateLock = DataObject.SyncRoot;

            // Construct lists of dependency infos that should signal a restart.

            // Provide each dependency the DataDictionary object.
            _dependencyResolver.Add(new AppContinuousModDepInfo(_dataDictionary));
            // SystemImpedance is built from _dataDictionary like the entries around it. It is also
            // the first type put into includeTypeList further down, so it is one of the
            // registrations that list names.
            _dependencyResolver.Add(new SystemImpedance(_dataDictionary));
            // SeqAnTrig1OutDepInfo and SeqAnTrig3OutDepInfo are registered here but are not put
            // into includeTypeList. The list below instead names TrigOutPolarityDepInfo,
            // TrigOutDepInfo, Trig3OutPolarityDepInfo and Trig3OutDepInfo. Keep the two sets apart
            // when editing trigger-output handling.
            _dependencyResolver.Add(new SeqAnTrig1OutDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SeqAnTrig3OutDepInfo(_dataDictionary));

            // The amplitude-correction entries are added by a static helper. It receives this
            // measurement and the DependencyResolver property rather than the _dependencyResolver
            // field used by the direct Add calls. What gets registered at this point is decided
            // inside that helper, not by this method.
            AmplitudeCorrectionUtilities.AddDepInfos(this, DependencyResolver);
            // This runs right after AddDepInfos. Whatever these two helpers register sits in the
            // resolver ahead of the auto-scaling entries and everything else added by name below.
            AmplitudeCorrectionUtilities.AddMPAdapterDepInfos(this, DependencyResolver);

            // For RF Env Auto Scaling
            var refValueAp = _dataDictionary.SafeGet<IAmplitudeParameter>("YRefValue");
            // The three parameters are looked up by exact string key in _dataDictionary. A key
            // must match the dictionary's entry character for character, including spaces and
            // case, for the intended parameter to be found.
            var autoScaleBp = _dataDictionary.SafeGet<IBooleanParameter>("RF Env YAutoScaling");
            var scalePerDivRap = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("YScalePerDiv");
            // RefValueDepInfo and ScaleDivDepInfo get the same autoScaleBp instance, so one
            // boolean parameter is an input to both. Unlike most entries, they receive parameter
            // objects instead of the whole dictionary. That is why the SafeGet lookups above must
            // come before these two constructors.
            _dependencyResolver.Add(new RefValueDepInfo(refValueAp, autoScaleBp));
            _dependencyResolver.Add(new ScaleDivDepInfo(scalePerDivRap, autoScaleBp));
            // The auto-scale entry and the two hold-state entries below it receive this
            // measurement as well as the dictionary. They are three of the few registrations tied
            // to the measurement instance itself. None of the five RF envelope entries from here
            // up to the SafeGet lookups appears in includeTypeList.
            _dependencyResolver.Add(new FlexCapRFEnvAutoScaleDepInfo(this, _dataDictionary));
            _dependencyResolver.Add(new FelxCapRFEnvMaxHoldStateDepInfo(this, _dataDictionary));
            _dependencyResolver.Add(new FelxCapRFEnvMinHoldStateDepInfo(this, _dataDictionary));

            // Four count-related entries. Of these, only NumberOfAcqDepInfo and
            // NumberOfAnalysisStepsDepInfo are later named in includeTypeList.
            // NumberOfAnalysisStepsActiveDepInfo and TotalNumberOfAnalysisStepsDepInfo are
            // registered without being listed.
            _dependencyResolver.Add(new NumberOfAcqDepInfo(_dataDictionary));
            _dependencyResolver.Add(new NumberOfAnalysisStepsActiveDepInfo(_dataDictionary));
            _dependencyResolver.Add(new NumberOfAnalysisStepsDepInfo(_dataDictionary));
            _dependencyResolver.Add(new TotalNumberOfAnalysisStepsDepInfo(_dataDictionary));

            // The AcqActive group runs from here through AcqActiveSignalInputPortDepInfo. It has a
            // matching plain Acq group further down. None of the AcqActive types is put into
            // includeTypeList, while most of the plain Acq types are. A new acquisition setting
            // usually needs an entry in both groups, and, for the plain one, a decision on whether
            // it goes into the list.
            _dependencyResolver.Add(new AcqActiveAvgNumberDepInfo(_dataDictionary));
            _dependencyResolver.Add(new AcqActiveRadioStandardDepInfo(_dataDictionary));
            _dependencyResolver.Add(new AcqActiveBandDepInfo(_dataDictionary));
            _dependencyResolver.Add(new AcqActiveDeviceDepInfo(_dataDictionary));
            _dependencyResolver.Add(new AcqActiveChannelDepInfo(_dataDictionary));
            _dependencyResolver.Add(new AcqActiveChannelKeyTextDepInfo(_dataDictionary));
            _dependencyResolver.Add(new AcqActiveFrequencyDepInfo(_dataDictionary));
            _dependencyResolver.Add(new AcqActivePeakPowerDepInfo(_dataDictionary));
            // By De Morgan's rule, this condition is false only when both
            // RFInputPowerRangingAvailable and OPTIMIZED_MEMORY are true. For example, true and
            // true gives false || false = false, so the block is skipped. True and false gives
            // false || true = true, so the entries are added. The same test guards three more
            // registration blocks and two includeTypeList blocks.
            if(!Utils.IoUtils.RFInputPowerRangingAvailable || !FlexCapConstants.OPTIMIZED_MEMORY)
            {
                // The electronic attenuation and instrument gain entries are the two
                // active-acquisition items that the flag check can leave out. Their plain Acq
                // counterparts are guarded the same way further down.
                _dependencyResolver.Add(new AcqActiveElecAttenDepInfo(_dataDictionary));
                _dependencyResolver.Add(new AcqActiveInstGainEnumDepInfo(_dataDictionary));
            }
            _dependencyResolver.Add(new AcqActiveTransitionTimeDepInfo(_dataDictionary));
            _dependencyResolver.Add(new AcqActiveDurationDepInfo(_dataDictionary));
            _dependencyResolver.Add(new AcqActiveInputTriggerDepInfo(_dataDictionary));
            _dependencyResolver.Add(new AcqActiveTriggerLevelDepInfo(_dataDictionary));
            _dependencyResolver.Add(new AcqActiveTriggerDelayDepInfo(_dataDictionary));
            _dependencyResolver.Add(new AcqActiveOutputTriggerDepInfo(_dataDictionary));
            _dependencyResolver.Add(new AcqActiveMPAdapterInputPortDepInfo(_dataDictionary));
            // This is the same two-flag condition as above, here covering only the active MP
            // adapter preamp entry. The input-port entry just before it is registered
            // unconditionally.
            if (!Utils.IoUtils.RFInputPowerRangingAvailable || !FlexCapConstants.OPTIMIZED_MEMORY)
            {
                _dependencyResolver.Add(new AcqActiveMPAdapterPreampDepInfo(_dataDictionary));
            }
            // AcqActiveCooperationTypeDepInfo and AcqActiveSignalInputPortDepInfo close the active
            // group. Both are registered on every path through the method.
            _dependencyResolver.Add(new AcqActiveCooperationTypeDepInfo(_dataDictionary));
            _dependencyResolver.Add(new AcqActiveSignalInputPortDepInfo(_dataDictionary));

            // The plain Acq group mirrors the active group above in the same order, with the same
            // guarded entries. Each of its types except AcqCooperationUpdateStateDepInfo and
            // AcqCooperationSyncParametersDepInfo is also named in includeTypeList. There, the
            // guarded ones sit under the same flag check.
            _dependencyResolver.Add(new AcqAvgNumberDepInfo(_dataDictionary));
            _dependencyResolver.Add(new AcqRadioStandardDepInfo(_dataDictionary));
            _dependencyResolver.Add(new AcqBandDepInfo(_dataDictionary));
            _dependencyResolver.Add(new AcqDeviceDepInfo(_dataDictionary));
            _dependencyResolver.Add(new AcqChannelDepInfo(_dataDictionary));
            _dependencyResolver.Add(new AcqFrequencyDepInfo(_dataDictionary));
            _dependencyResolver.Add(new AcqPeakPowerDepInfo(_dataDictionary));
            // This is the same guard as the active electronic attenuation and gain block. Keep the
            // condition identical in all places. Otherwise includeTypeList could name a type in a
            // configuration where it was not registered here, or the reverse.
            if (!Utils.IoUtils.RFInputPowerRangingAvailable || !FlexCapConstants.OPTIMIZED_MEMORY)
            {
                _dependencyResolver.Add(new AcqElecAttenDepInfo(_dataDictionary));
                _dependencyResolver.Add(new AcqInstGainEnumDepInfo(_dataDictionary));
            }
            _dependencyResolver.Add(new AcqTransitionTimeDepInfo(_dataDictionary));
            _dependencyResolver.Add(new AcqDurationDepInfo(_dataDictionary));
            _dependencyResolver.Add(new AcqInputTriggerDepInfo(_dataDictionary));
            _dependencyResolver.Add(new AcqTriggerLevelDepInfo(_dataDictionary));
            _dependencyResolver.Add(new AcqTriggerDelayDepInfo(_dataDictionary));
            _dependencyResolver.Add(new AcqOutputTriggerDepInfo(_dataDictionary));
            _dependencyResolver.Add(new AcqMPAdapterInputPortDepInfo(_dataDictionary));
            // The plain preamp entry is guarded exactly like its active counterpart and like its
            // includeTypeList entry further down.
            if (!Utils.IoUtils.RFInputPowerRangingAvailable || !FlexCapConstants.OPTIMIZED_MEMORY)
            {
                _dependencyResolver.Add(new AcqMPAdapterPreampDepInfo(_dataDictionary));
            }

            
            // AcqCooperationTypeDepInfo is listed in includeTypeList. The update-state and
            // sync-parameter cooperation entries on the next two lines are registered without
            // being listed.
            _dependencyResolver.Add(new AcqCooperationTypeDepInfo(_dataDictionary));
            _dependencyResolver.Add(new AcqCooperationUpdateStateDepInfo(_dataDictionary));
            _dependencyResolver.Add(new AcqCooperationSyncParametersDepInfo(_dataDictionary));
            // AcqSignalInputPortDepInfo is the last plain acquisition entry. It appears in
            // includeTypeList just after the cooperation type.
            _dependencyResolver.Add(new AcqSignalInputPortDepInfo(_dataDictionary));


            // In the analysis-step group, the Active entries, AnalysisStepsDepInfo and
            // AnalysisStepExpectedPowerWithPeakPowerDepInfo are registered only. The plain offset,
            // interval, measurement bitmap and expected power entries are also named in
            // includeTypeList.
            _dependencyResolver.Add(new AnalysisStepActiveDepInfo(_dataDictionary));
            _dependencyResolver.Add(new AnalysisStepsDepInfo(_dataDictionary));
            _dependencyResolver.Add(new AnalysisStepActiveOffsetDepInfo(_dataDictionary));
            _dependencyResolver.Add(new AnalysisStepActiveIntervalDepInfo(_dataDictionary));
            _dependencyResolver.Add(new AnalysisStepActiveMeasBitMapDepInfo(_dataDictionary));
            _dependencyResolver.Add(new AnalysisStepActiveExpectedPowerDepInfo(_dataDictionary));
            _dependencyResolver.Add(new AnalysisStepIntervalDepInfo(_dataDictionary));
            _dependencyResolver.Add(new AnalysisStepOffsetDepInfo(_dataDictionary));
            _dependencyResolver.Add(new AnalysisStepMeasBitMapDepInfo(_dataDictionary));
            _dependencyResolver.Add(new AnalysisStepExpectedPowerDepInfo(_dataDictionary));
            _dependencyResolver.Add(new AnalysisStepExpectedPowerWithPeakPowerDepInfo(_dataDictionary));

            // These three general entries take only the dictionary. None of them is named in
            // includeTypeList.
            _dependencyResolver.Add(new AcqActiveDepInfo(_dataDictionary));
            _dependencyResolver.Add(new GeneralMeasurementStateDepInfo(_dataDictionary));
            _dependencyResolver.Add(new GeneralAnalysisStepActiveMeasBitMapDepInfo(_dataDictionary));

            // The per-measurement state group runs from BasicTransmitPowerStateDepInfo to
            // BasicPSDStateDepInfo, one entry per measurement kind. None of these types is put
            // into includeTypeList.
            _dependencyResolver.Add(new BasicTransmitPowerStateDepInfo(_dataDictionary));
            _dependencyResolver.Add(new BasicPhaseFreqErrorStateDepInfo(_dataDictionary));
            _dependencyResolver.Add(new BasicDiscretePAvTStateDepInfo(_dataDictionary));
            _dependencyResolver.Add(new BasicIqDataStateDepInfo(_dataDictionary));
            _dependencyResolver.Add(new PvtStateDepInfo(_dataDictionary));
            _dependencyResolver.Add(new OrfsStateDepInfo(_dataDictionary));
            _dependencyResolver.Add(new GmskPferStateDepInfo(_dataDictionary));
            _dependencyResolver.Add(new EdgeEvmStateDepInfo(_dataDictionary));
            _dependencyResolver.Add(new AcpStateDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SemStateDepInfo(_dataDictionary));
            _dependencyResolver.Add(new ObwStateDepInfo(_dataDictionary));
            _dependencyResolver.Add(new ModAccStateDepInfo(_dataDictionary));
            _dependencyResolver.Add(new QpskEvmStateDepInfo(_dataDictionary));
            _dependencyResolver.Add(new CdpStateDepInfo(_dataDictionary));
            _dependencyResolver.Add(new PhaseDisconDepInfo(_dataDictionary));
            _dependencyResolver.Add(new LoopbackBerDepInfo(_dataDictionary));
            _dependencyResolver.Add(new BtIbemDepInfo(_dataDictionary));
            _dependencyResolver.Add(new BtIbspDepInfo(_dataDictionary));
            _dependencyResolver.Add(new MimoEvmStateDepInfo(_dataDictionary));
            _dependencyResolver.Add(new BasicEvmStateDepInfo(_dataDictionary));
            _dependencyResolver.Add(new BasicPSDStateDepInfo(_dataDictionary));

            // Every entry from SeqMechAttenDepInfo to BasicPhaseFreqErrorDigitalIFBWDepInfo is
            // named in includeTypeList except GeneralAutoSetRfLevelsDepInfo. That one is
            // registered only.
            _dependencyResolver.Add(new SeqMechAttenDepInfo(_dataDictionary));
            _dependencyResolver.Add(new AutoSetRfLevelsDepInfo(_dataDictionary));
            _dependencyResolver.Add(new AutoSetRfLevelRulesDepInfo(_dataDictionary));
			// GeneralAutoSetRfLevelsDepInfo is the one entry in this settings block that
			// includeTypeList leaves out.
			_dependencyResolver.Add(new GeneralAutoSetRfLevelsDepInfo(_dataDictionary));
            _dependencyResolver.Add(new MPAdapterInputModeDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SequencerInputModeDepInfo(_dataDictionary));
            _dependencyResolver.Add(new MinSnrMarginDepInfo(_dataDictionary));
            _dependencyResolver.Add(new PeakPowerMarginDepInfo(_dataDictionary));
            _dependencyResolver.Add(new PeakPowerMarginOffsetStateDepInfo(_dataDictionary));
            _dependencyResolver.Add(new MaxMixerLevelDepInfo(_dataDictionary));
            _dependencyResolver.Add(new TriggerTimeoutDepInfo(_dataDictionary));
            _dependencyResolver.Add(new TriggerTimeoutStateDepInfo(_dataDictionary));
            _dependencyResolver.Add(new AbortOnLimitFailDepInfo(_dataDictionary));
            _dependencyResolver.Add(new AbortOnErrorDepInfo(_dataDictionary));
            _dependencyResolver.Add(new RfBurstTrigSlopeDepInfo(_dataDictionary));
            _dependencyResolver.Add(new VideoTrigSlopeDepInfo(_dataDictionary));
            _dependencyResolver.Add(new Ext1TrigLevelDepInfo(_dataDictionary));
            _dependencyResolver.Add(new Ext1TrigSlopeDepInfo(_dataDictionary));
            _dependencyResolver.Add(new Ext2TrigLevelDepInfo(_dataDictionary));
            _dependencyResolver.Add(new Ext2TrigSlopeDepInfo(_dataDictionary));
            _dependencyResolver.Add(new Ext3TrigLevelDepInfo(_dataDictionary));
            _dependencyResolver.Add(new Ext3TrigSlopeDepInfo(_dataDictionary));
            _dependencyResolver.Add(new Ext4TrigLevelDepInfo(_dataDictionary));
            _dependencyResolver.Add(new Ext4TrigSlopeDepInfo(_dataDictionary));
            _dependencyResolver.Add(new TrigHoldoffStateDepInfo(_dataDictionary));
            _dependencyResolver.Add(new TrigHoldoffTypeDepInfo(_dataDictionary));
            _dependencyResolver.Add(new TrigHoldoffTimeDepInfo(_dataDictionary));
            _dependencyResolver.Add(new IfGainDepInfo(_dataDictionary));
            _dependencyResolver.Add(new InitPreparingStateDepInfo(_dataDictionary));
            _dependencyResolver.Add(new BasicPhaseFreqErrorDigitalIFBWDepInfo(_dataDictionary));

            // From the discrete PAvT settings down through the PSD offset lists, every
            // registration in this stretch also appears in includeTypeList, in the same grouping.
            _dependencyResolver.Add(new BasicDiscretePAvTMeasTypeDepInfo(_dataDictionary));
            _dependencyResolver.Add(new BasicDiscretePAvTFilterTypeDepInfo(_dataDictionary));
            _dependencyResolver.Add(new BasicDiscretePAvTCommonFilterTypeDepInfo(_dataDictionary));
            _dependencyResolver.Add(new BasicDiscretePAvTCommonFilterBWDepInfo(_dataDictionary));
            _dependencyResolver.Add(new BasicDiscretePAvTCommonFilterAlphaDepInfo(_dataDictionary));
            _dependencyResolver.Add(new BasicDiscretePAvTStepCountDepInfo(_dataDictionary));
            _dependencyResolver.Add(new BasicDiscretePAvTIntervalCenterTimeDepInfo(_dataDictionary));
            _dependencyResolver.Add(new BasicDiscretePAvTIntervalWidthDepInfo(_dataDictionary));

            _dependencyResolver.Add(new BasicFreqErrorLimitDepInfo(_dataDictionary));
            _dependencyResolver.Add(new BasicFreqErrorLimitStateDepInfo(_dataDictionary));

            _dependencyResolver.Add(new BasicIQDataMeasTypeDepInfo(_dataDictionary));
            _dependencyResolver.Add(new BasicIQDataDigitalIFBWDepInfo(_dataDictionary));

            // The two simulation entries are registered and listed as a pair.
            _dependencyResolver.Add(new SimulationFileTypeDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SimulationStateDepInfo(_dataDictionary));

            // ReAdjustIFBWStateDepInfo and OverlapAcqStateDepInfo are listed together further
            // down. OverlapSpectrumStateDepInfo is listed separately, near the end of
            // includeTypeList.
            _dependencyResolver.Add(new ReAdjustIFBWStateDepInfo(_dataDictionary));
            _dependencyResolver.Add(new OverlapAcqStateDepInfo(_dataDictionary));
            _dependencyResolver.Add(new OverlapSpectrumStateDepInfo(_dataDictionary));

            _dependencyResolver.Add(new BasicTxPowerUpperLimitDepInfo(_dataDictionary));
            _dependencyResolver.Add(new BasicTxPowerLowerLimitDepInfo(_dataDictionary));
            _dependencyResolver.Add(new BasicTxPowerUpperLimitStateDepInfo(_dataDictionary));
            _dependencyResolver.Add(new BasicTxPowerLowerLimitStateDepInfo(_dataDictionary));

            _dependencyResolver.Add(new BasicTxPowerNoneDigitalIFBWDepInfo(_dataDictionary));
            _dependencyResolver.Add(new BasicTxPowerNoneFilterTypeDepInfo(_dataDictionary));
            _dependencyResolver.Add(new BasicTxPowerNoneFilterBWDepInfo(_dataDictionary));
            _dependencyResolver.Add(new BasicTxPowerNoneFilterAlphaDepInfo(_dataDictionary));
            _dependencyResolver.Add(new BasicTxPowerWcdmaHspaRRCFilterStateDepInfo(_dataDictionary));
            _dependencyResolver.Add(new BasicTxPowerTdscdmaRRCFilterStateDepInfo(_dataDictionary));

            _dependencyResolver.Add(new BasicEvmDigitalIFBWDepInfo(_dataDictionary));
            _dependencyResolver.Add(new BasicEvmModulationDepInfo(_dataDictionary));

            // Each PSD offset setting is registered twice: once for the single value and once for
            // its List form. Both forms are named in includeTypeList, so a new offset setting
            // generally needs four lines: two here and two in the list.
            _dependencyResolver.Add(new BasicPSDIntegBWDepInfo(_dataDictionary));
            _dependencyResolver.Add(new BasicPSDSpanDepInfo(_dataDictionary));
            _dependencyResolver.Add(new BasicPSDOffsetSelectionDepInfo(_dataDictionary));
            _dependencyResolver.Add(new BasicPSDOffsetStartFreqDepInfo(_dataDictionary));
            _dependencyResolver.Add(new BasicPSDOffsetStartFreqStateDepInfo(_dataDictionary));
            _dependencyResolver.Add(new BasicPSDOffsetStopFreqDepInfo(_dataDictionary));
            _dependencyResolver.Add(new BasicPSDOffsetResBWDepInfo(_dataDictionary));
            _dependencyResolver.Add(new BasicPSDOffsetMeasBWDepInfo(_dataDictionary));
            _dependencyResolver.Add(new BasicPSDOffsetLimitAbsStartDepInfo(_dataDictionary));
            _dependencyResolver.Add(new BasicPSDOffsetLimitAbsStopDepInfo(_dataDictionary));
            _dependencyResolver.Add(new BasicPSDOffsetLimitAbsStopAutoDepInfo(_dataDictionary));
            _dependencyResolver.Add(new BasicPSDOffsetLimitRelStartDepInfo(_dataDictionary));
            _dependencyResolver.Add(new BasicPSDOffsetLimitRelStopDepInfo(_dataDictionary));
            _dependencyResolver.Add(new BasicPSDOffsetLimitRelStopAutoDepInfo(_dataDictionary));
            _dependencyResolver.Add(new BasicPSDOffsetLimitFailMaskDepInfo(_dataDictionary));
            _dependencyResolver.Add(new BasicPSDOffsetStartFreqListDepInfo(_dataDictionary));
            _dependencyResolver.Add(new BasicPSDOffsetStartFreqStateListDepInfo(_dataDictionary));
            _dependencyResolver.Add(new BasicPSDOffsetStopFreqListDepInfo(_dataDictionary));
            _dependencyResolver.Add(new BasicPSDOffsetResBWListDepInfo(_dataDictionary));
            _dependencyResolver.Add(new BasicPSDOffsetMeasBWListDepInfo(_dataDictionary));
            _dependencyResolver.Add(new BasicPSDOffsetLimitAbsStartListDepInfo(_dataDictionary));
            _dependencyResolver.Add(new BasicPSDOffsetLimitAbsStopListDepInfo(_dataDictionary));
            _dependencyResolver.Add(new BasicPSDOffsetLimitAbsStopAutoListDepInfo(_dataDictionary));
            _dependencyResolver.Add(new BasicPSDOffsetLimitRelStartListDepInfo(_dataDictionary));
            _dependencyResolver.Add(new BasicPSDOffsetLimitRelStopListDepInfo(_dataDictionary));
            _dependencyResolver.Add(new BasicPSDOffsetLimitRelStopAutoListDepInfo(_dataDictionary));
            _dependencyResolver.Add(new BasicPSDOffsetLimitFailMaskListDepInfo(_dataDictionary));

            // DisplayResultsDepInfo and UpdateDisplayResultDepInfo are not in includeTypeList.
            // SeqAnalyzerOpModeDepInfo is.
            _dependencyResolver.Add(new DisplayResultsDepInfo(_dataDictionary));
            // This constructor takes the dictionary first and this measurement second. That is the
            // reverse of the RF envelope entries, which take this first.
            _dependencyResolver.Add(new UpdateDisplayResultDepInfo(_dataDictionary, this));
            _dependencyResolver.Add(new SeqAnalyzerOpModeDepInfo(_dataDictionary));

            // SlowIQStatusDepInfo is registered only. The storing path, IF bandwidth, sample
            // interval and factor entries after it are also named in includeTypeList.
            _dependencyResolver.Add(new SlowIQStatusDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SlowIQStoringPathDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SlowIQAcqIFBWDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SlowIQAcqSampleIntervalDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SlowIQAcqDFactorDepInfo(_dataDictionary));

            _dependencyResolver.Add(new TrigOutPolarityDepInfo(_dataDictionary));
            _dependencyResolver.Add(new TrigOutDepInfo(_dataDictionary));

            // The three FFT-method entries are registered and listed together.
            _dependencyResolver.Add(new SpectrumMeasFftMethodAcpDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SpectrumMeasFftMethodSemDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SpectrumMeasFftMethodObwDepInfo(_dataDictionary));

            // GSM specific test parameters
            _dependencyResolver.Add(new GsmIgnoreErrorInAverageDepInfo(_dataDictionary));
            // Every GSM entry from here to GsmLberSpecialPatternBitsDepInfo, including
            // GsmIgnoreErrorInAverageDepInfo, is named in includeTypeList. The two ORFS entries
            // appear there in a later position.
            _dependencyResolver.Add(new GsmPvtTimeOffsetsDepInfo(_dataDictionary));
            _dependencyResolver.Add(new GsmPvtDecimateStateDepInfo(_dataDictionary));
            _dependencyResolver.Add(new GsmPvtTOffsetsRefilterDepInfo(_dataDictionary));
            _dependencyResolver.Add(new GsmOrfsSwRMSAvgDepInfo(_dataDictionary));

            // GSM ORFS specific test parameters
            _dependencyResolver.Add(new GsmOrfsModAvgAmgBurstsDepInfo(_dataDictionary));
            _dependencyResolver.Add(new GsmOrfsFastAlgorithmDepInfo(_dataDictionary));

            _dependencyResolver.Add(new GsmPferDecimateStateDepInfo(_dataDictionary));
            _dependencyResolver.Add(new GsmLberDiscardThresholdDepInfo(_dataDictionary));
            _dependencyResolver.Add(new GsmLberShowDiscardStateDepInfo(_dataDictionary));
            _dependencyResolver.Add(new GsmLberSpecialPatternBitsDepInfo(_dataDictionary));

            // EDGE specific test parameters            
            _dependencyResolver.Add(new EdgeLberDiscardThresholdDepInfo(_dataDictionary));
            _dependencyResolver.Add(new EdgeLberSpecialPatternBitsDepInfo(_dataDictionary));
            _dependencyResolver.Add(new EdgeLberShowDiscardStateDepInfo(_dataDictionary));

            _dependencyResolver.Add(new LberShowMatchedPatternIDStateDepInfo(_dataDictionary));
            _dependencyResolver.Add(new WcdmaLberSpecialPatternBitsDepInfo(_dataDictionary));
            _dependencyResolver.Add(new WcdmaLberShowTFCIAndCRCStateDepInfo(_dataDictionary));
            _dependencyResolver.Add(new WcdmaLberAutoDetectTFCIFlagDepInfo(_dataDictionary));
            _dependencyResolver.Add(new WcdmaLberTFCIWordInputDepInfo(_dataDictionary));
            
            // WCDMA specific test parameters
            _dependencyResolver.Add(new WcdmaQpskEVMPreFrequencyEstimationFlagDepInfo(_dataDictionary));

            // TDSCDMA specific test parameters
            _dependencyResolver.Add(new TdscdmaPvtDecimationDepInfo(_dataDictionary));
            _dependencyResolver.Add(new TdscdmaLberSingleCodeRMCDepInfo(_dataDictionary));
            _dependencyResolver.Add(new TdscdmaLberCodeLevelDepInfo(_dataDictionary));
            _dependencyResolver.Add(new TdscdmaLberCodeIndex0DepInfo(_dataDictionary));
            _dependencyResolver.Add(new TdscdmaLberCodeIndex1DepInfo(_dataDictionary));
            _dependencyResolver.Add(new TdscdmaLberAutoDetectTFCIDepInfo(_dataDictionary));
            _dependencyResolver.Add(new TdscdmaLberTFCIWordDepInfo(_dataDictionary));
            _dependencyResolver.Add(new TdscdmaLberShowTFCIAndCRCStateDepInfo(_dataDictionary));
            _dependencyResolver.Add(new TdscdmaQpskEVMPreFrequencyEstimationFlagDepInfo(_dataDictionary));

            // LTE specific test parameters
            _dependencyResolver.Add(new LteChannelConditionDepInfo(_dataDictionary));
            _dependencyResolver.Add(new LteComputeMagPhaseErrorDepInfo(_dataDictionary));
            _dependencyResolver.Add(new LteEnableExtSpecialDMRSDepInfo(_dataDictionary));
            _dependencyResolver.Add(new LteTddChannelConditionDepInfo(_dataDictionary));
            _dependencyResolver.Add(new LteTddComputeMagPhaseErrorDepInfo(_dataDictionary));
            _dependencyResolver.Add(new LteTddEnableExtSpecialDMRSDepInfo(_dataDictionary));

            // TDSCDMA specific test parameters
            _dependencyResolver.Add(new TdscdmaEvmFastAlgorithmDepInfo(_dataDictionary));
            _dependencyResolver.Add(new TdscdmaPvtBebopDemodDepInfo(_dataDictionary));
            _dependencyResolver.Add(new TdscdmaPvt8960CriterionDepInfo(_dataDictionary));
            _dependencyResolver.Add(new TdscdmaCdpFastAlgorithmDepInfo(_dataDictionary));
            _dependencyResolver.Add(new TdscdmaEvmPreFrequencyEstimationFlagDepInfo(_dataDictionary));
            _dependencyResolver.Add(new TdscdmaCdpPreFrequencyEstimationFlagDepInfo(_dataDictionary));
            _dependencyResolver.Add(new TdscdmaEvmContinuousBurstModeDepInfo(_dataDictionary));
            // RestartPendingStateDepInfo is registered here and named near the very end of
            // includeTypeList.
            _dependencyResolver.Add(new RestartPendingStateDepInfo(_dataDictionary));
            // m_IntSrcCtrl is passed here as it stands, with no null test. The four source-list
            // entries below are added only when it is non-null. IncludeSourceInSequenceDepInfo is
            // also named in includeTypeList.
            _dependencyResolver.Add(new IncludeSourceInSequenceDepInfo(_dataDictionary, m_IntSrcCtrl));


            // The three SCom port entries and the two HCI Bluetooth entries after them are
            // registered and listed in the same groupings.
            _dependencyResolver.Add(new SComPortStateDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SComPortNumberDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SComPortBaudRateDepInfo(_dataDictionary));

            _dependencyResolver.Add(new HciBtDutTxStateDepInfo(_dataDictionary));
            _dependencyResolver.Add(new HciBtChanNumberDepInfo(_dataDictionary));


            // This block runs only when the internal source controller exists. When m_IntSrcCtrl
            // is null, none of the four entries is registered.
            if (m_IntSrcCtrl != null)
            {
                // These entries are built from the source controller's own DataDictionary, not
                // from _dataDictionary. Their parameters come from that controller's dictionary.
                _dependencyResolver.Add(new SourceListSeqStateDepInfo(m_IntSrcCtrl.DataDictionary));
                _dependencyResolver.Add(new ListSeqStepCountDepInfo(m_IntSrcCtrl.DataDictionary));
                _dependencyResolver.Add(new ListSeqSettingScpiUpdatedDepInfo(m_IntSrcCtrl.DataDictionary));
                // SourceListSeqSettingsDepInfo is the only one of the four that also receives
                // m_IncludeSource and this measurement. None of the four source-list types is
                // named in includeTypeList.
                _dependencyResolver.Add(new SourceListSeqSettingsDepInfo(m_IntSrcCtrl.DataDictionary, m_IncludeSource, this));
            }


            // includeTypeList holds Type objects, not instances. It is filled with a subset of the
            // types registered above, plus a few that this method never adds directly. The types
            // are gathered in a mutable list and converted to an array at the end for
            // SeqAnAbortAndRestartDepInfo. Entries are grouped much like the registrations, though
            // not always in the same order within a group.
            List<Type> includeTypeList = new List<Type>();
            includeTypeList.Add(typeof(SystemImpedance));
            includeTypeList.Add(typeof(SeqMechAttenDepInfo));
            includeTypeList.Add(typeof(AutoSetRfLevelsDepInfo));
            includeTypeList.Add(typeof(AutoSetRfLevelRulesDepInfo));
            includeTypeList.Add(typeof(MPAdapterInputModeDepInfo));
            includeTypeList.Add(typeof(SequencerInputModeDepInfo));
            includeTypeList.Add(typeof(MinSnrMarginDepInfo));
            includeTypeList.Add(typeof(PeakPowerMarginDepInfo));
            includeTypeList.Add(typeof(PeakPowerMarginOffsetStateDepInfo));
            includeTypeList.Add(typeof(MaxMixerLevelDepInfo));
            includeTypeList.Add(typeof(TriggerTimeoutDepInfo));
            includeTypeList.Add(typeof(TriggerTimeoutStateDepInfo));
            includeTypeList.Add(typeof(IncludeSourceInSequenceDepInfo));
            includeTypeList.Add(typeof(AbortOnLimitFailDepInfo));
            includeTypeList.Add(typeof(AbortOnErrorDepInfo));
            includeTypeList.Add(typeof(RfBurstTrigSlopeDepInfo));
            includeTypeList.Add(typeof(VideoTrigSlopeDepInfo));
            includeTypeList.Add(typeof(Ext1TrigLevelDepInfo));
            includeTypeList.Add(typeof(Ext1TrigSlopeDepInfo));
            includeTypeList.Add(typeof(Ext2TrigLevelDepInfo));
            includeTypeList.Add(typeof(Ext2TrigSlopeDepInfo));
            includeTypeList.Add(typeof(Ext3TrigLevelDepInfo));
            includeTypeList.Add(typeof(Ext3TrigSlopeDepInfo));
            includeTypeList.Add(typeof(Ext4TrigLevelDepInfo));
            includeTypeList.Add(typeof(Ext4TrigSlopeDepInfo));
            includeTypeList.Add(typeof(TrigHoldoffStateDepInfo));
            includeTypeList.Add(typeof(TrigHoldoffTypeDepInfo));
            includeTypeList.Add(typeof(TrigHoldoffTimeDepInfo));
            includeTypeList.Add(typeof(IfGainDepInfo));
            includeTypeList.Add(typeof(InitPreparingStateDepInfo));
            // This entry ends the general settings run in the list. It matches the registrations
            // from SeqMechAttenDepInfo onward, minus GeneralAutoSetRfLevelsDepInfo.
            includeTypeList.Add(typeof(BasicPhaseFreqErrorDigitalIFBWDepInfo));

            includeTypeList.Add(typeof(BasicDiscretePAvTMeasTypeDepInfo));
            includeTypeList.Add(typeof(BasicDiscretePAvTFilterTypeDepInfo));
            includeTypeList.Add(typeof(BasicDiscretePAvTCommonFilterTypeDepInfo));
            includeTypeList.Add(typeof(BasicDiscretePAvTCommonFilterBWDepInfo));
            includeTypeList.Add(typeof(BasicDiscretePAvTCommonFilterAlphaDepInfo));
            includeTypeList.Add(typeof(BasicDiscretePAvTStepCountDepInfo));
            includeTypeList.Add(typeof(BasicDiscretePAvTIntervalCenterTimeDepInfo));
            includeTypeList.Add(typeof(BasicDiscretePAvTIntervalWidthDepInfo));

            includeTypeList.Add(typeof(BasicFreqErrorLimitDepInfo));
            includeTypeList.Add(typeof(BasicFreqErrorLimitStateDepInfo));

            includeTypeList.Add(typeof(BasicIQDataMeasTypeDepInfo));
            includeTypeList.Add(typeof(BasicIQDataDigitalIFBWDepInfo));

            includeTypeList.Add(typeof(SimulationFileTypeDepInfo));
            includeTypeList.Add(typeof(SimulationStateDepInfo));

            includeTypeList.Add(typeof(ReAdjustIFBWStateDepInfo));
            includeTypeList.Add(typeof(OverlapAcqStateDepInfo));

            includeTypeList.Add(typeof(BasicTxPowerUpperLimitDepInfo));
            includeTypeList.Add(typeof(BasicTxPowerLowerLimitDepInfo));
            includeTypeList.Add(typeof(BasicTxPowerUpperLimitStateDepInfo));
            includeTypeList.Add(typeof(BasicTxPowerLowerLimitStateDepInfo));

            includeTypeList.Add(typeof(BasicTxPowerNoneDigitalIFBWDepInfo));
            includeTypeList.Add(typeof(BasicTxPowerNoneFilterTypeDepInfo));
            includeTypeList.Add(typeof(BasicTxPowerNoneFilterBWDepInfo));
            includeTypeList.Add(typeof(BasicTxPowerNoneFilterAlphaDepInfo));
            includeTypeList.Add(typeof(BasicTxPowerWcdmaHspaRRCFilterStateDepInfo));
            includeTypeList.Add(typeof(BasicTxPowerTdscdmaRRCFilterStateDepInfo));

            includeTypeList.Add(typeof(BasicEvmDigitalIFBWDepInfo));
            includeTypeList.Add(typeof(BasicEvmModulationDepInfo));

            includeTypeList.Add(typeof(BasicPSDIntegBWDepInfo));
            includeTypeList.Add(typeof(BasicPSDSpanDepInfo));
            includeTypeList.Add(typeof(BasicPSDOffsetSelectionDepInfo));
            includeTypeList.Add(typeof(BasicPSDOffsetStartFreqDepInfo));
            includeTypeList.Add(typeof(BasicPSDOffsetStartFreqStateDepInfo));
            includeTypeList.Add(typeof(BasicPSDOffsetStopFreqDepInfo));
            includeTypeList.Add(typeof(BasicPSDOffsetResBWDepInfo));
            includeTypeList.Add(typeof(BasicPSDOffsetMeasBWDepInfo));
            includeTypeList.Add(typeof(BasicPSDOffsetLimitAbsStartDepInfo));
            includeTypeList.Add(typeof(BasicPSDOffsetLimitAbsStopDepInfo));
            includeTypeList.Add(typeof(BasicPSDOffsetLimitAbsStopAutoDepInfo));
            includeTypeList.Add(typeof(BasicPSDOffsetLimitRelStartDepInfo));
            includeTypeList.Add(typeof(BasicPSDOffsetLimitRelStopDepInfo));
            includeTypeList.Add(typeof(BasicPSDOffsetLimitRelStopAutoDepInfo));
            includeTypeList.Add(typeof(BasicPSDOffsetLimitFailMaskDepInfo));
            includeTypeList.Add(typeof(BasicPSDOffsetStartFreqListDepInfo));
            includeTypeList.Add(typeof(BasicPSDOffsetStartFreqStateListDepInfo));
            includeTypeList.Add(typeof(BasicPSDOffsetStopFreqListDepInfo));
            includeTypeList.Add(typeof(BasicPSDOffsetResBWListDepInfo));
            includeTypeList.Add(typeof(BasicPSDOffsetMeasBWListDepInfo));
            includeTypeList.Add(typeof(BasicPSDOffsetLimitAbsStartListDepInfo));
            includeTypeList.Add(typeof(BasicPSDOffsetLimitAbsStopListDepInfo));
            includeTypeList.Add(typeof(BasicPSDOffsetLimitAbsStopAutoListDepInfo));
            includeTypeList.Add(typeof(BasicPSDOffsetLimitRelStartListDepInfo));
            includeTypeList.Add(typeof(BasicPSDOffsetLimitRelStopListDepInfo));
            includeTypeList.Add(typeof(BasicPSDOffsetLimitRelStopAutoListDepInfo));
            includeTypeList.Add(typeof(BasicPSDOffsetLimitFailMaskListDepInfo));

            includeTypeList.Add(typeof(SpectrumMeasFftMethodAcpDepInfo));
            includeTypeList.Add(typeof(SpectrumMeasFftMethodSemDepInfo));
            includeTypeList.Add(typeof(SpectrumMeasFftMethodObwDepInfo));

            // GSM specific test parameters
            includeTypeList.Add(typeof(GsmIgnoreErrorInAverageDepInfo));
            includeTypeList.Add(typeof(GsmPvtTimeOffsetsDepInfo));
            includeTypeList.Add(typeof(GsmPvtDecimateStateDepInfo));
            includeTypeList.Add(typeof(GsmPvtTOffsetsRefilterDepInfo));
            includeTypeList.Add(typeof(GsmOrfsSwRMSAvgDepInfo));

            includeTypeList.Add(typeof(GsmPferDecimateStateDepInfo));
            includeTypeList.Add(typeof(GsmLberDiscardThresholdDepInfo));
            includeTypeList.Add(typeof(GsmLberShowDiscardStateDepInfo));
            includeTypeList.Add(typeof(GsmLberSpecialPatternBitsDepInfo));

            // EDGE specific test parameters            
            includeTypeList.Add(typeof(EdgeLberDiscardThresholdDepInfo));
            includeTypeList.Add(typeof(EdgeLberSpecialPatternBitsDepInfo));
            includeTypeList.Add(typeof(EdgeLberShowDiscardStateDepInfo));

            includeTypeList.Add(typeof(LberShowMatchedPatternIDStateDepInfo));
            includeTypeList.Add(typeof(WcdmaLberSpecialPatternBitsDepInfo));
            includeTypeList.Add(typeof(WcdmaLberShowTFCIAndCRCStateDepInfo));
            includeTypeList.Add(typeof(WcdmaLberAutoDetectTFCIFlagDepInfo));
            includeTypeList.Add(typeof(WcdmaLberTFCIWordInputDepInfo));

            // GSM ORFS specific test parameters
            includeTypeList.Add(typeof(GsmOrfsModAvgAmgBurstsDepInfo));
            includeTypeList.Add(typeof(GsmOrfsFastAlgorithmDepInfo));
            
            // WCDMA specific test parameters
            includeTypeList.Add(typeof(WcdmaQpskEVMPreFrequencyEstimationFlagDepInfo));

            // TDSCDMA specific test parameters
            includeTypeList.Add(typeof(TdscdmaPvtDecimationDepInfo));
            includeTypeList.Add(typeof(TdscdmaLberAutoDetectTFCIDepInfo));
            includeTypeList.Add(typeof(TdscdmaLberCodeIndex0DepInfo));
            includeTypeList.Add(typeof(TdscdmaLberCodeIndex1DepInfo));
            includeTypeList.Add(typeof(TdscdmaLberSingleCodeRMCDepInfo));
            includeTypeList.Add(typeof(TdscdmaLberTFCIWordDepInfo));
            includeTypeList.Add(typeof(TdscdmaLberCodeLevelDepInfo));
            includeTypeList.Add(typeof(TdscdmaLberShowTFCIAndCRCStateDepInfo));

            // LTE specific test parameters
            includeTypeList.Add(typeof(LteChannelConditionDepInfo));
            includeTypeList.Add(typeof(LteComputeMagPhaseErrorDepInfo));
            includeTypeList.Add(typeof(LteEnableExtSpecialDMRSDepInfo));
            includeTypeList.Add(typeof(LteTddChannelConditionDepInfo));
            includeTypeList.Add(typeof(LteTddComputeMagPhaseErrorDepInfo));
            includeTypeList.Add(typeof(LteTddEnableExtSpecialDMRSDepInfo));

            //TDSCDMA specific test parameters
            includeTypeList.Add(typeof(TdscdmaEvmFastAlgorithmDepInfo));
            includeTypeList.Add(typeof(TdscdmaPvtBebopDemodDepInfo));
            includeTypeList.Add(typeof(TdscdmaPvt8960CriterionDepInfo));
            includeTypeList.Add(typeof(TdscdmaCdpFastAlgorithmDepInfo));
            includeTypeList.Add(typeof(TdscdmaEvmPreFrequencyEstimationFlagDepInfo));
            includeTypeList.Add(typeof(TdscdmaCdpPreFrequencyEstimationFlagDepInfo));
            includeTypeList.Add(typeof(TdscdmaQpskEVMPreFrequencyEstimationFlagDepInfo));
            includeTypeList.Add(typeof(TdscdmaEvmContinuousBurstModeDepInfo));


            // These are the plain acquisition types. The AcqActive variants and the cooperation
            // update-state and sync-parameter types are left out.
            includeTypeList.Add(typeof(NumberOfAcqDepInfo));
            includeTypeList.Add(typeof(AcqAvgNumberDepInfo));
            includeTypeList.Add(typeof(AcqRadioStandardDepInfo));
            includeTypeList.Add(typeof(AcqDeviceDepInfo));
            includeTypeList.Add(typeof(AcqBandDepInfo));
            includeTypeList.Add(typeof(AcqChannelDepInfo));
            includeTypeList.Add(typeof(AcqFrequencyDepInfo));
            includeTypeList.Add(typeof(AcqPeakPowerDepInfo));
            // This is the same two-flag guard used for registration. When ranging is available and
            // OPTIMIZED_MEMORY is true, the gain and electronic attenuation types are neither
            // registered nor listed. Here the gain type is added before the attenuation type, the
            // reverse of the registration order.
            if (!Utils.IoUtils.RFInputPowerRangingAvailable || !FlexCapConstants.OPTIMIZED_MEMORY)
            {
                includeTypeList.Add(typeof(AcqInstGainEnumDepInfo));
                includeTypeList.Add(typeof(AcqElecAttenDepInfo));
            }
            includeTypeList.Add(typeof(AcqTransitionTimeDepInfo));
            includeTypeList.Add(typeof(AcqDurationDepInfo));
            includeTypeList.Add(typeof(AcqInputTriggerDepInfo));
            includeTypeList.Add(typeof(AcqTriggerLevelDepInfo));
            includeTypeList.Add(typeof(AcqTriggerDelayDepInfo));
            includeTypeList.Add(typeof(AcqOutputTriggerDepInfo));
            includeTypeList.Add(typeof(AcqMPAdapterInputPortDepInfo));
            // This mirrors the preamp guard used for both preamp registrations.
            if (!Utils.IoUtils.RFInputPowerRangingAvailable || !FlexCapConstants.OPTIMIZED_MEMORY)
            {
                includeTypeList.Add(typeof(AcqMPAdapterPreampDepInfo));
            }
            includeTypeList.Add(typeof(AcqCooperationTypeDepInfo));
            includeTypeList.Add(typeof(AcqSignalInputPortDepInfo));

            // Only the non-Active analysis-step types are named. The Active and
            // ExpectedPowerWithPeakPower variants registered above are not.
            includeTypeList.Add(typeof(NumberOfAnalysisStepsDepInfo));
            includeTypeList.Add(typeof(AnalysisStepOffsetDepInfo));
            includeTypeList.Add(typeof(AnalysisStepIntervalDepInfo));
            includeTypeList.Add(typeof(AnalysisStepMeasBitMapDepInfo));
            includeTypeList.Add(typeof(AnalysisStepExpectedPowerDepInfo));

            includeTypeList.Add(typeof(SlowIQStoringPathDepInfo));
            includeTypeList.Add(typeof(SlowIQAcqIFBWDepInfo));
            includeTypeList.Add(typeof(SlowIQAcqSampleIntervalDepInfo));
            includeTypeList.Add(typeof(SlowIQAcqDFactorDepInfo));

            includeTypeList.Add(typeof(SeqAnalyzerOpModeDepInfo));

            includeTypeList.Add(typeof(TrigOutPolarityDepInfo));
            includeTypeList.Add(typeof(TrigOutDepInfo));
            // Trig3OutPolarityDepInfo and Trig3OutDepInfo, like the four port and MP adapter types
            // after them, are listed here without a matching Add call in this method.
            includeTypeList.Add(typeof(Trig3OutPolarityDepInfo));
            includeTypeList.Add(typeof(Trig3OutDepInfo));
            
            // SystemRFInputPortDepInfo, SystemRfHalfDuplexInputPortDepInfo,
            // MPAdapterInputPortDepInfo and MPAdapterUsedDepInfo are named by type only. This
            // method does not register them itself.
            includeTypeList.Add(typeof(SystemRFInputPortDepInfo));
            includeTypeList.Add(typeof(SystemRfHalfDuplexInputPortDepInfo));          
            includeTypeList.Add(typeof(MPAdapterInputPortDepInfo));
            includeTypeList.Add(typeof(MPAdapterUsedDepInfo));

            includeTypeList.Add(typeof(SComPortStateDepInfo));
            includeTypeList.Add(typeof(SComPortNumberDepInfo));
            includeTypeList.Add(typeof(SComPortBaudRateDepInfo));

            includeTypeList.Add(typeof(HciBtDutTxStateDepInfo));
            includeTypeList.Add(typeof(HciBtChanNumberDepInfo));

            // These last two types were registered far earlier, near the source and overlap
            // entries. They are appended at the end of the list.
            includeTypeList.Add(typeof(RestartPendingStateDepInfo));
            includeTypeList.Add(typeof(OverlapSpectrumStateDepInfo));
            // SeqAnAbortAndRestartDepInfo is the final registration and receives this measurement
            // and includeTypeList.ToArray(). ToArray copies the list, so later changes to
            // includeTypeList would not reach this object. This Add runs after every other
            // registration and just before Init.
            _dependencyResolver.Add(new SeqAnAbortAndRestartDepInfo(this, includeTypeList.ToArray()));

            // During the initialize cycle, the DR state will be activated.
            _dependencyResolver.Init();
        }
    }
}
