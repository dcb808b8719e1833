/*
 * Static helpers for a list-sequence capture measurement whose setup is held as per-acquisition
 * parameter arrays plus flat analysis-step arrays shared by all acquisitions.
 * UpdateObjectReference binds the static fields to a data dictionary and must run first, because
 * the index mapping, insert/delete, import, formatting and verification code all read those
 * fields. ComputeAnalysisStepReference and ComputeAcqNumberFromReference convert between an
 * (acquisition, step) pair and a flat index using the per-acquisition step counts. The two
 * Update...Reference methods shift the arrays when those counts change, steered by the shared
 * InsertDel flag and positions. Import parses tab-separated sequence lines according to the file
 * version, and the remaining members build WCDMA and EV-DO code-channel arrays, map settings to
 * demodulator sync modes, validate bands, bit maps and timings, and copy dictionary parameter
 * values into an IVariables collection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Agilent.TMFrameworkInternal;
using BriroDor.Types;
using Agilent.TMFramework;
using BriroDor.Utils;
using System.Collections;
using BriroDor.Measurements.WcdmaEnums;
using BriroDor.Measurements.TestModel;
using BriroDor.MAC;
using BriroDor.MAC.Sequencer;
using System.Text.RegularExpressions;
using static BriroDor.MAC.WcdmaDemodCommon;
using BriroDor.Application.CDMA1XEVDO;
using BriroDor.Vsa.Interfaces;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;

namespace BriroDor.Measurements.WLANFlexibleCaptureMeasurement
{
    /// <summary>
    /// All members are static, so the parameter references bound by UpdateObjectReference and the
    /// insert/delete flag and positions are shared by every caller; the nested enums are
    /// declarations only and hold no state.
    /// </summary>
    public class FlexCapCommonFunctions
    {
        #region Enums
        /// <summary>
        /// Demodulation flow modes for slot or multiple slots through the capture interval
        /// </summary>
        public enum DemodFlowModeType
        {
            /// <summary>
            /// Process only one slot
            /// </summary>
            SLOT_BY_SLOT,
            /// <summary>
            /// Process multiple slots in the capture interval
            /// </summary>
            THROUGH_CAPTURE_INTERVAL
        }
        /// <summary>
        /// Synchronization types for mobile station demodulation
        /// </summary>
        public enum DemodSyncTypeMs
        {
            /// <summary>
            /// Synchronize on DPCCH
            /// </summary>
            DPCCH,
            /// <summary>
            /// Synchronize on PRACH message part
            /// </summary>
            PRACH_MESSAGE
        }
        /// <summary>
        /// Enumeration values that indicate yes or no, used to control transient events
        /// </summary>
        public enum TransientType
        {
            /// <summary>
            /// Display transient events
            /// </summary>
            Include,
            /// <summary>
            /// Do not display transient events
            /// </summary>
            Exclude
        }
        /// <summary>
        /// Enumerated values used as a key for Offset
        /// </summary>
        public enum Offset
        {
            /// <summary>
            /// Set the offset to 0 MHz for Mobile Station or 0 MHz for Base Station output RF channel
            /// </summary>
            Channel_A,
            /// <summary>
            /// Set the offset to 1 MHz for Mobile Station or 5 MHz for Base Station output RF channel
            /// </summary>
            Channel_B,
            /// <summary>
            /// Set the offset to 2 MHz for Mobile Station or 10 MHz for Base Station output RF channel
            /// </summary>
            Channel_C,
            /// <summary>
            /// Set the offset to 3.5 MHz for Mobile Station or 20 MHz for Base Station output RF channel
            /// </summary>
            Channel_D,
            /// <summary>
            /// Set the offset to 7.5 MHz for Mobile Station or 30 MHz for Base Station output RF channel
            /// </summary>
            Channel_E,
            /// <summary>
            /// Set the offset to 8.5 MHz for Mobile Station or 50 MHz for Base Station output RF channel
            /// </summary>
            Channel_F
        }
        /// <summary>
        /// Select the side or target for which the SEM is to test
        /// </summary>
        public enum OffsetSideSelection
        {
            /// <summary>
            /// Test at negative SEM target mask
            /// </summary>
            Neg,
            /// <summary>
            /// Test at both target masks
            /// </summary>
            Both,
            /// <summary>
            /// Test at positive SEM target mask
            /// </summary>
            Pos
        }
        /// <summary>
        /// Enumerates values for selecting SEM offsets.
        /// </summary>
        public enum SemOffsetSelectionEnum
        {
            /// <summary>
            /// Test SEM offset A.
            /// </summary>
            OffsetA,
            /// <summary>
            /// Test SEM offset B.
            /// </summary>
            OffsetB,
            /// <summary>
            /// Test SEM offset C.
            /// </summary>
            OffsetC,
            /// <summary>
            /// Test SEM offset D.
            /// </summary>
            OffsetD,
            /// <summary>
            /// Test SEM offset E.
            /// </summary>
            OffsetE,
            /// <summary>
            /// Test SEM offset F.
            /// </summary>
            OffsetF

        }
        /// <summary>
        /// Enumerates values for calculation method of input and PN offset filters center frequency
        /// </summary>
        public enum CarrierMethod
        {
            /// <summary>
            /// Integrated band width
            /// </summary>
            IBW,
            /// <summary>
            /// Reference measured channel power bandwidth (RRC)
            /// </summary>
            RRC
        }
        /// <summary>
        /// Enumerates values for yes or no
        /// </summary>
        public enum YesNoType
        {
            /// <summary>
            /// Yes value
            /// </summary>
            Yes,
            /// <summary>
            /// No value
            /// </summary>
            No
        }
        #endregion

        /// <summary>
        /// Measurement passed to UpdateObjectReference; it is replaced on every call.
        /// </summary>
        private static BriroDor.Measurements.WLANFlexibleCaptureMeasurement.FlexibleCaptureMeasurement m_Meas = null;
        /// <summary>
        /// Acquisition count; the difference between its Value and PreviousValue is how
        /// UpdateAcquisitionReferenece learns how many acquisitions were added or removed.
        /// </summary>
        private static Keysight.SA.Data.IIntParameter m_NumberOfAcquisitions = null;
        /// <summary>
        /// Per-acquisition step counts: entry i holds the number of analysis steps in acquisition
        /// i+1, and the running sum of these entries maps an (acquisition, step) pair to an index
        /// in the flat analysis-step arrays.
        /// </summary>
        private static Keysight.SA.Data.IIntParameterArray m_AnalysisStepsReference = null;
        /// <summary>
        /// Per-acquisition settings indexed by 0-based acquisition; they are grouped in
        /// m_AcqParamsArrayTable so that inserting or deleting acquisitions shifts them all
        /// together.
        /// </summary>
        private static Keysight.SA.Data.IEnumParameterArray m_AcqRadioStandard = null;
        private static Keysight.SA.Data.IFrequencyParameterArray m_AcqFrequency = null;
        private static Keysight.SA.Data.IAmplitudeParameterArray m_AcqPeakPower = null;
        private static Keysight.SA.Data.IEnumParameterArray m_AcqInstrumentGainEnum = null;
        private static Keysight.SA.Data.IRelativeAmplitudeParameterArray m_AcqElectronicAtten = null;
        private static Keysight.SA.Data.ITimeParameterArray m_AcqTransitionTime = null;
        private static Keysight.SA.Data.ITimeParameterArray m_AcqDuration = null;
        private static Keysight.SA.Data.IEnumParameterArray m_AcqInputTrigger = null;
        private static Keysight.SA.Data.IAmplitudeParameterArray m_AcqTriggerLevel = null;
        private static Keysight.SA.Data.ITimeParameterArray m_AcqTriggerDelay = null;

        /// <summary>
        /// Indexed per acquisition; AnalyzerAnalysisRead checks incoming step numbers against the
        /// entry for the acquisition being parsed and then records the new count there.
        /// </summary>
        private static Keysight.SA.Data.IIntParameterArray m_NumberOfAnalysisSteps = null;
        private static Keysight.SA.Data.IIntParameterArray m_AnalysisSteps = null;
        /// <summary>
        /// Total analysis steps over all acquisitions; its Value minus PreviousValue is the step
        /// delta applied by both Update methods, and CheckTotalAnalysisStepCount caps it.
        /// </summary>
        private static Keysight.SA.Data.IIntParameter m_TotalAnalysisSteps;
        /// <summary>
        /// Flat analysis-step arrays indexed by the 0-based global reference from
        /// ComputeAnalysisStepReference, not by acquisition.
        /// </summary>
        private static Keysight.SA.Data.ITimeParameterArray m_AnalysisStepOffset = null;
        private static Keysight.SA.Data.ITimeParameterArray m_AnalysisStepInterval = null;
        private static Keysight.SA.Data.IIntParameterArray m_AnalysisStepMeasBitMap = null;
        private static Keysight.SA.Data.IAmplitudeParameterArray m_AnalysisStepExpectedPower = null;

        /// <summary>
        /// Service through which the verification methods post settings-conflict messages; it is
        /// looked up in UpdateObjectReference.
        /// </summary>
        private static BriroDor.InstInterfaces.IMessageService m_messageService = null;

        /// <summary>
        /// The two tables group arrays by how they are indexed, so one loop can shift every array
        /// of a kind; an array missing from its table would fall out of line with its siblings
        /// after an insert or delete.
        /// </summary>
        private static IParameterArray[] m_AnalysisStepParamsArrayTable = null;
        private static IParameterArray[] m_AcqParamsArrayTable = null;

        /// <summary>
        /// Set by a caller before UpdateAcquisitionReferenece or UpdateAnalysisStepReference to
        /// make them insert or delete at InsertDelAcquisition / InsertDelAnalysisStep instead of at
        /// the end; both methods clear it when they finish, so it covers one update.
        /// </summary>
        private static bool m_InsertDelActivity = false;
        public static bool InsertDelActivity { get { return m_InsertDelActivity; } set { m_InsertDelActivity = value; } }
        /// <summary>
        /// 1-based acquisition position for an explicit insert or delete; read only while
        /// InsertDelActivity is true.
        /// </summary>
        public static int InsertDelAcquisition { get; set; }
        /// <summary>
        /// 1-based step within the acquisition for an explicit insert or delete; read only while
        /// InsertDelActivity is true.
        /// </summary>
        public static int InsertDelAnalysisStep { get; set; }

        /// <summary>
        /// Update objects referrance within the common class.
        /// </summary>
        public static void UpdateObjectReference(IDataDictionary dd, FlexibleCaptureMeasurement meas)
        {
            // Rebinds every static field from dd, so calling it again with another dictionary
            // makes all later calls work on that dictionary's parameters.
            m_Meas = meas;

            m_NumberOfAcquisitions = dd.SafeGet<Keysight.SA.Data.IIntParameter>("List Seq Number of Acquisitions");
            m_AnalysisStepsReference = dd.SafeGet<Keysight.SA.Data.IIntParameterArray>("List Seq Analysis Steps Reference");
            m_AcqRadioStandard = dd.SafeGet<Keysight.SA.Data.IEnumParameterArray>("List Seq Acq Radio Standard");
            m_AcqFrequency = dd.SafeGet<Keysight.SA.Data.IFrequencyParameterArray>("List Seq Acq Frequency");
            m_AcqPeakPower = dd.SafeGet<Keysight.SA.Data.IAmplitudeParameterArray>("List Seq Peak Power");
            m_AcqInstrumentGainEnum = dd.SafeGet<Keysight.SA.Data.IEnumParameterArray>("List Seq Acq Inst Gain Enum");
            m_AcqElectronicAtten = dd.SafeGet<Keysight.SA.Data.IRelativeAmplitudeParameterArray>("List Seq Acq Elec Atten");
            m_AcqTransitionTime = dd.SafeGet<Keysight.SA.Data.ITimeParameterArray>("List Seq Acq Transition Time");
            m_AcqDuration = dd.SafeGet<Keysight.SA.Data.ITimeParameterArray>("List Seq Acq Duration");
            m_AcqInputTrigger = dd.SafeGet<Keysight.SA.Data.IEnumParameterArray>("List Seq Acq Input Trigger");
            m_AcqTriggerLevel = dd.SafeGet<Keysight.SA.Data.IAmplitudeParameterArray>("List Seq Acq Trigger Level");
            m_AcqTriggerDelay = dd.SafeGet<Keysight.SA.Data.ITimeParameterArray>("List Seq Acq Trigger Delay");
            m_NumberOfAnalysisSteps = dd.SafeGet<Keysight.SA.Data.IIntParameterArray>("List Seq Number of Analysis Steps");
            m_AnalysisSteps = dd.SafeGet<Keysight.SA.Data.IIntParameterArray>("List Seq Analysis Step");
            m_TotalAnalysisSteps = dd.SafeGet<Keysight.SA.Data.IIntParameter>("TotalAnalysisSteps");
            m_AnalysisStepOffset = dd.SafeGet<Keysight.SA.Data.ITimeParameterArray>("List Seq Analysis Step Offset");
            m_AnalysisStepInterval = dd.SafeGet<Keysight.SA.Data.ITimeParameterArray>("List Seq Analysis Step Interval");
            m_AnalysisStepMeasBitMap = dd.SafeGet<Keysight.SA.Data.IIntParameterArray>("List Seq Analysis Step Meas Bit Map");
            m_AnalysisStepExpectedPower = dd.SafeGet<Keysight.SA.Data.IAmplitudeParameterArray>("List Seq Analysis Step Expected Power");


            // m_AnalysisStepsReference belongs to the acquisition table, so it moves with the
            // other per-acquisition arrays when acquisitions are inserted or deleted.
            m_AcqParamsArrayTable = new IParameterArray[] { m_AnalysisStepsReference, m_AcqRadioStandard, m_AcqFrequency, m_AcqPeakPower, m_AcqInstrumentGainEnum,
                                                            m_AcqElectronicAtten, m_AcqTransitionTime, m_AcqDuration, m_AcqInputTrigger, m_AcqTriggerLevel, m_AcqTriggerDelay,
                                                            m_NumberOfAnalysisSteps, m_AnalysisSteps};

            m_AnalysisStepParamsArrayTable = new IParameterArray[]{ m_AnalysisStepOffset,m_AnalysisStepInterval,m_AnalysisStepMeasBitMap,m_AnalysisStepExpectedPower };

            // Clearing it here keeps a flag left over from an earlier edit from steering the first
            // update made against the newly bound parameters.
            m_InsertDelActivity = false; //make sure this flag is reset

            m_messageService = InstrumentServiceProvider.GetService<IMessageService>();
        }

        public static void UpdateMeasStates(int measBitMap)
        {
            //nothing need to be done...
        }

        public static int ComputeAnalysisStepReference(int acquisition, int analysisStep)
        {
            // Sums the step counts of every acquisition before the given 1-based acquisition, then
            // adds the 1-based step and subtracts one to get a 0-based flat index. Example: step
            // counts {3, 2, 4}, acquisition 3, step 2 gives 3 + 2 + 2 - 1 = 6. Acquisition 0 or 1
            // both skip the loop, and no range check is made on the step.
            int reference = 0;

            for (int i = 0; i < acquisition - 1; i++)
            {
                reference += m_AnalysisStepsReference[i].Value;
            }
            reference += analysisStep;
            reference--;  //Reference is 0 based

            return reference;
        }

        public static void ComputeAcqNumberFromReference(int reference, out int acqNumber, out int analysisStepNumber)
        {
            // Inverse of ComputeAnalysisStepReference: walks the step counts, subtracting each
            // while the remaining reference is at least that count, and returns 1-based
            // acquisition and step numbers. Example: counts {3, 2, 4} and reference 6: 6 >= 3
            // leaves 3, 3 >= 2 leaves 1, the loop ends, so acqNumber is 3 and analysisStepNumber
            // is 2. The assert expects the reference to be below TotalAnalysisSteps.
            AssertUtil.DebugAssert("SequenceAnalyzer", reference <= m_TotalAnalysisSteps.Value - 1);

            acqNumber = 0;
            analysisStepNumber = 0;

            // The loop stops one acquisition short of NumberOfAcquisitions, so whatever remains
            // after the earlier acquisitions is attributed to the last one without comparing it to
            // that acquisition's count.
            for (int i = 0; i < m_NumberOfAcquisitions.Value - 1; i++)
            {
                if (reference < m_AnalysisStepsReference[i].Value)
                    break;

                acqNumber++;

                reference -= m_AnalysisStepsReference[i].Value;
            }
            // acqNumber has counted the acquisitions passed over; this increment makes it the
            // 1-based number of the acquisition holding the reference, and the leftover 0-based
            // remainder becomes the 1-based step.
            acqNumber++;

            analysisStepNumber = reference + 1;
        }

        private static void InsertParameterToArray(IParameterArray paramArray, int arrayLength, int startIndex, int insertCount)
        {
            // Opens a gap of insertCount elements at startIndex in an array whose used length is
            // arrayLength, moving the tail up and writing as high as index arrayLength +
            // insertCount - 1. Example: [a, b, c, d] with startIndex 1 and insertCount 2 becomes
            // [a, x, x, b, c, d], where x is each slot's default value.
            int index = arrayLength + insertCount;

            AssertUtil.DebugAssert("SequenceAnalyzer", startIndex <= arrayLength, "Insert to Parameter Array Error, Start Index is greater than array length.");
            // Copies run from the highest index downward so each source element is read before the
            // shift overwrites it; copying upward would spread one value across the gap.
            for (int i = index; i > startIndex + insertCount; i--)
            {
                paramArray[i - 1].Value = paramArray[i - insertCount - 1].Value;
            }

            for (int i = 0; i < insertCount; i++)
            {
                // Expected-power slots do not get the plain default: each new slot takes the
                // smaller of its default and the peak power of the acquisition that
                // ComputeAcqNumberFromReference derives for its index from the step counts as they
                // stand at this moment. Example: default 0 and peak power -10 gives -10. The key
                // must match the one bound in UpdateObjectReference for this branch to run.
                if (paramArray.Key == "List Seq Analysis Step Expected Power")
                {
                    int acq, an;
                    ComputeAcqNumberFromReference(startIndex + i, out acq, out an);
                    paramArray[startIndex + i].Value = Math.Min(((IAmplitudeParameterArray)paramArray)[startIndex + i].DefaultValue, m_AcqPeakPower[acq - 1].Value);
                }
                else
                    paramArray[startIndex + i].Value = paramArray[startIndex + i].DefaultValue;
            }
        }

        private static void DeleteParameterFromArray(IParameterArray paramArray, int arrayLength, int startIndex, int delCount)
        {
            // Removes delCount elements at startIndex by moving the tail down, then resets the
            // freed top slots to their defaults, leaving arrayLength - delCount used elements.
            // Example: [a, b, c, d, e, f] with startIndex 1 and delCount 2 becomes [a, d, e, f, x,
            // x].
            int index = arrayLength - delCount;

            AssertUtil.DebugAssert("SequenceAnalyzer", startIndex + delCount <= arrayLength, "Delete From Parameter Array Error");
            // Copies go upward from startIndex so each element is read before being overwritten,
            // the mirror of the downward order used when inserting.
            for (int i = startIndex; i < index; i++)
            {
                paramArray[i].Value = paramArray[i + delCount].Value;
            }

            // Leaves the slots past the new length at their defaults instead of holding copies of
            // the last elements.
            for (int i = 0; i < delCount; i++)
            {
                paramArray[index + i].Value = paramArray[index + i].DefaultValue;
            }
        }

        public static void UpdateAcquisitionReferenece()
        {
            int startIndex = 0;
            int startIndexAnalysisStep = 0;

            // Both deltas compare the current Value with PreviousValue, so the caller must already
            // have changed NumberOfAcquisitions and TotalAnalysisSteps; the old counts are also
            // passed as the used lengths to the shift helpers.
            int acquitionDelta = m_NumberOfAcquisitions.Value - m_NumberOfAcquisitions.PreviousValue;

            int analysisStepsDelta = m_TotalAnalysisSteps.Value - m_TotalAnalysisSteps.PreviousValue;

            // With an explicit insert or delete, work starts at the 0-based index of
            // InsertDelAcquisition, and the analysis-step start is the number of steps in all
            // acquisitions before it. Example: InsertDelAcquisition 3 with step counts {3, 2, ...}
            // gives startIndex 2 and startIndexAnalysisStep 5.
            if (m_InsertDelActivity)
            {
                startIndex = InsertDelAcquisition - 1;

                for (int i = 0; i < InsertDelAcquisition - 1; i++)
                {
                    startIndexAnalysisStep += m_AnalysisStepsReference[i].Value;
                }
            }
            else
            {
                // Without one, changes happen at the end: appends start at the old count and
                // removals start at the new count. Example: acquisitions going from 4 to 2 gives
                // startIndex 2, so entries 2 and 3 are removed.
                startIndex = Math.Min(m_NumberOfAcquisitions.PreviousValue, m_NumberOfAcquisitions.Value);
                startIndexAnalysisStep = Math.Min(m_TotalAnalysisSteps.PreviousValue, m_TotalAnalysisSteps.Value);
            }

            // The acquisition table, which holds m_AnalysisStepsReference, is shifted before the
            // analysis-step table, so the expected-power clamp maps indexes using the already
            // shifted step counts. The analysis-step arrays move by the change in
            // TotalAnalysisSteps, a separate value from the acquisition delta.
            if (acquitionDelta > 0)
            {
                foreach (var p in m_AcqParamsArrayTable)
                    InsertParameterToArray(p, m_NumberOfAcquisitions.PreviousValue, startIndex, Math.Abs(acquitionDelta));
                foreach (var p in m_AnalysisStepParamsArrayTable)
                    InsertParameterToArray(p, m_TotalAnalysisSteps.PreviousValue, startIndexAnalysisStep, Math.Abs(analysisStepsDelta));
            }
            else if (acquitionDelta < 0)
            {
                foreach (var p in m_AcqParamsArrayTable)
                    DeleteParameterFromArray(p, m_NumberOfAcquisitions.PreviousValue, startIndex, Math.Abs(acquitionDelta));
                foreach (var p in m_AnalysisStepParamsArrayTable)
                    DeleteParameterFromArray(p, m_TotalAnalysisSteps.PreviousValue, startIndexAnalysisStep, Math.Abs(analysisStepsDelta));
            }

            // Clearing the flag makes an explicit position apply to this one update; the next call
            // appends or truncates at the end unless the flag is set again.
            m_InsertDelActivity = false;
        }

        public static void UpdateAnalysisStepReference(int acquisition)
        {
            // Finds the flat index to work at for the given 1-based acquisition; both branches
            // first sum the step counts of the acquisitions before it.
            int startIndex = 0;

            if (m_InsertDelActivity)
            {
                for (int i = 0; i < acquisition - 1; i++)
                {
                    startIndex += m_AnalysisStepsReference[i].Value;
                }
                // Explicit edit: the flat index of step InsertDelAnalysisStep in this acquisition.
                // Example: counts {3, 2}, acquisition 2, step 1 gives 3 + 1 - 1 = 3.
                startIndex = startIndex + InsertDelAnalysisStep - 1;
            }
            else
            {
                for (int i = 0; i < acquisition - 1; i++)
                {
                    startIndex += m_AnalysisStepsReference[i].Value;
                }
                // Otherwise: the flat index of this acquisition's current last step, read before
                // its count is changed below. Example: counts {3, 2}, acquisition 2 gives 3 + 2 -
                // 1 = 4.
                startIndex = startIndex + m_AnalysisStepsReference[acquisition - 1].Value - 1;
            }


            // The change comes from TotalAnalysisSteps, so the caller must already have set the
            // new total while PreviousValue still holds the old one.
            int delta = m_TotalAnalysisSteps.Value - m_TotalAnalysisSteps.PreviousValue;
            int absDelta = Math.Abs(delta);

            if (delta < 0)
            {
                // Deletion removes absDelta steps ending at startIndex. Example: startIndex 4 and
                // a total going from 5 to 3 deletes indexes 3 and 4.
                foreach (var p in m_AnalysisStepParamsArrayTable)
                    DeleteParameterFromArray(p, m_TotalAnalysisSteps.PreviousValue, startIndex - absDelta + 1, absDelta);
            }
            else if (delta > 0)
            {
                // An explicit insert opens the gap at the selected step, pushing it and later
                // steps up; otherwise the gap opens just after the acquisition's last step.
                // Example: counts {3, 2}, acquisition 1, no explicit edit: startIndex is 2, so the
                // new step goes at index 3, ahead of acquisition 2's steps.
                foreach (var p in m_AnalysisStepParamsArrayTable)
                {
                    if (m_InsertDelActivity)
                        InsertParameterToArray(p, m_TotalAnalysisSteps.PreviousValue, startIndex, absDelta);
                    else
                        InsertParameterToArray(p, m_TotalAnalysisSteps.PreviousValue, startIndex + 1, absDelta);
                }
            }

            // The acquisition's own step count changes by the same delta, after the flat arrays
            // have been shifted; a negative delta reduces it.
            m_AnalysisStepsReference[acquisition - 1].Value += delta;

            m_InsertDelActivity = false;
        }

        public static void DoExportSequence(StreamWriter sw)
        {            
        }

        public static void DoImportSequence(List<string> sequenceList)
        {
            // Lines are processed in order: one starting with "Version:" sets the file version,
            // and every other line is parsed with the version seen so far, so a data line before
            // any version line throws in AnalyzerSequenceRead once the system data service is
            // present. A second version line, a malformed one or one newer than
            // SPREADSHEET_ANALYZER_VERSION throws InvalidDataException.
            Version ver = null;

            foreach (string line in sequenceList)
            {
                if (line.StartsWith("Version:"))
                {
                    if (ver != null)
                        throw new InvalidDataException("Invalid sequence file version");

                    // Captures three numeric fields; example: "Version: 1.1.0" yields Version(1,
                    // 1, 0), which is then compared with the supported version.
                    Match m = Regex.Match(line, @"^ *Version: *(?<Major>[0-9]\d*).(?<Minor>[0-9]\d*).(?<Build>[0-9]\d*)$");
                    if (!m.Success)
                        throw new InvalidDataException("Invalid sequence file version");

                    ver = new Version(int.Parse(m.Groups["Major"].Value), int.Parse(m.Groups["Minor"].Value), int.Parse(m.Groups["Build"].Value));
                    if (ver > FlexCapRegexPattern.SPREADSHEET_ANALYZER_VERSION)
                        throw new InvalidDataException("Sequence file version mismatch");
                }
                else
                    AnalyzerSequenceRead(ver, line);
            }
        }

        private static int m_AcqNumberParsing = 0;

        private static void AnalyzerSequenceRead(Version ver, string line)
        {
            // Returns without parsing when no system data service is registered; otherwise a
            // missing version throws, since the column layout depends on it.
            ISystemDataService systemDataService = InstrumentServiceProvider.GetService<ISystemDataService>();
            if (systemDataService == null)
                return;

            if (ver == null)
                throw new InvalidDataException("Invalid sequence file version");

            Match mAcq = null;
            Match mAnalysis = null;

            // Version 1.0.0 acquisition rows have 14 tab-separated fields and 1.1.0 adds a
            // trailing ElecAtten field for 15. Analysis rows begin with as many empty
            // tab-terminated cells as an acquisition row has fields, then carry step number,
            // offset, interval, bit map and expected power.
            if (ver == FlexCapRegexPattern.SPREADSHEET_ANALYZER_VERSION1_0_0)
            {
                mAcq = Regex.Match(line, @"^ *(?<AcqNum>\d+)\t *(?<RadioStd>\S+)\t *(?<Band>\S+)\t *(?<Device>\S+)\t *(?<ChanFreq>\S+)\t *(?<Average>\d+)\t *(?<PeakPwr>\S+)\t *(?<InstGain>\S+)\t *(?<Transistion>\S+)\t *(?<Duration>\S+)\t *(?<InputTriggerType>\S+)\t *(?<TriggerLevel>\S+)\t *(?<TriggerDelay>\S+)\t *(?<OutputTriggerType>\S+)$");
                mAnalysis = Regex.Match(line, @"^( *\t){14} *(?<AnalysisStepNum>\d+)\t *(?<Offset>\S+)\t *(?<Interval>\S+)\t *(?<Bitmap>\d+)\t *(?<ExpPower>\S+)$");
            }
            else if (ver == FlexCapRegexPattern.SPREADSHEET_ANALYZER_VERSION1_1_0)
            {
                mAcq = Regex.Match(line, @"^ *(?<AcqNum>\d+)\t *(?<RadioStd>\S+)\t *(?<Band>\S+)\t *(?<Device>\S+)\t *(?<ChanFreq>\S+)\t *(?<Average>\d+)\t *(?<PeakPwr>\S+)\t *(?<InstGain>\S+)\t *(?<Transistion>\S+)\t *(?<Duration>\S+)\t *(?<InputTriggerType>\S+)\t *(?<TriggerLevel>\S+)\t *(?<TriggerDelay>\S+)\t *(?<OutputTriggerType>\S+)\t *(?<ElecAtten>\S+)$");
                mAnalysis = Regex.Match(line, @"^( *\t){15} *(?<AnalysisStepNum>\d+)\t *(?<Offset>\S+)\t *(?<Interval>\S+)\t *(?<Bitmap>\d+)\t *(?<ExpPower>\S+)$");
            }

            // An acquisition row is tried before an analysis row; a line matching neither,
            // including a blank one, throws.
            if (mAcq.Success)
            {
                AnalyzerAcquisitionRead(mAcq.Groups, ver);
                return;
            }

            if (mAnalysis.Success)
            {             
                AnalyzerAnalysisRead(mAnalysis.Groups, ver);
                return;
            }

            throw new InvalidDataException("Failed to Import Sequence File");
        }

        private static void AnalyzerAcquisitionRead(GroupCollection acqGroups, Version ver)
        {
        }

        private static void AnalyzerAnalysisRead(GroupCollection analysisGroups, Version ver)
        {
            int analysisStepNum;
            double measOffset, measInterval, expectedPower;
            int measBitmap;

            // Parses one analysis row into the acquisition currently being parsed,
            // m_AcqNumberParsing, which is 1-based here since position m_AcqNumberParsing - 1 is
            // indexed.
            analysisStepNum = int.Parse(analysisGroups["AnalysisStepNum"].Value);

            // Steps must arrive in order: step 1 is always accepted and restarts the count, and
            // any other step must be exactly one more than the count recorded so far. Example: a
            // recorded count of 2 accepts step 3 but throws for step 4.
            if (m_NumberOfAnalysisSteps[m_AcqNumberParsing - 1].Value != analysisStepNum - 1 && analysisStepNum != 1)
                throw new InvalidDataException("Analysis steps are out of sequence");

            // The recorded count becomes this step number, which the check above compares the next
            // row against.
            m_NumberOfAnalysisSteps[m_AcqNumberParsing - 1].Value = analysisStepNum;

            // Example: an offset field of 2.5 becomes 0.0025.
            measOffset = double.Parse(analysisGroups["Offset"].Value) / 1000.0; //Msec to Sec
            measInterval = double.Parse(analysisGroups["Interval"].Value) / 1000.0; //Msec to Sec
            measBitmap = int.Parse(analysisGroups["Bitmap"].Value);
            expectedPower = double.Parse(analysisGroups["ExpPower"].Value);

            // Applies the parsed step through the registered IFlexCaptureMeasurement service with
            // 1-based acquisition and step numbers, times in seconds and true as the last
            // argument.
            IFlexCaptureMeasurement measurement = InstrumentServiceProvider.GetService<IFlexCaptureMeasurement>();
            measurement.AnalysisStepSetupCmd(m_AcqNumberParsing, analysisStepNum, measOffset, measInterval,
               measBitmap, expectedPower, true);
        }

        /// <summary>
        /// Creates a user entry array for modulation format based on the selected symbol rate boundary.
        /// </summary>
        /// <param name="WCDMA_Rho_dataDictionary">The data dictionary.</param>
        /// <param name="symbolBoundary">WcdmaDemodulationSymbolBoundary.TM1w_16_Dpch, etc</param>
        /// <param name="minCodeLevel">The min code level.</param>
        /// <returns>The user entry array for the modulation format.</returns>
        public static float[] GetStandardModFormatUserEntryV(DataDictionary WCDMA_Rho_dataDictionary,
            TestModelWcdmaBsType symbolBoundary, int minCodeLevel)
        {
            //// Parameters, hardcoded for now
            int codeListSizeMax = 2048;

            //// Create and populate User Entry array for Modulation Format
            float[] useModFormatV = new float[codeListSizeMax];
            for (int i = 0; i < codeListSizeMax; ++i)
                useModFormatV[i] = 0;

            // Unknown and Custom have no standard channel table, so the caller gets 2048 zeros.
            if (symbolBoundary == TestModelWcdmaBsType.Unknown || symbolBoundary == TestModelWcdmaBsType.Custom)
                return useModFormatV;

            // Acquire test model individual setup
            int totalChannels;
            TestModelConfig3GPPType modelId = GetStandardTestModelId(symbolBoundary);
            // Only the first totalChannels entries of the returned channel list are read below.
            OvsfCodeStruct3gppDownlink[] standardOvsfInfoV = TestModelStandardData3gpp.ReferTestModelDownlink(modelId, out totalChannels);

            // Both keys must resolve to boolean parameters for these casts to yield a value.
            bool isHsdpaEnable = ((IBooleanParameter)WCDMA_Rho_dataDictionary.SafeGet("Hsdpa Enable")).Value;
            bool isHspaPlusEnable = ((IBooleanParameter)WCDMA_Rho_dataDictionary.SafeGet("Hspa Plus Enable")).Value;

            // Write into user entry
            for (int i = 0; i < totalChannels; ++i)
            {
                // Each channel's slot is the start of its code level's block plus its code number.
                // Example: minCodeLevel 2 and symbol rate 15000 give level 8 and block start 4 + 8
                // + 16 + 32 + 64 + 128 = 252, so code 10 lands at index 262.
                int offset = GetLevelOffset(standardOvsfInfoV[i].symbolRate, minCodeLevel);
                int index = offset + standardOvsfInfoV[i].codeNumber;

                // Channels flagged isIQ2 are forced to QPSK only in TM1w16Dpch and
                // TM1w16DpchwSccpch; in other models they follow the scheme rules below.
                if (standardOvsfInfoV[i].isIQ2 && 
                    (symbolBoundary == TestModelWcdmaBsType.TM1w16Dpch || symbolBoundary == TestModelWcdmaBsType.TM1w16DpchwSccpch))
                {
                    useModFormatV[index] = (float)NextBopModFormatType.NEXT_BOP_MOD_FORMAT_QPSK;    // force to QPSK
                }
                else
                {
                    TestModelEntryModSchemeType modScheme = standardOvsfInfoV[i].modScheme;

                    // The table's scheme is capped by the enabled features: without HSDPA every
                    // channel becomes QPSK, with HSDPA but not HSPA+ 64QAM drops to 16QAM, and
                    // with both enabled the table's scheme is kept.
                    if (!isHsdpaEnable)
                    {
                        // WCDMA single channel mode V588
                        modScheme = TestModelEntryModSchemeType.QPSK;
                    }
                    else if (!isHspaPlusEnable)
                    {
                        // HSDPA only, G_Algorithm_wcdma_dlinfo_mod_format_16qam_64qam
                        if (modScheme == TestModelEntryModSchemeType.QAM64)
                            modScheme = TestModelEntryModSchemeType.QAM16;
                    }

                    NextBopModFormatType modFormat = GetNextBopModFormat(modScheme);
                    // The enum's numeric value is stored as a float; slots with no channel keep 0.
                    useModFormatV[index] = (int)modFormat;
                }
            }

            return useModFormatV;
        }

        /// <summary>
        /// Obtains an user entry array for active flag based on the selected symbol rate boundary.
        /// </summary>
        /// <param name="symbolBoundary">WcdmaDemodulationSymbolBoundary.TM1w_16_Dpch, etc</param>
        /// <param name="minCodeLevel">The min code level.</param>
        /// <returns>The user entry array for the active flag.</returns>
        public static float[] GetStandardActiveFlagUserEntryV(TestModelWcdmaBsType symbolBoundary, int minCodeLevel)
        {
            //// Parameters, hardcoded for now
            int codeListSizeMax = 2048;

            //// Create and populate User Entry array for C&S Code Detection
            float[] useActiveFlagV = new float[codeListSizeMax];
            for (int i = 0; i < codeListSizeMax; ++i)
                useActiveFlagV[i] = 0;

            if (symbolBoundary == TestModelWcdmaBsType.Unknown || symbolBoundary == TestModelWcdmaBsType.Custom)
                return useActiveFlagV;

            // Acquire test model individual setup
            int totalChannels;
            TestModelConfig3GPPType modelId = GetStandardTestModelId(symbolBoundary);
            OvsfCodeStruct3gppDownlink[] standardOvsfInfoV = TestModelStandardData3gpp.ReferTestModelDownlink(modelId, out totalChannels);

            // Write into user entry
            for (int i = 0; i < totalChannels; ++i)
            {
                // Marks 1.0 at the same index formula GetStandardModFormatUserEntryV uses, so the
                // two arrays line up slot for slot for the same model and minCodeLevel.
                int offset = GetLevelOffset(standardOvsfInfoV[i].symbolRate, minCodeLevel);
                int index = offset + standardOvsfInfoV[i].codeNumber;

                useActiveFlagV[index] = 1.0f;
            }

            return useActiveFlagV;
        }

        /// <summary>
        /// Get the test model id for the given symbol boundary
        /// </summary>
        /// <param name="symbolBoundary">symbol boundary</param>
        /// <returns>test model</returns>
        public static TestModelConfig3GPPType GetStandardTestModelId(TestModelWcdmaBsType symbolBoundary)
        {
            // One-to-one mapping between the two enums by member name; anything not listed,
            // including Unknown and Custom, falls to the default.
            switch (symbolBoundary)
            {
                case TestModelWcdmaBsType.TM1w16Dpch:
                    return TestModelConfig3GPPType.TM1w16Dpch;
                case TestModelWcdmaBsType.TM1w16DpchwSccpch:
                    return TestModelConfig3GPPType.TM1w16DpchwSccpch;
                case TestModelWcdmaBsType.TM1w32Dpch:
                    return TestModelConfig3GPPType.TM1w32Dpch;
                case TestModelWcdmaBsType.TM1w32DpchwSccpch:
                    return TestModelConfig3GPPType.TM1w32DpchwSccpch;
                case TestModelWcdmaBsType.TM1w64Dpch:
                    return TestModelConfig3GPPType.TM1w64Dpch;
                case TestModelWcdmaBsType.TM1w64DpchwSccpch:
                    return TestModelConfig3GPPType.TM1w64DpchwSccpch;
                case TestModelWcdmaBsType.TM2:
                    return TestModelConfig3GPPType.TM2;
                case TestModelWcdmaBsType.TM2wSccpch:
                    return TestModelConfig3GPPType.TM2wSccpch;
                case TestModelWcdmaBsType.TM3w16Dpch:
                    return TestModelConfig3GPPType.TM3w16Dpch;
                case TestModelWcdmaBsType.TM3w16DpchwSccpch:
                    return TestModelConfig3GPPType.TM3w16DpchwSccpch;
                case TestModelWcdmaBsType.TM3w32Dpch:
                    return TestModelConfig3GPPType.TM3w32Dpch;
                case TestModelWcdmaBsType.TM3w32DpchwSccpch:
                    return TestModelConfig3GPPType.TM3w32DpchwSccpch;
                case TestModelWcdmaBsType.TM4:
                    return TestModelConfig3GPPType.TM4;
                case TestModelWcdmaBsType.TM4wCpich:
                    return TestModelConfig3GPPType.TM4wCpich;
                case TestModelWcdmaBsType.TM5Hspdsch2:
                    return TestModelConfig3GPPType.TM5Hspdsch2;
                case TestModelWcdmaBsType.TM5Hspdsch4:
                    return TestModelConfig3GPPType.TM5Hspdsch4;
                case TestModelWcdmaBsType.TM5Hspdsch8:
                    return TestModelConfig3GPPType.TM5Hspdsch8;
                case TestModelWcdmaBsType.TM6Hspdsch8:
                    return TestModelConfig3GPPType.TM6Hspdsch8;

                default:
                    return TestModelConfig3GPPType.TM1w16Dpch;
            }
        }

        /// <summary>
        /// Creates a user entry array for modulation format based on the current test model. Custom setup only.
        /// </summary>
        /// <param name="WCDMA_dataDictionary">The data dictionary.</param>
        /// <param name="isBase">True if Base</param>
        /// <param name="minCodeLevel">The minimum spreading code level</param>
        /// <returns>float array: The user entry array for the modulation format.</returns>
        public static float[] GetCustomModFormatUserEntryV(DataDictionary WCDMA_dataDictionary,
            bool isBase, int minCodeLevel)
        {
            // The flags are read before the isBase check, so both keys must resolve even for a
            // mobile call that returns an empty array.
            bool isHsdpaEnable = ((IBooleanParameter)WCDMA_dataDictionary.SafeGet("Hsdpa Enable")).Value;
            bool isHspaPlusEnable = ((IBooleanParameter)WCDMA_dataDictionary.SafeGet("Hspa Plus Enable")).Value;

            //// Parameters, hardcoded for now
            int codeListSizeMax = 2048;

            //// Create the User Entry array for Modulation format
            float[] useModFormatV = new float[codeListSizeMax];

            // A mobile caller gets a zero-length array, not 2048 zeros.
            if (!isBase)
                return new float[0];

            //// Initialize the User Entry array for Modulation format
            for (int i = 0; i < codeListSizeMax; ++i)
                useModFormatV[i] = 0;

            // For Base(BTS), set the User Entry array based on Custom Active Channels
            {
                int blockIndexes;
                // Custom channels are held as parallel arrays of symbol rate, code number and
                // scheme read at the same block index; the count comes from a separate
                // channel-count parameter.
                blockIndexes = DDUtil.ExtractIntVal(WCDMA_dataDictionary, "Number Of Custom Active Channels BTS");

                for (int blockIndex = 0; blockIndex < blockIndexes; ++blockIndex)
                {
                    int customSymbolRateParam = ((IIntParameterArray)WCDMA_dataDictionary.SafeGet("Custom Active Ch List SymbolRate BTS"))[blockIndex].Value;
                    int customCodeNumberParam = ((IIntParameterArray)WCDMA_dataDictionary.SafeGet("Custom Active Ch List CodeNumber BTS"))[blockIndex].Value;
                    TestModelEntryModSchemeType modSchemeParam = (TestModelEntryModSchemeType)((IEnumParameterArray)WCDMA_dataDictionary.SafeGet("Custom Active Ch List ModScheme BTS"))[blockIndex].Value;

                    // Same feature capping as the standard case: QPSK without HSDPA, 64QAM lowered
                    // to 16QAM without HSPA+.
                    if (!isHsdpaEnable)
                    {
                        // WCDMA single channel mode V588
                        modSchemeParam = TestModelEntryModSchemeType.QPSK;
                    }
                    else if (!isHspaPlusEnable)
                    {
                        // HSDPA only, G_Algorithm_wcdma_dlinfo_mod_format_16qam_64qam
                        if (modSchemeParam == TestModelEntryModSchemeType.QAM64)
                            modSchemeParam = TestModelEntryModSchemeType.QAM16;
                    }

                    // Same slot rule as the standard case; a symbol rate unknown to GetCodeLevel
                    // is placed as level 8.
                    int offset = GetLevelOffset(customSymbolRateParam, minCodeLevel);
                    NextBopModFormatType modFormat = GetNextBopModFormat(modSchemeParam);
                    int modFormatIndex = offset + customCodeNumberParam;

                    useModFormatV[modFormatIndex] = (int)modFormat;
                }
            }
            return useModFormatV;
        }

        /// <summary>
        /// Get the NextBopModFormatType for the given modulation scheme
        /// </summary>
        /// <param name="modScheme">modulation scheme</param>
        /// <returns>mod format type</returns>
        public static NextBopModFormatType GetNextBopModFormat(TestModelEntryModSchemeType modScheme)
        {
            // QPSK, 16QAM and 64QAM map to their formats, and any other scheme falls back to the
            // QPSK format.
            return modScheme == TestModelEntryModSchemeType.QPSK ?
                NextBopModFormatType.NEXT_BOP_MOD_FORMAT_QPSK
                : (modScheme == TestModelEntryModSchemeType.QAM16 ?
                    NextBopModFormatType.NEXT_BOP_MOD_FORMAT_16QAM
                    : (modScheme == TestModelEntryModSchemeType.QAM64 ?
                        NextBopModFormatType.NEXT_BOP_MOD_FORMAT_64QAM
                        : NextBopModFormatType.NEXT_BOP_MOD_FORMAT_QPSK));
        }

        /// <summary>
        /// Creates a user entry array for the C&S code detection process for base or mobile based on the 
        /// custom active channel arrays. Custom setup only.
        /// </summary>
        /// <param name="WCDMA_dataDictionary">The data dictionary.</param>
        /// <param name="isBase">True if Base</param>
        /// <param name="minCodeLevel">The minimum spreading code level</param>
        /// <returns>float array: The user entry array for the C&S code detection process.</returns>
        public static float[] GetCustomActiveFlagUserEntryV(DataDictionary WCDMA_dataDictionary, bool isBase, int minCodeLevel)
        {

            // Parameters, hardcoded for now
            int codeListSizeMax = 2048;

            // Create the User Entry array for C&S Code detection
            float[] useActiveFlagV = new float[codeListSizeMax];

            // Initialize the User Entry array for C&S Code detection
            {
                for (int i = 0; i < codeListSizeMax; ++i)
                    useActiveFlagV[i] = 0;

                // Base channels take one slot per code; mobile channels take two per code, one for
                // each IQ phase.
                if (isBase)
                {
                    // For Base(BTS), set the User Entry array based on Custom Active Channels
                    {
                        int blockIndexes;
                        blockIndexes = DDUtil.ExtractIntVal(WCDMA_dataDictionary, "Number Of Custom Active Channels BTS");

                        for (int blockIndex = 0; blockIndex < blockIndexes; ++blockIndex)
                        {
                            int customActiveChxArrayKey1Param = ((IIntParameterArray)WCDMA_dataDictionary.SafeGet("Custom Active Ch List SymbolRate BTS"))[blockIndex].Value;
                            int customActiveChxArrayKey2Param = ((IIntParameterArray)WCDMA_dataDictionary.SafeGet("Custom Active Ch List CodeNumber BTS"))[blockIndex].Value;
                            int offset = GetLevelOffset(customActiveChxArrayKey1Param, minCodeLevel);
                            int ActiveChIndex = offset + customActiveChxArrayKey2Param;

                            useActiveFlagV[ActiveChIndex] = 1;
                        }
                    }
                }
                else
                {
                    // For Mobile, set the User Entry array based on Custom Active Channels
                    {
                        int blockIndexes;
                        blockIndexes = DDUtil.ExtractIntVal(WCDMA_dataDictionary, "Number Of Custom Active Channels BTS");

                        for (int blockIndex = 0; blockIndex < blockIndexes; ++blockIndex)
                        {
                            int customActiveChxArrayKey1Param = ((IIntParameterArray)WCDMA_dataDictionary.SafeGet("Custom Active Ch List Symbol Rate MS"))[blockIndex].Value;
                            int customActiveChxArrayKey2Param = ((IIntParameterArray)WCDMA_dataDictionary.SafeGet("Custom Active Ch List Code Number MS"))[blockIndex].Value;
                            TestModelEntryIqPhaseType iqPhaseParam = (TestModelEntryIqPhaseType)((IIntParameterArray)WCDMA_dataDictionary.SafeGet("Custom Active Ch List IQ Phase MS"))[blockIndex].Value;


                            // The mobile layout doubles every index and adds 1 for a phase other
                            // than IPH. Example: minCodeLevel 1 and symbol rate 960000 (level 2)
                            // give block start 2, doubled to 4; code 1 on the other phase gives 4
                            // + 2 + 1 = 7.
                            int iqOffset = (iqPhaseParam == TestModelEntryIqPhaseType.IPH ? 0 : 1);
                            int offset = 2 * GetLevelOffset(customActiveChxArrayKey1Param, minCodeLevel);
                            int ActiveChIndex = offset + 2 * customActiveChxArrayKey2Param + iqOffset;

                            useActiveFlagV[ActiveChIndex] = 1;
                        }
                    }

                }
            }
            return useActiveFlagV;
        }

        /// <summary>
        /// Get the code level for the given symbol rate
        /// </summary>
        /// <param name="symbolRate">symbol rate</param>
        /// <returns>code level</returns>
        private static int GetCodeLevel(int symbolRate)
        {
            int codeLevel;
            // Symbol rate times 2 to the returned level is 3,840,000 in every listed case, e.g.
            // 30000 x 128; a rate must match one of these exactly to avoid the default.
            switch (symbolRate)
            {
                case 7500:
                    codeLevel = 9;      // Log 2 (SF 512)
                    break;
                case 15000:
                    codeLevel = 8;      // Log 2 (SF 256)
                    break;
                case 30000:
                    codeLevel = 7;      // Log 2 (SF 128)
                    break;
                case 60000:
                    codeLevel = 6;      // Log 2 ( SF64)
                    break;
                case 120000:
                    codeLevel = 5;      // Log 2 ( SF32)
                    break;
                case 240000:
                    codeLevel = 4;      // Log 2 ( SF16)
                    break;
                case 480000:
                    codeLevel = 3;      // Log 2 ( SF8)
                    break;
                case 960000:
                    codeLevel = 2;      // Log 2 ( SF4)
                    break;
                case 1920000:
                    codeLevel = 1;      // Log 2 ( SF2)
                    break;
                default:
                    // Not expected to get here
                    codeLevel = 8;      // Log 2 (SF 256)
                    break;
            }

            return codeLevel;
        }

        /// <summary>
        /// Get the spreading factor for the given code level
        /// </summary>
        /// <param name="codeLevel">code level</param>
        /// <returns>spreading factor</returns>
        private static int GetSpreadingFactor(int codeLevel)
        {
            // Example: level 8 gives 1 << 8 = 256.
            int spreadingFactor = 1 << codeLevel;
            return spreadingFactor;
        }

        /// <summary>
        /// Get the offset for the given symbol rate
        /// </summary>
        /// <param name="symbolRate">symbol rate</param>
        /// <param name="minCodeLevel">minimum code level</param>
        /// <returns>offset</returns>
        public static int GetLevelOffset(int symbolRate, int minCodeLevel)
        {
            // Sums the block sizes 2^level for each level from minCodeLevel up to, but not
            // including, the channel's level, giving where that level's block starts in the flat
            // array. Example: minCodeLevel 1 with rate 1920000 (level 1) gives 0; rate 7500 (level
            // 9) gives 2 + 4 + ... + 256 = 510, and with codes below 512 the highest slot is 1021,
            // inside the 2048 entries. A level below minCodeLevel also gives 0.
            int offset = 0;

            int codeLevel = GetCodeLevel(symbolRate);
            if (codeLevel == minCodeLevel)
            {
                offset = 0;
            }
            else
            {
                int spreadingFactor = 0;
                for (int level = minCodeLevel; level < codeLevel; ++level)
                {
                    spreadingFactor = GetSpreadingFactor(level);
                    offset += spreadingFactor;
                }
            }

            return offset;
        }

        /// <summary>
        /// Get the slot format as text for the data dictionary, used for mobile station
        /// </summary>
        /// <param name="dataDictionary">dictionary data</param>
        /// <returns>slot format as text</returns>
        public static string GetSlotFormatInText(DataDictionary dataDictionary)
        {
            return GetSlotFormatInText(dataDictionary, "Sync Type for MS");
        }

        /// <summary>
        /// Get the slot format as text for the data dictionary, used for mobile station
        /// </summary>
        /// <param name="dataDictionary">The data dictionary</param>
        /// <param name="key">The key for the sync type</param>
        /// <returns>The slot format as text</returns>
        public static string GetSlotFormatInText(DataDictionary dataDictionary, string key)
        {
            // Starts at "0", which is returned unchanged for a sync type other than the two
            // handled.
            string slotFormat = "0";
            DemodSyncTypeMs syncType = (DemodSyncTypeMs)DDUtil.ExtractEnumVal(dataDictionary, key);
            SlotFormatType slotFormatSetting = (SlotFormatType)DDUtil.ExtractEnumVal(dataDictionary, "Slot Format");

            // The following implements the AutoSlot Format selection.
            switch (syncType)
            {
                case DemodSyncTypeMs.DPCCH:
                    switch (slotFormatSetting)
                    {
                        // For DPCCH sync, the Auto setting is reported as format 0.
                        case SlotFormatType.SLOT_FORMAT_AUTO:
                        case SlotFormatType.SLOT_FORMAT0:
                            slotFormat = "0";
                            break;

                        case SlotFormatType.SLOT_FORMAT1:
                            slotFormat = "1";
                            break;

                        case SlotFormatType.SLOT_FORMAT2:
                            slotFormat = "2";
                            break;

                        case SlotFormatType.SLOT_FORMAT3:
                            slotFormat = "3";
                            break;

                        case SlotFormatType.SLOT_FORMAT4:
                            slotFormat = "4";
                            break;

                        case SlotFormatType.SLOT_FORMAT5:
                            slotFormat = "5";
                            break;

                        // For DPCCH sync, a slot format outside Auto and 0 to 5 throws.
                        default:
                            throw new Exception("WcdmaRho:GetSlotFormatInText(): Unexpected syncTypeMs.");
                    }
                    break;

                // PRACH message sync reports format 1 whatever Slot Format holds.
                case DemodSyncTypeMs.PRACH_MESSAGE:
                    slotFormat = "1";
                    break;

                default:
                    break;
            }

            return slotFormat;

        }

        /// <summary>
        /// Get preamble-signature value to pass to MAC, used for mobile station
        /// </summary>
        /// <param name="WCDMA_dataDictionary">WCDMA data dictionary</param>
        /// <returns>preamble-signature</returns>
        public static int GetPrachPreambleSignature(DataDictionary WCDMA_dataDictionary)
        {
            int preambleSignatureExtractedParam = DDUtil.ExtractIntVal(WCDMA_dataDictionary, "Preamble Signature");     // 0...15
            bool isAutoExtractedParam = DDUtil.ExtractBoolVal(WCDMA_dataDictionary, "Preamble Signature Auto");

            int preambleSignature;
            // Auto selection is passed as 16, one past the manual range, in place of a fixed
            // signature.
            if (isAutoExtractedParam)
            {
                preambleSignature = 16;
            }
            else
            {
                preambleSignature = preambleSignatureExtractedParam;
            }

            return preambleSignature;
        }

        /// <summary>
        /// Syncronization type for MAC in MS mode
        /// </summary>
        public static NextBopSyncModeUplinkType SyncTypeIdForMacUplink(DataDictionary WCDMA_dataDictionary, DemodSyncTypeMs syncType)
        {
            // DPCCH sync depends on the slot format: Auto selects the automatic UE mode and any
            // fixed format selects normal DPCCH sync. Unlisted sync types also fall back to normal
            // DPCCH.
            switch (syncType)
            {
                case DemodSyncTypeMs.DPCCH:
                    {
                        SlotFormatType slotFormatSetting = (SlotFormatType)DDUtil.ExtractEnumVal(WCDMA_dataDictionary, "Slot Format");

                        return slotFormatSetting == SlotFormatType.SLOT_FORMAT_AUTO ?
                            NextBopSyncModeUplinkType.NEXT_BOP_SYNC_MODE_UL_UE_AUTO
                            : NextBopSyncModeUplinkType.NEXT_BOP_SYNC_MODE_UL_NORMAL_DPCCH;
                    }

                case DemodSyncTypeMs.PRACH_MESSAGE:
                    return NextBopSyncModeUplinkType.NEXT_BOP_SYNC_MODE_UL_MESSAGE_PART;

                default:
                    return NextBopSyncModeUplinkType.NEXT_BOP_SYNC_MODE_UL_NORMAL_DPCCH;
            }

        }

        /// <summary>
        /// Determine the minimum spreading code level(SF = minCodeLevel) for the input case
        /// </summary>
        /// <param name="isBase">true if base or false if mobile</param>
        /// <param name="isHsdpaEnable">true if Hsdpa enabled else false</param>
        /// <returns>minimum spreading code level</returns>
        public static int MinSpreadingCodeLevel(bool isBase, bool isHsdpaEnable)
        {
            int minCodeLevel;
            // The result is the minCodeLevel passed to GetLevelOffset: base stations start at
            // level 2, mobiles at 1 with HSDPA and 2 without.
            if (isBase)
            {
                minCodeLevel = 2;
            }
            else
            {
                // for MS
                if (isHsdpaEnable)
                    minCodeLevel = 1;
                else
                    minCodeLevel = 2;
            }
            return minCodeLevel;
        }

        /// <summary>
        /// Determine the maximum spreading code level(SF = minCodeLevel) for the input case
        /// </summary>
        /// <param name="isBase">true if base otherwise mobile</param>
        /// <returns>Maximum spreading code level</returns>
        public static int MaxSpreadingCodeLevel(bool isBase)
        {
            int maxCodeLevel;

            // Upper code level: 9 for base, 8 for mobile.
            if (isBase)
                maxCodeLevel = 9;
            else
                maxCodeLevel = 8;

            return maxCodeLevel;
        }

        /// <summary>
        /// Get total num slots
        /// </summary>
        /// <param name="data">data dictionary</param>
        /// <returns>number of slots for the frame capture interval</returns>
        public static int GetTotalNumSlots(IDataDictionary data)
        {
            // Maps the capture interval to a slot count: below 0.2 gives 1, 0.2 up to 1 gives 3, 1
            // up to 2 gives 15, and 2 or more gives 1 again. Example: 0.5 gives 3.
            double captureInterval = DDUtil.ExtractDoubleVal(data, "Frame Capture Interval");
            int totalNumSlots = 1;

            if (captureInterval < 0.2)
            { totalNumSlots = 1; }
            else if (captureInterval >= 0.2 && captureInterval < 1)
            { totalNumSlots = 3; }
            else if (captureInterval >= 1 && captureInterval < 2)
            { totalNumSlots = 15; }
            else
            { totalNumSlots = 1; }
            return totalNumSlots;
        }


        public static bool IsBase(IDataDictionary data)
        {
            // Only the BTS device counts as base; any other Radio Device value is treated as
            // mobile.
            RadioDevice deviceId = (RadioDevice)DDUtil.ExtractEnumVal(data, "Radio Device");
            bool isBase = (deviceId == RadioDevice.BTS);

            return isBase;

        }

        public static bool IsHsdpaEnabled(IDataDictionary data)
        {
            Hashtable platformDB = (Hashtable)data["PlatformDatabase"];
            if (platformDB == null)
            {
                AssertUtil.DebugAssert("SequenceAnalyzer", false, "Platform DB instance is null in method IsHsdpaEnabled");
            }
            // HSDPA counts as enabled only when the setting is on and the platform database holds
            // a true HSDPALicense entry; a missing entry means no license.
            bool isHsdpaEnable = DDUtil.ExtractBoolVal(data, "Hsdpa Enable");
            bool isLicenseHsdpaEnable = false;
            if (platformDB.Contains("HSDPALicense"))
            {
                isLicenseHsdpaEnable = (bool)(platformDB["HSDPALicense"]);
            }
            isHsdpaEnable = isHsdpaEnable && isLicenseHsdpaEnable;
            return isHsdpaEnable;

        }
        /// <summary>
        /// Syncronization type for MAC in BS mode
        /// </summary>
        public static NextBopSyncModeDownlinkType SyncTypeIdForMacDownlink(LseqWcdmaModAccBebopHandler.DemodSyncTypeBs syncType)
        {
            // SCH raw and rotate share the SCH mode, and any sync type not listed maps to PCCPCH.
            return syncType == LseqWcdmaModAccBebopHandler.DemodSyncTypeBs.SyncTypeCpicCode7 ? (NextBopSyncModeDownlinkType.NEXT_BOP_SYNC_MODE_DL_PCCPCH)
                : (syncType == LseqWcdmaModAccBebopHandler.DemodSyncTypeBs.SyncTypeScrhRaw ||
                    syncType == LseqWcdmaModAccBebopHandler.DemodSyncTypeBs.SyncTypeScrhRotate) ? (NextBopSyncModeDownlinkType.NEXT_BOP_SYNC_MODE_DL_SCH)
                        : (syncType == LseqWcdmaModAccBebopHandler.DemodSyncTypeBs.SyncTypeSccpchCpich) ? (NextBopSyncModeDownlinkType.NEXT_BOP_SYNC_MODE_DL_SCCPCH)
                            : (syncType == LseqWcdmaModAccBebopHandler.DemodSyncTypeBs.SyncTypeDwpchSpch) ? (NextBopSyncModeDownlinkType.NEXT_BOP_SYNC_MODE_DL_AICH)
                                : (syncType == LseqWcdmaModAccBebopHandler.DemodSyncTypeBs.SyncTypePichPagingCch) ? (NextBopSyncModeDownlinkType.NEXT_BOP_SYNC_MODE_DL_PICH)
                                    : (syncType == LseqWcdmaModAccBebopHandler.DemodSyncTypeBs.SyncTypeHsdpsch) ? (NextBopSyncModeDownlinkType.NEXT_BOP_SYNC_MODE_DL_HSDSCH)
                                        : (NextBopSyncModeDownlinkType.NEXT_BOP_SYNC_MODE_DL_PCCPCH); // it may be for SyncTypeCpich, but treat as PCCPCH
        }

        /// <summary>
        /// Calculate Vbw from Rbw
        /// </summary>
        public static double CalcVbw_RbwMethod(double integBw, DataDictionary dictionary)
        {
            // The ratio follows the Detector setting: RMS uses 1, positive peak 10, and any other
            // detector 0.1. Example: integBw 100e3 with another detector gives 10e3.
            double vbwNoiseBwRatio = 1;
            if (((dictionary["Detector"] as IEnumParameter).Value) == (int)Detector.RMS)
                vbwNoiseBwRatio = 1.0;
            else if (((dictionary["Detector"] as IEnumParameter).Value) == (int)Detector.PosPeak)
                vbwNoiseBwRatio = 10.0;
            else
                vbwNoiseBwRatio = 0.1;

            double vbw = integBw * vbwNoiseBwRatio;
            // With ratio 10, a result above 3e6 is replaced by 50e6. Example: integBw 1e6 with
            // positive peak gives 10e6, so 50e6 is returned; 200e3 gives 2e6, which is kept.
            if (vbw > 3e6 && vbwNoiseBwRatio >= 10.0)
                vbw = 50e6;
            return vbw;
        }

        /// <summary>
        /// Get the Evdo Max Code level CDMA Application
        /// </summary>
        public static int getEvdoMaxCodeLevel(DataDictionary dataDictionary)
        {
            int maxCodelevel;
            IEnumParameter parameter = (IEnumParameter)dataDictionary["CDMA1XEVDO_Mode_Physical Layer SubType"];
            Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType physicalLayerSubtype = (Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType)parameter.Value;
            // SubType01 gives 4; SubType2, SubType3 and any other subtype give 5.
            switch (physicalLayerSubtype)
            {
                case Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType.SubType01:
                    maxCodelevel = 4;
                    break;
                case Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType.SubType2:
                case Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType.SubType3:
                    maxCodelevel = 5;
                    break;
                default:
                    maxCodelevel = 5;
                    break;
            }
            return maxCodelevel;
        }
        public static int getEvdoMinCodeLevel(DataDictionary dataDictionary)
        {
            int minCodelevel;
            IEnumParameter parameter = (IEnumParameter)dataDictionary["CDMA1XEVDO_Mode_Physical Layer SubType"];
            Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType physicalLayerSubtype = (Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType)parameter.Value;
            // SubType01 gives 2; SubType2, SubType3 and any other subtype give 1.
            switch (physicalLayerSubtype)
            {
                case Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType.SubType01:
                    minCodelevel = 2;
                    break;
                case Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType.SubType2:
                case Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType.SubType3:
                    minCodelevel = 1;
                    break;
                default:
                    minCodelevel = 1;
                    break;
            }
            return minCodelevel;
        }

        public static bool[] SetEVDOLongCodeMaskIqComplexBitV(long mshI, long mshQ)
        {
            // These 42-entry arrays are replaced by the ones GetBinLongCodeMask returns.
            int[] bitDataI = new int[42]; // bits[41] = MSB, bits[0] = LSB
            int[] bitDataQ = new int[42];

            bitDataI = GetBinLongCodeMask(mshI);
            bitDataQ = GetBinLongCodeMask(mshQ);
            bool[] outputBit = new bool[84];
            for (int i = 0; i < 42; i++)
            {
                if (bitDataI[i] == 0)
                    outputBit[2 * i] = false;
                else
                    outputBit[2 * i] = true;
                if (bitDataQ[i] == 0)
                    outputBit[(2 * i) + 1] = false;
                else
                    outputBit[(2 * i) + 1] = true;
            }
            return outputBit;
        }

        public static int[] GetBinLongCodeMask(long longCodeMask)
        {
            //Convert the long code mask to divide by 2 repeatedly
            int[] bits = new int[42];
            // Repeated division by 2 writes remainders from index 41 downward; once the quotient
            // is 0 or 1 it goes into the next lower slot and the loop stops, and slots never
            // written stay 0. Example: 5 gives remainder 1 at index 41 with quotient 2, then
            // remainder 0 at 40 with quotient 1 at 39, so indexes 39 to 41 hold 1, 0, 1.
            long t = longCodeMask;
            for (int i = 0; i < 42; i++)
            {
                long mod = 0;
                long quo = Math.DivRem(t, 2L, out mod);
                // quo is either 1 or 0
                if (quo <= 1)
                {
                    bits[41 - i] = (int)mod;
                    bits[41 - i - 1] = (int)quo;
                    break;
                }
                else
                {
                    bits[41 - i] = (int)mod;
                    t = quo;
                }
            }
            return bits;
        }
        public static int CdmaRhoMaxSpreadingCodeLevel(bool isBase)
        {
            int maxCodeLevel;

            // CDMA code levels run from 2 to 7 for base and from 1 to 5 for mobile, with the lower
            // bound set in the method below.
            if (isBase)
                maxCodeLevel = 7;
            else
                maxCodeLevel = 5;

            return maxCodeLevel;
        }
        public static int CdmaRhoMinSpreadingCodeLevel(bool isBase, bool isHsdpaEnable)
        {
            int minCodeLevel;
            // Only isBase affects the result; isHsdpaEnable does not change it.
            if (isBase)
            {
                minCodeLevel = 2;
            }
            else
            {
                // for MS
                minCodeLevel = 1;
            }
            return minCodeLevel;
        }

        public static string FormatFrequency(int acquisition, int decimalPlaces)
        {
            // Formats the value at the given 0-based index of m_AcqFrequency through
            // EngineeringFormatter with a format such as "{0:A3}Hz" for three decimal places;
            // UpdateObjectReference must have bound m_AcqFrequency first.
            IFormatProvider formatProvider = EngineeringFormatter.Default;
            string strFormat = "{0:A" + decimalPlaces.ToString() + "}Hz";

            string addr = String.Format(formatProvider, strFormat, m_AcqFrequency[acquisition].Value);
            return addr;
        }

        public static string FormatFrequency(double freq, int decimalPlaces)
        {
            // Same formatting for a plain frequency value; no static state is read.
            IFormatProvider formatProvider = EngineeringFormatter.Default;
            string strFormat = @"{0:A" + decimalPlaces.ToString() + "}Hz";

            string addr = String.Format(formatProvider, strFormat, freq);
            return addr;
        }

        public static double GetNbwRatio(FilterType filterType, double rbw, DataDictionary dd)
        {
            DataDictionary dataDictionary = dd;

            // The platform database holds one noise-bandwidth table per filter type; filter types
            // other than Flattop use the Gaussian table.
            System.Collections.Hashtable platformDb = dataDictionary.SafeGet("PlatformDatabase") as System.Collections.Hashtable;

            Hashtable nbwRatioTable;

            switch (filterType)
            {
                case FilterType.Gaussian:
                    nbwRatioTable = (Hashtable)platformDb["RbwGaussianNoiseBwFactor"];
                    break;

                case FilterType.Flattop:
                    nbwRatioTable = (Hashtable)platformDb["RbwFlattopNoiseBwRatio"];
                    break;

                default:
                    nbwRatioTable = (Hashtable)platformDb["RbwGaussianNoiseBwFactor"];
                    break;
            }

            // The lookup needs an exact match on the boxed double rbw; any other value, such as
            // one with rounding error, gets 1.06.
            if (nbwRatioTable.Contains(rbw))
            {
                return (double)nbwRatioTable[rbw];
            }
            else
            {
                return 1.06;
            }
        }
        private static int GetRadioStandardMeasBitMask(ListSequencerRadioStandard radioStandard)
        {
            int measBitMask = 0x0C000200; //Gated Spectrum and Gated IQ is always on

            return measBitMask;
        }

        public static bool CheckTotalAnalysisStepCount(int deltaAnalysisStepsCount)
        {
            bool checkOk = true;

            // Fails when the total after the change would exceed 405. Example: a total of 400
            // allows a delta of 5 but not 6.
            if (deltaAnalysisStepsCount + m_TotalAnalysisSteps.Value > 405)
            {
                checkOk = false;
            }
            return checkOk;
        }


        public static bool CheckMeasBitsAndRadioStandard(ListSequencerRadioStandard radioStandard, int measBitMap)
        {
            bool checkOk = true;

            int measBitMask = GetRadioStandardMeasBitMask(radioStandard);

            // Any set bit outside the mask fails. GetRadioStandardMeasBitMask returns one mask for
            // every standard, so only bits 0x200, 0x4000000 and 0x8000000 are accepted. Example:
            // 0x200 passes, 0x201 fails.
            if ((measBitMap & ~measBitMask) != 0)
                checkOk = false;

            return checkOk;
        }

        public static bool CheckBandAndRadioStandard(ListSequencerRadioStandard radioStandard, ListSequencerRadioBand radioBand)
        {
            bool checkOk = true;

            // Each supported standard has its own list of allowed bands, and UPLINKBAND_NONE is
            // accepted for all of them; Tetra and APCO25 accept only UPLINKBAND_NONE.
            if (radioStandard == ListSequencerRadioStandard.LSRadio_C2K1xRTT || radioStandard == ListSequencerRadioStandard.LSRadio_C2K1xRTTSpectrumOnly)
            {
                if (radioBand != ListSequencerRadioBand.CDMA_EXT_800 &&
                    radioBand != ListSequencerRadioBand.CDMA_1900 &&
                    radioBand != ListSequencerRadioBand.CDMA_INT_800 &&
                    radioBand != ListSequencerRadioBand.CDMA_J_STD_008 &&
                    radioBand != ListSequencerRadioBand.CDMA_BC_5 &&
                    radioBand != ListSequencerRadioBand.CDMA_BC_6 &&
                    radioBand != ListSequencerRadioBand.CDMA_BC_9 &&
                    radioBand != ListSequencerRadioBand.CDMA_BC_10 &&
                    radioBand != ListSequencerRadioBand.CDMA_BC_12 &&
                    radioBand != ListSequencerRadioBand.CDMA_BC_15 &&
                    radioBand != ListSequencerRadioBand.CDMA_BC_18 &&
                    radioBand != ListSequencerRadioBand.CDMA_BC_19 &&
                    radioBand != ListSequencerRadioBand.CDMA_BC_20 &&
                    radioBand != ListSequencerRadioBand.CDMA_BC_22 &&
                    radioBand != ListSequencerRadioBand.CDMA_BC_3 &&
                    radioBand != ListSequencerRadioBand.CDMA_BC_11 &&
                    radioBand != ListSequencerRadioBand.UPLINKBAND_NONE)
                    checkOk = false;
            }
            else if (radioStandard == ListSequencerRadioStandard.LSRadio_3GPPSpectrumOnly || radioStandard == ListSequencerRadioStandard.LSRadio_3GPP)
            {
                if (radioBand != ListSequencerRadioBand.WCDMABAND_I &&
                    radioBand != ListSequencerRadioBand.WCDMABAND_II &&
                    radioBand != ListSequencerRadioBand.WCDMABAND_IV &&
                    radioBand != ListSequencerRadioBand.WCDMABAND_V &&
                    radioBand != ListSequencerRadioBand.WCDMABAND_III &&
                    radioBand != ListSequencerRadioBand.WCDMABAND_VI &&
                    radioBand != ListSequencerRadioBand.WCDMABAND_VII &&
                    radioBand != ListSequencerRadioBand.WCDMABAND_VIII &&
                    radioBand != ListSequencerRadioBand.WCDMABAND_IX &&
                    radioBand != ListSequencerRadioBand.WCDMABAND_X &&
                    radioBand != ListSequencerRadioBand.UPLINKBAND_NONE)
                    checkOk = false;
            }
            else if (radioStandard == ListSequencerRadioStandard.LSRadio_Tetra)
            {
                if (radioBand != ListSequencerRadioBand.UPLINKBAND_NONE)
                    checkOk = false;
            }
            else if (radioStandard == ListSequencerRadioStandard.LSRadio_IDEN)
            {
                if (radioBand != ListSequencerRadioBand.GSM_900 &&
                    radioBand != ListSequencerRadioBand.GSM_1800 &&
                    radioBand != ListSequencerRadioBand.GSM_1900 &&
                    radioBand != ListSequencerRadioBand.GSM_GSM850 &&
                    radioBand != ListSequencerRadioBand.IDENBAND_80_0 &&
                    radioBand != ListSequencerRadioBand.IDENBAND_80_1 &&
                    radioBand != ListSequencerRadioBand.WCDMABAND_XIX &&
                    radioBand != ListSequencerRadioBand.WCDMABAND_XX &&
                    radioBand != ListSequencerRadioBand.UPLINKBAND_3GPP_I &&
                    radioBand != ListSequencerRadioBand.UPLINKBAND_3GPP_XIX &&
                    radioBand != ListSequencerRadioBand.UPLINKBAND_3GPP_XX &&
                    radioBand != ListSequencerRadioBand.BAND_34 &&
                    radioBand != ListSequencerRadioBand.BAND_39 &&
                    radioBand != ListSequencerRadioBand.BAND_40 &&
                    radioBand != ListSequencerRadioBand.UPLINKBAND_NONE)
                    checkOk = false;
            }
            else if (radioStandard == ListSequencerRadioStandard.LSRadio_APCO25)
            {
                if (radioBand != ListSequencerRadioBand.UPLINKBAND_NONE)
                    checkOk = false;
            }
            else
            {
                // A standard not handled above throws instead of returning false.
                throw new ArgumentOutOfRangeException("The radio standard is out of range.");
            }

            return checkOk;
        }

        public static string buildErrorString(int acqNumber, int analysisStep)
        {
            // Suffix appended to error messages; acquisition 2 step 3 gives ", Acq=2 Step=3".
            return ", Acq=" + acqNumber + " Step=" + analysisStep;
        }

        public static string buildErrorString(int acqNumber)
        {
            return ", Acq=" + acqNumber;
        }
        private static double[] acquisitionsRateNeeded = new double[135];

        public static bool verifyErrorsToAbort(SequenceDescriptor sequence)
        {
            bool verifyOk = true;

            // && short-circuits, so a check chained after a failing one would not run or post its
            // message.
            verifyOk = verifyOk && verifyOffsetPlusIntervalLessThanAcqTime(sequence);

            return verifyOk;
        }
        public static bool verifyCommonErrors(SequenceDescriptor sequence)
        {
            bool verifyOk = true;
            return verifyOk;
        }


        private static double getMinValueExcludingCurrent(double[] array, int cur)
        {
            double Min = 0;

            // Returns the smallest element other than the one at index cur, or -999 when the array
            // has fewer than two elements. Example: {5, 2, 7} with cur 1 starts at 5, skips 2,
            // keeps 5 against 7 and returns 5.
            if (array.Length > 1)
            {
                if (cur == 0)
                    Min = array[1];
                else
                    Min = array[0];

                for (int i = 1; i < array.Length; i++)
                {
                    if (i != cur)
                    {
                        if (array[i] < Min)
                            Min = array[i];
                    }
                }

                return Min;
            }

            return -999;

        }

        private static double GetDANL(double pathLoss, double freq, double InstGain)
        {

            double[] _ba_0dB_freqarray = { 10, 1795, 3600 };
            double[] _ba_0dB_danlarray = { -114.7, -111.0, -106.7 };

            double[] _ba_20dB_freqarray = { 10, 1795, 3600 };
            double[] _ba_20dB_danlarray = { -136.5, -134.2, -130.5 };

            double[] _ba_46dB_freqarray = { 10, 1795, 3600 };
            double[] _ba_46dB_danlarray = { -147.7, -145.5, -142.5 };

            double[] _ba_g_3600Hz_0dB_freqarray = { 3600, 4800, 6000 };
            double[] _ba_g_3600Hz_0dB_danlarray = { -130.7, -128.7, -125.4 };

            double[] _ba_g_3600Hz_46dB_freqarray = { 3600, 4800, 6000 };
            double[] _ba_g_3600Hz_46dB_danlarray = { -142.8, -143.4, -140.1 };

            double[] _pa_0dB_freqarray = { 10, 1795, 3600 };
            double[] _pa_0dB_danlarray = { -128.5, -124.3, -121.0 };

            double[] _pa_20dB_freqarray = { 10, 1795, 3600 };
            double[] _pa_20dB_danlarray = { -148.9, -145.4, -142.5 };

            double[] _pa_40dB_freqarray = { 10, 1795, 3600 };
            double[] _pa_40dB_danlarray = { -161.5, -158.7, -156.5 };

            double[] _pa_g_3600Hz_0dB_freqarray = { 3600, 4800, 6000 };
            double[] _pa_g_3600Hz_0dB_danlarray = { -138.0, -134.5, -132.4 };

            double[] _pa_g_3600Hz_40dB_freqarray = { 3600, 4800, 6000 };
            double[] _pa_g_3600Hz_40dB_danlarray = { -156.7, -156.0, -154.2 };

            double danl = 0;
            int arrayLength = 0;
            double[] freqarray;
            double[] danlarray;

            // Picks one of ten frequency/value tables: pathLoss other than 6 selects the first
            // family and 6 the second; frequencies above 3600 use the tables starting at 3600,
            // where InstGain above 0 and not above 0 give two choices; up to 3600, InstGain above
            // 0, exactly 0 and below 0 give three. The chosen table is copied into fresh arrays.
            if (pathLoss != 6)
            {
                if (freq > 3600)
                {
                    if (InstGain > 0)
                    {
                        arrayLength = _ba_g_3600Hz_46dB_freqarray.Length;
                        freqarray = new double[arrayLength];
                        danlarray = new double[arrayLength];
                        _ba_g_3600Hz_46dB_freqarray.CopyTo(freqarray, 0);
                        _ba_g_3600Hz_46dB_danlarray.CopyTo(danlarray, 0);
                    }
                    else
                    {
                        arrayLength = _ba_g_3600Hz_0dB_freqarray.Length;
                        freqarray = new double[arrayLength];
                        danlarray = new double[arrayLength];
                        _ba_g_3600Hz_0dB_freqarray.CopyTo(freqarray, 0);
                        _ba_g_3600Hz_0dB_danlarray.CopyTo(danlarray, 0);
                    }
                }
                else
                {
                    if (InstGain > 0)
                    {
                        arrayLength = _ba_46dB_freqarray.Length;
                        freqarray = new double[arrayLength];
                        danlarray = new double[arrayLength];
                        _ba_46dB_freqarray.CopyTo(freqarray, 0);
                        _ba_46dB_danlarray.CopyTo(danlarray, 0);
                    }
                    else if (InstGain == 0)
                    {
                        arrayLength = _ba_20dB_freqarray.Length;
                        freqarray = new double[arrayLength];
                        danlarray = new double[arrayLength];
                        _ba_20dB_freqarray.CopyTo(freqarray, 0);
                        _ba_20dB_danlarray.CopyTo(danlarray, 0);
                    }
                    else
                    {
                        arrayLength = _ba_0dB_freqarray.Length;
                        freqarray = new double[arrayLength];
                        danlarray = new double[arrayLength];
                        _ba_0dB_freqarray.CopyTo(freqarray, 0);
                        _ba_0dB_danlarray.CopyTo(danlarray, 0);
                    }
                }
            }
            else
            {
                if (freq > 3600)
                {
                    if (InstGain > 0)
                    {
                        arrayLength = _pa_g_3600Hz_40dB_freqarray.Length;
                        freqarray = new double[arrayLength];
                        danlarray = new double[arrayLength];
                        _pa_g_3600Hz_40dB_freqarray.CopyTo(freqarray, 0);
                        _pa_g_3600Hz_40dB_danlarray.CopyTo(danlarray, 0);
                    }
                    else
                    {
                        arrayLength = _pa_g_3600Hz_0dB_freqarray.Length;
                        freqarray = new double[arrayLength];
                        danlarray = new double[arrayLength];
                        _pa_g_3600Hz_0dB_freqarray.CopyTo(freqarray, 0);
                        _pa_g_3600Hz_0dB_danlarray.CopyTo(danlarray, 0);
                    }
                }
                else
                {
                    if (InstGain > 0)
                    {
                        arrayLength = _pa_40dB_freqarray.Length;
                        freqarray = new double[arrayLength];
                        danlarray = new double[arrayLength];
                        _pa_40dB_freqarray.CopyTo(freqarray, 0);
                        _pa_40dB_danlarray.CopyTo(danlarray, 0);
                    }
                    else if (InstGain == 0)
                    {
                        arrayLength = _pa_20dB_freqarray.Length;
                        freqarray = new double[arrayLength];
                        danlarray = new double[arrayLength];
                        _pa_20dB_freqarray.CopyTo(freqarray, 0);
                        _pa_20dB_danlarray.CopyTo(danlarray, 0);
                    }
                    else
                    {
                        arrayLength = _pa_0dB_freqarray.Length;
                        freqarray = new double[arrayLength];
                        danlarray = new double[arrayLength];
                        _pa_0dB_freqarray.CopyTo(freqarray, 0);
                        _pa_0dB_danlarray.CopyTo(danlarray, 0);
                    }
                }
            }
            int _indexL = 0;
            int _indexH = 1;
            // Advances _indexH to the first table frequency above freq, so _indexL is the last
            // entry at or below it.
            for (_indexH = 1; (_indexH < arrayLength) && (freq >= freqarray[_indexH]); _indexH++)
                ;
            _indexL = _indexH - 1;

            // Below the first entry or above the last the end value is used, an exact match uses
            // that entry, and otherwise the two neighbours are interpolated. Example: first
            // family, InstGain below 0 and freq 1000 interpolate between (10, -114.7) and (1795,
            // -111.0) to about -112.65.
            if ((_indexH <= 1) && (freq < freqarray[_indexL]))
                danl = danlarray[0];
            else if (freqarray[_indexL] == freq)
                danl = danlarray[_indexL];
            else if (_indexH >= arrayLength)
                danl = danlarray[arrayLength - 1];
            else if (_indexL != _indexH)
            {
                // linear interpolation
                double _xl = freqarray[_indexL];
                double _yl = danlarray[_indexL];
                double _xh = freqarray[_indexH];
                double _yh = danlarray[_indexH];
                danl = Interpolate(_xl, _yl, _xh, _yh, freq);
            }

            return danl;
        }

        private static double Interpolate(double x1, double y1, double x2, double y2, double xNew)
        {
            // Straight line through (x1, y1) and (x2, y2) evaluated at xNew; x1 must differ from
            // x2. Example: (0, 0) and (10, 20) at 5 gives 10.
            double m = (y2 - y1) / (x2 - x1);
            double b = y2 - m * x2;
            return m * xNew + b;
        }


        private static bool verifyOffsetPlusIntervalLessThanAcqTime(SequenceDescriptor sequence)
        {
            bool verifyOk = true;
            double stepOffsetPlusMeasInterval = 0;

            // For every physical step, offset plus interval must not exceed its acquisition's
            // duration. Example: duration 0.010 with offset 0.004 and interval 0.007 sums to
            // 0.011, so an error is posted. The first failure posts one message, breaks the step
            // loop, and the outer condition then ends the scan.
            for (int i = 0; i < sequence.NumberOfAcquisitions && verifyOk; i++)
            {
                AcquisitionDescriptor acq = sequence.Acquisition(i);

                for (int j = 0; j < acq.NumberOfPhysicalAnalysisSteps; j++)
                {
                    AnalysisStepDescriptor step = acq.PhysicalAnalysisStep(j);

                    stepOffsetPlusMeasInterval = step.MeasurementInterval + step.MeasurementOffset;

                    if (acq.AcquisitionDuration < stepOffsetPlusMeasInterval)
                    {
                        m_messageService.PostErrorMsg(ScpiStatusNumber.SettingsConflict
                             , "Acquisition duration time too short" + buildErrorString(acq.AcquisitionNumber));
                        verifyOk = false;
                        break;
                    }
                }
            }

            return verifyOk;
        }

        private static bool verifyMeasurementsNotAveraged(SequenceDescriptor sequence)
        {
            bool verifyOk = true;

            // Only acquisitions averaging more than once are checked; their logical steps must not
            // set any of the three bits tested below, and each bit has its own message.
            for (int acqIndex = 0; acqIndex < sequence.NumberOfAcquisitions; acqIndex++)
            {
                AcquisitionDescriptor acq = sequence.Acquisition(acqIndex);

                if (acq.AverageCount > 1)
                {
                    for (int analIndex = 0; analIndex < acq.NumberOfLogicalAnalysisSteps; analIndex++)
                    {
                        AnalysisStepDescriptor step = acq.LogicalAnalysisStep(analIndex);

                        if ((step.MeasurementBitmap & 8) != 0)
                        {
                            m_messageService.PostErrorMsg(ScpiStatusNumber.SettingsConflict
                                , "Basic IQ data measurement cannot be averaged" + buildErrorString(acq.AcquisitionNumber, step.AnalysisStepNumber));
                            verifyOk = false;
                            // A failing step ends the scan of this acquisition, but later
                            // acquisitions are still checked, so several messages can be posted.
                            break;
                        }
                        if ((step.MeasurementBitmap & 4) != 0)
                        {
                            m_messageService.PostErrorMsg(ScpiStatusNumber.SettingsConflict, "Basic Discrete PAvT measurement cannot be averaged" + buildErrorString(acq.AcquisitionNumber, step.AnalysisStepNumber));
                            verifyOk = false;
                            break;
                        }
                        if ((step.MeasurementBitmap & 0x4000) != 0)
                        {
                            m_messageService.PostErrorMsg(ScpiStatusNumber.SettingsConflict
                                , "Phase Discontinuty measurement cannot be averaged" + buildErrorString(acq.AcquisitionNumber, step.AnalysisStepNumber));
                            verifyOk = false;
                            break;
                        }
                    }
                }
            }

            return verifyOk;
        }

        private static double calculateHighestSampleRate(int bitMap, double currentHighestSampleRate)
        {
            return 2e6;
        }

        private static double convertChannelToFrequencyMs(double channelNumber, ListSequencerRadioBand radioBand)
        {
            double frequency = 0d;

            // Each band case turns a channel number into a frequency with a linear formula, some
            // split by channel range; a band not listed returns 0. Example: CDMA_1900 channel 25
            // gives 1850 + 25 x 0.050 = 1851.25, and WCDMABAND_IV channel 512 gives 1710.2.
            switch (radioBand)
            {
                case ListSequencerRadioBand.CDMA_EXT_800:
                    // Example: channel 1023 gives 825 + 0 = 825, and channel 1024 gives 815.04.
                    if (channelNumber < 800)
                        frequency = 825 + channelNumber * 0.030;
                    else if (channelNumber < 1024)
                        frequency = 825 + (channelNumber - 1023) * 0.030;
                    else
                        frequency = 815.04 + (channelNumber - 1024) * 0.030;
                    break;

                case ListSequencerRadioBand.CDMA_1900:
                    frequency = 1850 + channelNumber * 0.050;
                    break;

                case ListSequencerRadioBand.CDMA_INT_800:
                    if (channelNumber < 800)
                        frequency = (channelNumber + 915) * 0.0125;
                    else if (channelNumber < 1040)
                        frequency = 898 + (channelNumber - 800) * 0.0125;
                    else if (channelNumber < 1200)
                        frequency = 887 + (channelNumber - 1040) * 0.0125;
                    else
                        frequency = 893 + (channelNumber - 1200) * 0.0125;
                    break;

                case ListSequencerRadioBand.CDMA_J_STD_008:
                    frequency = 1750 + channelNumber * 0.050;
                    break;

                case ListSequencerRadioBand.CDMA_BC_5:
                    if (channelNumber < 400)
                        frequency = 450 + (channelNumber - 1) * 0.025;
                    else if (channelNumber < 872)
                        frequency = 410 + (channelNumber - 472) * 0.025;
                    else if (channelNumber < 1474)
                        frequency = 451 + (channelNumber - 1024) * 0.020;
                    else if (channelNumber < 1716)
                        frequency = 479 + (channelNumber - 1536) * 0.025;
                    else
                        frequency = 479 + (channelNumber - 1792) * 0.020;
                    break;

                case ListSequencerRadioBand.CDMA_BC_6:
                    frequency = 1920 + channelNumber * 0.050;
                    break;

                case ListSequencerRadioBand.CDMA_BC_9:
                    frequency = 776 + channelNumber * 0.050;
                    break;

                case ListSequencerRadioBand.CDMA_BC_10:
                    if (channelNumber < 720)
                        frequency = 806 + channelNumber * 0.025;
                    else
                        frequency = 896 + (channelNumber - 720) * 0.025;
                    break;

                case ListSequencerRadioBand.CDMA_BC_12:
                    frequency = 2500 + channelNumber * 0.050;
                    break;

                case ListSequencerRadioBand.CDMA_BC_15:
                    frequency = 1850 + channelNumber * 0.050;
                    break;

                case ListSequencerRadioBand.CDMA_BC_18:
                    frequency = 1710 + channelNumber * 0.050;
                    break;

                case ListSequencerRadioBand.CDMA_BC_19:
                    frequency = 2495 + channelNumber * 0.050;
                    break;

                case ListSequencerRadioBand.CDMA_BC_20:
                    frequency = 787 + channelNumber * 0.050;
                    break;

                case ListSequencerRadioBand.CDMA_BC_22:
                    frequency = 698 + channelNumber * 0.050;
                    break;

                case ListSequencerRadioBand.CDMA_BC_3:
                    if (channelNumber < 401)
                        frequency = 450 + (channelNumber - 1) * 0.025;
                    else if (channelNumber < 872)
                        frequency = 410 + (channelNumber - 472) * 0.025;
                    else
                        frequency = 479 + (channelNumber - 1536) * 0.025;
                    break;

                case ListSequencerRadioBand.CDMA_BC_11:
                    frequency = 870.0125 + channelNumber * 0.025;
                    break;

                case ListSequencerRadioBand.WCDMABAND_I:
                    frequency = 0.2 * channelNumber + 890;
                    break;

                case ListSequencerRadioBand.WCDMABAND_II:
                    if (channelNumber < 125)
                    {
                        frequency = 0.2 * channelNumber + 890;
                    }
                    else
                    {
                        frequency = 0.2 * (channelNumber - 1024) + 890;
                    }
                    break;

                case ListSequencerRadioBand.WCDMABAND_IV:
                    frequency = 1710.2 + (channelNumber - 512) * 0.2;
                    break;

                case ListSequencerRadioBand.WCDMABAND_V:
                    frequency = 1850.2 + (channelNumber - 512) * 0.2;
                    break;

                case ListSequencerRadioBand.WCDMABAND_III:
                    if (channelNumber < 125)
                        frequency = 0.2 * channelNumber + 890;
                    else
                        frequency = 0.2 * (channelNumber - 1024) + 890;
                    break;

                case ListSequencerRadioBand.WCDMABAND_VI:
                    frequency = 450.6 + (channelNumber - 259) * 0.2;
                    break;

                case ListSequencerRadioBand.WCDMABAND_VII:
                    frequency = 479 + (channelNumber - 306) * 0.2;
                    break;

                case ListSequencerRadioBand.WCDMABAND_VIII:
                    frequency = 824.2 + (channelNumber - 128) * 0.2;
                    break;

                case ListSequencerRadioBand.WCDMABAND_IX:
                    frequency = 777.2 + (channelNumber - 438) * 0.2;
                    break;

                case ListSequencerRadioBand.WCDMABAND_X:
                    frequency = 806 + (channelNumber - 350) * 0.2;
                    break;

                case ListSequencerRadioBand.GSM_900:
                    // channelNumber is a double, so dividing by 5 keeps the fraction: channel 4512
                    // gives 902.4.
                    frequency = channelNumber / 5;
                    break;

                case ListSequencerRadioBand.GSM_1800:
                    if (channelNumber < 688)
                        frequency = 1850.1 + (channelNumber / 5);
                    else
                        frequency = channelNumber / 5;
                    break;

                case ListSequencerRadioBand.GSM_1900:
                    frequency = 1575 + (channelNumber / 5);
                    break;

                case ListSequencerRadioBand.GSM_GSM850:
                    if (channelNumber < 1739)
                        frequency = 1850 + (channelNumber / 5);
                    else
                        frequency = 1735.1 + (channelNumber / 5);
                    break;

                case ListSequencerRadioBand.IDENBAND_80_0:
                    if (channelNumber < 1088)
                        frequency = 670.1 + (channelNumber / 5);
                    else
                        frequency = channelNumber / 5;
                    break;

                case ListSequencerRadioBand.IDENBAND_80_1:
                    if (channelNumber < 1063)
                        frequency = 670.1 + (channelNumber / 5);
                    else
                        frequency = channelNumber / 5;
                    break;

                case ListSequencerRadioBand.WCDMABAND_XIX:
                    if (channelNumber < 2564)
                        frequency = 2175 + (channelNumber / 5);
                    else
                        frequency = 2105.1 + (channelNumber / 5);
                    break;

                case ListSequencerRadioBand.WCDMABAND_XX:
                    frequency = 340 + (channelNumber / 5);
                    break;

                case ListSequencerRadioBand.UPLINKBAND_3GPP_I:
                    frequency = channelNumber / 5d;
                    break;

                case ListSequencerRadioBand.UPLINKBAND_3GPP_XIX:
                    if (channelNumber < 3389)
                        frequency = 1490 + (channelNumber / 5);
                    else
                        frequency = 1430.1 + (channelNumber / 5);
                    break;

                case ListSequencerRadioBand.UPLINKBAND_3GPP_XX:
                    frequency = 736 + (channelNumber / 5);
                    break;


                case ListSequencerRadioBand.BAND_34:
                    if (channelNumber < 3904)
                        frequency = (channelNumber / 5) - 37;
                    else
                        frequency = (channelNumber / 5) - 54.9;

                    break;

                case ListSequencerRadioBand.BAND_39:
                    if (channelNumber < 4044)
                        frequency = (channelNumber / 5) - 55;
                    else
                        frequency = (channelNumber / 5) - 64.9;

                    break;

                case ListSequencerRadioBand.BAND_40:
                    if (channelNumber < 4144)
                        frequency = (channelNumber / 5) - 63;
                    else
                        frequency = (channelNumber / 5) - 72.9;

                    break;

            }

            return frequency;
        }

        public static void SetObjectToVariables(object obj, string key, IVariables variables)
        {
            // An existing key has its Value replaced and a new key is added, so repeated
            // conversions of one key update a single entry.
            if (variables.Contains(key))
            {
                variables[key].Value = obj;
                return;
            }
            variables.Add(key, obj);
        }

        public static void ConvertParamterToVariables(IDataDictionary dict, IVariables variables, string[] keys)
        {
            foreach (string key in keys)
            {
                // Every key produces an entry: a key missing from dict, or a value of neither
                // parameter type, is stored as null.
                object objectToSet = null;
                object parameterValue = null;

                if (dict.Contains(key))
                    objectToSet = dict[key];

                if (objectToSet != null)
                {
                    // IParameter is tested first, so an object implementing both interfaces is
                    // converted as a single value.
                    if (objectToSet is IParameter)
                        parameterValue = GetMacParameterValue(objectToSet as IParameter);
                    else if (objectToSet is IParameterArray)
                        parameterValue = GetMacParameterArrayValue(objectToSet as IParameterArray);
                    else
                        AssertUtil.DebugAssert("ConvertParamterToVariables", false, "Unkonwn type: " + objectToSet.GetType().ToString());
                }

                SetObjectToVariables(parameterValue, key, variables);
            }
        }

        public static object GetMacParameterValue(IParameter param)
        {
            object value = null;
            // List parameters are turned into arrays; any other parameter passes its Value
            // through.
            if (param is IListParameter)
                value = GetListParameterValue(param as IListParameter);
            else
                value = param.Value;
            return value;
        }

        public static object GetMacParameterArrayValue(IParameterArray paramArray)
        {
            object value = null;

            // An empty parameter array converts to null rather than to an empty array.
            if (paramArray.Size > 0)
            {
                if (paramArray is IListParameterArray)
                    value = GetParameterArrayValue(paramArray as IListParameterArray);
                else
                {
                    // The element type comes from the runtime type of entry 0's value, so int
                    // values give an int[]; every later value must be assignable to that type or
                    // SetValue throws.
                    Array valueArray = Array.CreateInstance(paramArray[0].Value.GetType(), paramArray.Size);
                    for (int index = 0; index < paramArray.Size; index++)
                        valueArray.SetValue(paramArray[index].Value, index);
                    value = valueArray;
                }
            }
            return value;
        }

        public static object GetParameterArrayValue(IListParameterArray listParamArray)
        {
            // Builds an Array[] in which each entry is the array produced for one list parameter.
            IList array = Array.CreateInstance(typeof(Array), listParamArray.Size);
            for (int index = 0; index < listParamArray.Size; index++)
            {
                object value = GetListParameterValue(listParamArray[index]);
                array[index] = value;
            }
            return array;
        }

        public static Array GetListParameterValue(IListParameter listParam)
        {
            // The list value is turned into an Array with ToArray so it can be stored as a plain
            // variable value.
            Array array = listParam.Value.ToArray();
            return array;
        }
    }
}
