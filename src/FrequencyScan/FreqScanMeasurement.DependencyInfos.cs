/*
 * Registers the frequency-scan measurement's dependency-information objects with its resolver in
 * one pass, then initializes the resolver and adjusts each range's measurement-time entry. Objects
 * come from direct construction, from a per-range loop, and from helper factories for amplitude
 * correction, triggers, analog output and LISN. Alongside registration, string lists of parameter
 * and type names are built and handed to the two abort-and-restart objects and to the marker
 * object, so those lists have to stay in step with what is registered. Every Add in the method
 * comes before Init, and the Adjust calls come only after it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;
using BriroDor.Dsp;
using BriroDor.GpsaEngine;
using BriroDor.GpsaTypes;
using BriroDor.Hooks;
using BriroDor.InstConfInterfaces;
using BriroDor.InstInterfaces;
using BriroDor.InternalSource;
using BriroDor.PlatformDatabase;
using BriroDor.Vsa.Interfaces;
using BriroDor.Types;
using BriroDor.Vsa.HardwareExtensions.Interfaces;
using BriroDor.Graph.DrawEngine;
using Keysight.Dca.Hooks;
using Keysight.SA.Data;
using BriroDor.Instrument;
using Acme.SA.Measurements.FrequencyScan;
using BriroDor.VsaAssets;
using Agilent.SAPhysics;
using Agilent.SAPhysics.Interfaces;
using BriroDor.Vsa.HardwareExtensions;
using Agilent.SAPhysics.Interfaces1;
using Agilent.SAPhysics.Interfaces13;
using Agilent.SAPhysics.Interfaces17;
using Common.DR;
using BriroDor.Measurements.VSA;
using DRFactories = BriroDor.Application.DRFactories;


namespace BriroDor.Measurements.FrequencyScan
{
    public partial class FreqScanMeasurement : MeasurementBase, IBWCC, IEMIMeasurement
    {
        /// <summary>
        /// Populates _dependencyResolver and ends by calling Init, so any new registration belongs
        /// above that Init call.
        /// </summary>
        private void AddDependencyInformation()
        {
            // Amplitude-correction entries are registered through the shared utility, which gets
            // both the measurement and the resolver, before any of the measurement's own entries.
            AmplitudeCorrectionUtilities.AddDepInfos(this, _dependencyResolver);
            AmplitudeCorrectionUtilities.AddAmpCorGroupDepInfos(this, _dependencyResolver); 
            // Constructors that also take this receive the measurement instance; the rest receive
            // only the data dictionary.
            _dependencyResolver.Add(new EmiUpperDepInfo(_dataDictionary, this));
            _dependencyResolver.Add(new RelToCFDepInfo(_dataDictionary));
            _dependencyResolver.Add(new RelToRLDepInfo(_dataDictionary));
            _dependencyResolver.Add(new LimitDisplayDepInfo(_dataDictionary));
            _dependencyResolver.Add(new UseLimitLineDepInfo(_dataDictionary, this));
            _dependencyResolver.Add(new SortSignalsByDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SortByDetectorAmptdDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SortByDetectorDeltaDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SortOrderDepInfo(_dataDictionary));
            _dependencyResolver.Add(new AutoSortDepInfo(_dataDictionary));
            
            _dependencyResolver.Add(new SortByDepInfo(_dataDictionary));
           
            _dependencyResolver.Add(new PresetEventDepInfo(this, EventsManager));
            // The start and stop frequency mode entries are built from the _startFreqAuto and
            // _stopFreqAuto fields rather than from a dictionary lookup.
            _dependencyResolver.Add(new StartFreqModeDepInfo(_startFreqAuto));
            _dependencyResolver.Add(new StopFreqModeDepInfo(_stopFreqAuto));
            _dependencyResolver.Add(new StartFreqDepInfo(DataDictionary, this));
            _dependencyResolver.Add(new StopFreqDepInfo(DataDictionary, this));
            _dependencyResolver.Add(new MidScreenFreqDepInfo(DataDictionary));
            _dependencyResolver.Add(new DispTraceDecimationDepInfo(this));
            _dependencyResolver.Add(new SpanDepInfo(DataDictionary));
            _dependencyResolver.Add(new XScaleTypeDepInfo(DataDictionary, this));
            _dependencyResolver.Add(new CFStepAutoDepInfo(DataDictionary));
            // The array names types, not instances, so RbwDepInfo can be listed here although its
            // instance is only added further down; CFStepAutoDepInfo was added just above.
            Type[] uiDepInfo = {typeof(RbwDepInfo), typeof(CFStepAutoDepInfo)};
            _dependencyResolver.Add(new EmiCFStepDepInfo(DataDictionary, uiDepInfo));
            _dependencyResolver.Add(new EMICenterFrequencyUIDepInfo(DataDictionary));
            _dependencyResolver.Add(new TraceUpdateDepInfo(DataDictionary));
           
            _dependencyResolver.Add(new TraceDisplayDepInfo(DataDictionary));
            
            _dependencyResolver.Add(new DetectorDepInfo(DataDictionary));
            _dependencyResolver.Add(new CoupleMeasureToMetersDetectorsDepInfo(DataDictionary));
            _dependencyResolver.Add(new EmcStandardDepInfo(DataDictionary));
            _dependencyResolver.Add(new EmcStandardPresetToDepInfo(DataDictionary));
            _dependencyResolver.Add(new PonRecallEventDepInfo(this));
            _dependencyResolver.Add(new RbwFilterBWDepInfo(DataDictionary));
            _dependencyResolver.Add(new TraceTypeDepInfo(DataDictionary));
            // Trigger entries come from TriggerDepFactory, which is given the same resolver, the
            // dictionary and four literal flags.
            TriggerDepFactory.AddDeps(_dependencyResolver, DataDictionary, true, false, true, true);
            _dependencyResolver.Add(new TotalRangeTimeDepInfo(DataDictionary));
            _dependencyResolver.Add(new TotalSweepTimeDepInfo(DataDictionary));
            _dependencyResolver.Add(new ScanTypeDepInfo(DataDictionary));
            _dependencyResolver.Add(new PeakThresholdOnDepInfo(DataDictionary));
            _dependencyResolver.Add(new PeakThresholdDepInfo(DataDictionary));
            _dependencyResolver.Add(new PeakThreshLineStateDepInfo(DataDictionary));
            _dependencyResolver.Add(new PeakExcursionDepInfo(DataDictionary));
            _dependencyResolver.Add(new ScanStoppedDepInfo(DataDictionary));
            _dependencyResolver.Add(new FMStoppedDepInfo(DataDictionary));
            _dependencyResolver.Add(new RemeasStoppedDepInfo(DataDictionary));
           
            _dependencyResolver.Add(new PauseResumeDepInfo(this));
            // RbwDepInfo's instance is added here, after EmiCFStepDepInfo already referenced its
            // type near the top of the method.
            _dependencyResolver.Add(new RbwDepInfo(DataDictionary));
            _dependencyResolver.Add(new RbwModeDepInfo(DataDictionary));
            _dependencyResolver.Add(new RbwXDepInfo(DataDictionary));
            _dependencyResolver.Add(new AverageNumberDepInfo(this, DataDictionary));
            _dependencyResolver.Add(new ScanNumberDepInfo(DataDictionary));

            // Array-level range entries, one object per table, as opposed to the per-index entries
            // registered in the loop below.
            _dependencyResolver.Add(new RangeStateArrayDepInfo(this, DataDictionary));
            _dependencyResolver.Add(new RangeStartFreqArrayDepInfo(DataDictionary, this));
            _dependencyResolver.Add(new RangeStopFreqArrayDepInfo(DataDictionary, this));
            _dependencyResolver.Add(new RangeRFInputArrayDepInfo(DataDictionary));
            _dependencyResolver.Add(new RangeRBWArrayDepInfo(DataDictionary));
            _dependencyResolver.Add(new RangeMeasTimeArrayDepInfo(DataDictionary));
            _dependencyResolver.Add(new RangeStepSizeArrayDepInfo(DataDictionary));
            _dependencyResolver.Add(new RangeScanTimeArrayDepInfo(DataDictionary));
            _dependencyResolver.Add(new RangeScanPointsArrayDepInfo(DataDictionary));
            _dependencyResolver.Add(new RangeAttenArrayDepInfo(DataDictionary));
            _dependencyResolver.Add(new RangeAutorangeArrayDepInfo(DataDictionary));
            _dependencyResolver.Add(new RangeAutoPreampArrayDepInfo(DataDictionary));
            _dependencyResolver.Add(new RangeIntPreampBandArrayDepInfo(DataDictionary));
            _dependencyResolver.Add(new RangeIntPreampStateArrayDepInfo(DataDictionary));
            _dependencyResolver.Add(new RangeIntPreampModeArrayDepInfo(DataDictionary));
            _dependencyResolver.Add(new RangeInternalPreampWarningDepInfo(DataDictionary, this));
            _dependencyResolver.Add(new RangeAutoStepRulesArrayDepInfo(DataDictionary));
            _dependencyResolver.Add(new RangePprbwModeArrayDepInfo(DataDictionary));
            _dependencyResolver.Add(new RangeLogPercentModeArrayDepInfo(DataDictionary));
            _dependencyResolver.Add(new SelectedDisplayRangeDepInfo(DataDictionary));
            _dependencyResolver.Add(new FreqScanAutorangeMinAttenDepInfo(DataDictionary));
            _dependencyResolver.Add(new AutoRangeDepInfo(DataDictionary));
            _dependencyResolver.Add(new MechAttenDepInfo(DataDictionary, this));
            _dependencyResolver.Add(new MaxRefLevelDepInfo(DataDictionary));
            _dependencyResolver.Add(new IntPreampDepInfo(DataDictionary));
            _dependencyResolver.Add(new IntPreampBandDepInfo(DataDictionary));
            _dependencyResolver.Add(new MeterUpdateDepInfo(DataDictionary,this));
            _dependencyResolver.Add(new MeterDetectorDepInfo(this));
            _dependencyResolver.Add(new BargraphMeasTimeDepInfo(DataDictionary));
            _dependencyResolver.Add(new MeterStateDepInfo(this));
            _dependencyResolver.Add(new BargraphContinuousDepInfo(this, DataDictionary));
            _dependencyResolver.Add(new DetecterBarStateDepInfo(DataDictionary));
            _dependencyResolver.Add(new ScanContinuousDepInfo(this, DataDictionary));
            _dependencyResolver.Add(new DetectorFreqDepInfo(DataDictionary));
            _dependencyResolver.Add(new StepTimeControlDepInfo(DataDictionary));
            _dependencyResolver.Add(new EMICurrentCFMinMaxDepInfo(DataDictionary, this));
            _dependencyResolver.Add(new FreqScanRFPreselectorDepInfo(this, ParentApplication));
            Type[] emiCenterFrequencyUIDepInfo = {typeof(EMICenterFrequencyUIDepInfo), typeof(StopFreqDepInfo), typeof(ViewModeDepInfo)};
            // IsBandZeroDepInfo gets the _centerFreqUi, _stopFreq and _viewMode fields directly,
            // together with the type array built on the line before.
            _dependencyResolver.Add(new IsBandZeroDepInfo(DataDictionary, _centerFreqUi, _stopFreq, _viewMode, emiCenterFrequencyUIDepInfo));

            // Registers 19 entries for each range index from 0 to numberOfRanges - 1, each built
            // with that index; with numberOfRanges of 3, for example, this adds 57 objects.
            for (int index = 0; index < RangeParameterStateFactory.numberOfRanges; index++)
            {
                _dependencyResolver.Add(new RangeStartFreqDepInfo(DataDictionary, index));
                _dependencyResolver.Add(new RangeStopFreqDepInfo(DataDictionary, index));
                _dependencyResolver.Add(new RangeCentFreqDepInfo(DataDictionary, index));
                _dependencyResolver.Add(new RangeSpanDepInfo(DataDictionary, index));
                _dependencyResolver.Add(new RangeRFInputDepInfo(DataDictionary, index));
                _dependencyResolver.Add(new RangeRBWDepInfo(this, DataDictionary, index));
                _dependencyResolver.Add(new RangeRBWModeDepInfo(DataDictionary, index));
                _dependencyResolver.Add(new RangeRBWMAMDepInfo(DataDictionary, index));
                _dependencyResolver.Add(new RangeStepDepInfo(DataDictionary, index, this));
                _dependencyResolver.Add(new RangeStepModeDepInfo(DataDictionary, index));
                _dependencyResolver.Add(new RangeMeasTimeDepInfo(DataDictionary, index, this));
                _dependencyResolver.Add(new RangeMeasTimeModeDepInfo(DataDictionary, index));
                _dependencyResolver.Add(new RangeScanPointsDepInfo(DataDictionary, index));
                _dependencyResolver.Add(new RangeScanPointsModeDepInfo(DataDictionary, index));
                _dependencyResolver.Add(new RangeScanTimeDepInfo(DataDictionary, index, this));
                _dependencyResolver.Add(new RangeScanTimeModeDepInfo(DataDictionary, index));
                _dependencyResolver.Add(new RangePPRBWDepInfo(DataDictionary, index));
                _dependencyResolver.Add(new RangeLogPercentDepInfo(DataDictionary, index));
                _dependencyResolver.Add(new RangeAttenDepInfo(DataDictionary, index));
            }
            // Collects the names passed to SingleRangeAbortAndRestartDepInfo. The loop below
            // mirrors the registration loop above, one indexed name per per-range entry in the
            // same order, so a per-range parameter added there should get its name added here as
            // well.
            ArrayList rangesDepInfo = new ArrayList();
            for (int i = 0; i < RangeParameterStateFactory.numberOfRanges; i++)
            {
                // Indexed names append the index in brackets: for i = 2 the first entry is
                // NameStrings.RangeStartFreq followed by "[2]". Each index yields 19 strings.
                rangesDepInfo.Add(NameStrings.RangeStartFreq + "[" + i.ToString() + "]");
                rangesDepInfo.Add(NameStrings.RangeStopFreq + "[" + i.ToString() + "]");
                rangesDepInfo.Add(NameStrings.RangeCentFreq + "[" + i.ToString() + "]");
                rangesDepInfo.Add(NameStrings.RangeSpan + "[" + i.ToString() + "]");
                rangesDepInfo.Add(NameStrings.RangeInput + "[" + i.ToString() + "]");
                rangesDepInfo.Add(NameStrings.RangeRBW + "[" + i.ToString() + "]");
                rangesDepInfo.Add(NameStrings.RangeRBWMode + "[" + i.ToString() + "]");
                rangesDepInfo.Add(NameStrings.RangeMAMRBW + "[" + i.ToString() + "]");
                rangesDepInfo.Add(NameStrings.RangeStep + "[" + i.ToString() + "]");
                rangesDepInfo.Add(NameStrings.RangeStepMode + "[" + i.ToString() + "]");
                rangesDepInfo.Add(NameStrings.RangeMeasTime + "[" + i.ToString() + "]");
                rangesDepInfo.Add(NameStrings.RangeMeasTimeMode + "[" + i.ToString() + "]");
                rangesDepInfo.Add(NameStrings.RangeScanPoints + "[" + i.ToString() + "]");
                rangesDepInfo.Add(NameStrings.RangeScanPointsMode + "[" + i.ToString() + "]");
                rangesDepInfo.Add(NameStrings.RangeScanTime + "[" + i.ToString() + "]");
                rangesDepInfo.Add(NameStrings.RangeScanTimeMode + "[" + i.ToString() + "]");
                rangesDepInfo.Add(NameStrings.RangePPRBW + "[" + i.ToString() + "]");
                rangesDepInfo.Add(NameStrings.RangeLogPercent + "[" + i.ToString() + "]");
                rangesDepInfo.Add(NameStrings.RangeAtten + "[" + i.ToString() + "]");
            }
            // After the indexed names come 38 type names taken with typeof(...).Name. They are
            // plain strings, so types such as RefLevelOffsetDepInfo, RefOscDepInfo and the Final*
            // entries can be listed although their instances are only added near the end of the
            // method. The list length is 19 × numberOfRanges + 38, plus one when noise correction
            // is present.
            rangesDepInfo.Add(typeof(RangeStateArrayDepInfo).Name);
            rangesDepInfo.Add(typeof(RangeStartFreqArrayDepInfo).Name);
            rangesDepInfo.Add(typeof(RangeRFInputArrayDepInfo).Name);
            rangesDepInfo.Add(typeof(RangeStopFreqArrayDepInfo).Name);
            rangesDepInfo.Add(typeof(RangeRBWArrayDepInfo).Name);
            rangesDepInfo.Add(typeof(RangeMeasTimeArrayDepInfo).Name);
            rangesDepInfo.Add(typeof(RangeStepSizeArrayDepInfo).Name);
            rangesDepInfo.Add(typeof(RangeScanTimeArrayDepInfo).Name);
            rangesDepInfo.Add(typeof(RangeScanPointsArrayDepInfo).Name);
            rangesDepInfo.Add(typeof(RangeAttenArrayDepInfo).Name);
            rangesDepInfo.Add(typeof(RangeAutorangeArrayDepInfo).Name);
            rangesDepInfo.Add(typeof(RangeAutoPreampArrayDepInfo).Name);
            rangesDepInfo.Add(typeof(RangeIntPreampBandArrayDepInfo).Name);
            rangesDepInfo.Add(typeof(RangeIntPreampStateArrayDepInfo).Name);
            rangesDepInfo.Add(typeof(StartFreqDepInfo).Name);
            rangesDepInfo.Add(typeof(StopFreqDepInfo).Name);
            rangesDepInfo.Add(typeof(DetectorDepInfo).Name);
            rangesDepInfo.Add(typeof(TraceTypeDepInfo).Name);
            rangesDepInfo.Add(typeof(TraceUpdateDepInfo).Name);
            rangesDepInfo.Add(typeof(StepTimeControlDepInfo).Name);
            rangesDepInfo.Add(typeof(ScanTypeDepInfo).Name);
            rangesDepInfo.Add(typeof(RefLevelOffsetDepInfo).Name);
            rangesDepInfo.Add(typeof(RefLevelOffsetStateDepInfo).Name);
            rangesDepInfo.Add(typeof(RefOscDepInfo).Name);
            rangesDepInfo.Add(typeof(ExtFreqRefDepInfo).Name);
            rangesDepInfo.Add(typeof(ExtGainPreampDepInfo).Name);
            rangesDepInfo.Add(typeof(TriggerRestartDepInfo).Name);
            rangesDepInfo.Add(typeof(LISNTypeDepInfo).Name);
            rangesDepInfo.Add(typeof(LISNPEarthDepInfo).Name);
            rangesDepInfo.Add(typeof(UserPortLineDepInfo).Name);
            rangesDepInfo.Add(typeof(HighPassFilterModeDepInfo).Name);
            rangesDepInfo.Add(typeof(FinalPEGRODepInfo).Name);
            rangesDepInfo.Add(typeof(FinalPEFLODepInfo).Name);
            rangesDepInfo.Add(typeof(FinalPhaseNDepInfo).Name);
            rangesDepInfo.Add(typeof(FinalPhaseL1DepInfo).Name);
            rangesDepInfo.Add(typeof(FinalPhaseL2DepInfo).Name);
            rangesDepInfo.Add(typeof(FinalPhaseL3DepInfo).Name);
            rangesDepInfo.Add(typeof(FinalHighPassFilterModeDepInfo).Name);
            // The as cast yields null when the NoiseCorrections entry is not an IOnOffParameter;
            // then NoiseCorrectionDepInfo is neither registered nor named in the range list, and
            // the same null check at the bargraph list keeps that list consistent too.
            IOnOffParameter noiseCorrection = DataDictionary["NoiseCorrections"] as IOnOffParameter;
            if (noiseCorrection != null)
            {
                _dependencyResolver.Add(new NoiseCorrectionDepInfo(DataDictionary));
                rangesDepInfo.Add(typeof(NoiseCorrectionDepInfo).Name);
            }
            // Every element put into the ArrayList is a string, so ToArray(typeof(string)) and the
            // cast to string[] succeed.
            _dependencyResolver.Add(new SingleRangeAbortAndRestartDepInfo(this, (string[])rangesDepInfo.ToArray(typeof(string))));

            _dependencyResolver.Add(new LimitTraceXDepInfo(this));
            //------------------------------------------------------------
            //  Marker Dependency Information
            //------------------------------------------------------------
            var traceArray = _dataDictionary.SafeGet<IIntParameterArray>(NameStrings.MarkerIntTraceArray);
            // The dictionary's marker trace array and the _markerTraceArray field are registered
            // twice with the arguments swapped, once as MarkerCommonTraceArrayDepInfo and once as
            // TraceArrayDepInfo.
            DependencyResolver.Add(new MarkerCommonTraceArrayDepInfo(_markerTraceArray, traceArray));
            DependencyResolver.Add(new TraceArrayDepInfo(traceArray, _markerTraceArray));

	        // AnalogOutDemodTypeDepInfo is registered under the literal parameter name
	        // "DemodType"; its type name also appears in the bargraph restart list below.
	        _dependencyResolver.Add(new AnalogOutDemodTypeDepInfo(_dataDictionary, "DemodType"));
            // Analog output goes through OutputDepFactory's deferred path without system I/O
            // properties; each entry pairs an engine built on the dictionary with that engine's
            // static AdditionalSuperiors.
            OutputDepFactory.AddDeferredDepsWithoutSystemIOProperties(
                this,
                _dependencyResolver,
                new AnalogOutDepInfo(this, AnalogOutMode.FreqScan, new FreqScanAnalogOutDepInfoEngine(_dataDictionary), FreqScanAnalogOutDepInfoEngine.AdditionalSuperiors),
                new AnalogOutConflictDepInfo(this, new FreqScanAnalogOutConflictDepInfoEngine(_dataDictionary), FreqScanAnalogOutConflictDepInfoEngine.AdditionalSuperiors));
            // The FreqScan-specific system I/O entry is added separately here, since the factory
            // call above omits system I/O properties.
            _dependencyResolver.Add(new FreqScanSystemIOPropertiesAbortRestartDepInfo(this));

            // Names for BargraphAbortAndRestartDepInfo: 17 type names and the eight literal
            // strings "LISN Data 0" to "LISN Data 7", 25 in all, or 26 when noise correction is
            // present.
            var freqScanParameterNameList = new List<string>();
            freqScanParameterNameList.Add(typeof(TriggerRestartDepInfo).Name);
            freqScanParameterNameList.Add(typeof(IntPreampDepInfo).Name);
            freqScanParameterNameList.Add(typeof(IntPreampBandDepInfo).Name);
            freqScanParameterNameList.Add(typeof(MechAttenDepInfo).Name);
            freqScanParameterNameList.Add(typeof(DetectorFreqDepInfo).Name);
            freqScanParameterNameList.Add(typeof(BargraphMeasTimeDepInfo).Name);
            freqScanParameterNameList.Add(typeof(RbwDepInfo).Name);
            freqScanParameterNameList.Add(typeof(MeterDetectorDepInfo).Name);
            freqScanParameterNameList.Add(typeof(MeterStateDepInfo).Name);
	        freqScanParameterNameList.Add(typeof(LISNTypeDepInfo).Name);
            freqScanParameterNameList.Add(typeof(LISNPEarthDepInfo).Name);
	        freqScanParameterNameList.Add(typeof(UserPortLineDepInfo).Name);
            freqScanParameterNameList.Add(typeof(HighPassFilterModeDepInfo).Name);
            freqScanParameterNameList.Add(typeof(AnalogOutDemodTypeDepInfo).Name);
            freqScanParameterNameList.Add(typeof(RefLevelOffsetDepInfo).Name);
            freqScanParameterNameList.Add(typeof(RefLevelOffsetStateDepInfo).Name);
            freqScanParameterNameList.Add(typeof(AutoRangeDepInfo).Name);
            freqScanParameterNameList.Add("LISN Data 0");
            freqScanParameterNameList.Add("LISN Data 1");
            freqScanParameterNameList.Add("LISN Data 2");
            freqScanParameterNameList.Add("LISN Data 3");
            freqScanParameterNameList.Add("LISN Data 4");
            freqScanParameterNameList.Add("LISN Data 5");
            freqScanParameterNameList.Add("LISN Data 6");
            freqScanParameterNameList.Add("LISN Data 7");
            if (noiseCorrection != null)
            {
                freqScanParameterNameList.Add(typeof(NoiseCorrectionDepInfo).Name);
            }

            // The bargraph entry receives this smaller list as an array; it overlaps the range
            // list in names such as TriggerRestartDepInfo, RefLevelOffsetDepInfo, LISNTypeDepInfo,
            // UserPortLineDepInfo and HighPassFilterModeDepInfo.
            DependencyResolver.Add(new BargraphAbortAndRestartDepInfo(this, freqScanParameterNameList.ToArray()));

            // Several of these types were already named in the restart lists above; their
            // instances are only registered from here on, still before Init.
            _dependencyResolver.Add(new RefLevelOffsetDepInfo(DataDictionary));
            _dependencyResolver.Add(new RefLevelOffsetStateDepInfo(DataDictionary));
            _dependencyResolver.Add(new InternalPreampOnOffDepInfo(DataDictionary));
            _dependencyResolver.Add(new InternalPreampBandDepInfo(DataDictionary));
            _dependencyResolver.Add(new RefOscDepInfo(DataDictionary));
            _dependencyResolver.Add(new ExtFreqRefDepInfo(DataDictionary));
            _dependencyResolver.Add(new ExtGainPreampDepInfo(DataDictionary));
            _dependencyResolver.Add(new ESUGainStateDepInfo(DataDictionary));
            _dependencyResolver.Add(new RefLevelDepInfo(DataDictionary));
            _dependencyResolver.Add(new ScalePerDivDepInfo(DataDictionary));
            _dependencyResolver.Add(new ESUBottomGridLevelDepInfo(DataDictionary));
            _dependencyResolver.Add(new ESUTopGridLevelDepInfo(DataDictionary));
            _dependencyResolver.Add(new IdnModelDepInfo(DataDictionary));
            _dependencyResolver.Add(new InputCouplingDepInfo(DataDictionary));
            _dependencyResolver.Add(new MAMDetectorDwellDepInfo(DataDictionary));
            _dependencyResolver.Add(new MAMDetectorLLineDepInfo(DataDictionary));
            _dependencyResolver.Add(new SignalListLLineDepInfo(DataDictionary));
            _dependencyResolver.Add(new MAMDetectorTypeDepInfo(DataDictionary, this));
            _dependencyResolver.Add(new MAMAttenDepInfo(DataDictionary));
            _dependencyResolver.Add(new MAMMaxRefLevelDepInfo(DataDictionary));
            _dependencyResolver.Add(new MAMIntPreampStateDepInfo(DataDictionary));
            _dependencyResolver.Add(new MAMIntPreampBandDepInfo(DataDictionary));
            _dependencyResolver.Add(new ViewTypeDepInfo(DataDictionary));
            _dependencyResolver.Add(new ViewModeDepInfo(DataDictionary, this));
            _dependencyResolver.Add(new DetectorBarStateDepInfo(DataDictionary));
            _dependencyResolver.Add(new SweptMeasViewDepInfo(DataDictionary));
            _dependencyResolver.Add(new LimitLineTableViewDepInfo(DataDictionary));
            _dependencyResolver.Add(new FreqScanLISNTypeDepInfo(DataDictionary));
            _dependencyResolver.Add(new LISNPEarthDepInfo(DataDictionary));
            _dependencyResolver.Add(new UserPortLineDepInfo(DataDictionary));
            _dependencyResolver.Add(new HighPassFilterModeDepInfo(DataDictionary));
            _dependencyResolver.Add(new FinalPEGRODepInfo(DataDictionary));
            _dependencyResolver.Add(new FinalPEFLODepInfo(DataDictionary));
            _dependencyResolver.Add(new FinalPhaseNDepInfo(DataDictionary));
            _dependencyResolver.Add(new FinalPhaseL1DepInfo(DataDictionary));
            _dependencyResolver.Add(new FinalPhaseL2DepInfo(DataDictionary));
            _dependencyResolver.Add(new FinalPhaseL3DepInfo(DataDictionary));
            _dependencyResolver.Add(new FinalHighPassFilterModeDepInfo(DataDictionary));
            // The remaining LISN entries come from EmiUtilities, which is given the measurement
            // and the resolver.
            EmiUtilities.AddLISNDepInfos(this, DependencyResolver);

            _dependencyResolver.Add(new SetupOnlyDepInfo(this, DataDictionary));           
            // Four names are registered as PureSuperiorDepInfo, each with the flag false: two
            // literal dictionary names and two taken from NameStrings.
            _dependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "PerMHzState", false));
            _dependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, NameStrings.IsScanPaused, false));
            _dependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "MAMWindow", false));
            _dependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, NameStrings.IsScanStopped, false));

            // Nine marker parameter names are passed to AddPureSuperiorDepInfo and then, as an
            // array, to MarkerDepInfo, so both receive the same list.
            var fscMarkerNameList = new List<string>();
            fscMarkerNameList.Add("MarkerAbsX");
            fscMarkerNameList.Add("MarkerYValue");
            fscMarkerNameList.Add("MarkerXValue");
            fscMarkerNameList.Add("MarkerXPosition");
            fscMarkerNameList.Add("MarkerTypeEnum");
            fscMarkerNameList.Add("MarkerTraceEnum");
            fscMarkerNameList.Add("ReferenceTo");
            fscMarkerNameList.Add("MarkerState");
            fscMarkerNameList.Add("Y Axis Unit");
            AddPureSuperiorDepInfo(fscMarkerNameList);
            DependencyResolver.Add(new MarkerDepInfo(this, fscMarkerNameList.ToArray()));

            //Add this one last so that we can override the pure superior with a flag.
            _dependencyResolver.Add(new FscWpfViewSelectionDepInfo(DataDictionary) {Measinfo = MeasurementInfo});

            // Init runs once, after every Add in this method; nothing is registered after it.
            _dependencyResolver.Init();

            // After Init, each range's measurement-time entry is looked up by the same indexed
            // name used in the range restart list, for example NameStrings.RangeMeasTime followed
            // by "[0]" for range 0, and Adjust is called on it.
            for (int index = 0; index < RangeParameterStateFactory.numberOfRanges; ++index)
            {
                var rd = _dependencyResolver.GetDependencyInfo(NameStrings.RangeMeasTime + "[" + index.ToString() + "]");
                rd.Adjust();
            }
        }
    }
}
