/*
 * Static helpers that classify the MAM detector settings stored under "MAMDetector" in a data
 * dictionary, and use them to keep each range's RBW and RBWX values paired. A trace counts as
 * active when its detector is not OFF. The Check methods test for one detector or for a
 * combination, and with a detIndex other than -1 they inspect only that entry. The Set methods
 * snap one bandwidth to a table from the "PlatformDatabase" hashtable, then take the other
 * bandwidth from a parallel table at the same index; the tables are chosen by EMC standard, RBW
 * value and active detectors. Two dependency-info classes make the total sweep time follow the
 * total range time.
 */
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI.Scpi;
using System;
using System.Collections;
using MeasCoreCommon;
using Common.DR;

namespace BriroDor.Measurements.FrequencyScan
{
    /// <summary>
    /// Remember: do not use ScanTable because it is SMC specific.
    /// </summary>
    public class ScanTableMAMStateHelpers
    {
        /// <summary>
        /// It contains FCC20 dB Detector, but excludes FCC6 dB. For maintainance reason, it is easier to list FCC20 here.
        /// </summary>
        public static readonly DetectorMAM[] EmiDetectors = { DetectorMAM.CisprQuasiPeakQPA, DetectorMAM.FCC20dB, DetectorMAM.CisprRMSAvgQPA };
        /// <summary>
        /// Holds the three EMI detectors of EmiDetectors plus PEAK. IsDetectorEmiOrPeak and
        /// CheckNoOtherEmiOrPeakDetectorActive test against this set, so adding a member here
        /// changes which combinations count as another active detector.
        /// </summary>
        public static readonly DetectorMAM[] EmiOrPeakDetectors = new DetectorMAM[] { DetectorMAM.CisprQuasiPeakQPA, DetectorMAM.FCC20dB, DetectorMAM.CisprRMSAvgQPA, DetectorMAM.PEAK };
        /// <summary>
        /// Holds the same three detectors as EmiDetectors.
        /// </summary>
        public static readonly DetectorMAM[] EmiOrAverageDetectors = new DetectorMAM[] { DetectorMAM.CisprQuasiPeakQPA, DetectorMAM.FCC20dB, DetectorMAM.CisprRMSAvgQPA };
        /// <summary>
        /// Holds PEAK, NEG_PEAK and SAMPLE; none of these is in EmiDetectors.
        /// </summary>
        public static readonly DetectorMAM[] VbwBasedDetectors = new DetectorMAM[] { DetectorMAM.PEAK, DetectorMAM.NEG_PEAK, DetectorMAM.SAMPLE };

        /// <summary>
        /// True when at least one non-OFF trace uses a detector from EmiDetectors.
        /// </summary>
        public static bool AnyEmiDetector(IDataDictionary data)
        {
            return IsDetectorActive(data, EmiDetectors);
        }

        /// <summary>
        /// Linear scan of EmiOrPeakDetectors. For example, CisprRMSAvgQPA and PEAK return true,
        /// while NEG_PEAK and OFF return false.
        /// </summary>
        public static bool IsDetectorEmiOrPeak(DetectorMAM det)
        {
            bool determine = false;

            for (int i = 0; i < EmiOrPeakDetectors.Length; i++)
                if (det == EmiOrPeakDetectors[i])
                {
                    determine = true;
                    break;
                }

            return determine;
        }

        /// <summary>
        /// Linear scan of EmiDetectors; PEAK returns false here even though IsDetectorEmiOrPeak
        /// accepts it.
        /// </summary>
        public static bool IsDetectorEmi(DetectorMAM det)
        {
            bool determine = false;

            for (int i = 0; i < EmiDetectors.Length; i++)
                if (det == EmiDetectors[i])
                {
                    determine = true;
                    break;
                }

            return determine;
        }

        /// <summary>
        /// Glocal function to check if any of the input dets is active
        /// </summary>
        /// <param name="data"></param>
        /// <param name="dets"></param>
        /// <returns></returns>
        public static bool IsDetectorActive(IDataDictionary data, DetectorMAM[] dets)
        {
            // The detector array holds one entry per trace and its size sets how many traces are
            // examined, so an empty array gives false.
            IEnumParameterArray detectors = data.SafeGet<IEnumParameterArray>("MAMDetector");

            int numTraces = detectors.Size;
            for (int i = 0; i < numTraces; i++)
            {
                // A trace whose detector is OFF is treated as inactive and never matches, even if
                // OFF appears in dets.
                if (((DetectorMAM)detectors[i].Value) != DetectorMAM.OFF)
                {
                    DetectorMAM curDet = (DetectorMAM)detectors[i].Value;
                    for (int j = 0; j < dets.Length; j++)
                    {
                        // Returns at the first match, so the order of traces and of dets does not
                        // change the result.
                        if (curDet == dets[j])
                            return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// With detIndex -1 every non-OFF trace is searched. Any other value compares only that
        /// entry, which must lie within the detector array.
        /// </summary>
        public static bool CheckIsDetectorActive(IDataDictionary data, DetectorMAM emiOrPeakDetector, int detIndex = -1)
        {
            IEnumParameterArray detectors = data.SafeGet<IEnumParameterArray>("MAMDetector");
            if (detIndex != -1)
            {
                // In the single-index case OFF is not filtered out, but the result is still true
                // only if that entry equals the requested detector.
                return ((DetectorMAM)detectors[detIndex].Value == emiOrPeakDetector);
            }

            int numTraces = detectors.Size;
            for (int i = 0; i < numTraces; i++)
            {
                if (((DetectorMAM)detectors[i].Value) != DetectorMAM.OFF)
                {
                    DetectorMAM curDet = (DetectorMAM)detectors[i].Value;
                    if (curDet == emiOrPeakDetector)
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// True when the requested detector is on some non-OFF trace and no trace uses
        /// CisprQuasiPeakQPA. Example: traces with CisprRMSAvgQPA and PEAK give true for
        /// CisprRMSAvgQPA, and adding a quasi-peak trace makes it false. When the requested
        /// detector is CisprQuasiPeakQPA itself, its own presence does not count against it.
        /// </summary>
        public static bool CheckNoQPDIsDetectorActive(IDataDictionary data, DetectorMAM emiOrPeakDetector, int detIndex = -1)
        {
            bool emiOrPeakDetectorActive = false;
            bool qpDetectorActive = false;
            IEnumParameterArray detectors = data.SafeGet<IEnumParameterArray>("MAMDetector");

            // When a detIndex is given, the quasi-peak test is skipped and only that entry's
            // detector is compared.
            if (detIndex != -1)
            {
                return ((DetectorMAM)detectors[detIndex].Value == emiOrPeakDetector);
            }

            int numTraces = detectors.Size;
            for (int i = 0; i < numTraces; i++)
            {
                if (((DetectorMAM)detectors[i].Value) != DetectorMAM.OFF)
                {
                    DetectorMAM curDet = (DetectorMAM)detectors[i].Value;
                    if (curDet == emiOrPeakDetector)
                    {
                        emiOrPeakDetectorActive = true;
                    }
                    if (curDet == DetectorMAM.CisprQuasiPeakQPA && curDet != emiOrPeakDetector)
                    {
                        qpDetectorActive = true;
                    }
                }
            }

            if (emiOrPeakDetectorActive && !qpDetectorActive)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// True only when the requested detector is active and no other member of
        /// EmiOrPeakDetectors is on a non-OFF trace. Detectors outside that set, such as NEG_PEAK
        /// or SAMPLE, do not block the result. Example: PEAK with SAMPLE gives true for PEAK, and
        /// PEAK with FCC20dB gives false.
        /// </summary>
        public static bool CheckNoOtherEmiOrPeakDetectorActive(IDataDictionary data, DetectorMAM emiOrPeakDetector, int detIndex = -1)
        {
            bool emiOrPeakDetectorActive = false;
            bool otherEmiOrPeakDetectorActive = false;
            IEnumParameterArray detectors = data.SafeGet<IEnumParameterArray>("MAMDetector");

            // As in the other Check methods, a detIndex other than -1 reduces the test to a plain
            // equality on that one entry.
            if (detIndex != -1)
            {
                return ((DetectorMAM)detectors[detIndex].Value == emiOrPeakDetector);
            }

            int numTraces = detectors.Size;
            for (int i = 0; i < numTraces; i++)
            {
                if (((DetectorMAM)detectors[i].Value) != DetectorMAM.OFF)
                {
                    DetectorMAM curDet = (DetectorMAM)detectors[i].Value;
                    if (curDet == emiOrPeakDetector)
                    {
                        emiOrPeakDetectorActive = true;
                    }
                    // The same detector on several traces does not set this flag; only a different
                    // EMI or peak detector does.
                    if (IsDetectorEmiOrPeak(curDet) && curDet != emiOrPeakDetector)
                    {
                        otherEmiOrPeakDetectorActive = true;
                    }
                }
            }

            if (emiOrPeakDetectorActive && !otherEmiOrPeakDetectorActive)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Set Rbw value to Rbwx when
        /// Cispr3db selected
        /// RBW coupled
        /// ScanType == Emi
        /// </summary> 
        public static void SetRbwToRbwxForEmi(IDataDictionary data, int range)
        {
            // Both values are the elements at index range of the per-range RBW and RBWX arrays,
            // and the method assigns results through these references.
            IFrequencyParameter nRBW = data.SafeGet<IFrequencyParameterArray>(NameStrings.RangeMAMRBW)[range];
            IFrequencyParameter nRBWX = data.SafeGet<IFrequencyParameterArray>(NameStrings.RangeMAMRBWX)[range];

            EmcStandard emcStandard = (EmcStandard)data.SafeGet<IEnumParameter>(Names.EmcStandard).Value;
            Hashtable platformDatabase = data.SafeGet<Hashtable>("PlatformDatabase");

            double[] cispr3dbTable;
            double[] rbwTable;
            // Under Cispr2020 the RBWX table is chosen from the RBW value before it is snapped.
            // Exactly 200.0 or 9000.0 selects the band A/B table, exactly 120000.0 selects the
            // band C/D table, and any other value uses the detector-driven general choice. The
            // tests are exact, so 9000.5 falls through to the general table. Every other standard
            // uses the fixed Mil table pair whatever the detectors are.
            if (emcStandard == EmcStandard.Cispr2020)
            {
                if (nRBW.Value == 200.0 || nRBW.Value == 9000.0)
                    cispr3dbTable = GetCispr3dbBandABRbwTable(data);
                else if (nRBW.Value == 120000.0)
                    cispr3dbTable = GetCispr3dbBandCDRbwTable(data);
                else
                    cispr3dbTable = GetCispr3dbRbwTable(data);

                // All three RBWX table choices share this RBW table, and entries of the two tables
                // are paired by index.
                rbwTable = (double[])platformDatabase["RbwCisprTable"];
            }
            else
            {
                cispr3dbTable = (double[])platformDatabase["RbwMil3dbTable"];
                rbwTable = (double[])platformDatabase["RbwMilTable"];
            }

            // RBW is first snapped to the rbwTable entry that GetIndexOfRbwTable picks, and that
            // index is reused for RBWX. The clamp covers only the RBWX table, whose length can
            // differ from rbwTable's. Example: index 3 with a 3-entry RBWX table is clamped to 2,
            // so RBWX takes the last entry.
            int indexFromRbwTable = RbwStepProvider.GetIndexOfRbwTable(rbwTable, nRBW.Value);
            nRBW.Value = rbwTable[indexFromRbwTable];
            if (indexFromRbwTable >= cispr3dbTable.Length)
                indexFromRbwTable = (Int32)cispr3dbTable.Length - 1;
            else if (indexFromRbwTable < 0)
                indexFromRbwTable = 0;

            // RBWX always ends up as an entry of the selected table, never an arbitrary value.
            nRBWX.Value = cispr3dbTable[indexFromRbwTable];
        }
        /// <summary>
        /// Set Rbwx value to Rbw when
        /// Cispr3db selected;
        /// RBW coupled;
        /// ScanType == Emi
        /// </summary> 
        public static void SetRbwxToRbwForEmi(IDataDictionary data, int range)
        {
            // Mirror of SetRbwToRbwxForEmi: here RBWX is the value that is snapped and RBW is
            // derived from it.
            IFrequencyParameter nRBW = data.SafeGet<IFrequencyParameterArray>(NameStrings.RangeMAMRBW)[range];
            IFrequencyParameter nRBWX = data.SafeGet<IFrequencyParameterArray>(NameStrings.RangeMAMRBWX)[range];

            IEnumParameter emcStandard = data.SafeGet<IEnumParameter>(Names.EmcStandard);
            Hashtable platformDatabase = data.SafeGet<Hashtable>("PlatformDatabase");

            // define variables before use in below code
            double[] cispr3dbTable;
            double[] rbwTable;
            // The table choice is the same as in SetRbwToRbwxForEmi and still keys on the current
            // RBW. Under Cispr2020 the band of the old RBW therefore decides which RBWX table the
            // new RBWX is matched against.
            if ((EmcStandard)emcStandard.Value == EmcStandard.Cispr2020)
            {
                if (nRBW.Value == 200.0 || nRBW.Value == 9000.0)
                    cispr3dbTable = GetCispr3dbBandABRbwTable(data);
                else if (nRBW.Value == 120000.0)
                    cispr3dbTable = GetCispr3dbBandCDRbwTable(data);
                else
                    cispr3dbTable = GetCispr3dbRbwTable(data);

                rbwTable = (double[])platformDatabase["RbwCisprTable"];
            }
            else
            {
                cispr3dbTable = (Double[])platformDatabase["RbwMil3dbTable"];
                rbwTable = (double[])platformDatabase["RbwMilTable"];
            }

            // RBWX is snapped within its own table, and the resulting index picks RBW from
            // rbwTable, clamped to the last entry when the RBWX table is longer. Example: index 5
            // with a 4-entry RBW table sets RBW to rbwTable[3].
            int indexFromRbwTable = RbwStepProvider.GetIndexOfRbwTable(cispr3dbTable, nRBWX.Value);
            nRBWX.Value = cispr3dbTable[indexFromRbwTable];

            if (indexFromRbwTable >= rbwTable.Length)
                indexFromRbwTable = (Int32)rbwTable.Length - 1;
            else if (indexFromRbwTable < 0)
                indexFromRbwTable = 0;
            nRBW.Value = rbwTable[indexFromRbwTable];
        }
        /// <summary>
        /// Get the specified Rbwx table with 3dB lookup from Platform Database 
        /// BW table entry depend on what EMI detector is currently being used
        /// </summary>
        /// <param name="data"></param>
        /// <param name="detIndex"></param>
        /// <returns></returns>
        public static double[] GetCispr3dbRbwTable(IDataDictionary data, int detIndex = -1)
        {
            // Tests run in priority order. PEAK as the only EMI-or-peak detector selects the peak
            // table, then CisprRMSAvgQPA as the only one selects the RMS-average table, and
            // anything else gets the general table. Example: PEAK with CisprQuasiPeakQPA fails
            // both tests and returns the general table. The Set methods pass no detIndex, so all
            // traces are considered.
            double[] cispr3dbTable;
            //table entry depend on what EMI detector is currently being used
            Hashtable platformDatabase = data.SafeGet<Hashtable>("PlatformDatabase");
            if (CheckNoOtherEmiOrPeakDetectorActive(data, DetectorMAM.PEAK, detIndex))
            {
                cispr3dbTable = (double[])platformDatabase["RbwCisprPeak3dbTable"];
            }
            else if (CheckNoOtherEmiOrPeakDetectorActive(data, DetectorMAM.CisprRMSAvgQPA, detIndex))
            {
                cispr3dbTable = (double[])platformDatabase["RbwCisprRmsAvg3dbTable"];
            }
            else
            {
                cispr3dbTable = (double[])platformDatabase["RbwCispr3dbTable"];
            }
            return cispr3dbTable;
        }

        /// <summary>
        /// Get the specified Rbwx table with 3dB lookup from Platform Database 
        /// Band A, Band B, and Band E bandwidth table 
        /// </summary>
        /// <param name="data"></param>
        /// <param name="detIndex"></param>
        /// <returns></returns>
        public static double[] GetCispr3dbBandABRbwTable(IDataDictionary data, int detIndex = -1)
        {
            // Here mere presence decides. An active CisprQuasiPeakQPA selects the table stored
            // under the peak key even when other detectors are on. CisprRMSAvgQPA is tested only
            // when no quasi-peak trace is active, and if neither is found the general table is
            // returned.
            double[] cispr3dbTable;
            //table entry depend on what EMI detector is currently being used
            Hashtable platformDatabase = data.SafeGet<Hashtable>("PlatformDatabase");
            if (CheckIsDetectorActive(data, DetectorMAM.CisprQuasiPeakQPA, detIndex))
            {
                cispr3dbTable = (double[])platformDatabase["RbwCisprPeak3dbTable"];
            }
            else if (CheckIsDetectorActive(data, DetectorMAM.CisprRMSAvgQPA, detIndex))
            {
                cispr3dbTable = (double[])platformDatabase["RbwCisprRmsAvg3dbTable"];
            }
            else
            {
                cispr3dbTable = (double[])platformDatabase["RbwCispr3dbTable"];
            }
            return cispr3dbTable;
        }
        /// <summary>
        /// Get the specified Rbwx table with 3dB lookup from Platfrom Database
        /// Band C an Band D bandwidth table     
        /// </summary>
        /// <param name="data"></param>
        /// <param name="detIndex"></param>
        /// <returns></returns>
        public static double[] GetCispr3dbBandCDRbwTable(IDataDictionary data, int detIndex = -1)
        {
            // The peak table is chosen only when PEAK is the sole EMI-or-peak detector. The
            // RMS-average table is chosen when CisprRMSAvgQPA is active and no quasi-peak trace
            // is, even alongside PEAK or FCC20dB. Example: CisprRMSAvgQPA with FCC20dB gives the
            // RMS-average table here but the general table from GetCispr3dbRbwTable.
            double[] cispr3dbTable;
            //table entry depend on what EMI detector is currently being used
            Hashtable platformDatabase = data.SafeGet<Hashtable>("PlatformDatabase");
            if (CheckNoOtherEmiOrPeakDetectorActive(data, DetectorMAM.PEAK, detIndex))
            {
                cispr3dbTable = (double[])platformDatabase["RbwCisprPeak3dbTable"];
            }
            else if (CheckNoQPDIsDetectorActive(data, DetectorMAM.CisprRMSAvgQPA, detIndex))
            {
                cispr3dbTable = (double[])platformDatabase["RbwCisprRmsAvg3dbTable"];
            }
            else
            {
                cispr3dbTable = (double[])platformDatabase["RbwCispr3dbTable"];
            }
            return cispr3dbTable;
        }
    }

    /// <summary>
    /// Dependency info whose Adjust copies the total range time into the total sweep time.
    /// </summary>
    public class TotalSweepTimeDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// The wrapped TotalSweepTime parameter, taken from _externalObj after the base constructor
        /// has stored it.
        /// </summary>
        readonly ITimeParameter m_totalSweepTime;
        /// <summary>
        /// Source value read on every Adjust.
        /// </summary>
        readonly ITimeParameter m_rangeTime;

        /// <summary>
        /// Passed to the base constructor as this object's superiors: the total range time and
        /// sweep time dependency infos.
        /// </summary>
        private static System.Type[] m_superiors =
            {
                typeof(TotalRangeTimeDepInfo),
                typeof(SweepTimeDepInfo),
            };

        /// <summary>
        /// Wraps the TotalSweepTime entry of the dictionary and caches the TotalRangeTime parameter
        /// that Adjust reads.
        /// </summary>
        public TotalSweepTimeDepInfo(IDataDictionary info)
            : base(info[NameStrings.TotalSweepTime], info, m_superiors)
        {
            m_totalSweepTime = (ITimeParameter)_externalObj;
            m_rangeTime = _data.SafeGet<ITimeParameter>(NameStrings.TotalRangeTime);

            // Runs only after both parameter fields have been assigned.
            ConnectDataTouchedEvent();
        }

        public override void Adjust() //Note: this is used by dependency 
        {
            // The total sweep time is not computed from other terms; after each adjustment it
            // equals the current total range time.
            m_totalSweepTime.Value = m_rangeTime.Value;
        }
    }

    /// <summary>
    /// Wraps TotalRangeTime with no superiors, passing only the parameter and the dictionary to the
    /// base constructor.
    /// </summary>
    public class TotalRangeTimeDepInfo : DataObjDepInfo
    {
        // No superiors.

        public TotalRangeTimeDepInfo(IDataDictionary data)
            : base(data.SafeGet<ITimeParameter>(NameStrings.TotalRangeTime), data)
        {
        }
    }
}
