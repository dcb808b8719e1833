/*
 * Works out which receiver settings the user may edit, and what message each locked one shows. It
 * reads three stop flags (IsScanStopped, IsFMStopped, IsRemeasStopped), the number of ranges
 * switched on and the scan sequence. ScanStoppedDepInfo passes the IsScanStopped parameter and
 * three superior dependency types to its base and keeps the dictionary. Both FirstChange and
 * Adjust call the static GrayoutKeys, so both hooks give the same result. GrayoutKeys fetches each
 * affected parameter by name, derives four flags, then goes section by section writing Enabled and
 * DisabledErrorMessage, and changes no setting value. IsPreampPresent checks the platform database
 * to decide whether the per-range preamp controls can be enabled.
 */
using System;
using System.Collections;

using Keysight.SA.Data;
using Keysight.SA.InstConfInterfaces;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using BriroDor.Vsa.LTE.UI.ObjectModel;
using BriroDor.Types;
using Common.DR;
using Agilent.Physics;


namespace BriroDor.Measurements.FrequencyScan
{
	/// <summary>
	/// Dependency handler keyed on the IsScanStopped boolean; its only state is the dictionary kept
	/// in _data, which both overrides hand to GrayoutKeys unchanged.
	/// </summary>
	public class ScanStoppedDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Static array shared by every instance and passed to the base constructor alongside the
        /// IsScanStopped parameter.
        /// </summary>
        static System.Type[] m_superiors = {typeof(ScanContinuousDepInfo), typeof(FMStoppedDepInfo), typeof(RemeasStoppedDepInfo)};

        /// <summary>
        /// The IsScanStopped parameter is fetched here and handed to the base, so this handler is
        /// tied to that one flag even though GrayoutKeys also reads the FM and remeasure flags.
        /// </summary>
        public ScanStoppedDepInfo(IDataDictionary dict) : base(dict.SafeGet<IBooleanParameter>(NameStrings.IsScanStopped), m_superiors)
        {
            // Kept so FirstChange and Adjust can rerun GrayoutKeys on the same dictionary.
            _data = dict;
        }

        /// <summary>
        /// Runs the full enable/disable pass; identical to Adjust, so a first change and later
        /// adjustments give the same control states for the same dictionary contents.
        /// </summary>
        public override void FirstChange()
        {
            GrayoutKeys(_data);
        }

        /// <summary>
        /// Recomputes every control's state from scratch rather than only what changed, so the
        /// result depends on current dictionary values and not on earlier calls.
        /// </summary>
        public override void Adjust()
        {    
            GrayoutKeys(_data);
        }

        /// <summary>
        /// Static so any caller can run the same pass on a dictionary. Every lookup is by name and
        /// only rangeInput is checked for null; range arrays are indexed 0 to 9 and the category,
        /// detector and trace arrays 0 to 2, so each must hold at least that many entries.
        /// </summary>
        public static void GrayoutKeys(IDataDictionary dict)
        {
            // Fixed count walked by the range loops below; it does not follow rangeNumStateOn, so
            // ranges that are switched off are enabled or disabled along with the active ones.
            const int numOfRanges = 10;

            // Every "EMIReceiver.*" message below comes from this resource manager; the shared
            // cannot-disable, not-supported and preselector texts come from
            // ApplicationResourceHelper instead.
            ISAResourceManagerFactory resManagerFactory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            ISAResourceManager resManager = resManagerFactory.GetResourceManager("EMIReceiver");

            // Main frequency controls; the first block below switches them as a group.
            IFrequencyParameter startFreq = dict.SafeGet<IFrequencyParameter>("Start Frequency");
            IFrequencyParameter stopFreq = dict.SafeGet<IFrequencyParameter>("Stop Frequency");
            IFrequencyParameter mfMidSpan = dict.SafeGet<IFrequencyParameter>(NameStrings.MidSpanFrequency);
            IFrequencyParameter mfSpan = dict.SafeGet<IFrequencyParameter>("Span");
            IBooleanParameter startFreqState = dict.SafeGet<IBooleanParameter>(NameStrings.StartFrequencyState);
            IBooleanParameter stopFreqState = dict.SafeGet<IBooleanParameter>(NameStrings.StopFrequencyState);

            // Run-wide settings editable only once every measurement has stopped; finalAutoRange
            // and finalAutoPreamp follow the narrower FM/remeasure rule instead.
            IEnumParameter scanType = dict.SafeGet<IEnumParameter>(NameStrings.ScanType);
            IEnumParameter stepTimeCtrl = dict.SafeGet<IEnumParameter>(NameStrings.StepTimeControl);
            IEnumParameter scanSeq = dict.SafeGet<IEnumParameter>(NameStrings.ScanSequence);
            IEnumParameter remeasureType = dict.SafeGet<IEnumParameter>(NameStrings.RemeasureType);
            IIntParameter numberOfScans = dict.SafeGet<IIntParameter>(NameStrings.NumberOfScans);
            IBooleanParameter finalAutoRange = dict.SafeGet<IBooleanParameter>(NameStrings.FinalMeasAutoRange);
            IBooleanParameter finalAutoPreamp = dict.SafeGet<IBooleanParameter>(NameStrings.FinalMeasAutoPreamp);
            // Count of ranges switched on; compared with 1 and with values above 1 to tell
            // single-range from multi-range scanning.
            IIntParameter rangeNumStateOn = dict.SafeGet<IIntParameter>(NameStrings.RangeNumberStateOn);
            // The three stop flags drive everything below; a false Value means that measurement is
            // still running.
            var isScanningStopped = dict.SafeGet<IBooleanParameter>(NameStrings.IsScanStopped);
            IBooleanParameter isFMStopped = dict.SafeGet<IBooleanParameter>(NameStrings.IsFMStopped);
            IBooleanParameter isRemeasStopped = dict.SafeGet<IBooleanParameter>(NameStrings.IsRemeasStopped);
            
            // Per-range parameter arrays, each indexed by range number 0 to numOfRanges - 1.
            IBooleanParameterArray rangeState = dict.SafeGet<IBooleanParameterArray>(NameStrings.RangeState);
            IFrequencyParameterArray rangeStartFreq = dict.SafeGet<IFrequencyParameterArray>(NameStrings.RangeStartFreq);
            IFrequencyParameterArray rangeStopFreq = dict.SafeGet<IFrequencyParameterArray>(NameStrings.RangeStopFreq);
            IFrequencyParameterArray rangeRBW = dict.SafeGet<IFrequencyParameterArray>(NameStrings.RangeRBW);
            IBooleanParameterArray rangeRBWMode = dict.SafeGet<IBooleanParameterArray>(NameStrings.RangeRBWMode);
            IFrequencyParameterArray rangeStep = dict.SafeGet<IFrequencyParameterArray>(NameStrings.RangeStep);
            IBooleanParameterArray rangeStepMode = dict.SafeGet<IBooleanParameterArray>(NameStrings.RangeStepMode);
            ITimeParameterArray rangeDwell = dict.SafeGet<ITimeParameterArray>(NameStrings.RangeMeasTime);
            IBooleanParameterArray rangeDwellMode = dict.SafeGet<IBooleanParameterArray>(NameStrings.RangeMeasTimeMode);
            IIntParameterArray rangePoints = dict.SafeGet<IIntParameterArray>(NameStrings.RangeScanPoints);
            IBooleanParameterArray rangePointsMode = dict.SafeGet<IBooleanParameterArray>(NameStrings.RangeScanPointsMode);
            ITimeParameterArray rangeScanTime = dict.SafeGet<ITimeParameterArray>(NameStrings.RangeScanTime);
            IBooleanParameterArray rangeScanTimeMode = dict.SafeGet<IBooleanParameterArray>(NameStrings.RangeScanTimeMode);
            IRelativeAmplitudeParameterArray rangeAtten = dict.SafeGet<IRelativeAmplitudeParameterArray>(NameStrings.RangeAtten);
            IEnumParameterArray rangeAutoStepMode = dict.SafeGet<IEnumParameterArray>(NameStrings.RangeAutoStepMode);
            IIntParameterArray rangePPRBW = dict.SafeGet<IIntParameterArray>(NameStrings.RangePPRBW);
            IDoubleParameterArray rangeLogPercent = dict.SafeGet<IDoubleParameterArray>(NameStrings.RangeLogPercent);
            IBooleanParameterArray rangePreampState = dict.SafeGet<IBooleanParameterArray>(NameStrings.RangeIntPreampState);
            IEnumParameterArray rangePreampBand = dict.SafeGet<IEnumParameterArray>(NameStrings.RangeIntPreampBand);
            // The only lookup checked for null below; when it is null the per-range input control
            // is skipped in every branch.
            IEnumParameterArray rangeInput = dict.SafeGet<IEnumParameterArray>(NameStrings.RangeInput);
            IBooleanParameterArray rangeAutoRange = dict.SafeGet<IBooleanParameterArray>(NameStrings.RangeAutorange);
            IBooleanParameterArray rangeAutoPreamp = dict.SafeGet<IBooleanParameterArray>(NameStrings.RangeAutoPreamp);

            // Category preset actions; they are enabled together when the range table is editable
            // and disabled together otherwise.
            ImmediateAction catA = dict.SafeGet<ImmediateAction>(NameStrings.CisprA);
            ImmediateAction catB = dict.SafeGet<ImmediateAction>(NameStrings.CisprB);
            ImmediateAction catC = dict.SafeGet<ImmediateAction>(NameStrings.CisprC);
            ImmediateAction catD = dict.SafeGet<ImmediateAction>(NameStrings.CisprD);
            ImmediateAction catCD = dict.SafeGet<ImmediateAction>(NameStrings.CisprCD);
            ImmediateAction catE = dict.SafeGet<ImmediateAction>(NameStrings.CisprE);

            ImmediateAction catMilStd1kHz = dict.SafeGet<ImmediateAction>(NameStrings.MILStd_1kHz);
            ImmediateAction catMilStd10kHz = dict.SafeGet<ImmediateAction>(NameStrings.MILStd_10kHz);
            ImmediateAction catMilStd150kHz = dict.SafeGet<ImmediateAction>(NameStrings.MILStd_150kHz);
            ImmediateAction catMilStd30MHz = dict.SafeGet<ImmediateAction>(NameStrings.MILStd_30MHz);
            ImmediateAction catMilStd1GHz = dict.SafeGet<ImmediateAction>(NameStrings.MILStd_1GHz);
            ImmediateAction catMilStdMore1GHz = dict.SafeGet<ImmediateAction>(NameStrings.MILStd_More1GHz);

            // Arrays of which only indexes 0 to 2 are used, governed only by the FM/remeasure
            // rule.
            IEnumParameterArray catDetector = dict.SafeGet<IEnumParameterArray>("MAMDetector");
            ITimeParameterArray catDwell = dict.SafeGet<ITimeParameterArray>("MAMDetDwell");
            IIntParameterArray catLimitForDelta = dict.SafeGet<IIntParameterArray>("MAM Limit For Delta");

            // LISN selection and its dependent options; which dependents are enabled depends on
            // the chosen LISNType.
            IEnumParameter lisnOptions = dict.SafeGet<IEnumParameter>("LISNType");
            IEnumParameter portOptions = dict.SafeGet<IEnumParameter>("UserPortLine");
            IEnumParameter earthOptions = dict.SafeGet<IEnumParameter>("LISNPEarth");
            IBooleanParameter hpFilterMode = dict.SafeGet<IBooleanParameter>("HighPassFilterMode");
            IBooleanParameter disableN = dict.SafeGet<IBooleanParameter>(NameStrings.FinalPhaseN);
            IBooleanParameter disableL1 = dict.SafeGet<IBooleanParameter>(NameStrings.FinalPhaseL1);
            IBooleanParameter disableL2 = dict.SafeGet<IBooleanParameter>(NameStrings.FinalPhaseL2);
            IBooleanParameter disableL3 = dict.SafeGet<IBooleanParameter>(NameStrings.FinalPhaseL3);
            IBooleanParameter disableGround = dict.SafeGet<IBooleanParameter>(NameStrings.FinalPEGRO);
            IBooleanParameter disableFloat = dict.SafeGet<IBooleanParameter>(NameStrings.FinalPEFLO);
            IBooleanParameter highPassFilterDisable = dict.SafeGet<IBooleanParameter>(NameStrings.FinalHighPassFilterMode);

            // Demodulation settings and signal list actions, all locked while any measurement
            // runs.
            IEnumParameter demodType = dict.SafeGet<IEnumParameter>("DemodType");
            IEnumParameter deemphasis = dict.SafeGet<IEnumParameter>("Deemphasis");
            ImmediateAction markDupSignal = dict.SafeGet<ImmediateAction>("Mark Duplicates Signal");
            ImmediateAction markDomainDupSignal = dict.SafeGet<ImmediateAction>("Emi Mark Upper Duplicates Signal");
            ImmediateAction markDomainDupSignal2 = dict.SafeGet<ImmediateAction>("Emi Mark Lower Duplicates Signal");
            ImmediateAction markAllSignal = dict.SafeGet<ImmediateAction>("Mark All Signals");
            ImmediateAction clearSigMark = dict.SafeGet<ImmediateAction>("Clear All Signals Mark");
            ImmediateAction deleteAllSignal = dict.SafeGet<ImmediateAction>("Delete All Signals");
            ImmediateAction deleteMarkedSignal = dict.SafeGet<ImmediateAction>("Delete Marked Signals");
            ImmediateAction deleteUnmarkedSignal = dict.SafeGet<ImmediateAction>("Delete Unmarked Signals");
            IEnumParameter sortSignals = dict.SafeGet<IEnumParameter>("Sort Signals");
            IEnumParameter sortToDetAmpermDet = dict.SafeGet<IEnumParameter>("Sort By Detector Amptd");
            IEnumParameter sortToDetDeltaDet = dict.SafeGet<IEnumParameter>("Sort By Detector Delta");
            IEnumParameter sortSignalsOrder = dict.SafeGet<IEnumParameter>("Sort Order");
            IBooleanParameter autoSortSig = dict.SafeGet<IBooleanParameter>("Auto Sort");

            // Detector and trace type arrays; only indexes 0 to 2 are touched below.
            IEnumParameterArray rangeDetector = dict.SafeGet<IEnumParameterArray>("Detector");
            IEnumParameterArray rangeTraceType = dict.SafeGet<IEnumParameterArray>("Trace Type");
            IBooleanParameter scanCont = dict.SafeGet<IBooleanParameter>(NameStrings.BargraphCont);

            // Input controls that are only updated on the MXE product family.
            IEnumParameter inputCoupling = dict.SafeGet<IEnumParameter>("Input Coupling");
            IEnumParameter rfInput = dict.SafeGet<IEnumParameter>("RF Signal Input");
            IEnumParameter rfInput1 = dict.SafeGet<IEnumParameter>("RF Input Port");
            IBooleanParameter preselCheckBox = dict.SafeGet<IBooleanParameter>("EMIPreselectorState");

            // Eight separate boolean parameters rather than an array; each is enabled unless the
            // FM or remeasure run is active.
            IBooleanParameter monitorPoint0 = dict.SafeGet<IBooleanParameter>("LISN Data 0");
            IBooleanParameter monitorPoint1 = dict.SafeGet<IBooleanParameter>("LISN Data 1");
            IBooleanParameter monitorPoint2 = dict.SafeGet<IBooleanParameter>("LISN Data 2");
            IBooleanParameter monitorPoint3 = dict.SafeGet<IBooleanParameter>("LISN Data 3");
            IBooleanParameter monitorPoint4 = dict.SafeGet<IBooleanParameter>("LISN Data 4");
            IBooleanParameter monitorPoint5 = dict.SafeGet<IBooleanParameter>("LISN Data 5");
            IBooleanParameter monitorPoint6 = dict.SafeGet<IBooleanParameter>("LISN Data 6");
            IBooleanParameter monitorPoint7 = dict.SafeGet<IBooleanParameter>("LISN Data 7");
            IBooleanParameter autoRangeWithAttenProt = dict.SafeGet<IBooleanParameter>(Names.AutoRangeAttenProtection);

            // Used as the Enabled value for controls that may still change during a scan. Example:
            // IsScanStopped false, rangeNumStateOn 1 and ScanOnly give true; the same with
            // rangeNumStateOn 2 gives false. The FM and remeasure flags play no part here.
            bool enaMultpRF = (isScanningStopped.Value==false && rangeNumStateOn.Value==1 && (ScanSequence)scanSeq.Value==ScanSequence.ScanOnly)? true : false; //Single range only for stopped
            // Same test with more than one range on; it only picks MultipleRangeScanning over
            // MeasurementRunning as the message. With rangeNumStateOn 0 both this and enaMultpRF
            // are false.
            bool dissMultiRF = (isScanningStopped.Value==false && rangeNumStateOn.Value>1 && (ScanSequence)scanSeq.Value==ScanSequence.ScanOnly)? true : false; //Multiple range only for stopped
            // True when any of the three measurements is still running; false only when all three
            // stop flags are true. Most controls below are enabled as !trustedFinalResult.
            bool trustedFinalResult = (isScanningStopped.Value==false || isFMStopped.Value==false || isRemeasStopped.Value==false)? true : false;
            // Like trustedFinalResult but ignoring the scan flag, so a running scan alone leaves
            // final-measurement, category detector and monitor controls editable. Example: scan
            // running with FM and remeasure stopped gives trustedFinalResult true and this false.
            bool dissistUnderMultiMeas = (isFMStopped.Value==false || isRemeasStopped.Value==false)? true : false;
            // Shown on LISN options locked while everything is stopped, where the cause is the
            // chosen LISN type rather than a running measurement.
            string cannotDissisofFinalResult = Application.ApplicationResourceHelper.GetMessage(Application.ResourceCatalog.files.Common.CommonResources.CannotDisableFinalMeasurement);

            // Everything stopped: the main frequency controls are always editable.
            if (trustedFinalResult==false)   //Measurements are stopped
            {
                // Chained assignment gives each pair, start with its state flag, stop with its
                // state flag, mid-span with span, one shared Enabled value.
                startFreq.Enabled = startFreqState.Enabled = true;
                stopFreq.Enabled = stopFreqState.Enabled = true;
                mfMidSpan.Enabled = mfSpan.Enabled = true;
            }
            else
            {
                // While something runs these stay editable only when enaMultpRF holds, whatever
                // the FM and remeasure flags are.
                startFreq.Enabled = startFreqState.Enabled = enaMultpRF;
                stopFreq.Enabled = stopFreqState.Enabled = enaMultpRF;
                mfMidSpan.Enabled = mfSpan.Enabled = enaMultpRF;
                // The message depends only on the sequence. enaMultpRF requires ScanOnly, so under
                // MultirangeOnly these controls are always locked while anything runs and report
                // multiple-range scanning.
                if ((ScanSequence)scanSeq.Value == ScanSequence.MultirangeOnly)
                {
                    startFreq.DisabledErrorMessage = stopFreq.DisabledErrorMessage = startFreqState.DisabledErrorMessage = stopFreqState.DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MultipleRangeScanning");
                    mfMidSpan.DisabledErrorMessage = mfSpan.DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MultipleRangeScanning");
                }
                else
                {
                    startFreq.DisabledErrorMessage = stopFreq.DisabledErrorMessage = startFreqState.DisabledErrorMessage = stopFreqState.DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");
                    mfMidSpan.DisabledErrorMessage = mfSpan.DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");               
                }
            }

            if (trustedFinalResult==false)
            {
                // The Dwell member of the step/time enum is greyed out in time-domain scans even
                // though the control itself is enabled; its message is set in every case.
                stepTimeCtrl.Enabled = true;
                stepTimeCtrl.Members[BriroDor.Types.StepTimeControl.Dwell].Enabled = ((ScanType)scanType.Value == ScanType.TimeDomain) ? false : true;
                stepTimeCtrl.GetEnumMemberInfo(BriroDor.Types.StepTimeControl.Dwell).DisabledErrorMessage = resManager.GetMessage("EMIReceiver.FunctionNotAvailableInTimeDomain");
            }
            else
            {
                // Same condition as enaMultpRF; true here enables the control.
                bool grayOut = (isScanningStopped.Value == false && rangeNumStateOn.Value == 1 && (ScanSequence)scanSeq.Value == ScanSequence.ScanOnly) ? true : false;
                stepTimeCtrl.Enabled = grayOut;
                // Unlike the frequency block, this message also requires more than one range on;
                // MultirangeOnly with a single range reports MeasurementRunning.
                if (rangeNumStateOn.Value > 1 && (ScanSequence)scanSeq.Value == ScanSequence.MultirangeOnly)
                    stepTimeCtrl.DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MultipleRangeScanning");
                else
                    stepTimeCtrl.DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");
            }

            // These lock whenever any measurement runs, including a single-range scan where the
            // frequency controls stay editable.
            scanType.Enabled = !trustedFinalResult;
            scanSeq.Enabled = !trustedFinalResult;
            remeasureType.Enabled = !trustedFinalResult;
            numberOfScans.Enabled = !trustedFinalResult;
            // Locked only by a running FM or remeasure run, so they remain editable while a scan
            // runs alone.
            finalAutoRange.Enabled = !dissistUnderMultiMeas;
            finalAutoPreamp.Enabled = !dissistUnderMultiMeas;
            // Messages are assigned unconditionally; the text is the same whether or not the
            // control ends up locked.
            scanType.DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");
            scanSeq.DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");
            remeasureType.DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");
            numberOfScans.DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");
            finalAutoRange.DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");
            finalAutoPreamp.DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");

            //lisn control
            if (trustedFinalResult==false)
            {
                // Port options are enabled for LISN50OhmPT, LISN50OhmFNPT and HPFilterPT, earth
                // options for the two LISN50 types only, high-pass filter mode for HPFilterPT
                // only. Any other type disables all three.
                lisnOptions.Enabled = true;
                portOptions.Enabled = (LISNType)lisnOptions.Value == LISNType.LISN50OhmPT || (LISNType)lisnOptions.Value == LISNType.LISN50OhmFNPT || (LISNType)lisnOptions.Value == LISNType.HPFilterPT;
                earthOptions.Enabled = (LISNType)lisnOptions.Value == LISNType.LISN50OhmPT || (LISNType)lisnOptions.Value == LISNType.LISN50OhmFNPT;
                hpFilterMode.Enabled = (LISNType)lisnOptions.Value == LISNType.HPFilterPT;

                // These can only be locked here because of the LISN type, so they get the
                // cannot-disable message rather than MeasurementRunning.
                portOptions.DisabledErrorMessage = earthOptions.DisabledErrorMessage = hpFilterMode.DisabledErrorMessage = cannotDissisofFinalResult;

                // N and L1 follow the three-type rule; L2, L3, ground and float follow the two
                // LISN50 types; the high-pass flag follows HPFilterPT. Example: HPFilterPT enables
                // N, L1 and the high-pass flag and locks the other four.
                disableN.Enabled = (LISNType)lisnOptions.Value == LISNType.LISN50OhmPT || (LISNType)lisnOptions.Value == LISNType.LISN50OhmFNPT || (LISNType)lisnOptions.Value == LISNType.HPFilterPT;
                disableL1.Enabled = (LISNType)lisnOptions.Value == LISNType.LISN50OhmPT || (LISNType)lisnOptions.Value == LISNType.LISN50OhmFNPT || (LISNType)lisnOptions.Value == LISNType.HPFilterPT;
                disableL2.Enabled = (LISNType)lisnOptions.Value == LISNType.LISN50OhmPT || (LISNType)lisnOptions.Value == LISNType.LISN50OhmFNPT;
                disableL3.Enabled = (LISNType)lisnOptions.Value == LISNType.LISN50OhmPT || (LISNType)lisnOptions.Value == LISNType.LISN50OhmFNPT;
                disableGround.Enabled = (LISNType)lisnOptions.Value == LISNType.LISN50OhmPT || (LISNType)lisnOptions.Value == LISNType.LISN50OhmFNPT;
                disableFloat.Enabled = (LISNType)lisnOptions.Value == LISNType.LISN50OhmPT || (LISNType)lisnOptions.Value == LISNType.LISN50OhmFNPT;
                highPassFilterDisable.Enabled = (LISNType)lisnOptions.Value == LISNType.HPFilterPT;

                disableN.DisabledErrorMessage = disableL1.DisabledErrorMessage = disableL2.DisabledErrorMessage = disableL3.DisabledErrorMessage = disableGround.DisabledErrorMessage
                = disableFloat.DisabledErrorMessage = highPassFilterDisable.DisabledErrorMessage = cannotDissisofFinalResult;
            }
            else
            {
                // Any measurement running: the LISN type and every dependent option are locked
                // regardless of the selected type.
                lisnOptions.Enabled = false;
                lisnOptions.DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");
                portOptions.Enabled = portOptions.Enabled = earthOptions.Enabled = hpFilterMode.Enabled = false;
                portOptions.DisabledErrorMessage = earthOptions.DisabledErrorMessage = hpFilterMode.DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");

                disableN.Enabled = disableL1.Enabled = disableL2.Enabled = disableL3.Enabled = disableGround.Enabled
                = disableFloat.Enabled = highPassFilterDisable.Enabled = false;

                disableN.DisabledErrorMessage = disableL1.DisabledErrorMessage = disableL2.DisabledErrorMessage = disableL3.DisabledErrorMessage = disableGround.DisabledErrorMessage
                = disableFloat.DisabledErrorMessage = highPassFilterDisable.DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");
            }
           
            // Range table has three cases. When all is stopped every range is enabled. A running
            // single-range ScanOnly scan (enaMultpRF) enables them by the same rules. Anything
            // else locks all of them, with the message chosen by dissMultiRF.
            if (trustedFinalResult==false)
            {
                for (int range = 0; range < numOfRanges; range++)
                {
                    rangeState[range].Enabled = true;
                    rangeStartFreq[range].Enabled = true;
                    rangeStopFreq[range].Enabled = true;
                    rangeRBW[range].Enabled = true;
                    rangeRBWMode[range].Enabled = true;
                    // In Points mode, step and dwell are editable while points and scan time are
                    // locked. Step is also locked in time domain, and dwell mode in stepped scans.
                    if ((BriroDor.Types.StepTimeControl)stepTimeCtrl.Value == BriroDor.Types.StepTimeControl.Points)
                    {
                        // Example: scanType Stepped with Points selected enables rangeStep and
                        // rangeDwell and locks rangeDwellMode with NoAutoScanMeasTimeInStepped.
                        // rangeLogPercent is then enabled further down.
                        rangeStep[range].Enabled = ((ScanType)scanType.Value == ScanType.TimeDomain) ? false : true;
                        rangeStepMode[range].Enabled = ((ScanType)scanType.Value == ScanType.TimeDomain) ? false : true;
                        // The time-domain message is set even in scans where step stays enabled.
                        rangeStep[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.FunctionNotAvailableInTimeDomain");
                        rangeStepMode[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.FunctionNotAvailableInTimeDomain");
                        rangeDwell[range].Enabled = true;
                        rangeDwellMode[range].Enabled = ((ScanType)scanType.Value == ScanType.Stepped) ? false : true;
                        rangeDwellMode[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.NoAutoScanMeasTimeInStepped");
                        // Points and scan time are locked in this mode whatever the scan type.
                        rangePoints[range].Enabled = false;
                        rangePointsMode[range].Enabled = false;
                        rangeScanTime[range].Enabled = false;
                        rangeScanTimeMode[range].Enabled = false;
                        // NoScanTimePoints is the reason shown for the four locked
                        // points/scan-time controls.
                        rangePoints[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.NoScanTimePoints");
                        rangePointsMode[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.NoScanTimePoints");
                        rangeScanTime[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.NoScanTimePoints");
                        rangeScanTimeMode[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.NoScanTimePoints");
                    }
                    else
                    {
                        // Any other step/time mode makes points and scan time editable and locks
                        // step and dwell. Points are still locked in time domain, and scan-time
                        // mode in stepped scans.
                        rangePoints[range].Enabled = ((ScanType)scanType.Value == ScanType.TimeDomain) ? false : true;
                        rangePointsMode[range].Enabled = ((ScanType)scanType.Value == ScanType.TimeDomain) ? false : true;
                        rangeScanTime[range].Enabled = true;
                        rangeScanTimeMode[range].Enabled = ((ScanType)scanType.Value == ScanType.Stepped) ? false : true;
                        rangePoints[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.FunctionNotAvailableInTimeDomain");
                        rangePointsMode[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.FunctionNotAvailableInTimeDomain");
                        rangeScanTimeMode[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.NoAutoScanMeasTimeInStepped");
                        rangeStep[range].Enabled = false;
                        rangeStepMode[range].Enabled = false;
                        rangeDwell[range].Enabled = false;
                        rangeDwellMode[range].Enabled = false;
                        // Step and dwell get NoStepDwell as the reason for being locked in this
                        // mode.
                        rangeStep[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.NoStepDwell");
                        rangeStepMode[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.NoStepDwell");
                        rangeDwell[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.NoStepDwell");
                        rangeDwellMode[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.NoStepDwell");
                    }
                    rangeAtten[range].Enabled = true;
                    rangeAutoStepMode[range].Enabled = true;
                    // Points-per-RBW is unavailable in time-domain scans and log percent is
                    // offered only in stepped scans, independent of the step/time mode.
                    rangePPRBW[range].Enabled = ((ScanType)scanType.Value == ScanType.TimeDomain) ? false : true;
                    rangePPRBW[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.FunctionNotAvailableInTimeDomain");
                    rangeLogPercent[range].Enabled = ((ScanType)scanType.Value == ScanType.Stepped) ? true : false;
                    rangeLogPercent[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.NoLogPercentInSweptScan");
                    // Preamp controls depend on the platform database, not on measurement state.
                    // IsPreampPresent is rerun for each range and control, twenty lookups per
                    // pass, all with the same answer for an unchanged dictionary.
                    rangePreampState[range].Enabled = IsPreampPresent(dict);
                    rangePreampBand[range].Enabled = IsPreampPresent(dict);
                    // The not-supported text is fetched with GetEnglishMessage, unlike the other
                    // messages in this method.
                    rangePreampState[range].DisabledErrorMessage = Application.ApplicationResourceHelper.GetEnglishMessage(Application.ResourceCatalog.files.Common.CommonResources.NotSupported);
                    rangePreampBand[range].DisabledErrorMessage = Application.ApplicationResourceHelper.GetEnglishMessage(Application.ResourceCatalog.files.Common.CommonResources.NotSupported);

                    // Skipped when the RF input lookup returned null.
                    if(rangeInput != null)
                        rangeInput[range].Enabled = true;
                }

                // Category presets are editable whenever the range table is.
                catA.Enabled= true;
                catB.Enabled = true;
                catC.Enabled =true;
                catD.Enabled =true;
                catCD.Enabled = true;
                catE.Enabled = true;
                catMilStd1kHz.Enabled = true;
                catMilStd10kHz.Enabled = true;
                catMilStd150kHz.Enabled = true;
                catMilStd30MHz.Enabled = true;
                catMilStd1GHz.Enabled = true;
                catMilStdMore1GHz.Enabled = true;

            }
            else if (enaMultpRF==true)
            {
                // A running single-range ScanOnly scan: range controls follow the same scan-type
                // and step/time rules as the stopped case, so the single range can still be
                // adjusted while it scans.
                for (int range = 0; range < numOfRanges; range++)
                {
                    rangeState[range].Enabled = true;
                    rangeStartFreq[range].Enabled = true;
                    rangeStopFreq[range].Enabled = true;
                    rangeRBW[range].Enabled = true;
                    rangeRBWMode[range].Enabled = true;
                    if ((BriroDor.Types.StepTimeControl)stepTimeCtrl.Value == BriroDor.Types.StepTimeControl.Points)
                    {
                        rangeStep[range].Enabled = ((ScanType)scanType.Value == ScanType.TimeDomain) ? false : true;
                        rangeStepMode[range].Enabled = ((ScanType)scanType.Value == ScanType.TimeDomain) ? false : true;
                        rangeDwell[range].Enabled = true;
                        rangeDwellMode[range].Enabled = ((ScanType)scanType.Value == ScanType.Stepped) ? false : true;
                        rangeDwellMode[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.NoAutoScanMeasTimeInStepped");
                        rangePoints[range].Enabled = false;
                        rangePointsMode[range].Enabled = false;
                        rangeScanTime[range].Enabled = false;
                        rangeScanTimeMode[range].Enabled = false;
                        rangePoints[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.NoScanTimePoints");
                        rangePointsMode[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.NoScanTimePoints");
                        rangeScanTime[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.NoScanTimePoints");
                        rangeScanTimeMode[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.NoScanTimePoints");
                    }
                    else
                    {
                        rangePoints[range].Enabled = ((ScanType)scanType.Value == ScanType.TimeDomain) ? false : true;
                        rangePointsMode[range].Enabled = ((ScanType)scanType.Value == ScanType.TimeDomain) ? false : true;
                        rangeScanTime[range].Enabled = true;
                        rangeScanTimeMode[range].Enabled = ((ScanType)scanType.Value == ScanType.Stepped) ? false : true;
                        rangeScanTimeMode[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.NoAutoScanMeasTimeInStepped");
                        rangeStep[range].Enabled = false;
                        rangeStepMode[range].Enabled = false;
                        rangeDwell[range].Enabled = false;
                        rangeDwellMode[range].Enabled = false;
                        rangeStep[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.NoStepDwell");
                        rangeStepMode[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.NoStepDwell");
                        rangeDwell[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.NoStepDwell");
                        rangeDwellMode[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.NoStepDwell");
                    }
                    rangeAtten[range].Enabled = true;
                    rangeAutoStepMode[range].Enabled = true;
                    rangePPRBW[range].Enabled = ((ScanType)scanType.Value == ScanType.TimeDomain) ? false : true;
                    rangePPRBW[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.FunctionNotAvailableInTimeDomain");
                    rangeLogPercent[range].Enabled = ((ScanType)scanType.Value == ScanType.Stepped) ? true : false;
                    rangeLogPercent[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.NoLogPercentInSweptScan");
                    rangePreampState[range].Enabled = IsPreampPresent(dict);
                    rangePreampBand[range].Enabled = IsPreampPresent(dict);
                    rangePreampState[range].DisabledErrorMessage = Application.ApplicationResourceHelper.GetEnglishMessage(Application.ResourceCatalog.files.Common.CommonResources.NotSupported);
                    rangePreampBand[range].DisabledErrorMessage = Application.ApplicationResourceHelper.GetEnglishMessage(Application.ResourceCatalog.files.Common.CommonResources.NotSupported);

                    if(rangeInput != null)
                        rangeInput[range].Enabled = true;
                }

                // The presets stay usable alongside the editable single range.
                catA.Enabled = true;
                catB.Enabled = true;
                catC.Enabled = true;
                catD.Enabled = true;
                catCD.Enabled = true;
                catE.Enabled = true;
                catMilStd1kHz.Enabled = true;
                catMilStd10kHz.Enabled = true;
                catMilStd150kHz.Enabled = true;
                catMilStd30MHz.Enabled = true;
                catMilStd1GHz.Enabled = true;
                catMilStdMore1GHz.Enabled = true;
            }
            else
            {
                // Something runs and enaMultpRF does not hold: every per-range control is locked,
                // ranges switched off included.
                for (int range = 0; range < numOfRanges; range++)
                {
                    rangeState[range].Enabled = false;
                    rangeStartFreq[range].Enabled = false;
                    rangeStopFreq[range].Enabled = false;
                    rangeRBW[range].Enabled = false;
                    rangeRBWMode[range].Enabled = false;                   
                    rangeStep[range].Enabled = false;
                    rangeStepMode[range].Enabled = false;
                    rangeDwell[range].Enabled = false;
                    rangeDwellMode[range].Enabled = false;
                    rangePoints[range].Enabled = false;
                    rangePointsMode[range].Enabled = false;
                    rangeScanTime[range].Enabled = false;
                    rangeScanTimeMode[range].Enabled = false;
                    rangeAtten[range].Enabled = false;
                    rangeAutoStepMode[range].Enabled = false;
                    rangePPRBW[range].Enabled = false;
                    rangeLogPercent[range].Enabled = false;
                    rangePreampState[range].Enabled = false;
                    rangePreampBand[range].Enabled = false;
                    if (rangeInput != null)
                        rangeInput[range].Enabled = false;

                    // Example: scan running with 3 ranges on and ScanOnly gives dissMultiRF true
                    // and MultipleRangeScanning. Scan stopped but FM running gives false and
                    // MeasurementRunning.
                    if (dissMultiRF == true)
                    {
                        rangeState[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MultipleRangeScanning");
                        rangeStartFreq[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MultipleRangeScanning");
                        rangeStopFreq[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MultipleRangeScanning");
                        rangeRBW[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MultipleRangeScanning");
                        rangeRBWMode[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MultipleRangeScanning");
                        rangeStep[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MultipleRangeScanning");
                        rangeStepMode[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MultipleRangeScanning");
                        rangeDwell[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MultipleRangeScanning");
                        rangeDwellMode[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MultipleRangeScanning");
                        rangePoints[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MultipleRangeScanning");
                        rangePointsMode[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MultipleRangeScanning");
                        rangeScanTime[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MultipleRangeScanning");
                        rangeScanTimeMode[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MultipleRangeScanning");
                        rangeAtten[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MultipleRangeScanning");
                        rangeAutoStepMode[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MultipleRangeScanning");
                        rangePPRBW[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MultipleRangeScanning");
                        rangeLogPercent[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MultipleRangeScanning");
                        rangePreampState[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MultipleRangeScanning");
                        rangePreampBand[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MultipleRangeScanning");
                        if (rangeInput != null)
                            rangeInput[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MultipleRangeScanning");
                    }
                    else
                    {
                        rangeState[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");
                        rangeStartFreq[range].DisabledErrorMessage =resManager.GetMessage("EMIReceiver.MeasurementRunning");
                        rangeStopFreq[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");
                        rangeRBW[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");
                        rangeRBWMode[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");
                        rangeStep[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");
                        rangeStepMode[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");
                        rangeDwell[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");
                        rangeDwellMode[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");
                        rangePoints[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");
                        rangePointsMode[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");
                        rangeScanTime[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");
                        rangeScanTimeMode[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");
                        rangeAtten[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");
                        rangeAutoStepMode[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");
                        rangePPRBW[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");
                        rangeLogPercent[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");
                        rangePreampState[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");
                        rangePreampBand[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");
                        if (rangeInput != null)
                            rangeInput[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");
                    }
                }

                // Category presets lock together with the range table and use the same message
                // choice.
                catA.Enabled = false;
                catB.Enabled = false;
                catC.Enabled = false;
                catD.Enabled = false;
                catCD.Enabled = false;
                catE.Enabled = false;
                catMilStd1kHz.Enabled = false;
                catMilStd10kHz.Enabled = false;
                catMilStd150kHz.Enabled = false;
                catMilStd30MHz.Enabled = false;
                catMilStd1GHz.Enabled = false;
                catMilStdMore1GHz.Enabled = false;

                if (dissMultiRF == true)
                {
                    catA.DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MultipleRangeScanning");
                    catB.DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MultipleRangeScanning");
                    catC.DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MultipleRangeScanning");
                    catD.DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MultipleRangeScanning");
                    catCD.DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MultipleRangeScanning");
                    catE.DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MultipleRangeScanning");
                    catMilStd1kHz.DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MultipleRangeScanning");
                    catMilStd10kHz.DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MultipleRangeScanning");
                    catMilStd150kHz.DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MultipleRangeScanning");
                    catMilStd30MHz.DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MultipleRangeScanning");
                    catMilStd1GHz.DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MultipleRangeScanning");
                    catMilStdMore1GHz.DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MultipleRangeScanning");
                }
                else
                {
                    catA.DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");
                    catB.DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");
                    catC.DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");
                    catD.DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");
                    catCD.DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");
                    catE.DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");
                    catMilStd1kHz.DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");
                    catMilStd10kHz.DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");
                    catMilStd150kHz.DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");
                    catMilStd30MHz.DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");
                    catMilStd1GHz.DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");
                    catMilStdMore1GHz.DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");
                }
            }

            // Per-range auto range and auto preamp lock whenever anything runs. Unlike most range
            // controls they stay locked during a single-range scan.
            for (int range = 0; range < numOfRanges; range++)
            {
                rangeAutoRange[range].Enabled = !trustedFinalResult;
                rangeAutoPreamp[range].Enabled = !trustedFinalResult;
                rangeAutoRange[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");
                rangeAutoPreamp[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");
            }


            // Only three entries; these lock only for a running FM or remeasure run, so a scan on
            // its own leaves them editable.
            for (int range = 0; range < 3; range++)
            {
                catDetector[range].Enabled = !dissistUnderMultiMeas;
                catDwell[range].Enabled = !dissistUnderMultiMeas;
                catLimitForDelta[range].Enabled = !dissistUnderMultiMeas;
                catDetector[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");
                catDwell[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");
                catLimitForDelta[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");
            }

            // Demodulation settings lock whenever any measurement runs.
            demodType.Enabled = !trustedFinalResult;
            deemphasis.Enabled = !trustedFinalResult;
            demodType.DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");
            deemphasis.DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");

            //suspected signal controls
            markDupSignal.Enabled = !trustedFinalResult;
            // These and the mark-duplicates action above allow marking, deleting and sorting the
            // signal list only while every measurement is stopped.
            markDomainDupSignal.Enabled = !trustedFinalResult;
            markDomainDupSignal2.Enabled = !trustedFinalResult;
            markAllSignal.Enabled = !trustedFinalResult;
            clearSigMark.Enabled = !trustedFinalResult;
            deleteAllSignal.Enabled = !trustedFinalResult;
            deleteMarkedSignal.Enabled = !trustedFinalResult;
            deleteUnmarkedSignal.Enabled = !trustedFinalResult;
            sortSignals.Enabled = !trustedFinalResult;
            sortToDetAmpermDet.Enabled = !trustedFinalResult;
            sortToDetDeltaDet.Enabled = !trustedFinalResult;
            sortSignalsOrder.Enabled = !trustedFinalResult;
            autoSortSig.Enabled = !trustedFinalResult;
            // Every signal-list control gets the running message; none uses MultipleRangeScanning.
            markDupSignal.DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");
            markDomainDupSignal.DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");
            markDomainDupSignal2.DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");
            markAllSignal.DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");
            clearSigMark.DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");
            deleteAllSignal.DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");
            deleteMarkedSignal.DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");
            deleteUnmarkedSignal.DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");
            sortSignals.DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");
            sortToDetAmpermDet.DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");
            sortToDetDeltaDet.DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");
            sortSignalsOrder.DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");
            autoSortSig.DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");

            // Detector and trace type for the first three entries are always editable when
            // stopped. While something runs they follow enaMultpRF like the main frequency
            // controls.
            if (trustedFinalResult==false)
            {
                for (int range = 0; range < 3; range++)
                {
                    rangeDetector[range].Enabled = true;
                    rangeTraceType[range].Enabled = true;
                }
            }
            else
            {
                for (int range = 0; range < 3; range++)
                {
                    // enaMultpRF already implies the scan is running, so these stay editable only
                    // for a single-range ScanOnly scan.
                    rangeDetector[range].Enabled = enaMultpRF;
                    rangeTraceType[range].Enabled = enaMultpRF;

                    // Message choice matches the range table: MultipleRangeScanning for a
                    // multi-range ScanOnly scan, MeasurementRunning otherwise.
                    if (dissMultiRF==true)
                    {
                        rangeDetector[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MultipleRangeScanning");
                        rangeTraceType[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MultipleRangeScanning");                    
                    }
                    else
                    {
                        rangeDetector[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");
                        rangeTraceType[range].DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");                    
                    }
                }

            }

            // Continuous mode locks whenever any measurement runs.
            scanCont.Enabled = !trustedFinalResult;
            scanCont.DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");
            
            // Input coupling, RF inputs and preselector are only managed on the MXE family; on
            // other families this pass leaves their state as it was.
            if (LicenseUtil.InstrumentProductFamily == ProductFamilyEnum.MXE)
            {
                // All four lock whenever any measurement runs.
                inputCoupling.Enabled = !trustedFinalResult;
                rfInput.Enabled = !trustedFinalResult;
                rfInput1.Enabled = !trustedFinalResult;
                preselCheckBox.Enabled = !trustedFinalResult;

                inputCoupling.DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");
                rfInput.DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");
                rfInput1.DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");
                // This test equals trustedFinalResult being false, the case where the preselector
                // was just enabled; then the preselector-not-supported text is used instead of the
                // running text.
                if (isScanningStopped.Value == true && isFMStopped.Value == true && isRemeasStopped.Value == true)
                {
                    preselCheckBox.DisabledErrorMessage = Application.ApplicationResourceHelper.GetMessage(Application.ResourceCatalog.files.Common.CommonResources.PreselectorNotSupportedMsg);
                }
                else
                {
                    // Any measurement still running: same message as the other MXE input controls.
                    preselCheckBox.DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");
                }

            }

            // Monitor points lock only for a running FM or remeasure run, the same rule as the
            // category detector settings.
            monitorPoint0.Enabled = !dissistUnderMultiMeas;
            monitorPoint1.Enabled = !dissistUnderMultiMeas;
            monitorPoint2.Enabled = !dissistUnderMultiMeas;
            monitorPoint3.Enabled = !dissistUnderMultiMeas;
            monitorPoint4.Enabled = !dissistUnderMultiMeas;
            monitorPoint5.Enabled = !dissistUnderMultiMeas;
            monitorPoint6.Enabled = !dissistUnderMultiMeas;
            monitorPoint7.Enabled = !dissistUnderMultiMeas;
            
            monitorPoint0.DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");
            monitorPoint1.DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");
            monitorPoint2.DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");
            monitorPoint3.DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");
            monitorPoint4.DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");
            monitorPoint5.DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");
            monitorPoint6.DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");
            monitorPoint7.DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");

            // Attenuation-protection auto range follows the general running rule; its name comes
            // from Names, not NameStrings.
            autoRangeWithAttenProt.Enabled = !trustedFinalResult;            
            autoRangeWithAttenProt.DisabledErrorMessage = resManager.GetMessage("EMIReceiver.MeasurementRunning");
        }

        /// <summary>
        /// Reports whether the platform has a preamp, judged only by the PreampMaxFreq entry of the
        /// platform database.
        /// </summary>
        public static bool IsPreampPresent(IDataDictionary data)
        {
            // Starts false, so a null dictionary, a missing database or a missing key all give
            // false.
            bool result = false;
            if (data != null)
            {
                // SafeGet is asked for a Hashtable; a null result leaves the answer false.
                Hashtable platformDB = data.SafeGet<Hashtable>("PlatformDatabase");
                if (platformDB != null && platformDB.Contains("PreampMaxFreq"))
                {
                    // The cast unboxes the stored object, so the entry must hold a boxed double;
                    // any other stored type throws InvalidCastException.
                    double maxPreampFreq = (double)platformDB["PreampMaxFreq"];
                    // Zero means no preamp; any other value, negative included, counts as present.
                    // Example: 0 gives false, 3.6e9 gives true.
                    if (maxPreampFreq == 0)
                        result = false;
                    else
                        result = true;
                }
            }

            return result;
        }
    }
}
