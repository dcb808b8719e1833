/*
 * Keeps an EMI receiver's scan settings consistent with the selected scan type (TimeDomain,
 * Stepped or other). The constructor looks up the scan-type parameter, which is also passed to the
 * base, and every dependent scan, detection, range-table and EMC parameter in the shared data
 * dictionary. FirstChange and Adjust then run the same helpers: ToggleStepTimeControl runs first,
 * because StepRulesEnableToogle later reads the step time control value it may force. The helpers
 * walk all range slots, enabling or disabling parameters, writing derived step and point values in
 * time domain, and setting measurement and scan time limits.
 */
using System;
using Common;
using Common.DR;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;
using EmcStandard = BriroDor.Types.EmcStandard;

namespace BriroDor.Measurements.FrequencyScan
{
    /// <summary>
    /// ScanTypeDepInfo class
    /// </summary>
    public class ScanTypeDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Each per-range loop walks indices 0 through 9, so every range parameter array looked up
        /// below must hold at least this many entries.
        /// </summary>
        private const int EmiMaxRanges = 10;

        #region Data members
        /// <summary>
        /// Resource manager for "EMIReceiver", used only to fetch the messages shown on disabled
        /// parameters and enum members.
        /// </summary>
        ISAResourceManager m_resources;

        #region Scan tab
        IEnumParameter m_scanType;
        #endregion

        #region Detection tab
        IEnumParameter m_stepTimeControl;
        #endregion

        #region Table tab              
        IBooleanParameter m_startFreqMode;
        IBooleanParameter m_stopFreqMode;
        IEnumParameterArray m_rangeAutoStepRules;
        IDoubleParameterArray m_rangeLogPercent;
        IBooleanParameterArray m_rangeScanTimeMode;
        IBooleanParameterArray m_rangeMeasTimeMode;

        ITimeParameterArray m_rangeMeasTime;
        ITimeParameterArray m_rangeScanTime;
        IFrequencyParameterArray m_rangeStep;
        IBooleanParameterArray m_rangeStepMode;
        IIntParameterArray m_rangeScanPoints;
        IBooleanParameterArray m_rangeScanPointsMode;
        IFrequencyParameterArray m_rangeRBW;
        IFrequencyParameterArray m_rangeStartFreq;
        IFrequencyParameterArray m_rangeStopFreq;
        IIntParameterArray m_rangePPRBW;
        #endregion

        #region Emc tab
        IEnumParameter m_emcStd;
        #endregion

        #endregion

        /// <summary>
        /// Fetched by literal dictionary names rather than NameStrings constants; the step-rules
        /// loop enables or disables these together with log percent.
        /// </summary>
        IBooleanParameterArray _rangePprbwMode;
        IBooleanParameterArray _rangeLogPercentMode;
        
        #region Ctor

        /// <summary>
        /// The Constructor (takes a Data Object)
        /// </summary>
        /// <param name="data">The Data Object.</param>
        /// 
        public ScanTypeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>(NameStrings.ScanType), data, m_superiors)
        {
            // Assigned explicitly because later lookups in this constructor read _data.
            _data = data;
            ISAResourceManagerFactory resourceManagerFactory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            m_resources = resourceManagerFactory.GetResourceManager("EMIReceiver");

            #region Scan tab   
            // EMI receiver param
            m_scanType = data.SafeGet<IEnumParameter>(NameStrings.ScanType);
            #endregion;

            #region Detection tab
            m_stepTimeControl = data.SafeGet<IEnumParameter>(NameStrings.StepTimeControl);
            #endregion

            #region Table tab
            m_startFreqMode = _data.SafeGet<IBooleanParameter>(NameStrings.StartFrequencyState);
            m_stopFreqMode = _data.SafeGet<IBooleanParameter>(NameStrings.StopFrequencyState);
            m_rangeAutoStepRules = _data.SafeGet<IEnumParameterArray>(NameStrings.RangeAutoStepMode);
            m_rangeLogPercent = _data.SafeGet<IDoubleParameterArray>(NameStrings.RangeLogPercent);
            m_rangeScanTimeMode = _data.SafeGet<IBooleanParameterArray>(NameStrings.RangeScanTimeMode);
            m_rangeMeasTimeMode = _data.SafeGet<IBooleanParameterArray>(NameStrings.RangeMeasTimeMode);

            m_rangeMeasTime = _data.SafeGet<ITimeParameterArray>(NameStrings.RangeMeasTime);
            m_rangeScanTime = _data.SafeGet<ITimeParameterArray>(NameStrings.RangeScanTime);
            m_rangeStep = _data.SafeGet<IFrequencyParameterArray>(NameStrings.RangeStep);
            m_rangeStepMode = _data.SafeGet<IBooleanParameterArray>(NameStrings.RangeStepMode);
            m_rangeScanPoints = _data.SafeGet<IIntParameterArray>(NameStrings.RangeScanPoints);
            m_rangeScanPointsMode = _data.SafeGet<IBooleanParameterArray>(NameStrings.RangeScanPointsMode);
            m_rangeRBW = _data.SafeGet<IFrequencyParameterArray>(NameStrings.RangeRBW);
            m_rangeStartFreq = _data.SafeGet<IFrequencyParameterArray>(NameStrings.RangeStartFreq);
            m_rangeStopFreq = _data.SafeGet<IFrequencyParameterArray>(NameStrings.RangeStopFreq);
            m_rangePPRBW = _data.SafeGet<IIntParameterArray>(NameStrings.RangePPRBW);
            #endregion

            #region Emc tab
            m_emcStd = _data.SafeGet<IEnumParameter>(BriroDor.Names.EmcStandard);
            #endregion

            _rangePprbwMode = _data.SafeGet<IBooleanParameterArray>("RangePprbwMode");
            _rangeLogPercentMode = _data.SafeGet<IBooleanParameterArray>("RangeLogPercentMode");
        }
        #endregion;
        #region Public Functions
        public override void FirstChange()
        {
            m_startFreqMode.Value = true;
            m_stopFreqMode.Value = true;
            // Runs before StepRulesEnableToogle, because in time domain it forces step time
            // control to Smart, and that value decides whether measurement time modes are
            // re-enabled.
            ToggleStepTimeControl();
            ConfigureEmcStd();
            StepRulesEnableToogle();
        }

        /// <summary>
        /// Enable/Disable StepTimeControl enum.
        /// </summary>
        private void ToggleStepTimeControl()
        {
            if ((ScanType)m_scanType.Value == ScanType.TimeDomain)
            {
                m_stepTimeControl.Value = StepTimeControl.Smart;
                m_stepTimeControl.Enabled = false;
                m_stepTimeControl.DisabledErrorMessage = m_resources.GetMessage("EMIReceiver.FunctionNotAvailableInTimeDomain");
            }
            else
            {
                m_stepTimeControl.Enabled = true;
            }
        }

        /// <summary>
        /// Enable/Disable none member of the EMC std.
        /// </summary>
        private void ConfigureEmcStd()
        {
            // The None standard can be chosen in any scan type except TimeDomain; the disabled
            // message is set either way and only shows while the member is disabled.
            m_emcStd.Members[EmcStandard.None].Enabled = !((ScanType)m_scanType.Value == ScanType.TimeDomain);
            m_emcStd.GetEnumMemberInfo(EmcStandard.None).DisabledErrorMessage = m_resources.GetMessage(
                "EMIReceiver.FunctionNotAvailableInTimeDomain");
        }

        /// <summary>
        /// Enabe/Disable RangeAutoStepRules's modes and related parameters.
        /// </summary>
        private void StepRulesEnableToogle()
        {
            string scanTypeError = m_resources.GetMessage("EMIReceiver.FunctionNotAvailableInTimeDomain");
            // True for any scan type other than TimeDomain.
            bool nonTimeDomainScan = (ScanType)m_scanType.Value == ScanType.TimeDomain ? false : true;
            int PPIndex;

            #region Step rules
            // Acts only in time domain: each range's points-per-RBW is disabled and its auto step
            // rule is forced to RBWRatio.
            for (PPIndex = 0; PPIndex < EmiMaxRanges; PPIndex++)
            {
                if (!nonTimeDomainScan)
                {
                    m_rangePPRBW[PPIndex].Enabled = nonTimeDomainScan;
                    m_rangeAutoStepRules[PPIndex].Value = RangeAutoStepMode.RBWRatio;
                    m_rangeAutoStepRules[PPIndex].GetEnumMemberInfo(RangeAutoStepMode.PointsPerDecade).DisabledErrorMessage = scanTypeError;
                    m_rangePPRBW[PPIndex].DisabledErrorMessage = scanTypeError;
                }
            }

            string stepRuleError = m_resources.GetMessage("EMIReceiver.NoLogPercentInSweptScan");
            // Points per decade and log percent stay enabled only for Stepped scans; every other
            // type, time domain included, loses them.
            bool pointsEnable = (ScanType)m_scanType.Value == ScanType.Stepped ? true : false;
            for (PPIndex = 0; PPIndex < EmiMaxRanges; PPIndex++)
            {
                m_rangeAutoStepRules[PPIndex].GetEnumMemberInfo(RangeAutoStepMode.PointsPerDecade).Enabled = pointsEnable;
                m_rangeLogPercent[PPIndex].Enabled = pointsEnable;
                _rangePprbwMode[PPIndex].Enabled = pointsEnable;
                _rangeLogPercentMode[PPIndex].Enabled = pointsEnable;

                // In time domain this overwrites the points-per-decade message set by the first
                // loop, so that member shows the log-percent message while PPRBW keeps the
                // time-domain one.
                if (!pointsEnable)
                {
                    m_rangeAutoStepRules[PPIndex].Value = RangeAutoStepMode.RBWRatio;
                    m_rangeAutoStepRules[PPIndex].GetEnumMemberInfo(RangeAutoStepMode.PointsPerDecade).DisabledErrorMessage = stepRuleError;
                    m_rangeLogPercent[PPIndex].DisabledErrorMessage = stepRuleError;
                }
            }
            #endregion

            #region Time
            string FunctionError = m_resources.GetMessage("EMIReceiver.NoAutoScanMeasTimeInStepped");
            // Scan and measurement time modes are forced off only in Stepped; step, step mode and
            // PPRBW are disabled only in TimeDomain.
            bool scanTimeModesEnable = (ScanType)m_scanType.Value == ScanType.Stepped ? false : true;
            bool deductionToggle = (ScanType)m_scanType.Value == ScanType.TimeDomain ? false : true;
            for (PPIndex = 0; PPIndex < EmiMaxRanges; PPIndex++)
            {
                if ((ScanType)m_scanType.Value == ScanType.TimeDomain)
                {
                    // In time domain, points-per-RBW is fixed at 4, enabled only around the write
                    // and left disabled.
                    m_rangePPRBW[PPIndex].Enabled = true;    
                    m_rangePPRBW[PPIndex].Value = 4;            
                    m_rangePPRBW[PPIndex].Enabled = false;    

                    m_rangeStep[PPIndex].Enabled = true;     
                    // Step is RBW divided by 4, rounded; for example, RBW 120 kHz gives 30 kHz.
                    m_rangeStep[PPIndex].Value = Math.Round(m_rangeRBW[PPIndex].Value / m_rangePPRBW[PPIndex].Value);
                    m_rangeStep[PPIndex].Enabled = false;    

                    m_rangeScanPoints[PPIndex].Enabled = true;     
                    // Points cover start to stop inclusively, with the quotient truncated; for
                    // example, 30 MHz to 1 GHz at 30 kHz gives 32333 + 1 = 32334.
                    m_rangeScanPoints[PPIndex].Value = (int)((m_rangeStopFreq[PPIndex].Value - m_rangeStartFreq[PPIndex].Value) / m_rangeStep[PPIndex].Value) + 1;
                    
                    m_rangeScanPoints[PPIndex].Enabled = false;
                }

                // Applied after the time-domain writes, so those writes happen while the
                // parameters are enabled and end up disabled again.
                m_rangeStep[PPIndex].Enabled = deductionToggle;
                m_rangeStepMode[PPIndex].Enabled = deductionToggle;
                m_rangePPRBW[PPIndex].Enabled = deductionToggle;

                if (m_rangeScanTimeMode[PPIndex].Enabled && !scanTimeModesEnable)
                {
                    m_rangeScanTimeMode[PPIndex].Enabled = false;
                    m_rangeScanTimeMode[PPIndex].DisabledErrorMessage = FunctionError;
                }
                // A disabled scan time mode is re-enabled only when the scan is Swept and step
                // time control is Manual; otherwise a disabled mode stays disabled.
                if (!m_rangeScanTimeMode[PPIndex].Enabled && (StepTimeControl)m_stepTimeControl.Value == StepTimeControl.Manual && (ScanType)m_scanType.Value == ScanType.Swept)
                {
                    m_rangeScanTimeMode[PPIndex].Enabled = true;
                }

                if (m_rangeMeasTimeMode[PPIndex].Enabled && !scanTimeModesEnable)
                {
                    m_rangeMeasTimeMode[PPIndex].Enabled = false;
                    m_rangeMeasTimeMode[PPIndex].DisabledErrorMessage = FunctionError;
                }
                // Checked after the Stepped disable above, so with Smart control, the measurement
                // time mode and its time are re-enabled in the same pass.
                if (!m_rangeMeasTimeMode[PPIndex].Enabled && (StepTimeControl)m_stepTimeControl.Value == StepTimeControl.Smart)
                {
                    m_rangeMeasTimeMode[PPIndex].Enabled = true;
                    m_rangeMeasTime[PPIndex].Enabled = true;
                }
            }
            #endregion

            // Re-applies the time limits, which depend on scan type and each range's RBW.
            SetMaxDwellTime();

            StateHelpersBase.EnableEmiDetectors(true, _data);
        }

        /// <summary>
        /// Unlike FirstChange, this leaves the start and stop frequency modes untouched and sets
        /// time limits before the step rules, which set them again at their end.
        /// </summary>
        public override void Adjust()
        {
            ToggleStepTimeControl();
            ConfigureEmcStd();
            SetMaxDwellTime();
            StepRulesEnableToogle();
        }

        /// <summary>
        /// Outside time domain, all ranges get the same caps: Stepped uses the step constants, and
        /// any other type uses the general ones. In time domain, each range's measurement time
        /// bounds come from its RBW.
        /// </summary>
        private void SetMaxDwellTime()
        {
            if ((ScanType)m_scanType.Value != ScanType.TimeDomain)
            {
                double maxMeasTime, maxScanTime;
                if ((ScanType)m_scanType.Value == ScanType.Stepped)
                {
                    maxMeasTime = RangeParameterStateFactory.MAX_RANGE_DWELLTIME_STEP;
                    maxScanTime = RangeParameterStateFactory.MAX_RANGE_SCANTIME_STEP_TDS;
                }
                else
                {
                    maxMeasTime = RangeParameterStateFactory.MAX_RANGE_DWELLTIME;
                    maxScanTime = RangeParameterStateFactory.MAX_RANGE_SCANTIME;
                }

                for (int i = 0; i < EmiMaxRanges; i++)
                {
                    m_rangeMeasTime[i].MaxValue = maxMeasTime;
                    m_rangeScanTime[i].MaxValue = maxScanTime;
                }
                return;
            }

            for (int i = 0; i < EmiMaxRanges; i++)
            {
                // Thresholds go from widest RBW down; for example, 120 kHz falls into the 100 kHz
                // branch, with a 30 s maximum and a minimum of 0.000625 s if any EMI detector is
                // active, otherwise 1e-5 s.
                if (m_rangeRBW[i].Value >= 1.0E6)
                {
                    m_rangeMeasTime[i].MaxValue = 3.0;
                    m_rangeMeasTime[i].MinValue = ScanTableStateHelpers.AnyEmiDetector(_data) ?
                        0.000625 : 1.0E-5;
                }
                else if (m_rangeRBW[i].Value >= 1.0E5)
                {
                    m_rangeMeasTime[i].MaxValue = 30.0;
                    m_rangeMeasTime[i].MinValue = ScanTableStateHelpers.AnyEmiDetector(_data) ?
                        0.000625 : 1.0E-5;
                }
                else if (m_rangeRBW[i].Value >= 1.0E3)
                {
                    m_rangeMeasTime[i].MaxValue = 100.0;
                    m_rangeMeasTime[i].MinValue = ScanTableStateHelpers.AnyEmiDetector(_data) ?
                        0.000625 : 1.0E-4;
                }
                else if (m_rangeRBW[i].Value >= 1.0E2)
                {
                    m_rangeMeasTime[i].MaxValue = 100.0;
                    m_rangeMeasTime[i].MinValue = 1.0E-3;
                }
                else
                {
                    m_rangeMeasTime[i].MaxValue = 100.0;
                    m_rangeMeasTime[i].MinValue = 1.0E-2;
                }

                // Every time-domain range shares the same scan time cap as Stepped.
                m_rangeScanTime[i].MaxValue = RangeParameterStateFactory.MAX_RANGE_SCANTIME_STEP_TDS;
            }
        }
        #endregion Public Functions

        #region Static Members
        /// <summary>
        /// Superior types handed to the base; as a static field, it is set up before any
        /// constructor passes it.
        /// </summary>
        static Type[] m_superiors = { typeof(PresetEventDepInfo), typeof(RecallEventDepInfo) };
        #endregion
    }
}
