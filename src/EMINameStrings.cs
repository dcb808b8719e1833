/*
 * Collects the EMI names as fixed strings: signal-list column names in sorted and unsorted forms,
 * APD signal-list names in the same two forms, import and export selections, marking, deletion and
 * sorting actions, meter coupling, and a few state flags. Nothing here computes anything; every
 * member is a string. Most are const, so their text is copied into callers at compile time, and
 * changing a value needs those callers rebuilt. Several values do not follow their constant names,
 * so code should refer to the constant rather than rebuild the text from the name.
 */
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    /// <summary>
    /// EMI name string and messages
    /// </summary>
    public class EMINameStrings
    {
        #region Signal list table header name

        /// <summary>
        /// Unlike the const names below, these four are static readonly. Their values are read at
        /// run time instead of being copied into callers, but they cannot be used as switch case
        /// labels or attribute arguments.
        /// </summary>
        public static readonly string UpdateLimitOffset = "Update Limit Offset";
        public static readonly string DeleteCurrentLimit = "Delete Current Limits";
        public static readonly string DeleteAllLimits = "Delete All Limits";
        public static readonly string ScaleType = "EMI Scale Type";
        #endregion

        /// <summary>
        /// Esu gain state
        /// </summary>
        public const string ESUGainState = "ESU Gain State";

        // Export names
        public const string EmiExportDataType = "Emi Export Data Type";
        /// <summary>
        /// Each of these four export selection names has an import counterpart with the same ending
        /// at the matching import line. Only the "Export"/"Import" word differs.
        /// </summary>
        public const string EmiExportSelectedAmptdCorr = "Emi Export Selected Amptd Corr";
        public const string EmiExportSelectedTrace = "Emi Export Selected Trace";
        public const string EmiExportSelectedLimit = "Emi Export Selected Limit";
        public const string EmiExportSelectedSignalList = "Emi Export Selected Signal List";

        // Import names
        public const string EmiImportDataType = "Emi Import Data Type";
        public const string EmiImportSelectedAmptdCorr = "Emi Import Selected Amptd Corr";
        public const string EmiImportSelectedTrace = "Emi Import Selected Trace";
        public const string EmiImportSelectedLimit = "Emi Import Selected Limit";
        public const string EmiImportSelectedSignalList = "Emi Import Selected Signal List";
        /// <summary>
        /// Only the import side has default-directory names; the export group has no directory
        /// entries.
        /// </summary>
        public const string EmiImportAmptdCorrDefDirectory = "Emi Import Amptd Corr Def Directory";
        public const string EmiImportLimitDefDirectory = "Emi Import Limit Def Directory";

        /// <summary>
        /// Selected Signal
        /// </summary>
        public const string SelectedSignal = "Selected Signal";

        // marker to meters mode
        public const string SignalToMeters = "Signal To Meters";
       

        /// <summary>
        /// The mark, clear and delete names drop the "Emi" prefix in their text, except the upper
        /// and lower duplicate names, which keep it. The text therefore cannot be derived from the
        /// constant name.
        /// </summary>
        public const string MarkCurrentSignal = "Mark Current Signal";
        public const string MarkAllDupsSignal = "Mark Duplicates Signal";
        public const string MarkUpperDupsSignal = "Emi Mark Upper Duplicates Signal";
        public const string MarkLowerDupsSignal = "Emi Mark Lower Duplicates Signal";
        public const string ClearCurrentSignalMark = "Clear Current Signal Mark";
        public const string MarkAllSignals = "Mark All Signals";
        public const string ClearAllSignalsMark = "Clear All Signals Mark";
        public const string DeleteCurrentSignal = "Delete Current Signal";
        public const string DeleteAllSignals = "Delete All Signals";
        public const string DeleteMarkedSignals = "Delete Marked Signals";
        public const string DeleteUnmarkedSignals = "Delete Unmarked Signals";
        /// <summary>
        /// Sorting is named by two criteria, detector amplitude and detector delta, plus an order
        /// name and an auto-sort name.
        /// </summary>
        public const string SortSignals = "Sort Signals";
        public const string SortByDetectorAmptd = "Sort By Detector Amptd";
        public const string SortByDetectorDelta = "Sort By Detector Delta";
        public const string SortOrder = "Sort Order";
        public const string AutoSort = "Auto Sort";

        /// <summary>
        /// These two values are written as single words without spaces, unlike the spaced "Sort
        /// Order" and "Auto Sort" names above.
        /// </summary>
        public const string SortingMode = "SortingMode";
        public const string SortBy = "SortBy";

        /// <summary>
        /// Each of the 23 sorted signal-list names from here to "On Trace" has a counterpart in the
        /// unsorted group below. Adding a column therefore means adding a name to both groups.
        /// </summary>
        public const string NumberOfSignals = "Signal List Number Of Signal";
        public const string SignalListSignalIndex = "Signal List Signal Index";
        public const string SignalListSelect = "Signal List Select";
        public const string SignalListTrace = "Signal List Trace";
        public const string SignalListSameFreqIndex = "Signal List Same Freq Index";
        /// <summary>
        /// Three detectors are named, each with an amplitude and a delta column here and a LISN
        /// column further down. A further detector would need new names in all of these places,
        /// sorted and unsorted.
        /// </summary>
        public const string SignalListDet1Amptd = "Signal List Det1 Amptd";
        public const string SignalListDet2Amptd = "Signal List Det2 Amptd";
        public const string SignalListDet3Amptd = "Signal List Det3 Amptd";
        public const string SignalListDet1Delta = "Signal List Det1 Delta";
        public const string SignalListDet2Delta = "Signal List Det2 Delta";
        public const string SignalListDet3Delta = "Signal List Det3 Delta";
        public const string SignalListDetAmptdUseAntUnit = "Signal List Det Amptd Use Antenna Unit";
        public const string SignalListComAmpcor = "Signal List Composite Ampcor";
        public const string SignalListRBW = "Signal List RBW";
        /// <summary>
        /// RBW has three separate names, for the value, the "X" form and the type, and the unsorted
        /// group repeats all three.
        /// </summary>
        public const string SignalListRBWX = "Signal List RBWX";
        public const string SignalListRBWType = "Signal List RBW Type";
        /// <summary>
        /// Date and time are kept as two separate names rather than one timestamp name, in both
        /// list forms.
        /// </summary>
        public const string SignalListDate = "Signal List Date";
        public const string SignalListTime = "Signal List Time";
        public const string SignalListComment = "Signal List Comment";
        public const string SignalListMark = "Signal List Mark";
        /// <summary>
        /// This sorted frequency value reads "Signal List NFrequency", while its unsorted
        /// counterpart reads "Signal List Frequency". Neither can be obtained from the other by
        /// inserting "Unsorted".
        /// </summary>
        public const string SignalListFreq = "Signal List NFrequency";
        public const string SignalListAmptd = "Signal List Amptd";
        public const string SignalListOnTrace = "Signal List On Trace";

        //Unsorted signal list
        public const string NumberOfUnsortedSignals = "Signal List Number Of Unsorted Signals";
        /// <summary>
        /// Unsorted names mirror the sorted ones field for field. Most insert "Unsorted" after
        /// "Signal List" in both the constant name and its text.
        /// </summary>
        public const string SignalListUnsortedSignalIndex = "Signal List Unsorted Signal Index";
        public const string SignalListUnsortedSelect = "Signal List Unsorted Select";
        public const string SignalListUnsortedTrace = "Signal List Unsorted Trace";
        public const string SignalListUnsortedSameFreqIndex = "Signal List Unsorted Same Freq Index";
        public const string SignalListUnsortedDet1Amptd = "Signal List Unsorted Det1 Amptd";
        public const string SignalListUnsortedDet2Amptd = "Signal List Unsorted Det2 Amptd";
        public const string SignalListUnsortedDet3Amptd = "Signal List Unsorted Det3 Amptd";
        public const string SignalListUnsortedDet1Delta = "Signal List Unsorted Det1 Delta";
        public const string SignalListUnsortedDet2Delta = "Signal List Unsorted Det2 Delta";
        public const string SignalListUnsortedDet3Delta = "Signal List Unsorted Det3 Delta";
        public const string SignalListUnsortedDetAmptdUseAntUnit = "Signal List Unsorted Det Amptd Use Antenna Unit";
        /// <summary>
        /// This value writes "unsorted" in lower case, unlike its neighbours, so a case-sensitive
        /// match needs this exact text.
        /// </summary>
        public const string SignalListUnsortedComAmpcor = "Signal List unsorted Composite Ampcor";
        public const string SignalListUnsortedRBW = "Signal List Unsorted RBW";
        public const string SignalListUnsortedRBWX = "Signal List Unsorted RBWX";
        public const string SignalListUnsortedRBWType = "Signal List Unsorted RBW Type";
        public const string SignalListUnsortedDate = "Signal List Unsorted Date";
        public const string SignalListUnsortedTime = "Signal List Unsorted Time";
        public const string SignalListUnsortedComment = "Signal List Unsorted Comment";
        public const string SignalListUnsortedMark = "Signal List Unsorted Mark";
        public const string SignalListUnsortedFreq = "Signal List Frequency";
        public const string SignalListUnsortedAmptd = "Signal List Unsorted Amptd";
        public const string SignalListUnsortedOnTrace = "Signal List Unsorted On Trace";
        /// <summary>
        /// These two detector names have no "Unsorted" form and no sorted-group counterpart,
        /// although they sit at the end of the unsorted group.
        /// </summary>
        public const string SignalListDetType = "Signal List Det Type";
        public const string SignalListDetLLine = "Signal List Det LLine";

        // Specify restore selected freq to meter when meter coupled
        public const string SelectedFreqMatchMeters = "Selected Freq Match Meters";

        // Couple meters to selected signal
        public const string CoupleMetersToSelectedSignal = "Emi Couple Meters To Selected Signal";

        // Couple meters to selected marker
        public const string CoupleMetersToSelectedMarker = "Emi Couple Meters To Selected Marker";

        //LISN data
        public const string SignalListDet1LISN = "Signal List Det1 LISN";
        /// <summary>
        /// LISN values are named per detector, one for each of the three detectors, in both the
        /// sorted and the unsorted form.
        /// </summary>
        public const string SignalListDet2LISN = "Signal List Det2 LISN";
        public const string SignalListDet3LISN = "Signal List Det3 LISN";
        public const string SignalListUnsortedDet1LISN = "Signal List Unsorted Det1 LISN";
        public const string SignalListUnsortedDet2LISN = "Signal List Unsorted Det2 LISN";
        public const string SignalListUnsortedDet3LISN = "Signal List Unsorted Det3 LISN";

        // last y axis unit for meter display, values are A-Unit or Non-A-Unit
        public const string LastAntennaYAxisUnit = "Last Antenna Y Axis Unit";
        /// <summary>
        /// The antenna and non-antenna Y axis units are stored under two separate names, so each
        /// kind keeps its own last unit.
        /// </summary>
        public const string LastNonAntennaYAxisUnit = "Last Non-Antenna Y Axis Unit";

        /// <summary>
        /// This flag name is written as one word with no spaces, unlike most names in this class.
        /// </summary>
        public const string PonPersistentRecallDone = "PonPersistentRecallDone";

        //APD signal list
        public const string APDSignalListMark = "APD Signal List Mark";
        /// <summary>
        /// The sorted APD signal list has 12 names, from mark to RBW, and the unsorted group below
        /// repeats each of them.
        /// </summary>
        public const string APDSignalListTrace = "APD Signal List Trace";
        public const string APDSignalListDistLevel = "APD Signal List Dist Level";
        public const string APDSignalListProbability = "APD Signal List Probability";
        public const string APDSignalListApdMethod = "APD Signal List Apd Method";
        public const string APDSignalListDistLevelDelta = "APD Signal List Dist Level Delta";
        /// <summary>
        /// This value has two spaces after "List", so it must be matched through the constant.
        /// </summary>
        public const string APDSignalListProbabilityDelta = "APD Signal List  Probability Delta";
        public const string APDSignalListDate = "APD Signal List Date";
        public const string APDSignalListTime = "APD Signal List Time";
        public const string APDSignalListComment = "APD Signal List Comment";
        public const string APDSignalListOnLimitLine = "APD Signal List On Limit Line";
        public const string APDSignalListRbw = "APD Signal List Rbw";

        //Unsorted APD signal list
        public const string APDSignalListUnsortedMark = "APD Signal List Unsorted Mark";
        /// <summary>
        /// The unsorted APD names insert "Unsorted" after "APD Signal List" for each of the 12
        /// sorted APD names.
        /// </summary>
        public const string APDSignalListUnsortedTrace = "APD Signal List Unsorted Trace";
        public const string APDSignalListUnsortedDistLevel = "APD Signal List Unsorted Dist Level";
        public const string APDSignalListUnsortedProbability = "APD Signal List Unsorted Probability";
        public const string APDSignalListUnsortedApdMethod = "APD Signal List Unsorted Apd Method";
        public const string APDSignalListUnsortedDistLevelDelta = "APD Signal List Unsorted Dist Level Delta";
        /// <summary>
        /// As in the sorted form, this value has two spaces before "Unsorted".
        /// </summary>
        public const string APDSignalListUnsortedProbabilityDelta = "APD Signal List  Unsorted Probability Delta";
        public const string APDSignalListUnsortedDate = "APD Signal List Unsorted Date";
        public const string APDSignalListUnsortedTime = "APD Signal List Unsorted Time";
        public const string APDSignalListUnsortedComment = "APD Signal List Unsorted Comment";
        public const string APDSignalListUnsortedOnLimitLine = "APD Signal List Unsorted On Limit Line";
        public const string APDSignalListUnsortedRbw = "APD Signal List Unsorted Rbw";

    }

}
