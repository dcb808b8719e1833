using System.Collections;
using System.Collections.Generic;
using BriroDor.Application;
using BriroDor.Measurements;
using Common.DR;
using Keysight.SA.Data;
using System;
using BriroDor.Measurements.VSA;

namespace BriroDor.Measurements.SpuriousEmission
{
	/// <summary>
	/// Spurious emission measurement.
	/// </summary>
	public partial class SpuriousEmissionMeasurement : MeasurementBase, IResultRecords
	{
        /// <summary>
        /// Determine the dependency info graph at reset time and set the dependencies.
        /// Do it here so that information in this class can be utilized.
        /// </summary>
        protected virtual void AddDependencyInfos()
        {
            // Add dependency info to handle executive triggering and cleanup.
            AddTriggerDependencyInfo();

            //add dependency to event source of rcall event params
			DependencyResolver.Add(new RecallEventDepInfo(DataDictionary));

            //add dependency to event source of input port/test port
            DependencyResolver.Add(new SignalInputPortDepInfo(DataDictionary));

            // The UI-facing center frequency, offset and min/max infos exist only in Spectrum
            // mode. The spur center frequency, parent-only and span infos after this block are
            // added in every mode.
            if (m_measMode == MeasMode.Spectrum)
            {
                DependencyResolver.Add(new CenterFrequencyUIDepInfo(DataDictionary, false));
                DependencyResolver.Add(new SpurFrequencyOffsetDepInfo(DataDictionary));
                // Refactored to optimize fining EMIT points. Was causing a problem 
                // that over written Center Frequency.
                DependencyResolver.Add(new CurrentCFMinMaxDepInfo(DataDictionary));
                DependencyResolver.Add(new EXMCFMinMaxDepInfo(DataDictionary));
            }
            DependencyResolver.Add(new SpurCenterFrequencyDepInfo(DataDictionary));
            DependencyResolver.Add(new CenterFreqParentOnlyDepInfo(DataDictionary));
            DependencyResolver.Add(new SpurSpanDepInfo(DataDictionary));
            // The reference value and scale per division infos are added only when the auto
            // scaling parameter exists as a boolean and each target parameter has the expected
            // type. AutoScalingDepInfo itself is added regardless.
            IBooleanParameter autoScaling = DataDictionary[SpuriousEmissionNameStrings.AutoScaling] as IBooleanParameter;
            if (autoScaling != null)
            {
                IAmplitudeParameter refValue = DataDictionary["YRefValue"] as IAmplitudeParameter;
                if (refValue != null)
                {
                    DependencyResolver.Add(new RefValueDepInfo(refValue, autoScaling));
                }
                IRelativeAmplitudeParameter rawScale = DataDictionary["YScalePerDiv"] as IRelativeAmplitudeParameter;
                if (rawScale != null)
                {
                    DependencyResolver.Add(new ScaleDivDepInfo(rawScale, autoScaling));
                }
            }
            DependencyResolver.Add(new AutoScalingDepInfo(DataDictionary));

            //add dependency on ref level offset
            if (m_refLevelOffset != null)
            {
                DependencyResolver.Add(new RefLevelOffsetDepInfo(DataDictionary));
                DependencyResolver.Add(new RefLevelOffsetStateDepInfo(DataDictionary));
            }

            // Add dependency info to determine spur step size of RF atten.
            DependencyResolver.Add(new SpurAttenStepSizeDepInfo(
                DataDictionary, DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency"),
                DataDictionary.SafeGetIfExists<IFrequencyParameter>("Span"), DataDictionary.SafeGet<IBooleanParameter>("Internal Preamp"),
                typeof(CenterFreqParentOnlyDepInfo), typeof(SpanDepInfo), typeof(InternalPreampOnOffDepInfo)));            

			// Add dependency info to determine if intenal RF atten step size is available.
			DependencyResolver.Add(new AttenStepEnumDepInfo(DataDictionary));

			// Add dependency info to limit refumixer step size in spur test.
			DependencyResolver.Add(new SpurElecAttenOnDepInfo(
				DataDictionary, typeof(CenterFreqParentOnlyDepInfo), typeof(SpanDepInfo), typeof(InternalPreampOnOffDepInfo)));

			// Add dependency info to determine spur elec atten.
			DependencyResolver.Add(new ElecAttenDepInfo(DataDictionary));

            //Internal preamp
            DependencyResolver.Add(new InternalPreampOnOffDepInfo(DataDictionary));
            // The preamp on/off info is registered before the preamp band info.
            DependencyResolver.Add(new InternalPreampBandDepInfo(DataDictionary));

            //Reference oscillator
			DependencyResolver.Add(new RefOscDepInfo(DataDictionary));
			DependencyResolver.Add(new ExtFreqRefDepInfo(DataDictionary));

            // Add dependency to set ExtGainPreamp
            DependencyResolver.Add(new ExtGainPreampDepInfo(DataDictionary));

			// Add dependency info for mechanical atten.
			DependencyResolver.Add(new MAttenDepInfo(DataDictionary));

            //Add dependency on range mode dependency info
            DependencyResolver.Add(new RFInputPowerRangeDepInfo(DataDictionary, DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency")));

            //ExtGainDbDepInfo calc now relies on _mixerRange (which is really high band/low band mode)
            //being updated so that ACLR ExtGainDbDepInfo calc can set the ExtGainValue correctly
            //when in LB mode
            DependencyResolver.Add(new ExtGainDbDepInfo(DataDictionary));

            //add dependency info to adjust atten for min clipping if auto
            DependencyResolver.Add(new SpurPreAdjustForMinClipDepInfo(DataDictionary));

            //add dependency info to adjust total atten
            DependencyResolver.Add(new SpurTotalAttenDepInfo(DataDictionary));           
            
            //add dependency to substitute elec atten value of 0 dB
            DependencyResolver.Add(new ElecAttenSubstituteDepInfo(m_elecAtten, DataDictionary.SafeGet<IDoubleParameter>("AutoCalcElecAttenValue")));

            //add dependency to substitute mech atten value of 0 dB
            DependencyResolver.Add(new MechAttenSubstituteDepInfo(m_mechAtten, DataDictionary.SafeGet<IDoubleParameter>("AutoCalcMechAttenValue")));
            
            //add dependency for setting rfinput power range to high when module unavailable in current app mode
            DependencyResolver.Add(new RFInputPowerRangeSubstituteDepInfo(DataDictionary));

            DependencyResolver.Add(new SpurRFInputAutoRangeDepInfo(DataDictionary));

            // Add dependency info to determine spur elec bypass.
			DependencyResolver.Add(new SpurElecAttBypassDepInfo(
				DataDictionary, typeof(CenterFreqParentOnlyDepInfo), typeof(SpanDepInfo), typeof(SpurElecAttenOnDepInfo)));

            // Add standard attenutor abort and restart dependency infos, this is
            // required for the attenaton to get correctly updated whenever setting
            // is changed
            AttenParamFactory.AddAttenAbortAndRestartDepInfos(DataDictionary, DependencyResolver, this, true);

            //dependency info for microwave path state for spur measurement
            //must be added here in function AddDependencyInfos, not repeated in the constructor

            //make note that in order to calculate the MPS state, we need to know if the center frequency is zero
            //this would be the case in the IQ Analyzer measurement (or the calibration), but in the instrument
            //everything else will be set up to sweep spans, or the single frequency.
            IFrequencyParameter dummyFreq = new FrequencyParameter();
            // A fixed 0 Hz frequency is the reference both band checks below compare the center
            // frequency against. The same instance is shared by IsBandZeroDepInfo and
            // IsHyraxBandDepInfo.
            dummyFreq.Value = 0.0;
            DependencyResolver.Add(new IsBandZeroDepInfo(DataDictionary, dummyFreq, typeof(CenterFreqParentOnlyDepInfo)));

            // Dependency info to determine if the center frequency has changed such as to be in a different
            // band for the microwave path state
            DependencyResolver.Add(new IsHyraxBandDepInfo(DataDictionary, dummyFreq, typeof(CenterFreqParentOnlyDepInfo), typeof(RFInputPortDepInfo)));

            // Dependency info subroutines for low band switch bypass, high band gain, and low band preselector bypass
            MicrowavePathStateUtility.AddMACSpecificDepInfos(DependencyResolver, this, null, true, true, new LowBandSwitchBypassSpurDepInfo(DataDictionary));

            // dependency info for gate method and state on overall measurement for spur test			
            DependencyResolver.Add(new GateStateDepInfo(DataDictionary));
            DependencyResolver.Add(new GateViewDepInfo(DataDictionary));
            // The cast yields null if the gate view sweep points entry is not an IIntParameter.
            // That null is then passed on.
            DependencyResolver.Add(new GateViewSweepTimeDepInfo(DataDictionary, DataDictionary.SafeGet(SpuriousEmissionNameStrings.GateViewSweepPoints) as IIntParameter));
            DependencyResolver.Add(new GateViewStartTimeDepInfo(DataDictionary));

            // Add base class gate dependency info. This is added independent of the gate state, so that
            // the restore will still maintain any changes made to the variables.
            AddGateDependencyInfo();
            // These gate infos follow the base gate set, so delay, length and source are already
            // registered when they are added.
            DependencyResolver.Add(new SOAppsGateControlDepInfo(DataDictionary));
            DependencyResolver.Add(new GatePolarityDepInfo(DataDictionary));
            DependencyResolver.Add(new GateLevelDepInfo(DataDictionary));
            DependencyResolver.Add(new GateMethodDepInfo(DataDictionary));

            // Spur test specific gate dependency infos
            DependencyResolver.Add(new SpurGateMinFastDepInfo(DataDictionary));
            DependencyResolver.Add(new SpurGateHoldoffDepInfo(DataDictionary));
            DependencyResolver.Add(new GateHoldoffAutoDepInfo(DataDictionary));
            DependencyResolver.Add(new GateDelayCompensationDepInfo(DataDictionary));
            DependencyResolver.Add(new SpurGateReferenceDepInfo(DataDictionary));
            DependencyResolver.Add(new SpurCompensatedGateDelayDepInfo(DataDictionary));
            // This info takes the measurement itself rather than the data dictionary.
            DependencyResolver.Add(new SpurCompensatedGateLengthDepInfo(this));            

            //dependencies for average mode types
            DependencyResolver.Add(new SpurAverageModeDepInfo(_averageMode, DataDictionary.SafeGet<IEnumParameter>(SpuriousEmissionNameStrings.MeasType)));
            // Average mode and measurement type infos share the same two parameters, passed in
            // opposite roles, so each reacts to the other.
            DependencyResolver.Add(new SpurMeasTypeDepInfo(DataDictionary.SafeGet<IEnumParameter>(SpuriousEmissionNameStrings.MeasType), _averageMode));
            
            //Dependency of Selected Spur
            DependencyResolver.Add(new SelectedSpurDepInfo(DataDictionary, this));

            //Dependency info to set arraysteps to minimum on fast spur measurements
            DependencyResolver.Add(new FastSpurMeasDepInfo(DataDictionary));
            DependencyResolver.Add(new SpurReportModeDepInfo(DataDictionary));

            //Average state is maintained at spur base level and the spur test objects are made aware of it in the reset method of this class 
            DependencyResolver.Add(new SpurAverageStateDepInfo(_averageState));

            //Pure superior for spur average number
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "Average Number", false));

            //Pure superior for Sweep Type: auto/FFT is superior to manual        
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, SpuriousEmissionNameStrings.SweepTypeAuto, false));			

            //Sweep Time rules
            DependencyResolver.Add(new SpurSweepTimeRulesDepInfo(m_autoSweepTimeRules));

            //Spur Optimization Dependencies
            //Range State
            DependencyResolver.Add(new SpurRangeStateListDepInfo(m_rangeStateList, m_rangeStateArray));
            // The range state list info above already holds the same array passed here.
            DependencyResolver.Add(new SpurRangeStateArrayDepInfo(m_rangeStateArray));

            //RBW Mode List
            DependencyResolver.Add(new SpurRangeRbwModeListDepInfo(DataDictionary));
            //VBW Mode List
            DependencyResolver.Add(new SpurRangeVbwModeListDepInfo(DataDictionary));

            //Range Filter
            ArrayList names = new ArrayList();
            names.Clear();
            // Each name must match the one built for SpurRangeFilterTypeDepInfo in the per-range
            // loop further down, "RangeFilterTypeDepInfo_" plus the range index.
            for (int i = 0; i < SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges; i++)
                names.Add(String.Format("RangeFilterTypeDepInfo_{0}", i.ToString()));

            // The array handed over has exactly c_NumberOfRanges names, one per range.
            DependencyResolver.Add(new SpurRangeFilterTypeListDepInfo(
                m_rangeFilterTypeList, m_rangeFilterTypeArray, (string[])names.ToArray(typeof(string))));

            //Range start and Stop
            DependencyResolver.Add(new SpurRangeStartLimitDepInfo(DataDictionary));
            DependencyResolver.Add(new SpurRangeStopLimitDepInfo(DataDictionary));
            DependencyResolver.Add(new SpurRangeLimitModeArrayDepInfo(DataDictionary));
            DependencyResolver.Add(new SpurRangeLimitModeListDepInfo(DataDictionary));

            //Range attenuation
            IRelativeAmplitudeParameterArray attenuationArray
                = DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>(SpuriousEmissionNameStrings.RangeAttenuationArray);
            
            // The attenuation mode and RF power range mode arrays are used three times: by the
            // array infos, by the mode-list infos and, per index, in the range loop. The same
            // instances must reach all three.
            IBooleanParameterArray attenuationModeArray
                = DataDictionary.SafeGet<IBooleanParameterArray>(SpuriousEmissionNameStrings.RangeAttenuationModeArray);

            IAmplitudeParameterArray rfPowerRangeArray
                = DataDictionary.SafeGet<IAmplitudeParameterArray>(SpuriousEmissionNameStrings.RangeRfPowerRangeArray);

            IBooleanParameterArray rfPowerRangeModeArray
                = DataDictionary.SafeGet<IBooleanParameterArray>(SpuriousEmissionNameStrings.RangeRfPowerRangeModeArray);

            // Each range array info is paired with its mode array, so the auto or manual state of
            // a range governs its value.
            DependencyResolver.Add(new SpurRangeAttenuationArrayDepInfo(attenuationArray, attenuationModeArray));
            DependencyResolver.Add(new SpurRangeRfPowerRangeArrayDepInfo(rfPowerRangeArray, rfPowerRangeModeArray));
            
            // The same list feeds both mode-list dependency infos below, so each of them gets
            // every attenuation and RF power range mode name. With 3 ranges the order is Atten_0,
            // RfPower_0, Atten_1, RfPower_1, Atten_2, RfPower_2, six names in all.
            names.Clear();
            for (int i = 0; i < SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges; i++)
            {
                // These strings must match the names given to SpurRangeAttenuationModeDepInfo and
                // SpurRangeRfPowerRangeModeDepInfo in the per-range loop. If one side is renamed,
                // the list no longer refers to the per-range infos.
                names.Add(String.Format("RangeAttenuationModeDepInfo_{0}", i.ToString()));
                names.Add(String.Format("RangeRfPowerRangeModeDepInfo_{0}", i.ToString()));
            }
            
            IListParameter attenuationModeList
                = DataDictionary.SafeGet<IListParameter>(SpuriousEmissionNameStrings.RangeAttenuationModeList);

            IListParameter rfPowerRangeModeList
                = DataDictionary.SafeGet<IListParameter>(SpuriousEmissionNameStrings.RangeRfPowerRangeModeList);

            // The names array is copied here by ToArray, so later Clear calls on the list do not
            // change what this dependency info holds.
            DependencyResolver.Add(new SpurRangeAttenuationModeListDepInfo(attenuationModeList, 
                attenuationModeArray, (string[])names.ToArray(typeof(string))));

            DependencyResolver.Add(new SpurRangeRfPowerRangeModeListDepInfo(rfPowerRangeModeList,
                rfPowerRangeModeArray, (string[])names.ToArray(typeof(string))));

            //Range Detector1 Type
            names.Clear();
            // Each name must match the one built for SpurRangeDetector1DepInfo in the per-range
            // loop, "RangeDetector1DepInfo_" plus the range index.
            for (int i = 0; i < SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges; i++)
                names.Add(String.Format("RangeDetector1DepInfo_{0}", i.ToString()));

            DependencyResolver.Add(new SpurRangeDetector1ListDepInfo(
                m_rangeDetector1List, m_rangeDetector1Array, (string[])names.ToArray(typeof(string))));

            //Range Detector2 Type
            DependencyResolver.Add(new SpurRangeDetector2ArrayDepInfo(m_rangeDetector2Array));
            DependencyResolver.Add(new SpurRangeDetector2ListDepInfo(m_rangeDetector2List, m_rangeDetector2Array));
            
            //Range Sweep Time
            DependencyResolver.Add(new SpurRangeSweepTimeAutoListDepInfo(DataDictionary));

            //Range Points
            DependencyResolver.Add(new SpurRangePointsListDepInfo(DataDictionary));
            DependencyResolver.Add(new SpurRangePointsAutoListDepInfo(DataDictionary));

            //if depinfo added from any child will cause abort/restart
            //add to list in this order: 1.gendepinfo 2.param(indirect row) 3.rangearray(direct row) 4.param(child row) 5.rangearray(child row)

            DependencyResolver.Add(new SpurRangeIfGainAutoListDepInfo(DataDictionary));
            DependencyResolver.Add(new SpurRangeIfGainStateListDepInfo(DataDictionary));

            // Each pass indexes the filter, attenuation mode, RF power range mode and detector
            // arrays by i. Those arrays must hold at least c_NumberOfRanges entries.
            for (int i = 0; i < SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges; i++)
            {
                
                //Range Start Frequency
                if (m_measMode == MeasMode.Spectrum)
                {
                    // Per-range UI frequency infos, like the top-level ones, are added only in
                    // Spectrum mode.
                    DependencyResolver.Add(new SpurRangeStartFrequencyUiDepInfo(i, DataDictionary));
                    DependencyResolver.Add(new SpurRangeStopFrequencyUiDepInfo(i, DataDictionary));
                    DependencyResolver.Add(new SpurRangeCenterFrequencyUiDepInfo(i, DataDictionary));
                }
                // Start, stop and center are added for every range in that order, before span and
                // the bandwidth infos of the same range.
                DependencyResolver.Add(new SpurRangeStartFrequencyDepInfo(i, DataDictionary));
                DependencyResolver.Add(new SpurRangeStopFrequencyDepInfo(i, DataDictionary));
                DependencyResolver.Add(new SpurRangeCenterFrequencyDepInfo(i, DataDictionary));

                //Range Span
                DependencyResolver.Add(new SpurRangeSpanDepInfo(i, DataDictionary));
                
                //Range RBW
                DependencyResolver.Add(new SpurRangeResolutionBandwidthDepInfo(i, DataDictionary));
                DependencyResolver.Add(new SpurRangeResolutionBandwidthModeDepInfo(i, DataDictionary));

                //Range VBW
                DependencyResolver.Add(new SpurRangeVideoBandwidthDepInfo(i, DataDictionary));
                DependencyResolver.Add(new SpurRangeVideoBandwidthModeDepInfo(i, DataDictionary));

                //Range VBW/RBW Ratio
                DependencyResolver.Add(new SpurRangeVbwRbwRatioDepInfo(i, DataDictionary));
                
                //Range Filter                
                DependencyResolver.Add(new SpurRangeFilterTypeDepInfo(
                    String.Format("RangeFilterTypeDepInfo_{0}", i.ToString()), m_rangeFilterTypeArray[i]));

                //Range Attenuation
                DependencyResolver.Add(new SpurRangeAttenuationModeDepInfo(
                    String.Format("RangeAttenuationModeDepInfo_{0}", i.ToString()), attenuationModeArray[i]));
                // The name passed here must match the entry built for the RF power range mode
                // list, "RangeRfPowerRangeModeDepInfo_" plus the range index.
                DependencyResolver.Add(new SpurRangeRfPowerRangeModeDepInfo(
                    String.Format("RangeRfPowerRangeModeDepInfo_{0}", i.ToString()), rfPowerRangeModeArray[i]));
                DependencyResolver.Add(new SpurRangeDetector1DepInfo(
                    String.Format("RangeDetector1DepInfo_{0}", i.ToString()), m_rangeDetector1Array[i]));
                //Range Sweep Time
                DependencyResolver.Add(new SpurRangeSweepTimeAutoDepInfo(i, DataDictionary));
                // Sweep time auto is registered before sweep time for each range.
                DependencyResolver.Add(new SpurRangeSweepTimeDepInfo(i, DataDictionary, this));

                //Range Point
                DependencyResolver.Add(new SpurRangePointsDepInfo(i, DataDictionary));
                DependencyResolver.Add(new SpurRangePointsAutoDepInfo(i, DataDictionary));

                //Range IF Gain
                DependencyResolver.Add(new SpurRangeIfGainAutoDepInfo(i, DataDictionary));
                DependencyResolver.Add(new SpurRangeIfGainStateDepInfo(i, DataDictionary));
            }

            // let child measurements modify this list
            AddModeSpecificDepInfos();
            
            // Depinfos used to abort&restart the measurement on setting changes
            // which need to recalculate cal gain, unref or local comp cal, via
            // loghier signal "Cal Change"
            List<String> abortandrestartDepInfos = new List<string>();
            // The list is filled here first, and the image protect names are appended only when
            // software preselection is supported. Every addition must happen before the snapshot
            // below.
            BuildAbortAndRestartSuperiors(abortandrestartDepInfos);

            if (BriroDor.Measurements.AmplitudeCorrectionUtilities.IsAmplitudeCorrectionEnabled(MeasConfig))
            {
                // Amplitude correction infos are added only when the measurement configuration
                // enables amplitude correction.
                AmplitudeCorrectionUtilities.AddDepInfos(this as IMeasurement, DependencyResolver);
            }

            // need MPAdapter when Line Corr or Flatness On, DUT noise source is available, or presel unavailable
            if (m_measMode == MeasMode.Spectrum || m_measMode == MeasMode.CDMA1XEVDO)     // can't use it in freqscan
            {
                // The MP adapter infos are added only in Spectrum and CDMA1XEVDO modes, never in
                // other modes.
                AmplitudeCorrectionUtilities.AddMPAdapterDepInfos(this as IMeasurement, DependencyResolver);
            }
            
            // for Image Protect control
            if (MeasConfig.Support_SW_Preselection)
            {
                DependencyResolver.Add(new ImageProtectStateDepInfo(DataDictionary));
                DependencyResolver.Add(new ImageProtectDepInfo(DataDictionary, this as IMeasurement));
                // The type names identify the dependency infos whose firing aborts and restarts
                // the measurement. They must equal the Name of the types just added.
                abortandrestartDepInfos.Add(typeof(ImageProtectStateDepInfo).Name);
                abortandrestartDepInfos.Add(typeof(ImageProtectDepInfo).Name);
            }
            
            // This must run before the general abort and restart info is created. ToArray takes a
            // snapshot at construction, so names added to abortandrestartDepInfos after that line
            // are never seen by it.
            AdjustDependencyInfosForChildMeas(abortandrestartDepInfos); // make child update if any depinfo in abortandrestartDepInfos is being chld
            DependencyResolver.Add(new GeneralAbortAndRestartDepInfo(
                this as IMeasurement, abortandrestartDepInfos.ToArray())); // abort&restart if any depinfo in abortandrestartDepInfos is being called

            // added for graphical gate for spur
            DependencyResolver.Add(new ScpiViewSwitchDepInfo(DataDictionary.SafeGet<IParameter>(SpuriousEmissionNameStrings.ViewSelection), "ScpiViewSwitchDepInfo"));
            // Both ResultMetrics and RangeTable map to the same "Graph+Metrics" view name. Only
            // AllRanges selects a different one.
            Dictionary<Enum, string> viewNameTable = new Dictionary<Enum, string>();
            viewNameTable.Add(ViewSelection.ResultMetrics, "Graph+Metrics");
            viewNameTable.Add(ViewSelection.RangeTable, "Graph+Metrics");
            viewNameTable.Add(ViewSelection.AllRanges, "All Ranges");
            // The superiors are given by name, the SCPI view switch string and the GateViewDepInfo
            // type name, so a renamed type or string breaks the link silently.
            DependencyResolver.Add(new WpfGateViewSwitchDepInfo(
                DataDictionary, new string[]{"ScpiViewSwitchDepInfo", 
                                    typeof(GateViewDepInfo).Name})
            {Measinfo = MeasurementInfo, GateViewName = "Gate", ViewSwitchDataKey = SpuriousEmissionNameStrings.ViewSelection, ViewNameTable = viewNameTable});

            // BandLimitExtensionDepInfo is created when the extUi is on. We need ChannelPowerMTTestsDepInfo and
            // ChannelPowerMTTestsAbortRestraitDepInfo (in theory) and for zigbee, only uses starto/stopo for 
            // spectrum, no need to add spur specified depinfo.
            DependencyResolver.Add(new BandLimitExtensionDepInfo(DataDictionary));
        }

        /// <summary>
        /// Adds the standard set of gate dependency infos required for this measurement.
        /// </summary>
        protected virtual void AddGateDependencyInfo()
        {
            // Delay must come first since source may effect delay
            DependencyResolver.Add(new GateDelayDepInfo(DataDictionary));
            // Length and source follow delay, in line with the rule above that delay comes first.
            DependencyResolver.Add(new GateLengthDepInfo(DataDictionary));
            DependencyResolver.Add(new GateSourceDepInfo(DataDictionary));
        }

        /// <summary>
        /// Allows derived classes to add their own dependancy infos
        /// </summary>
        protected virtual void AddModeSpecificDepInfos()
        {
        }


    }
}
