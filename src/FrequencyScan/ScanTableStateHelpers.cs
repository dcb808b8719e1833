/*
 * Static helpers that classify the per-trace Detector settings in a data dictionary and use them
 * to keep each range's RBW and RBWX values paired. A trace counts only when its "Trace Update"
 * flag is true, and its detector is read from the "Detector" array at the same index. The Check
 * methods test for one detector or a combination over those traces. The Get table methods choose
 * an RBWX table from the "PlatformDatabase" hashtable according to the active detectors. The Set
 * methods snap one bandwidth to its table and set the other from the parallel table at the same
 * index.
 */
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI.Scpi;
using System;
using System.Collections;
using MeasCoreCommon;

namespace BriroDor.Measurements.FrequencyScan
{
    /// <summary>
    /// Unlike the MAM helpers, activity here comes from the trace update flags, not from an OFF
    /// detector value. A trace whose update flag is false is ignored whatever detector it holds.
    /// </summary>
    public class ScanTableStateHelpers
    {
        /// <summary>
        /// QuasiPeak, Average and RmsAvg make up the EMI set; Peak is not part of it.
        /// </summary>
        public static readonly Detector[] EmiDetectors = { Detector.QuasiPeak, Detector.Average, Detector.RmsAvg };
        /// <summary>
        /// The EMI set plus Peak. CheckNoOtherEmiOrPeakDetectorActive counts any member other than
        /// the requested one as a conflict, so an Average trace stops Peak from being the only one.
        /// </summary>
        public static readonly Detector[] EmiOrPeakDetectors = new Detector[] { Detector.QuasiPeak, Detector.Average, Detector.RmsAvg, Detector.Peak };
        /// <summary>
        /// Same members as EmiDetectors.
        /// </summary>
        public static readonly Detector[] EmiOrAverageDetectors = new Detector[] { Detector.QuasiPeak, Detector.Average, Detector.RmsAvg };
        /// <summary>
        /// Holds Peak, NegativePeak and SampleDet; none of these is in EmiDetectors.
        /// </summary>
        public static readonly Detector[] VbwBasedDetectors = new Detector[] { Detector.Peak, Detector.NegativePeak, Detector.SampleDet };

        /// <summary>
        /// True when an updating trace uses QuasiPeak, Average or RmsAvg.
        /// </summary>
        public static bool AnyEmiDetector(IDataDictionary data)
        {
            return IsDetectorActive(data, EmiDetectors);
        }

        /// <summary>
        /// Linear scan; Peak and Average return true, NegativePeak returns false.
        /// </summary>
        public static bool IsDetectorEmiOrPeak(Detector det)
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
        /// Linear scan; Peak returns false here, unlike in IsDetectorEmiOrPeak.
        /// </summary>
        public static bool IsDetectorEmi(Detector det)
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
        public static bool IsDetectorActive(IDataDictionary data, Detector[] dets)
        {
            // Both arrays are indexed by trace; the loop length comes from the update array, and
            // the detector at the same index is read.
            IEnumParameterArray detectors = data.SafeGet<IEnumParameterArray>("Detector");
            IBooleanParameterArray traceUpdate = data.SafeGet<IBooleanParameterArray>("Trace Update");

            // Array sizes are the same at this point because ScanTableTracesDepInfo has already adjusted them.
            int numTraces = traceUpdate.Size;
            for (int i = 0; i < numTraces; i++)
            {
                // Traces that are not updating are skipped before their detector is read, so they
                // never match.
                if (traceUpdate[i].Value == false)
                    continue;

                Detector curDet = (Detector)detectors[i].Value;

                for (int j = 0; j < dets.Length; j++)
                {
                    // Returns at the first match, so trace order does not matter.
                    if (curDet == dets[j])
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// True when at least one updating trace uses the given detector; an empty update array
        /// gives false.
        /// </summary>
        public static bool CheckIsDetectorActive(IDataDictionary data, Detector emiOrPeakDetector)
        {
            IEnumParameterArray detectors = data.SafeGet<IEnumParameterArray>("Detector");
            IBooleanParameterArray traceUpdate = data.SafeGet<IBooleanParameterArray>("Trace Update");

            // Array sizes are the same at this point because ScanTableTracesDepInfo has already adjusted them.
            int numTraces = traceUpdate.Size;
            for (int i = 0; i < numTraces; i++)
            {
                if (traceUpdate[i].Value == false)
                    continue;

                Detector curDet = (Detector)detectors[i].Value;

                if (curDet == emiOrPeakDetector)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// True when the requested detector is on an updating trace and no updating trace uses
        /// QuasiPeak. Asking for QuasiPeak itself returns true whenever it is on. Example: RmsAvg
        /// and Peak traces give true for RmsAvg, and adding a QuasiPeak trace makes it false.
        /// </summary>
        public static bool CheckNoQPDIsDetectorActive(IDataDictionary data, Detector emiOrPeakDetector)
        {
            bool emiOrPeakDetectorActive = false;
            bool qpDetectorActive = false;
            IEnumParameterArray detectors = data.SafeGet<IEnumParameterArray>("Detector");
            IBooleanParameterArray traceUpdate = data.SafeGet<IBooleanParameterArray>("Trace Update");

            // Array sizes are the same at this point because ScanTableTracesDepInfo has already adjusted them.
            int numTraces = traceUpdate.Size;
            for (int i = 0; i < numTraces; i++)
            {
                if (traceUpdate[i].Value == false)
                    continue;

                Detector curDet = (Detector)detectors[i].Value;

                if (curDet == emiOrPeakDetector)
                {
                    emiOrPeakDetectorActive = true;
                }
                if (curDet == Detector.QuasiPeak && curDet != emiOrPeakDetector)
                {
                    qpDetectorActive = true;
                }
            }
            if (emiOrPeakDetectorActive && !qpDetectorActive)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// True when the requested detector is on an updating trace and no other member of
        /// EmiOrPeakDetectors is. NegativePeak or SampleDet traces do not block it. Example: Peak
        /// with SampleDet gives true for Peak, and Peak with Average gives false.
        /// </summary>
        public static bool CheckNoOtherEmiOrPeakDetectorActive(IDataDictionary data, Detector emiOrPeakDetector)
        {
            bool emiOrPeakDetectorActive = false;
            bool otherEmiOrPeakDetectorActive = false;
            IEnumParameterArray detectors = data.SafeGet<IEnumParameterArray>("Detector");
            IBooleanParameterArray traceUpdate = data.SafeGet<IBooleanParameterArray>("Trace Update");

            // Array sizes are the same at this point because ScanTableTracesDepInfo has already adjusted them.
            int numTraces = traceUpdate.Size;
            for (int i = 0; i < numTraces; i++)
            {
                if (traceUpdate[i].Value == false)
                    continue;

                Detector curDet = (Detector)detectors[i].Value;

                if (curDet == emiOrPeakDetector)
                {
                    emiOrPeakDetectorActive = true;
                }
                // The same detector on several traces does not count as another detector.
                if (IsDetectorEmiOrPeak(curDet) && curDet != emiOrPeakDetector)
                {
                    otherEmiOrPeakDetectorActive = true;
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
            // Works on the given range's elements of the RangeRBW and RangeRBWX arrays and assigns
            // results through these references.
            IFrequencyParameter nRBW = data.SafeGet<IFrequencyParameterArray>(NameStrings.RangeRBW)[range];
            IFrequencyParameter nRBWX = data.SafeGet<IFrequencyParameterArray>(NameStrings.RangeRBWX)[range];

            EmcStandard emcStandard = (EmcStandard)data.SafeGet<IEnumParameter>(Names.EmcStandard).Value;
            IEnumParameter scanType = data.SafeGet<IEnumParameter>(NameStrings.ScanType);
            Hashtable platformDatabase = data.SafeGet<Hashtable>("PlatformDatabase");

            double[] cispr3dbTable;
            double[] rbwTable;
            // Under Cispr2020 the RBWX table is chosen from the RBW value before snapping. Exactly
            // 200.0 or 9000.0 selects the band A/B table, exactly 120000.0 the band C/D table, and
            // anything else the detector-driven general choice; the equality tests are exact.
            // Every other standard uses the Mil table pair.
            if (emcStandard == EmcStandard.Cispr2020)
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
                cispr3dbTable = (double[])platformDatabase["RbwMil3dbTable"];
                rbwTable = (double[])platformDatabase["RbwMilTable"];
            }

            // RBW is snapped to an entry of rbwTable and the resulting index is reused for RBWX,
            // clamped to the last RBWX entry when the RBWX table is shorter. Example: index 4 with
            // a 3-entry RBWX table sets RBWX to its entry 2.
            int indexFromRbwTable = RbwStepProvider.GetIndexOfRbwTable(rbwTable, nRBW.Value);
            nRBW.Value = rbwTable[indexFromRbwTable];
            if (indexFromRbwTable >= cispr3dbTable.Length)
                indexFromRbwTable = (Int32)cispr3dbTable.Length - 1;
            else if (indexFromRbwTable < 0)
                indexFromRbwTable = 0;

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
            // Reverse direction of SetRbwToRbwxForEmi: RBWX is the snapped input and RBW is
            // derived from it.
            IFrequencyParameter nRBW = data.SafeGet<IFrequencyParameterArray>(NameStrings.RangeRBW)[range];
            IFrequencyParameter nRBWX = data.SafeGet<IFrequencyParameterArray>(NameStrings.RangeRBWX)[range];

            IEnumParameter emcStandard = data.SafeGet<IEnumParameter>(Names.EmcStandard);
            IEnumParameter scanType = data.SafeGet<IEnumParameter>(NameStrings.ScanType);
            Hashtable platformDatabase = data.SafeGet<Hashtable>("PlatformDatabase");

            // define variables before use in below code
            double[] cispr3dbTable;
            double[] rbwTable;
            // The table choice still keys on the current RBW, so under Cispr2020 the band of the
            // old RBW decides which RBWX table the new RBWX is matched against.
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

            // RBWX is snapped within its own table, then the same index selects RBW, clamped to
            // the last entry of rbwTable.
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
        /// <returns></returns>
        public static double[] GetCispr3dbRbwTable(IDataDictionary data)
        {
            // Tests run in order: first Peak as the only EMI-or-peak detector, then RmsAvg as the
            // only one. Any mix, or no such detector, falls through to the general table. Example:
            // RmsAvg with Average fails both tests and returns the general table.
            double[] cispr3dbTable;
            //table entry depend on what EMI detector is currently being used
            Hashtable platformDatabase = data.SafeGet<Hashtable>("PlatformDatabase");
            if (CheckNoOtherEmiOrPeakDetectorActive(data, Detector.Peak))
            {
                cispr3dbTable = (double[])platformDatabase["RbwCisprPeak3dbTable"];
            }
            else if (CheckNoOtherEmiOrPeakDetectorActive(data, Detector.RmsAvg))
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
        /// <returns></returns>
        public static double[] GetCispr3dbBandABRbwTable(IDataDictionary data)
        {
            // Here mere presence decides. Any updating QuasiPeak trace selects the table stored
            // under the peak key even alongside other detectors. RmsAvg is tested only after that,
            // and otherwise the general table is returned.
            double[] cispr3dbTable;
            //table entry depend on what EMI detector is currently being used
            Hashtable platformDatabase = data.SafeGet<Hashtable>("PlatformDatabase");
            if (CheckIsDetectorActive(data, Detector.QuasiPeak))
            {
                cispr3dbTable = (double[])platformDatabase["RbwCisprPeak3dbTable"];
            }
            else if (CheckIsDetectorActive(data, Detector.RmsAvg))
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
        /// <returns></returns>
        public static double[] GetCispr3dbBandCDRbwTable(IDataDictionary data)
        {
            // The peak table is chosen only when Peak is the sole EMI-or-peak detector. The
            // RMS-average table is chosen when RmsAvg is on and QuasiPeak is not, even with
            // Average or Peak also on; otherwise the general table is returned.
            double[] cispr3dbTable;
            //table entry depend on what EMI detector is currently being used
            Hashtable platformDatabase = data.SafeGet<Hashtable>("PlatformDatabase");
            if (CheckNoOtherEmiOrPeakDetectorActive(data, Detector.Peak))
            {
                cispr3dbTable = (double[])platformDatabase["RbwCisprPeak3dbTable"];
            }
            else if (CheckNoQPDIsDetectorActive(data, Detector.RmsAvg))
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
        /// Copies the trace update flags and detector values into plain arrays, so callers can read
        /// them without the parameter objects.
        /// </summary>
        public static void FetchDetectorStateArrays(IDataDictionary data, out bool[] traceActive, out Detector[] detectors)
        {
            IEnumParameterArray detectorParAry = data.SafeGet<IEnumParameterArray>("Detector");
            IBooleanParameterArray traceUpdtParAry = data.SafeGet<IBooleanParameterArray>("Trace Update");

            // Array sizes are the same at this point because ScanTableTracesDepInfo has already adjusted them.
            traceActive = new bool[traceUpdtParAry.Size];
            detectors = new Detector[detectorParAry.Size];

            // One loop fills both arrays using the update array's length, which relies on the
            // detector array being at least as long.
            for (int i = 0; i < traceActive.Length; i++)
            {
                traceActive[i] = traceUpdtParAry[i].Value;
                detectors[i] = (Detector)detectorParAry[i].Value;
            }
        }
    }
}
