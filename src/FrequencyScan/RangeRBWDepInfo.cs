/*
 * Keeps one scan range's resolution bandwidth consistent with the rest of that range's settings in
 * a frequency-scan measurement. One instance is built per range index; it caches that range's
 * elements of the array parameters, a few global parameters, and bandwidth tables from the
 * platform database. FirstChange clears RBW coupling and then runs Adjust. Adjust recenters the
 * range, picks RBW and RBWX quantizers and limits, and couples RBW to the EMC standard or span
 * when RBW mode is on. It then derives the step and scan-point count for the current step-time
 * control and scan type, switches the range off if the enabled ranges together exceed the trace
 * point limit, and finally refreshes the display format and dwell-time limits. RBW and RBWX are
 * converted into each other through bandwidth tables indexed by position.
 */
using System;
using System.Collections;
using BriroDor.InstInterfaces;
using BriroDor.GPSA;
using BriroDor.Vsa;
using BriroDor.Physics;
using BriroDor.Types;
using BriroDor.Common;
using BriroDor.Measurements;
using BriroDor.Application;
using BriroDor.Hooks;
using BriroDor.Utils;
using Common.DR;

using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;


namespace BriroDor.Measurements.FrequencyScan
{
    /// <summary>
    /// DependencyInfo class for 1 of 10 Range RBW.
    /// </summary>
    public class RangeRBWDepInfo : DataObjDepInfo
    {
        private FreqScanMeasurement m_meas;
        /// <summary>
        /// Divisor used when RBW is coupled to span outside any EMC standard: a 10.6 MHz span
        /// yields 100 kHz, before the 3 MHz cap and quantization are applied.
        /// </summary>
        private double m_spanRatio = 106;
        /// <summary>
        /// Which range this instance serves; selects the per-range element of each array parameter,
        /// the range passed to ScanTableStateHelpers, and the range number shown in the
        /// points-limit message.
        /// </summary>
        private int m_index;
        /// <summary>
        /// Overwritten in the constructor from FpgaUtil; when true, UseTDSEngine treats Initial
        /// scans like TimeDomain scans.
        /// </summary>
        private bool m_isT2Enabled = true;
        /// <summary>
        /// Whole dictionary, kept so ScanTableStateHelpers and the later SafeGet lookups of the
        /// platform database can reach parameters of every range, not only this one.
        /// </summary>
        private IDataDictionary data;
        private IBooleanParameter m_rangeRbwMode;
        private IFrequencyParameter m_rangeRbw;
        /// <summary>
        /// Array over all ranges; RecalculateMinDwellTime scans it for the largest RBW among ranges
        /// that are on.
        /// </summary>
        private IFrequencyParameterArray m_rangeRbwArray;
        private IFrequencyParameter m_rangeRbwx;
        private IFrequencyParameter m_rangeMAMRbw;
        private IFrequencyParameter m_rangeSpan;
        private IEnumParameter m_rbwShape;
        private IEnumParameter m_rbwFilterBW;
        private IFrequencyParameter m_rangeCentFreq;
        private IFrequencyParameter m_rangeStartFreq;
        private IFrequencyParameter m_rangeStopFreq;
        private IFrequencyParameter m_rangeStep;
        private ITimeParameter m_rangeMeasTime;
        private IBooleanParameter m_rangeStepMode;
        private IBooleanParameter m_rangeScanPointsMode;
        private IEnumParameter m_emcStd;
        private IIntParameter m_rangeScanPoints;
        /// <summary>
        /// On/off state of every range, read by the total-point check, the stop-frequency
        /// recoupling and the dwell search.
        /// </summary>
        private IBooleanParameterArray m_rangeState;
        /// <summary>
        /// Whole scan-points array, fetched under the same name as m_rangeScanPoints, so a count
        /// written for this range is included when Adjust sums points across ranges.
        /// </summary>
        private IIntParameterArray m_rangePoints;
        private IEnumParameter m_rangeAutoStepRules;
        private IIntParameter m_rangePPRBW;
        private IEnumParameter m_stepTimeControl;
        private IDoubleParameter m_rangeLogPercent;
        /// <summary>
        /// Platform tables cached as references; the 3 dB table also serves as the RBWX quantizer
        /// outside EMC and as the reference index table in both sync methods.
        /// </summary>
        private double[] m_rbw3dBTable;
        private double[] m_rbw6dBTable;
        private double[] m_rbwNoiseTable;
        private double[] m_rbwImpulseTable;
        private double[] m_rbwFlattopTable;
        private ISAResourceManagerFactory factory;
        /// <summary>
        /// Resource manager from which the text of every posted error message is looked up by key.
        /// </summary>
        private ISAResourceManager m_resources;
        private IMessageService msgService;
        private IEnumParameter m_scanType;

        /// <summary>
        /// Per-detector MAM type and dwell arrays; only the first three elements are examined.
        /// </summary>
        private IEnumParameterArray m_mamDetType;
        private ITimeParameterArray m_mamDwell;
        /// <summary>
        /// Overall stop frequency, the per-range stop array and the flag that makes the overall
        /// stop follow the last enabled range after a range stop is clipped.
        /// </summary>
        private IFrequencyParameter m_stopFreq;
        private IFrequencyParameterArray m_rangeStopFreqArray;
        private IBooleanParameter m_stopFreqMode;

        /// <summary>
        /// Constructor for Range RBW DependencyInfo
        /// </summary>
        /// <param name="info">IDataCictionary</param>
        /// <param name="index">RBW index</param>
        public RangeRBWDepInfo(IMeasurement meas, IDataDictionary info, int index)
            : base(((IFrequencyParameterArray)info[NameStrings.RangeRBW])[index], new string[] 
                    {
                        NameStrings.RangeCentFreq + "[" + index + "]",
                        NameStrings.RangeSpan + "[" + index + "]",
                        NameStrings.RangeStartFreq + "[" + index + "]",
                        NameStrings.RangeStopFreq + "[" + index + "]",
                        NameStrings.RangeRBWMode + "[" + index + "]",
                        NameStrings.RangeRBWX + "[" + index + "]",
                        NameStrings.RangeStep + "[" + index + "]",
                        NameStrings.RangeScanPointsMode + "[" + index + "]",
                        NameStrings.RangeScanPoints + "[" + index + "]",
                        NameStrings.RangeAutoStepMode + "[" + index + "]",
                        NameStrings.RangePPRBW + "[" + index + "]",
                        NameStrings.RangeLogPercent + "[" + index + "]",
                        typeof(RbwFilterBWDepInfo).Name,
                        typeof(DetectorDepInfo).Name,
                        typeof(TraceUpdateDepInfo).Name,
                        typeof(EmcStandardDepInfo).Name,
                        typeof(RangeStartFreqDepInfo).Name,
                        typeof(RangeStopFreqDepInfo).Name,
                        typeof(RangeStepDepInfo).Name,
                        typeof(StepTimeControlDepInfo).Name,
                        typeof(RangeStepModeDepInfo).Name,
                        typeof(ScanTypeDepInfo).Name,
                        typeof(RangeScanPointsDepInfo).Name,
                        typeof(RangeScanPointsModeDepInfo).Name,
                        typeof(RangeAutoStepRulesArrayDepInfo).Name,
                        typeof(RangePPRBWDepInfo).Name,
                        typeof(RangeLogPercentDepInfo).Name,
                    }, NameStrings.RangeRBW + "[" + index + "]")
        {
            // The base initializer above receives this range's RBW element, a list where per-range
            // names get the index appended (index 2 gives names ending in "[2]") alongside the
            // type names of other dependency-info classes, and this object's own indexed RangeRBW
            // name. This cast throws InvalidCastException unless meas is a FreqScanMeasurement.
            m_meas = (FreqScanMeasurement)meas;
            m_index = index;
            data = info;
            // This array and the element taken on the next line come from the same dictionary
            // entry, so later writes to m_rangeScanPoints are visible through m_rangePoints.
            m_rangePoints = info.SafeGet<IIntParameterArray>(NameStrings.RangeScanPoints);
            m_rangeState = info.SafeGet<IBooleanParameterArray>(NameStrings.RangeState);
            m_rangeScanPoints = info.SafeGet<IIntParameterArray>(NameStrings.RangeScanPoints)[index];
            m_rangeRbw = info.SafeGet<IFrequencyParameterArray>(NameStrings.RangeRBW)[index];
            m_rangeRbwArray = info.SafeGet<IFrequencyParameterArray>(NameStrings.RangeRBW);
            m_rangeRbwx = info.SafeGet<IFrequencyParameterArray>(NameStrings.RangeRBWX)[index];
            m_rangeMAMRbw = info.SafeGet<IFrequencyParameterArray>(NameStrings.RangeMAMRBW)[index];
            m_rangeRbwMode = info.SafeGet<IBooleanParameterArray>(NameStrings.RangeRBWMode)[index];
            m_rangeStep = info.SafeGet<IFrequencyParameterArray>(NameStrings.RangeStep)[index];
            m_rangeMeasTime = info.SafeGet<ITimeParameterArray>(NameStrings.RangeMeasTime)[index];
            m_rangeStepMode = info.SafeGet<IBooleanParameterArray>(NameStrings.RangeStepMode)[index];
            m_rangeScanPointsMode = info.SafeGet<IBooleanParameterArray>(NameStrings.RangeScanPointsMode)[index];
            m_rangeSpan = info.SafeGet<IFrequencyParameterArray>(NameStrings.RangeSpan)[index];
            // Shape and filter bandwidth are single global parameters, not per-range; they decide
            // which table converts between RBW and RBWX.
            m_rbwShape = info.SafeGet<IEnumParameter>("Resolution Bandwidth Shape");
            m_rbwFilterBW = info.SafeGet<IEnumParameter>("Resolution Bandwidth Filter Bandwidth");
            m_rangeCentFreq = info.SafeGet<IFrequencyParameterArray>(NameStrings.RangeCentFreq)[index];
            m_rangeStartFreq = info.SafeGet<IFrequencyParameterArray>(NameStrings.RangeStartFreq)[index];
            m_rangeStopFreq = info.SafeGet<IFrequencyParameterArray>(NameStrings.RangeStopFreq)[index];
            m_emcStd = info.SafeGet<IEnumParameter>(Names.EmcStandard);
            m_rangeAutoStepRules = info.SafeGet<IEnumParameterArray>(NameStrings.RangeAutoStepMode)[index];
            m_rangePPRBW = info.SafeGet<IIntParameterArray>(NameStrings.RangePPRBW)[index];
            m_stepTimeControl = info.SafeGet<IEnumParameter>(NameStrings.StepTimeControl);
            m_rangeLogPercent = info.SafeGet<IDoubleParameterArray>(NameStrings.RangeLogPercent)[index];
            m_scanType = info.SafeGet<IEnumParameter>(NameStrings.ScanType);

            // These two use the dictionary indexer with a direct cast rather than SafeGet; a
            // stored value of another type throws InvalidCastException here.
            m_mamDetType = (IEnumParameterArray)info["MAMDetector"];
            m_mamDwell = (ITimeParameterArray)info["MAMDetDwell"];
            m_stopFreq = info.SafeGet<IFrequencyParameter>("Stop Frequency");
            m_rangeStopFreqArray = info.SafeGet<IFrequencyParameterArray>(NameStrings.RangeStopFreq);
            m_stopFreqMode = info.SafeGet<IBooleanParameter>(NameStrings.StopFrequencyState);

            // Both services are fetched once; every error is posted through msgService with text
            // from the EMIReceiver resource manager.
            factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            m_resources = factory.GetResourceManager("EMIReceiver");
            msgService = InstrumentServiceProvider.GetService<IMessageService>();
            // The five tables are kept as references; the CISPR and MIL tables are not cached and
            // are read again from the platform database each time a quantizer is chosen.
            Hashtable platformDB = info.SafeGet<Hashtable>("PlatformDatabase");
            m_rbw3dBTable = (double[])platformDB["RbwSetTenPercent"];
            m_rbw6dBTable = (double[])platformDB["RbwSixdBTable"];
            m_rbwNoiseTable = (double[])platformDB["RbwNoiseTable"];
            m_rbwImpulseTable = (double[])platformDB["RbwImpulseTable"];
            m_rbwFlattopTable = (double[])platformDB["RbwFlattopTable"];
            // Read once at construction; a later change of the FPGA flag is not seen by
            // UseTDSEngine.
            m_isT2Enabled = FpgaUtil.TimeDomainScanFpgaIsLoaded;
            // Called only after every field has been assigned.
            ConnectDataTouchedEvent();
        }

        /// <summary>
        /// Runs on the first change: RBWX is refreshed from the current RBW, and with RBW mode
        /// cleared the Adjust call takes the uncoupled path, deriving RBW from RBWX (or through the
        /// EMI helper) rather than from the EMC standard or span.
        /// </summary>
        public override void FirstChange()
        {
            m_rangeRbwMode.Value = false; //to uncouple the coupled RBW
            SyncRbwToRbwX();
            AdjustDisplayFormat();
            Adjust();
        }

        //***before every range calculation, recalculate the min dwell time as the dwell time control should NOT be editable
        private void RecalculateMinDwellTime()
        {
            //*** in streaming scan, the min dwell time is 625us, 
            //*** in new time-based scan, the min dwell time is 10us, but not allow
            //*** dwell time to be less than measurement time (which is means scanpoints is 1 when emimeasscan.measure begins)

            if ((ScanType)m_scanType.Value != ScanType.TimeDomain)
                m_rangeMeasTime.MinValue = RangeParameterStateFactory.MIN_RANGE_DWELLTIME;

            else
            {
                // Time-domain limits follow the RBW band. RBW 1 MHz allows up to 3 s; RBW 120 kHz
                // allows up to 30 s with a minimum of 625 us when any EMI detector is in use,
                // otherwise 10 us; RBW 9 kHz allows up to 100 s with a minimum of 625 us or 100
                // us.
                if (m_rangeRbw.Value >= 1e6)
                {
                    m_rangeMeasTime.MaxValue = 3;
                    m_rangeMeasTime.MinValue = ScanTableStateHelpers.AnyEmiDetector(data) ? 625e-6 : 1e-5;
                }
                else if (m_rangeRbw.Value >= 100000)
                {
                    m_rangeMeasTime.MaxValue = 30;
                    m_rangeMeasTime.MinValue = ScanTableStateHelpers.AnyEmiDetector(data) ? 625e-6 : 1e-5;
                }
                else if (m_rangeRbw.Value >= 1000)
                {
                    m_rangeMeasTime.MaxValue = 100;
                    m_rangeMeasTime.MinValue = ScanTableStateHelpers.AnyEmiDetector(data) ? 625e-6 : 1e-4;
                }
                else if (m_rangeRbw.Value >= 100)
                {
                    m_rangeMeasTime.MaxValue = 100;
                    m_rangeMeasTime.MinValue = 1e-3;// Order 80.  This line was added for the sole purpose of fixing INST00010886: insufficient time to settle after GPSA has re-written filters
                }
                else
                {
                    // RBW below 100 Hz, such as 10 Hz, gets a fixed 10 ms minimum whatever
                    // detector is in use.
                    m_rangeMeasTime.MaxValue = 100;
                    m_rangeMeasTime.MinValue = 10E-3;
                }
            }

            // Each of the first three MAM detector slots set to Peak or NegativePeak gets a dwell
            // floor chosen from the largest RBW among enabled ranges; a dwell already under that
            // floor is raised to it and an error is posted.
            for (int idetector = 0; idetector < 3; idetector++)
            {
                if (m_mamDetType[idetector].Value.ToString() == "Peak" || m_mamDetType[idetector].Value.ToString() == "NegativePeak")
                {
                    //search max span for active range
                    double MAX_SPAN = -999.0; // arbitrate a very small number for search
                    // MAX_SPAN ends up as the largest RBW among the ten ranges whose state is on;
                    // if none is on it stays -999 and the first band, a 10 ms floor, applies.
                    for (int i = 0; i < 10; i++)
                    {
                        if (m_rangeState[i].Value && MAX_SPAN < m_rangeRbwArray[i].Value)
                        {
                            MAX_SPAN = m_rangeRbwArray[i].Value;
                        }
                    }


                    // Example: a largest RBW of 9 kHz is at least 1 kHz and under 100 kHz, so a
                    // dwell below 100 us is raised to 100 us with an error, and 100 us becomes the
                    // minimum.
                    if (MAX_SPAN <= 10)
                    {
                        if (m_mamDwell[idetector].Value < .01)
                        {
                            m_mamDwell[idetector].Value = .010;
                            ShowMinDwellTimeClippedError();
                        }
                        m_mamDwell[idetector].MinValue = .010;
                    }
                    else if (MAX_SPAN < 100)
                    {
                        // The under-100 Hz and under-200 Hz bands share the same 1 ms floor.
                        if (m_mamDwell[idetector].Value < .001)
                        {
                            m_mamDwell[idetector].Value = .001;
                            ShowMinDwellTimeClippedError();
                        }
                        m_mamDwell[idetector].MinValue = .001;
                    }
                    else if (MAX_SPAN < 200)
                    {
                        if (m_mamDwell[idetector].Value < .001)
                        {
                            m_mamDwell[idetector].Value = .001;
                            ShowMinDwellTimeClippedError();
                        }
                        m_mamDwell[idetector].MinValue = .001;
                    }
                    else if (MAX_SPAN < 1000)
                    {
                        if (m_mamDwell[idetector].Value < .0001)
                        {
                            m_mamDwell[idetector].Value = .0001;
                            ShowMinDwellTimeClippedError();
                        }
                        m_mamDwell[idetector].MinValue = .0001;
                    }
                    else if (MAX_SPAN < 100000)
                    {
                        if (m_mamDwell[idetector].Value < .0001)
                        {
                            m_mamDwell[idetector].Value = .0001;
                            ShowMinDwellTimeClippedError();
                        }
                        m_mamDwell[idetector].MinValue = .0001;
                    }
                    else
                    {
                        // RBW of 100 kHz and above, such as 120 kHz or 1 MHz, allows dwell down to
                        // 50 us.
                        if (m_mamDwell[idetector].Value < .00005)
                        {
                            m_mamDwell[idetector].Value = .00005;
                            ShowMinDwellTimeClippedError();
                        }
                        m_mamDwell[idetector].MinValue = .00005;
                    }
                }
            }
        }

        /// <summary>
        /// Decides whether step and point math uses the time-domain variants: true for TimeDomain
        /// scans, true for Initial scans only when the FPGA flag was set at construction, and false
        /// otherwise.
        /// </summary>
        private bool UseTDSEngine()
        {
            if ((ScanType)m_scanType.Value == ScanType.TimeDomain)
                return true;
			
            else if ((ScanType)m_scanType.Value == ScanType.Initial && m_isT2Enabled)
                return true;

            return false;
        }

        private void ShowMinDwellTimeClippedError()
        {
            // Posted as a settings-conflict error each time a MAM dwell is raised, so one pass can
            // post it once per detector slot.
            msgService.PostErrorMsg(ScpiStatusNumber.SettingsConflict, m_resources.GetMessage("EMIReceiver.DwellTimeClipped"));
        }

        /// <summary>
        /// Adjust SDK based on current parameter
        /// </summary>
        public override void Adjust()
        {
            // Center is recomputed first because the CISPR and MIL coupling below select RBW by
            // center frequency; start 150 kHz and stop 30 MHz give 15.075 MHz.
            m_rangeCentFreq.Value = (m_rangeStopFreq.Value + m_rangeStartFreq.Value) / 2;
            // RBWX is refreshed from the current RBW and the quantizers and limits are chosen
            // before any coupling decision, so both the coupled and uncoupled paths start from
            // quantized values.
            SyncRbwToRbwX();
            SelectRbwEntryQuantizer();
            // Stays 1 unless a branch computes it; a count of 1 or less makes the range a single
            // point whose step equals the whole span.
            int scanpoints = 1;

            // RBW mode on means RBW is coupled: chosen by EMC standard and center frequency, or by
            // span when no standard is set.
            if (m_rangeRbwMode.Value)
            {
                if ((EmcStandard)m_emcStd.Value == EmcStandard.CISPR)
                {
                    // CISPR bands by center: under 150 kHz gives 200 Hz, under 30 MHz 9 kHz, under
                    // 1 GHz 120 kHz, above that 1 MHz; a 15.075 MHz center gives 9 kHz. The RBWX
                    // quantizer is picked after this because its CISPR table depends on RBW being
                    // exactly 200 Hz, 9 kHz or 120 kHz.
                    m_rangeRbw.Value = (m_rangeCentFreq.Value < 150E3) ? 200.0 : (m_rangeCentFreq.Value >= 150E3 && m_rangeCentFreq.Value < 30.0E6) ? 9E3 : (m_rangeCentFreq.Value >= 30.0E6 && m_rangeCentFreq.Value < 1.0E9) ? 120E3 : (m_rangeCentFreq.Value >= 1E9) ? 1.0E6 : m_rangeRbw.Value;
                    SelectRbwxEntryQuantizer();
                    ScanTableStateHelpers.SetRbwToRbwxForEmi(data, m_index);
                }
                else if ((EmcStandard)m_emcStd.Value == EmcStandard.MIL)
                {
                    // MIL bands by center: under 1 kHz gives 10 Hz, under 10 kHz 100 Hz, under 150
                    // kHz 1 kHz, under 30 MHz 10 kHz, under 1 GHz 100 kHz, above that 1 MHz; a 5
                    // kHz center gives 100 Hz. The RBWX quantizer is not reselected here.
                    m_rangeRbw.Value = (m_rangeCentFreq.Value < 1e3) ? 10 :
                                                                                         (m_rangeCentFreq.Value >= 1e3 && m_rangeCentFreq.Value < 10e3) ? 100 :
                                                                                         (m_rangeCentFreq.Value >= 10e3 && m_rangeCentFreq.Value < 150e3) ? 1e3 :
                                                                                         (m_rangeCentFreq.Value >= 150e3 && m_rangeCentFreq.Value < 30e6) ? 10e3 :
                                                                                         (m_rangeCentFreq.Value >= 30e6 && m_rangeCentFreq.Value < 1e9) ? 100e3 :
                                                                                         (m_rangeCentFreq.Value >= 1e9) ? 1e6 :
                                                                                         m_rangeRbw.Value;
                    ScanTableStateHelpers.SetRbwToRbwxForEmi(data, m_index);
                }
                else if (m_rangeSpan.Value != 0)
                {
                    // RBWX is set first and RBW derived from it: a 10 MHz span gives about 94.3
                    // kHz, while a 500 MHz span gives 4.72 MHz, capped to 3 MHz. A zero span skips
                    // this branch and leaves RBW as it was.
                    double rbw = (m_rangeSpan.Value / m_spanRatio);
                    m_rangeRbwx.Value = System.Math.Min(3e6, rbw);
                    SyncRbwxToRbw();
                }
            }
            else
            {
                // Uncoupled: RBW is taken from RBWX, through the EMI helper under an EMC standard
                // and through the tables otherwise.
                if ((EmcStandard)m_emcStd.Value != EmcStandard.None)
                {
                    ScanTableStateHelpers.SetRbwxToRbwForEmi(data, m_index);
                }
                else
                {
                    SyncRbwxToRbw();
                }
            }

            // MAM RBW mirrors the final RBW of this range.
            m_rangeMAMRbw.Value = m_rangeRbw.Value;

            //determine the Scan Points of a Range if RBW auto coupling
            if ((StepTimeControl)m_stepTimeControl.Value == StepTimeControl.AutoStep)
            {
                //if the scan type is TDS, we should open the Rang Step Auto coupling by default
                if ((ScanType)m_scanType.Value == ScanType.TimeDomain)
                {
                    // Under a time-domain scan, step mode is forced to auto and left disabled; the
                    // parameter is enabled only for the write. The block after the step logic
                    // restores the previous value when the scan type is not time-domain.
                    m_rangeStepMode.Enabled = true;
                    m_rangeStepMode.Value = true;
                    m_rangeStepMode.Enabled = false;
                }

                // Auto step: the step comes from RBW and points per RBW, or from the log
                // percentage, depending on the auto-step rule.
                if (m_rangeStepMode.Value == true)
                {
                    if ((RangeAutoStepMode)m_rangeAutoStepRules.Value == RangeAutoStepMode.Rbw)
                    {
                        if (!UseTDSEngine())
                        {
                            // Points per RBW times span over RBW, rounded up. With PPRBW 2, span
                            // 150 kHz to 30 MHz and RBW 9 kHz: 2 x 29.85 MHz / 9 kHz = 6633.3,
                            // rounded to 6634, which is even and becomes 6635 below. The TDS
                            // engine adds one instead, also giving 6635, and skips the parity
                            // step.
                            scanpoints = (int)Math.Ceiling(m_rangePPRBW.Value * (m_rangeStopFreq.Value - m_rangeStartFreq.Value) / (m_rangeRbw.Value));
                        }
                        else
                        {
                            scanpoints = (int)Math.Ceiling(m_rangePPRBW.Value * (m_rangeStopFreq.Value - m_rangeStartFreq.Value) / (m_rangeRbw.Value)) + 1;
                        }

                        if (!UseTDSEngine() && IsEven(scanpoints)) //add one point if scanpoints is even, spur removal  
                            scanpoints++;


                        // check if scanpoints is greater than max, and scale it down to max if necessary
                        if (scanpoints > FreqScanMeasurement.MAX_TRACE_POINT)
                        {
                            // Stop is pulled in so the span is exactly MAX_TRACE_POINT - 1 steps
                            // of RBW / PPRBW, and the count is recomputed from the new stop with
                            // one added. The error is posted only when this range is on.
                            m_rangeStopFreq.Value = (m_rangeRbw.Value * (FreqScanMeasurement.MAX_TRACE_POINT - 1)) / m_rangePPRBW.Value + m_rangeStartFreq.Value;
                            scanpoints = (int)Math.Ceiling(m_rangePPRBW.Value * (m_rangeStopFreq.Value - m_rangeStartFreq.Value) / (m_rangeRbw.Value)) + 1;

                            if (m_rangeState[m_index].Value)
                                msgService.PostErrorMsg(ScpiStatusNumber.SettingsConflict, m_resources.GetMessage("EMIReceiver.RangeStopFreqClipped"));

                            // When the overall stop frequency is coupled, it takes the stop of the
                            // highest-numbered range that is on, which may be this range after
                            // clipping.
                            if (m_stopFreqMode.Value)
                            {
                                for (int i = RangeParameterStateFactory.numberOfRanges - 1; i >= 0; i--)
                                {
                                    if (m_rangeState[i].Value)
                                    {
                                        m_stopFreq.Value = m_rangeStopFreqArray[i].Value;
                                        break;
                                    }
                                }
                            }

                        }

                        // A single point makes the step the whole span, written whether or not the
                        // step parameter is enabled, leaving its enabled state as it was.
                        if (scanpoints <= 1)
                        {
                            if (m_rangeStep.Enabled == false)
                            {
                                m_rangeStep.Enabled = true;
                                m_rangeStep.Value = (m_rangeStopFreq.Value - m_rangeStartFreq.Value);
                                m_rangeStep.Enabled = false;
                            }
                            else
                            {
                                m_rangeStep.Value = (m_rangeStopFreq.Value - m_rangeStartFreq.Value);
                            }
                        }
                        else if (m_rangeStep.Enabled == false)
                        {
                            // Non-TDS spreads the points evenly: 29.85 MHz over 6634 intervals
                            // gives about 4.4996 kHz. TDS uses RBW / PPRBW directly: 9 kHz / 2 =
                            // 4.5 kHz, so the last step may overrun stop.
                            m_rangeStep.Enabled = true;
                            if (!UseTDSEngine())
                            {
                                m_rangeStep.Value = (m_rangeStopFreq.Value - m_rangeStartFreq.Value) / (scanpoints - 1);
                            }
                            else
                            {
                                m_rangeStep.Value = (m_rangeRbw.Value) / m_rangePPRBW.Value;
                            }
                            m_rangeStep.Enabled = false;
                        }
                        else
                        {
                            if (!UseTDSEngine())
                            {
                                m_rangeStep.Value = (m_rangeStopFreq.Value - m_rangeStartFreq.Value) / (scanpoints - 1);
                            }
                            else
                            {
                                m_rangeStep.Value = (m_rangeRbw.Value) / m_rangePPRBW.Value;
                            }
                        }

                        // The stored count is rederived from the step, not copied from scanpoints:
                        // non-TDS truncates span / step and adds one, TDS rounds up and adds one.
                        // With 4.5 kHz over 29.85 MHz, 6633.3 rounds to 6634, giving 6635.
                        if (scanpoints <= 1)
                        {
                            if (m_rangeScanPoints.Enabled == false)
                            {
                                m_rangeScanPoints.Enabled = true;
                                m_rangeScanPoints.Value = 1;
                                m_rangeScanPoints.Enabled = false;
                            }
                            else
                            {
                                m_rangeScanPoints.Value = 1;
                            }
                        }
                        else if (m_rangeScanPoints.Enabled == false)
                        {
                            m_rangeScanPoints.Enabled = true;

                            if (!UseTDSEngine())
                            {
                                m_rangeScanPoints.Value = (int)((m_rangeStopFreq.Value - m_rangeStartFreq.Value) / m_rangeStep.Value) + 1;
                            }
                            else
                            {
                                m_rangeScanPoints.Value = (int)Math.Ceiling((m_rangeStopFreq.Value - m_rangeStartFreq.Value) / m_rangeStep.Value) + 1;
                            }

                            m_rangeScanPoints.Enabled = false;
                        }
                        else
                        {
                            if (!UseTDSEngine())
                            {
                                m_rangeScanPoints.Value = (int)((m_rangeStopFreq.Value - m_rangeStartFreq.Value) / m_rangeStep.Value) + 1;
                            }
                            else
                            {
                                m_rangeScanPoints.Value = (int)Math.Ceiling((m_rangeStopFreq.Value - m_rangeStartFreq.Value) / m_rangeStep.Value) + 1;
                            }
                        }
                    }
                    else
                    {
                        // Each point grows by m_rangeLogPercent of the previous frequency until
                        // stop is reached. Start 1 MHz, stop 2 MHz, 10 percent: 1, 1.1, 1.21, and
                        // so on up to 1.9487 and 2.1436 MHz give 9 points. The count is capped at
                        // MAX_TRACE_POINT without moving stop, and no parity adjustment happens in
                        // this path.
                        int points = 1;
                        double sum = m_rangeStartFreq.Value;
                        while (sum < m_rangeStopFreq.Value)
                        {
                            sum += sum * (m_rangeLogPercent.Value / 100);
                            points++;
                        }
                        scanpoints = points;
                        if (scanpoints > FreqScanMeasurement.MAX_TRACE_POINT)
                        {
                            scanpoints = FreqScanMeasurement.MAX_TRACE_POINT;
                        }
                        if (scanpoints <= 1)
                        {
                            if (m_rangeStep.Enabled == false)
                            {
                                m_rangeStep.Enabled = true;
                                // Only the first increment is stored as the step: start times the
                                // percentage, 1 MHz at 10 percent gives 100 kHz.
                                m_rangeStep.Value = m_rangeStartFreq.Value * (m_rangeLogPercent.Value / 100);
                                m_rangeStep.Enabled = false;
                            }
                            else
                            {
                                m_rangeStep.Value = m_rangeStartFreq.Value * (m_rangeLogPercent.Value / 100);
                            }
                        }
                        else if (m_rangeStep.Enabled == false)
                        {
                            m_rangeStep.Enabled = true;
                            m_rangeStep.Value = m_rangeStartFreq.Value * (m_rangeLogPercent.Value / 100);
                            m_rangeStep.Enabled = false;
                        }
                        else
                        {
                            m_rangeStep.Value = m_rangeStartFreq.Value * (m_rangeLogPercent.Value / 100);
                        }

                        if (scanpoints <= 1)
                        {
                            if (m_rangeScanPoints.Enabled == false)
                            {
                                m_rangeScanPoints.Enabled = true;
                                m_rangeScanPoints.Value = 1;
                                m_rangeScanPoints.Enabled = false;
                            }
                            else
                            {
                                m_rangeScanPoints.Value = 1;
                            }
                        }
                        else if (m_rangeScanPoints.Enabled == false)
                        {
                            m_rangeScanPoints.Enabled = true;
                            // The log count is stored directly rather than rederived from the
                            // step, since the step here does not divide the span evenly.
                            m_rangeScanPoints.Value = scanpoints;
                            m_rangeScanPoints.Enabled = false;
                        }
                        else
                        {
                            m_rangeScanPoints.Value = scanpoints;
                        }
                    }
                }
                else
                {

                    // Manual step outside Initial scans: the count is floor(span / step) + 1 from
                    // the user step; over the maximum, it is capped and the step widened to span /
                    // (MAX_TRACE_POINT - 1).
                    if ((ScanType)m_scanType.Value != ScanType.Initial)
                    {
                        scanpoints = (int)((m_rangeStopFreq.Value - m_rangeStartFreq.Value) / (m_rangeStep.Value)) + 1;

                        //check if scanpoints is greater than max, and scale it down to max if necessary
                        if (scanpoints > FreqScanMeasurement.MAX_TRACE_POINT)
                        {
                            scanpoints = FreqScanMeasurement.MAX_TRACE_POINT;
                            if (m_rangeStep.Enabled == false)
                            {
                                m_rangeStep.Enabled = true;
                                m_rangeStep.Value = (m_rangeStopFreq.Value - m_rangeStartFreq.Value) / (scanpoints - 1);
                                m_rangeStep.Enabled = false;
                            }
                            else
                            {
                                m_rangeStep.Value = (m_rangeStopFreq.Value - m_rangeStartFreq.Value) / (scanpoints - 1);
                            }
                        }
                        else
                        {
                            // The number of intervals is taken from the count, and the step is
                            // widened so those intervals cover the span exactly. In the example, 3
                            // intervals give a step of 333.33 kHz, and the point count written
                            // below is again floor(span / step) + 1. A single point is left at 1,
                            // and the step then equals the whole span.
                            int intervals = scanpoints == 1 ? scanpoints : scanpoints - 1;
                            if (m_rangeStep.Enabled == false)
                            {
                                m_rangeStep.Enabled = true;
                                m_rangeStep.Value = (m_rangeStopFreq.Value - m_rangeStartFreq.Value) / (intervals);
                                m_rangeStep.Enabled = false;
                            }
                            else
                            {
                                m_rangeStep.Value = (m_rangeStopFreq.Value - m_rangeStartFreq.Value) / (intervals);
                            }
                        }

                        if (scanpoints <= 1)
                        {
                            if (m_rangeScanPoints.Enabled == false)
                            {
                                m_rangeScanPoints.Enabled = true;
                                m_rangeScanPoints.Value = 1;
                                m_rangeScanPoints.Enabled = false;
                            }
                            else
                            {
                                m_rangeScanPoints.Value = 1;
                            }
                        }
                        else if (m_rangeScanPoints.Enabled == false)
                        {
                            m_rangeScanPoints.Enabled = true;
                            // Rederived from the widened step, so the stored count matches the
                            // step actually written.
                            m_rangeScanPoints.Value = (int)((m_rangeStopFreq.Value - m_rangeStartFreq.Value) / m_rangeStep.Value) + 1;
                            m_rangeScanPoints.Enabled = false;
                        }
                        else
                        {
                            m_rangeScanPoints.Value = (int)((m_rangeStopFreq.Value - m_rangeStartFreq.Value) / m_rangeStep.Value) + 1;
                        }
                    }
                    else
                    {
                        // Initial scans round up instead: span 1 MHz and step 300 kHz give
                        // ceiling(3.33 + 1) = 5 points, and the step stays 300 kHz unless the
                        // count exceeds the maximum.
                        scanpoints = (int)Math.Ceiling((m_rangeStopFreq.Value - m_rangeStartFreq.Value) / (m_rangeStep.Value) + 1);

                        //check if scanpoints is greater than max, and scale it down to max if necessary
                        if (scanpoints > FreqScanMeasurement.MAX_TRACE_POINT)
                        {
                            scanpoints = FreqScanMeasurement.MAX_TRACE_POINT;
                            if (m_rangeStep.Enabled == false)
                            {
                                m_rangeStep.Enabled = true;
                                m_rangeStep.Value = (m_rangeStopFreq.Value - m_rangeStartFreq.Value) / (scanpoints - 1);
                                m_rangeStep.Enabled = false;
                            }
                            else
                            {
                                m_rangeStep.Value = (m_rangeStopFreq.Value - m_rangeStartFreq.Value) / (scanpoints - 1);
                            }
                        }

                        if (scanpoints <= 1)
                        {
                            if (m_rangeScanPoints.Enabled == false)
                            {
                                m_rangeScanPoints.Enabled = true;
                                m_rangeScanPoints.Value = 1;
                                m_rangeScanPoints.Enabled = false;
                            }
                            else
                            {
                                m_rangeScanPoints.Value = 1;
                            }
                        }
                        else if (m_rangeScanPoints.Enabled == false)
                        {
                            m_rangeScanPoints.Enabled = true;
                            m_rangeScanPoints.Value = scanpoints;
                            m_rangeScanPoints.Enabled = false;
                        }
                        else
                        {
                            m_rangeScanPoints.Value = scanpoints;
                        }
                    }
                }

                //reset range scan point dependent
                if ((ScanType)m_scanType.Value != ScanType.TimeDomain)
                {
                    // Undoes the time-domain lock applied above: once the scan type is no longer
                    // time-domain, a disabled step mode gets its previous value back and stays
                    // disabled.
                    if (!m_rangeStepMode.Enabled)
                    {
                        m_rangeStepMode.Enabled = true;
                        m_rangeStepMode.Value = m_rangeStepMode.PreviousValue;
                        m_rangeStepMode.Enabled = false;
                    }
                }
            }
            else
            {
                //if the scan type is TDS, we should open the Rang Step Auto coupling by default
                if ((ScanType)m_scanType.Value == ScanType.TimeDomain)
                {
                    // Outside auto step, a time-domain scan forces scan-points mode on and leaves
                    // it disabled, the same way step mode is locked above.
                    m_rangeScanPointsMode.Enabled = true;
                    m_rangeScanPointsMode.Value = true;
                    m_rangeScanPointsMode.Enabled = false;
                }

                // User-defined scanpoints
                if (m_rangeScanPointsMode.Value == true)
                {
                    // Scan-points mode with the RBW rule uses the same point formulas as the
                    // auto-step path.
                    if ((RangeAutoStepMode)m_rangeAutoStepRules.Value == RangeAutoStepMode.Rbw)
                    {
                        if (!UseTDSEngine())
                        {
                            scanpoints = (int)Math.Ceiling(m_rangePPRBW.Value * (m_rangeStopFreq.Value - m_rangeStartFreq.Value) / (m_rangeRbw.Value));
                        }
                        else
                        {
                            scanpoints = (int)Math.Ceiling(m_rangePPRBW.Value * (m_rangeStopFreq.Value - m_rangeStartFreq.Value) / (m_rangeRbw.Value)) + 1;
                        }

                        if (!UseTDSEngine() && IsEven(scanpoints)) //add one point if scanpoints is even, spur removal  
                            scanpoints++;

                        // Same clip as the auto-step path, except the count is recomputed without
                        // the extra point and the error is posted whether or not this range is on.
                        if (scanpoints > FreqScanMeasurement.MAX_TRACE_POINT)
                        {
                            m_rangeStopFreq.Value = (m_rangeRbw.Value * (FreqScanMeasurement.MAX_TRACE_POINT - 1)) / m_rangePPRBW.Value + m_rangeStartFreq.Value;
                            scanpoints = (int)Math.Ceiling(m_rangePPRBW.Value * (m_rangeStopFreq.Value - m_rangeStartFreq.Value) / (m_rangeRbw.Value));
                            msgService.PostErrorMsg(ScpiStatusNumber.SettingsConflict, m_resources.GetMessage("EMIReceiver.RangeStopFreqClipped"));

                            if (m_stopFreqMode.Value)
                            {
                                for (int i = RangeParameterStateFactory.numberOfRanges - 1; i >= 0; i--)
                                {
                                    if (m_rangeState[i].Value)
                                    {
                                        m_stopFreq.Value = m_rangeStopFreqArray[i].Value;
                                        break;
                                    }
                                }
                            }
                        }

                        if (scanpoints <= 1)
                        {
                            if (m_rangeStep.Enabled == false)
                            {
                                m_rangeStep.Enabled = true;
                                m_rangeStep.Value = (m_rangeStopFreq.Value - m_rangeStartFreq.Value);
                                m_rangeStep.Enabled = false;
                            }
                            else
                            {
                                m_rangeStep.Value = (m_rangeStopFreq.Value - m_rangeStartFreq.Value);
                            }
                        }
                        else
                        {
                            if (m_rangeStep.Enabled == false)
                            {
                                m_rangeStep.Enabled = true;
                                if (!UseTDSEngine())
                                {
                                    m_rangeStep.Value = (m_rangeStopFreq.Value - m_rangeStartFreq.Value) / (scanpoints - 1);
                                }
                                else
                                {
                                    m_rangeStep.Value = (m_rangeRbw.Value) / m_rangePPRBW.Value;
                                }
                                m_rangeStep.Enabled = false;
                            }
                            else if (!UseTDSEngine())
                            {
                                m_rangeStep.Value = (m_rangeStopFreq.Value - m_rangeStartFreq.Value) / (scanpoints - 1);
                            }
                            else
                            {
                                m_rangeStep.Value = (m_rangeRbw.Value) / m_rangePPRBW.Value;
                            }
                            // The count written here is overwritten by the block below with a
                            // value derived from the step.
                            if (m_rangeScanPoints.Enabled == false)
                            {
                                m_rangeScanPoints.Enabled = true;
                                m_rangeScanPoints.Value = scanpoints;
                                m_rangeScanPoints.Enabled = false;
                            }
                            else
                            {
                                m_rangeScanPoints.Value = scanpoints;
                            }
                        }

                        if (scanpoints <= 1)
                        {
                            if (m_rangeScanPoints.Enabled == false)
                            {
                                m_rangeScanPoints.Enabled = true;
                                m_rangeScanPoints.Value = 1;
                                m_rangeScanPoints.Enabled = false;
                            }
                            else
                            {
                                m_rangeScanPoints.Value = 1;
                            }
                        }
                        else if (m_rangeScanPoints.Enabled == false)
                        {
                            m_rangeScanPoints.Enabled = true;

                            if (!UseTDSEngine())
                            {
                                m_rangeScanPoints.Value = (int)((m_rangeStopFreq.Value - m_rangeStartFreq.Value) / m_rangeStep.Value) + 1;
                            }
                            else
                            {
                                m_rangeScanPoints.Value = (int)Math.Ceiling((m_rangeStopFreq.Value - m_rangeStartFreq.Value) / m_rangeStep.Value) + 1;
                            }

                            m_rangeScanPoints.Enabled = false;
                        }
                        else
                        {
                            if (!UseTDSEngine())
                            {
                                m_rangeScanPoints.Value = (int)((m_rangeStopFreq.Value - m_rangeStartFreq.Value) / m_rangeStep.Value) + 1;
                            }
                            else
                            {
                                m_rangeScanPoints.Value = (int)Math.Ceiling((m_rangeStopFreq.Value - m_rangeStartFreq.Value) / m_rangeStep.Value) + 1;
                            }
                        }
                    }
                    else
                    {
                        // Same log-growth count as in the auto-step path; the 1 MHz to 2 MHz at 10
                        // percent example again gives 9 points.
                        int points = 1;
                        double sum = m_rangeStartFreq.Value;
                        while (sum < m_rangeStopFreq.Value)
                        {
                            sum += sum * (m_rangeLogPercent.Value / 100);
                            points++;
                        }
                        scanpoints = points;
                        //add one point if scanpoints is even
                        if (IsEven(scanpoints))
                            scanpoints++;

                        if (scanpoints > FreqScanMeasurement.MAX_TRACE_POINT)
                        {
                            scanpoints = FreqScanMeasurement.MAX_TRACE_POINT;
                        }
                        if (scanpoints <= 1)
                        {
                            if (m_rangeStep.Enabled == false)
                            {
                                m_rangeStep.Enabled = true;
                                m_rangeStep.Value = m_rangeStartFreq.Value * (m_rangeLogPercent.Value / 100);
                                m_rangeStep.Enabled = false;
                            }
                            else
                            {
                                m_rangeStep.Value = m_rangeStartFreq.Value * (m_rangeLogPercent.Value / 100);
                            }
                        }
                        else
                        {
                            if (m_rangeStep.Enabled == false)
                            {
                                m_rangeStep.Enabled = true;
                                m_rangeStep.Value = m_rangeStartFreq.Value * (m_rangeLogPercent.Value / 100);
                                m_rangeStep.Enabled = false;
                            }
                            else
                            {
                                m_rangeStep.Value = m_rangeStartFreq.Value * (m_rangeLogPercent.Value / 100);
                            }
                            if (m_rangeScanPoints.Enabled == false)
                            {
                                m_rangeScanPoints.Enabled = true;
                                m_rangeScanPoints.Value = scanpoints;
                                m_rangeScanPoints.Enabled = false;
                            }
                            else
                            {
                                m_rangeScanPoints.Value = scanpoints;
                            }
                        }
                    }
                }
                else  //Fixed RBW and Fixed Step
                {
                    // Fixed RBW and fixed points: the user's count sets the step, so a 1 MHz span
                    // with 11 points gives 100 kHz.
                    if (m_rangeStep.Enabled == false)
                    {
                        m_rangeStep.Enabled = true;
                        m_rangeStep.Value = (m_rangeStopFreq.Value - m_rangeStartFreq.Value) / (m_rangeScanPoints.Value - 1);
                        m_rangeStep.Enabled = false;
                    }
                    else
                    {
                        m_rangeStep.Value = (m_rangeStopFreq.Value - m_rangeStartFreq.Value) / (m_rangeScanPoints.Value - 1);
                    }
                }
            }

            // Adjacent enabled ranges share a boundary point, so one is subtracted whenever range
            // i and range i-1 are both on: ranges 0 and 1 with 501 and 601 points total 1101, and
            // a lone range 3 with 200 adds 200. Over MAX_TRACE_POINT, this range is switched off
            // and its 1-based number goes into the message.
            if ((bool)m_rangeState[m_index].Value == true)
            {
                int MeasPoints = 0;
                for (int i = 0; i < 10; i++)
                {
                    if ((bool)m_rangeState[i].Value == true)
                    {
                        MeasPoints += m_rangePoints[i].Value;
                        if (i != 0 && (bool)m_rangeState[i - 1].Value == true)
                        {
                            MeasPoints -= 1;
                        }
                    }
                }
                if (MeasPoints > FreqScanMeasurement.MAX_TRACE_POINT)
                {
                    m_rangeState[m_index].Value = false;
                    msgService.PostErrorMsg(ScpiStatusNumber.SettingsConflict,
                                            m_resources.GetMessage("EMIReceiver.RangeOffAsExceedingPointsLimits", new[] { (m_index + 1).ToString() }));
                }
            }

            // Format is set from the final RBW, after coupling and clipping.
            AdjustDisplayFormat();

            // Dwell limits come last so they see the final RBW and range states.
            RecalculateMinDwellTime();
        }

        /// <summary>
        /// Builds the RBWX entry quantizer from a table chosen by EMC standard and snaps RBWX to
        /// it. CISPR takes the BandAB table when RBW is exactly 200 Hz or 9 kHz, the BandCD table
        /// at exactly 120 kHz, and the general CISPR 3 dB table otherwise; MIL takes the platform
        /// MIL 3 dB table; no standard takes the cached 3 dB table. Adjust calls it after setting a
        /// CISPR RBW.
        /// </summary>
        private void SelectRbwxEntryQuantizer()
        {
            Hashtable platformDB = data.SafeGet<Hashtable>("PlatformDatabase");
            EmcStandard emcStd = (EmcStandard)m_emcStd.Value;

            if (emcStd != EmcStandard.None)
            {
                ExplicitSequenceProvider q;
                if (emcStd == EmcStandard.CISPR)
                {
                    double[] table;
                    // Exact double comparison: only RBW values that are exactly these numbers, as
                    // written by CISPR coupling, select the band tables.
                    if ((double)m_rangeRbw.Value == 200 || (double)m_rangeRbw.Value == 9000)
                    {
                        table = ScanTableStateHelpers.GetCispr3dbBandABRbwTable(data);
                    }
                    else if ((double)m_rangeRbw.Value == 120000)
                    {
                        table = ScanTableStateHelpers.GetCispr3dbBandCDRbwTable(data);
                    }
                    else
                    {
                        table = ScanTableStateHelpers.GetCispr3dbRbwTable(data);
                    }
                    ExplicitSequence seq = new ExplicitSequence(table);
                    q = new ExplicitSequenceProvider(seq);
                }
                else
                {
                    // A MIL 
                    double[] milrbws = (double[])platformDB["RbwMil3dbTable"];
                    ExplicitSequence seq = new ExplicitSequence(milrbws);
                    q = new ExplicitSequenceProvider(seq);
                }
                m_rangeRbwx.EntryQuantizer = q;
            }
            else
            {
                // non-EMC
                ExplicitSequence seq = new ExplicitSequence(m_rbw3dBTable);
                ExplicitSequenceProvider q = new ExplicitSequenceProvider(seq);
                m_rangeRbwx.EntryQuantizer = q;
            }

            // Snapping after the quantizer is replaced keeps RBWX on a value of the new table.
            m_rangeRbwx.Value = m_rangeRbwx.EntryQuantizer.AdjustValue(m_rangeRbwx.Value);
        }
        
        /// <summary>
        /// Configures both quantizers. RBWX is set up exactly as in SelectRbwxEntryQuantizer and
        /// snapped; then RBW gets its table and limits, and each branch ends with SyncRbwxToRbw so
        /// RBW is derived again from the snapped RBWX.
        /// </summary>
        private void SelectRbwEntryQuantizer()
        {
            Hashtable platformDB = data.SafeGet<Hashtable>("PlatformDatabase");
            EmcStandard emcStd = (EmcStandard)m_emcStd.Value;

            if (emcStd != EmcStandard.None)
            {
                ExplicitSequenceProvider q;
                if (emcStd == EmcStandard.CISPR)
                {
                    double[] table;
                    // The CISPR table is chosen from the RBW value present before its own
                    // quantizer is replaced further down.
                    if ((double)m_rangeRbw.Value == 200 || (double)m_rangeRbw.Value == 9000)
                    {
                        table = ScanTableStateHelpers.GetCispr3dbBandABRbwTable(data);
                    }
                    else if ((double)m_rangeRbw.Value == 120000)
                    {
                        table = ScanTableStateHelpers.GetCispr3dbBandCDRbwTable(data);
                    }
                    else
                    {
                        table = ScanTableStateHelpers.GetCispr3dbRbwTable(data);
                    }
                    ExplicitSequence seq = new ExplicitSequence(table);
                    q = new ExplicitSequenceProvider(seq);
                }
                else
                {
                    // A MIL 
                    double[] milrbws = (double[])platformDB["RbwMil3dbTable"];
                    ExplicitSequence seq = new ExplicitSequence(milrbws);
                    q = new ExplicitSequenceProvider(seq);
                }
                m_rangeRbwx.EntryQuantizer = q;
            }
            else
            {
                // non-EMC
                ExplicitSequence seq = new ExplicitSequence(m_rbw3dBTable);
                ExplicitSequenceProvider q = new ExplicitSequenceProvider(seq);
                m_rangeRbwx.EntryQuantizer = q;
            }

            m_rangeRbwx.Value = m_rangeRbwx.EntryQuantizer.AdjustValue(m_rangeRbwx.Value);

            double[] rbws;
            if (emcStd != EmcStandard.None)
            {
                if (emcStd == EmcStandard.CISPR)
                {
                    rbws = (double[])platformDB["RbwCisprTable"];
                }
                else
                {
                    rbws = (double[])platformDB["RbwMilTable"];
                }

                ExplicitSequence seq = new ExplicitSequence(rbws);
                ExplicitSequenceProvider q = new ExplicitSequenceProvider(seq);
                m_rangeRbw.EntryQuantizer = q;
                // Under either EMC standard RBW is limited to 10 Hz to 10 MHz, or to 1 MHz for a
                // time-domain scan.
                m_rangeRbw.MinValue = 10;

                if ((ScanType)m_scanType.Value != ScanType.TimeDomain)
                {
                    m_rangeRbw.MaxValue = 10e6;
                }
                else
                {
                    m_rangeRbw.MaxValue = 1e6;
                }
                SyncRbwxToRbw();
            }

            else if ((RbwShape)m_rbwShape.Value == RbwShape.Flattop)
            {
                ExplicitSequence seq = new ExplicitSequence(m_rbwFlattopTable);
                ExplicitSequenceProvider q = new ExplicitSequenceProvider(seq);
                m_rangeRbw.EntryQuantizer = q;
                m_rangeRbw.MinValue = 3; // 3 Hz Editable min. (vsa range check is [2.68Hz to 8.16MHz])
                m_rangeRbw.MaxValue = 8e6; // flattop's maximum RBW
                SyncRbwxToRbw();
            }

            else
            {
                // Filter bandwidth selects both the RBW table and the limits paired with it. A
                // value outside the four cases leaves the quantizer and limits as they were, and
                // RBW is still derived from RBWX afterwards.
                RbwFilterBw rbwFilter = (RbwFilterBw)m_rbwFilterBW.Value;
                switch (rbwFilter)
                {
                    case RbwFilterBw.Rbw3dB:
                        ExplicitSequence seq3db = new ExplicitSequence(m_rbw3dBTable);
                        ExplicitSequenceProvider q3db = new ExplicitSequenceProvider(seq3db);
                        m_rangeRbw.EntryQuantizer = q3db;
                        m_rangeRbw.MinValue = 1;
                        m_rangeRbw.MaxValue = 8e6;
                        break;
                    case RbwFilterBw.Rbw6dB:
                        ExplicitSequence seq6db = new ExplicitSequence(m_rbw6dBTable);
                        ExplicitSequenceProvider q6db = new ExplicitSequenceProvider(seq6db);
                        m_rangeRbw.EntryQuantizer = q6db;
                        m_rangeRbw.MinValue = 1.41;
                        m_rangeRbw.MaxValue = 8.07e6;
                        break;
                    case RbwFilterBw.Rbw300Hz:
                        ExplicitSequence seqNoise = new ExplicitSequence(m_rbwNoiseTable);
                        ExplicitSequenceProvider qNoise = new ExplicitSequenceProvider(seqNoise);
                        m_rangeRbw.EntryQuantizer = qNoise;
                        m_rangeRbw.MinValue = 1.06;
                        m_rangeRbw.MaxValue = 7.21e6;
                        break;
                    case RbwFilterBw.RbwImpulse:
                        ExplicitSequence seqImpulse = new ExplicitSequence(m_rbwImpulseTable);
                        ExplicitSequenceProvider qImpulse = new ExplicitSequenceProvider(seqImpulse);
                        m_rangeRbw.EntryQuantizer = qImpulse;
                        m_rangeRbw.MinValue = 1.49;
                        m_rangeRbw.MaxValue = 6.9e6;
                        break;
                }
                SyncRbwxToRbw();
            }


        }

        /// <summary>
        /// Tests the lowest bit, which also holds for negative values: -3 &amp; 1 is 1, so -3 is
        /// odd.
        /// </summary>
        private bool IsEven(int intValue)
        {
            return (intValue & 0x1) == 0;
        }

        /// <summary>
        /// Chooses the RBW format string. MIL always uses A1; CISPR uses A2 only at exactly 120 kHz
        /// and A1 otherwise; without a standard, peak channel with the 3 dB filter or flattop uses
        /// A1 from 4 MHz up and A2 below, and every other case uses A3.
        /// </summary>
        private void AdjustDisplayFormat()
        {
            if ((EmcStandard)m_emcStd.Value != EmcStandard.None)
            {
                //apply CISPR format to emi since emi does not have rbw shape
                if ((EmcStandard)m_emcStd.Value == EmcStandard.MIL)
                {
                    m_rangeRbw.FormatString = "{0:A1}Hz";
                }
                else
                {
                    if ((double)m_rangeRbw.Value == 120000)
                    {
                        m_rangeRbw.FormatString = "{0:A2}Hz";
                    }
                    else
                    {
                        m_rangeRbw.FormatString = "{0:A1}Hz";
                    }
                }

                return;
            }

            // The 4 MHz threshold compares the current RBW, so the format can change when RBW
            // crosses it during Adjust.
            if (((RbwShape)m_rbwShape.Value == RbwShape.PeakChannel && (RbwFilterBw)m_rbwFilterBW.Value == RbwFilterBw.Rbw3dB)
                        || (RbwShape)m_rbwShape.Value == RbwShape.Flattop)
            {
                if ((double)m_rangeRbw.Value >= 4e6)
                {
                    m_rangeRbw.FormatString = "{0:A1}Hz";
                }
                else
                {
                    m_rangeRbw.FormatString = "{0:A2}Hz";
                }
            }
            else
            {
                m_rangeRbw.FormatString = "{0:A3}Hz";
            }
        }

        /// <summary>
        /// Derives RBWX from RBW. Under an EMC standard the helper does it. For peak channel, an
        /// index for RBW is looked up in the table of the selected filter bandwidth and the 3 dB
        /// entry at that position is taken; an unmatched filter bandwidth leaves index 0. Flattop
        /// snaps RBW and copies it. Any other shape leaves RBWX unchanged.
        /// </summary>
        private void SyncRbwToRbwX()
        {
            if ((EmcStandard)m_emcStd.Value != EmcStandard.None)
            {
                ScanTableStateHelpers.SetRbwToRbwxForEmi(data, m_index);
            }
            else
            {
                if ((RbwShape)m_rbwShape.Value == RbwShape.PeakChannel)
                {
                    int index = 0;
                    switch ((RbwFilterBw)m_rbwFilterBW.Value)
                    {
                        case RbwFilterBw.Rbw3dB:
                            index = RbwStepProvider.GetIndexOfRbwTable(m_rbw3dBTable, m_rangeRbw.Value);
                            break;
                        case RbwFilterBw.Rbw6dB:
                            index = RbwStepProvider.GetIndexOfRbwTable(m_rbw6dBTable, m_rangeRbw.Value);
                            break;
                        case RbwFilterBw.Rbw300Hz:
                            index = RbwStepProvider.GetIndexOfRbwTable(m_rbwNoiseTable, m_rangeRbw.Value);
                            break;
                        case RbwFilterBw.RbwImpulse:
                            index = RbwStepProvider.GetIndexOfRbwTable(m_rbwImpulseTable, m_rangeRbw.Value);
                            break;
                    }

                    SetRbwToRbwX(index);
                }
                else if ((RbwShape)m_rbwShape.Value == RbwShape.Flattop)
                {
                    // Flattop has a single table, so RBW and RBWX end up equal after snapping.
                    m_rangeRbw.Value = m_rangeRbw.EntryQuantizer.AdjustValue(m_rangeRbw.Value);
                    m_rangeRbwx.Value = m_rangeRbw.Value;
                }

            }


        }

        /// <summary>
        /// Reverse of SyncRbwToRbwX: the index always comes from the 3 dB table using RBWX, then
        /// picks the entry at that position in the selected filter bandwidth table, so positions
        /// across the four tables are treated as matching.
        /// </summary>
        private void SyncRbwxToRbw()
        {
            if ((EmcStandard)m_emcStd.Value != EmcStandard.None)
            {
                ScanTableStateHelpers.SetRbwxToRbwForEmi(data, m_index);
            }
            else
            {
                if ((RbwShape)m_rbwShape.Value == RbwShape.PeakChannel)
                {
                    int index = 0;
                    index = RbwStepProvider.GetIndexOfRbwTable(m_rbw3dBTable, m_rangeRbwx.Value);

                    switch ((RbwFilterBw)m_rbwFilterBW.Value)
                    {
                        case RbwFilterBw.Rbw3dB:
                            SetRbwxToRbw(m_rbw3dBTable, index, true);
                            break;
                        case RbwFilterBw.Rbw6dB:
                            SetRbwxToRbw(m_rbw6dBTable, index, false);
                            break;
                        case RbwFilterBw.Rbw300Hz:
                            SetRbwxToRbw(m_rbwNoiseTable, index, false);
                            break;
                        case RbwFilterBw.RbwImpulse:
                            SetRbwxToRbw(m_rbwImpulseTable, index, false);
                            break;
                    }
                }
                else if ((RbwShape)m_rbwShape.Value == RbwShape.Flattop)
                {
                    // RBWX is snapped to its quantizer before RBW copies it, so both hold the same
                    // table value.
                    m_rangeRbwx.Value = m_rangeRbwx.EntryQuantizer.AdjustValue(m_rangeRbwx.Value);
                    m_rangeRbw.Value = m_rangeRbwx.Value;
                }

            }

        }

        /// <summary>
        /// Clamps the index into the 3 dB table before reading: with 40 entries, index 45 becomes
        /// 39 and -1 becomes 0.
        /// </summary>
        private void SetRbwToRbwX(int index)
        {
            int difference = 1; // We want index to be within the table
            if (index >= m_rbw3dBTable.Length - difference)
            {
                index = m_rbw3dBTable.Length - difference;
            }
            else if (index < 0)
            {
                index = 0;
            }

            m_rangeRbwx.Value = m_rbw3dBTable[index];
        }


        /// <summary>
        /// Same clamp, but the 3 dB table is held three entries short of its end: with 40 entries,
        /// index 38 becomes 37 for the 3 dB table and stays 38 for the others.
        /// </summary>
        private void SetRbwxToRbw(double[] rbwTable, int index, bool isRbw3dB)
        {
            int difference = 1;
            if (isRbw3dB)
            {
                difference = 3;
            }

            if (index >= rbwTable.Length - difference)
            {
                index = rbwTable.Length - difference;
            }
            else if (index < 0)
            {
                index = 0;
            }

            m_rangeRbw.Value = rbwTable[index];
        }
    }

}
