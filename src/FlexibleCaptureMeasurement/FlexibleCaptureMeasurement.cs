/*
 * Parses the tab-separated rows of a versioned sequence file and places markers on RF envelope
 * traces. FlexCapAcquisitionGroupName and FlexCapAnalysisStepGroupName supply the regex group
 * names. FlexCapRegexPattern builds one anchored acquisition-row pattern and one analysis-step
 * pattern per file version, and its Parse<T> helper turns a matched column into an enum or number.
 * FlexCapRFEnvelopeMarkerDataHandler reads its traces, point count and sample interval from the
 * owning measurement's RFEnvelopeResultManager. It converts between absolute marker x and sample
 * index by dividing or multiplying by that interval.
 */
using System;
using System.Text.RegularExpressions;
using System.IO;
using System.Windows.Forms;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using Agilent.Common.MemoryManager;
using BriroDor.Hooks;
using BriroDor.Utils;
using BriroDor.Vsa;
using BriroDor.Data;
using BriroDor.Display;
using BriroDor.Measurements;
using System.Diagnostics;
using System.Drawing;

using Keysight.SA.InstConfInterfaces;
using Keysight.SA.Data;


namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
	#region Acquisition result
	/// <summary>
	/// Named-group keys shared by the acquisition patterns below and by code reading the resulting
	/// Match groups. Each attribute's arguments equal the first pattern version that contains that
	/// column.
	/// </summary>
	internal class FlexCapAcquisitionGroupName
	{
		public const string AcqNum = "AcqNum";
		public const string RadioStd = "RadioStd";
		public const string Band = "Band";
		public const string Device = "Device";
		public const string ChanFreq = "ChanFreq";
		public const string Average = "Average";
		public const string PeakPwr = "PeakPwr";
		public const string InstGain = "InstGain";
		public const string Transistion = "Transistion";
		public const string Duration = "Duration";
		public const string InputTriggerType = "InputTriggerType";
		public const string TriggerLevel = "TriggerLevel";
		public const string TriggerDelay = "TriggerDelay";
		public const string OutputTriggerType = "OutputTriggerType";
		[FlexCapSequenceFileVersion(1, 1, 0)]
		public const string ElecAtten = "ElecAtten";
		[FlexCapSequenceFileVersion(1, 2, 0)]
		public const string MPAdapterInputPort = "MPAdapterInputPort";
		[FlexCapSequenceFileVersion(1, 2, 0)]
		public const string MPAdapterPreamp = "MPAdapterPreamp";
        [FlexCapSequenceFileVersion(1, 3, 0)]
        public const string CooperationType = "CooperationType";
        [FlexCapSequenceFileVersion(1, 4, 0)]
        public const string AcqSignalInputPort = "AcqSignalInputPort";
    }
	#endregion

    #region Analysis step result
    /// <summary>
    /// Group names for an analysis-step row. These same five columns appear unchanged in every
    /// pattern version.
    /// </summary>
    internal class FlexCapAnalysisStepGroupName
	{
		public const string AnalysisStepNum = "AnalysisStepNum";
		public const string Offset = "Offset";
		public const string Interval = "Interval";
		public const string Bitmap = "Bitmap";
		public const string ExpPower = "ExpPower";
	}
	#endregion

	/// <summary>
	/// Holds the per-version row patterns, chooses between them in ParseLine, and converts captured
	/// text in Parse&lt;T&gt;.
	/// </summary>
	internal class FlexCapRegexPattern
	{
		/// <summary>
		/// These versions are compared with ==, which System.Version overloads to compare values. A
		/// version parsed from "1.2" has no build part, so it does not equal 1.2.0, and ParseLine
		/// would throw for it.
		/// </summary>
		private static readonly Version SPREADSHEET_ANALYZER_VERSION1_0_0 = new Version("1.0.0");
		private static readonly Version SPREADSHEET_ANALYZER_VERSION1_1_0 = new Version("1.1.0");
        private static readonly Version SPREADSHEET_ANALYZER_VERSION1_2_0 = new Version("1.2.0");
        private static readonly Version SPREADSHEET_ANALYZER_VERSION1_3_0 = new Version("1.3.0");
        private static readonly Version SPREADSHEET_ANALYZER_VERSION1_4_0 = new Version("1.4.0");
        /// <summary>
        /// The newest supported layout, exposed publicly while the per-version fields stay private.
        /// </summary>
        public static readonly Version SPREADSHEET_ANALYZER_VERSION = SPREADSHEET_ANALYZER_VERSION1_4_0;

		#region Acquisition result
		/// <summary>
		/// Each column allows leading spaces and then one named group. The integer columns AcqNum
		/// and Average use \d+, while the others use \S+, so no column may be empty or contain
		/// spaces. Columns are separated by exactly one tab. This 1.0.0 layout has 14 columns.
		/// </summary>
		private const string AcqRegGroups1_0_0 =
						" *(?<" + FlexCapAcquisitionGroupName.AcqNum + @">\d+)\t" +
				" *(?<" + FlexCapAcquisitionGroupName.RadioStd + @">\S+)\t" +
				   " *(?<" + FlexCapAcquisitionGroupName.Band + @">\S+)\t" +
					" *(?<" + FlexCapAcquisitionGroupName.Device + @">\S+)\t" +
					" *(?<" + FlexCapAcquisitionGroupName.ChanFreq + @">\S+)\t" +
					" *(?<" + FlexCapAcquisitionGroupName.Average + @">\d+)\t" +
					" *(?<" + FlexCapAcquisitionGroupName.PeakPwr + @">\S+)\t" +
					" *(?<" + FlexCapAcquisitionGroupName.InstGain + @">\S+)\t" +
					" *(?<" + FlexCapAcquisitionGroupName.Transistion + @">\S+)\t" +
					" *(?<" + FlexCapAcquisitionGroupName.Duration + @">\S+)\t" +
					" *(?<" + FlexCapAcquisitionGroupName.InputTriggerType + @">\S+)\t" +
					" *(?<" + FlexCapAcquisitionGroupName.TriggerLevel + @">\S+)\t" +
					" *(?<" + FlexCapAcquisitionGroupName.TriggerDelay + @">\S+)\t" +
					" *(?<" + FlexCapAcquisitionGroupName.OutputTriggerType + @">\S+)";

		/// <summary>
		/// Same as 1.0.0 with ElecAtten appended, giving 15 columns.
		/// </summary>
		private const string AcqRegGroups1_1_0 =
						" *(?<" + FlexCapAcquisitionGroupName.AcqNum + @">\d+)\t" +
				" *(?<" + FlexCapAcquisitionGroupName.RadioStd + @">\S+)\t" +
				   " *(?<" + FlexCapAcquisitionGroupName.Band + @">\S+)\t" +
					" *(?<" + FlexCapAcquisitionGroupName.Device + @">\S+)\t" +
					" *(?<" + FlexCapAcquisitionGroupName.ChanFreq + @">\S+)\t" +
					" *(?<" + FlexCapAcquisitionGroupName.Average + @">\d+)\t" +
					" *(?<" + FlexCapAcquisitionGroupName.PeakPwr + @">\S+)\t" +
					" *(?<" + FlexCapAcquisitionGroupName.InstGain + @">\S+)\t" +
					" *(?<" + FlexCapAcquisitionGroupName.Transistion + @">\S+)\t" +
					" *(?<" + FlexCapAcquisitionGroupName.Duration + @">\S+)\t" +
					" *(?<" + FlexCapAcquisitionGroupName.InputTriggerType + @">\S+)\t" +
					" *(?<" + FlexCapAcquisitionGroupName.TriggerLevel + @">\S+)\t" +
					" *(?<" + FlexCapAcquisitionGroupName.TriggerDelay + @">\S+)\t" +
					" *(?<" + FlexCapAcquisitionGroupName.OutputTriggerType + @">\S+)\t" +
					" *(?<" + FlexCapAcquisitionGroupName.ElecAtten + @">\S+)";

		/// <summary>
		/// Appends the two MPAdapter columns, giving 17 columns.
		/// </summary>
		private const string AcqRegGroups1_2_0 =
						" *(?<" + FlexCapAcquisitionGroupName.AcqNum + @">\d+)\t" +
				" *(?<" + FlexCapAcquisitionGroupName.RadioStd + @">\S+)\t" +
				   " *(?<" + FlexCapAcquisitionGroupName.Band + @">\S+)\t" +
					" *(?<" + FlexCapAcquisitionGroupName.Device + @">\S+)\t" +
					" *(?<" + FlexCapAcquisitionGroupName.ChanFreq + @">\S+)\t" +
					" *(?<" + FlexCapAcquisitionGroupName.Average + @">\d+)\t" +
					" *(?<" + FlexCapAcquisitionGroupName.PeakPwr + @">\S+)\t" +
					" *(?<" + FlexCapAcquisitionGroupName.InstGain + @">\S+)\t" +
					" *(?<" + FlexCapAcquisitionGroupName.Transistion + @">\S+)\t" +
					" *(?<" + FlexCapAcquisitionGroupName.Duration + @">\S+)\t" +
					" *(?<" + FlexCapAcquisitionGroupName.InputTriggerType + @">\S+)\t" +
					" *(?<" + FlexCapAcquisitionGroupName.TriggerLevel + @">\S+)\t" +
					" *(?<" + FlexCapAcquisitionGroupName.TriggerDelay + @">\S+)\t" +
					" *(?<" + FlexCapAcquisitionGroupName.OutputTriggerType + @">\S+)\t" +
					" *(?<" + FlexCapAcquisitionGroupName.ElecAtten + @">\S+)\t" +
					" *(?<" + FlexCapAcquisitionGroupName.MPAdapterInputPort + @">\S+)\t" +
					" *(?<" + FlexCapAcquisitionGroupName.MPAdapterPreamp + @">\S+)";

        /// <summary>
        /// Appends CooperationType, giving 18 columns.
        /// </summary>
        private const string AcqRegGroups1_3_0 =
                        " *(?<" + FlexCapAcquisitionGroupName.AcqNum + @">\d+)\t" +
                " *(?<" + FlexCapAcquisitionGroupName.RadioStd + @">\S+)\t" +
                   " *(?<" + FlexCapAcquisitionGroupName.Band + @">\S+)\t" +
                    " *(?<" + FlexCapAcquisitionGroupName.Device + @">\S+)\t" +
                    " *(?<" + FlexCapAcquisitionGroupName.ChanFreq + @">\S+)\t" +
                    " *(?<" + FlexCapAcquisitionGroupName.Average + @">\d+)\t" +
                    " *(?<" + FlexCapAcquisitionGroupName.PeakPwr + @">\S+)\t" +
                    " *(?<" + FlexCapAcquisitionGroupName.InstGain + @">\S+)\t" +
                    " *(?<" + FlexCapAcquisitionGroupName.Transistion + @">\S+)\t" +
                    " *(?<" + FlexCapAcquisitionGroupName.Duration + @">\S+)\t" +
                    " *(?<" + FlexCapAcquisitionGroupName.InputTriggerType + @">\S+)\t" +
                    " *(?<" + FlexCapAcquisitionGroupName.TriggerLevel + @">\S+)\t" +
                    " *(?<" + FlexCapAcquisitionGroupName.TriggerDelay + @">\S+)\t" +
                    " *(?<" + FlexCapAcquisitionGroupName.OutputTriggerType + @">\S+)\t" +
                    " *(?<" + FlexCapAcquisitionGroupName.ElecAtten + @">\S+)\t" +
                    " *(?<" + FlexCapAcquisitionGroupName.MPAdapterInputPort + @">\S+)\t" +
                    " *(?<" + FlexCapAcquisitionGroupName.MPAdapterPreamp + @">\S+)\t" +
                    " *(?<" + FlexCapAcquisitionGroupName.CooperationType + @">\S+)";

        /// <summary>
        /// Appends AcqSignalInputPort, giving 19 columns.
        /// </summary>
        private const string AcqRegGroups1_4_0 =
                " *(?<" + FlexCapAcquisitionGroupName.AcqNum + @">\d+)\t" +
                " *(?<" + FlexCapAcquisitionGroupName.RadioStd + @">\S+)\t" +
                   " *(?<" + FlexCapAcquisitionGroupName.Band + @">\S+)\t" +
                    " *(?<" + FlexCapAcquisitionGroupName.Device + @">\S+)\t" +
                    " *(?<" + FlexCapAcquisitionGroupName.ChanFreq + @">\S+)\t" +
                    " *(?<" + FlexCapAcquisitionGroupName.Average + @">\d+)\t" +
                    " *(?<" + FlexCapAcquisitionGroupName.PeakPwr + @">\S+)\t" +
                    " *(?<" + FlexCapAcquisitionGroupName.InstGain + @">\S+)\t" +
                    " *(?<" + FlexCapAcquisitionGroupName.Transistion + @">\S+)\t" +
                    " *(?<" + FlexCapAcquisitionGroupName.Duration + @">\S+)\t" +
                    " *(?<" + FlexCapAcquisitionGroupName.InputTriggerType + @">\S+)\t" +
                    " *(?<" + FlexCapAcquisitionGroupName.TriggerLevel + @">\S+)\t" +
                    " *(?<" + FlexCapAcquisitionGroupName.TriggerDelay + @">\S+)\t" +
                    " *(?<" + FlexCapAcquisitionGroupName.OutputTriggerType + @">\S+)\t" +
                    " *(?<" + FlexCapAcquisitionGroupName.ElecAtten + @">\S+)\t" +
                    " *(?<" + FlexCapAcquisitionGroupName.MPAdapterInputPort + @">\S+)\t" +
                    " *(?<" + FlexCapAcquisitionGroupName.MPAdapterPreamp + @">\S+)\t" +
                    " *(?<" + FlexCapAcquisitionGroupName.CooperationType + @">\S+)\t" +
                    " *(?<" + FlexCapAcquisitionGroupName.AcqSignalInputPort + @">\S+)";
        #endregion

        #region Analysis step result
        /// <summary>
        /// The step layout is the same in every version: an integer step number, Offset, Interval,
        /// an integer Bitmap and ExpPower.
        /// </summary>
        private const string AnalysisStepRegGroups1_0_0 =
				" *(?<" + FlexCapAnalysisStepGroupName.AnalysisStepNum + @">\d+)\t" +
				" *(?<" + FlexCapAnalysisStepGroupName.Offset + @">\S+)\t" +
				" *(?<" + FlexCapAnalysisStepGroupName.Interval + @">\S+)\t" +
				" *(?<" + FlexCapAnalysisStepGroupName.Bitmap + @">\d+)\t" +
				" *(?<" + FlexCapAnalysisStepGroupName.ExpPower + @">\S+)";

		private const string AnalysisStepRegGroups1_1_0 =
				" *(?<" + FlexCapAnalysisStepGroupName.AnalysisStepNum + @">\d+)\t" +
				" *(?<" + FlexCapAnalysisStepGroupName.Offset + @">\S+)\t" +
				" *(?<" + FlexCapAnalysisStepGroupName.Interval + @">\S+)\t" +
				" *(?<" + FlexCapAnalysisStepGroupName.Bitmap + @">\d+)\t" +
				" *(?<" + FlexCapAnalysisStepGroupName.ExpPower + @">\S+)";

		private const string AnalysisStepRegGroups1_2_0 =
				" *(?<" + FlexCapAnalysisStepGroupName.AnalysisStepNum + @">\d+)\t" +
				" *(?<" + FlexCapAnalysisStepGroupName.Offset + @">\S+)\t" +
				" *(?<" + FlexCapAnalysisStepGroupName.Interval + @">\S+)\t" +
				" *(?<" + FlexCapAnalysisStepGroupName.Bitmap + @">\d+)\t" +
				" *(?<" + FlexCapAnalysisStepGroupName.ExpPower + @">\S+)";

		private const string AnalysisStepRegGroups1_3_0 =
				" *(?<" + FlexCapAnalysisStepGroupName.AnalysisStepNum + @">\d+)\t" +
				" *(?<" + FlexCapAnalysisStepGroupName.Offset + @">\S+)\t" +
				" *(?<" + FlexCapAnalysisStepGroupName.Interval + @">\S+)\t" +
				" *(?<" + FlexCapAnalysisStepGroupName.Bitmap + @">\d+)\t" +
				" *(?<" + FlexCapAnalysisStepGroupName.ExpPower + @">\S+)";

        private const string AnalysisStepRegGroups1_4_0 =
                " *(?<" + FlexCapAnalysisStepGroupName.AnalysisStepNum + @">\d+)\t" +
                " *(?<" + FlexCapAnalysisStepGroupName.Offset + @">\S+)\t" +
                " *(?<" + FlexCapAnalysisStepGroupName.Interval + @">\S+)\t" +
                " *(?<" + FlexCapAnalysisStepGroupName.Bitmap + @">\d+)\t" +
                " *(?<" + FlexCapAnalysisStepGroupName.ExpPower + @">\S+)";
        #endregion

        /// <summary>
        /// Static readonly fields initialize in textual order, so each AcqRegPattern must stay
        /// above the step pattern built from it. If the order were swapped,
        /// BuildupAnalysisStepRegPattern would receive null and type initialization would fail.
        /// </summary>
        private static readonly string AcqRegPattern1_0_0 = BuildupAcqRegPattern(AcqRegGroups1_0_0);
		private static readonly string AnalysisStepRegPattern1_0_0 = BuildupAnalysisStepRegPattern(AcqRegPattern1_0_0, AnalysisStepRegGroups1_0_0);
		private static readonly string AcqRegPattern1_1_0 = BuildupAcqRegPattern(AcqRegGroups1_1_0);
		private static readonly string AnalysisStepRegPattern1_1_0 = BuildupAnalysisStepRegPattern(AcqRegPattern1_1_0, AnalysisStepRegGroups1_1_0);
		private static readonly string AcqRegPattern1_2_0 = BuildupAcqRegPattern(AcqRegGroups1_2_0);
		private static readonly string AnalysisStepRegPattern1_2_0 = BuildupAnalysisStepRegPattern(AcqRegPattern1_2_0, AnalysisStepRegGroups1_2_0);
		private static readonly string AcqRegPattern1_3_0 = BuildupAcqRegPattern(AcqRegGroups1_3_0);
		private static readonly string AnalysisStepRegPattern1_3_0 = BuildupAnalysisStepRegPattern(AcqRegPattern1_3_0, AnalysisStepRegGroups1_3_0);
		private static readonly string AcqRegPattern1_4_0 = BuildupAcqRegPattern(AcqRegGroups1_4_0);
		private static readonly string AnalysisStepRegPattern1_4_0 = BuildupAnalysisStepRegPattern(AcqRegPattern1_4_0, AnalysisStepRegGroups1_4_0);

		/// <summary>
		/// Anchoring at both ends makes the whole line match. A row with more or fewer columns than
		/// the version's layout fails rather than matching partially.
		/// </summary>
		private static string BuildupAcqRegPattern(string acqRroup)
		{
			return "^" + acqRroup + "$";
		}

		/// <summary>
		/// Counts the two-character sequences backslash-t in the pattern text and adds one, which
		/// gives the number of acquisition columns. For 1.0.0 that is 13 separators plus one, so
		/// 14. The result is "^( *\t){14}" followed by the step groups, meaning 14 columns of only
		/// spaces must precede the step columns. Because the acquisition pattern needs a digit in
		/// its first column, no line can match both patterns.
		/// </summary>
		private static string BuildupAnalysisStepRegPattern(string acqRegPattern, string stepGroup)
		{
			int tabNum = 0;
			int i = -1;
			while (true)
			{
				// Starting from i + 1 continues the search after the previous hit; the initial -1
				// makes the first search begin at 0.
				i = acqRegPattern.IndexOf(@"\t", i + 1);
				if (i == -1)
				{
					break;
				}

				// Counted once per separator found; the extra increment after the loop accounts
				// for the last column, which has no tab after it.
				tabNum++;
			}
			tabNum++;

			return "^( *\\t){" + tabNum.ToString() + "}" + stepGroup + "$";
		}

		/// <summary>
		/// Runs both patterns for the given version and returns both matches, so the caller checks
		/// Success to tell an acquisition row from a step row or neither. A version equal to none
		/// of the five known ones throws InvalidDataException.
		/// </summary>
		public static void ParseLine(string line, Version ver, out Match matchAcq, out Match matchStep)
		{
			matchAcq = null;
			matchStep = null;

			if (ver == SPREADSHEET_ANALYZER_VERSION1_0_0)
			{
				matchAcq = Regex.Match(line, AcqRegPattern1_0_0);
				matchStep = Regex.Match(line, AnalysisStepRegPattern1_0_0);
				// Only this branch returns early; the other branches reach the end of the method,
				// with the same effect.
				return;
			}
			else if (ver == SPREADSHEET_ANALYZER_VERSION1_1_0)
			{
				matchAcq = Regex.Match(line, AcqRegPattern1_1_0);
				matchStep = Regex.Match(line, AnalysisStepRegPattern1_1_0);
			}
			else if (ver == SPREADSHEET_ANALYZER_VERSION1_2_0)
			{
				matchAcq = Regex.Match(line, AcqRegPattern1_2_0);
				matchStep = Regex.Match(line, AnalysisStepRegPattern1_2_0);
			}
			else if (ver == SPREADSHEET_ANALYZER_VERSION1_3_0)
			{
				matchAcq = Regex.Match(line, AcqRegPattern1_3_0);
				matchStep = Regex.Match(line, AnalysisStepRegPattern1_3_0);
			}
			else if (ver == SPREADSHEET_ANALYZER_VERSION1_4_0)
			{
				matchAcq = Regex.Match(line, AcqRegPattern1_4_0);
				matchStep = Regex.Match(line, AnalysisStepRegPattern1_4_0);
			}
			else
			{
				throw new InvalidDataException("Sequence file version mismatch");
			}
		}

		/// <summary>
		/// Returns defaultValue when the group did not capture. This includes a name absent from
		/// the pattern in use, because the GroupCollection string indexer then gives an
		/// unsuccessful group. For example, reading ElecAtten from a 1.0.0 row yields the default.
		/// The default's runtime type also picks the conversion branch.
		/// </summary>
		public static T Parse<T>(GroupCollection groups, string groupName, T defaultValue) where T : struct
		{
			T value = defaultValue;

			if (groups[groupName].Success)
			{
				//We can't use generics constrains to enforce T only provides enum and numerics, so there
				//isn't a statically checkable constraint we can apply, which means we'll have to check 
				//dynamically using the is operator.  Enum.Parse is only valid for enums, and Convert.ChangeType
				//is only valid for numerics, so we'll guard them with the correct branch to ensure we take
				//the correct path.
                if (defaultValue is Enum)
				{
					// Case-insensitive enum lookup. Text that names no member throws
					// ArgumentException.
					value = (T)Enum.Parse(defaultValue.GetType(), groups[groupName].Value, true);
				}
				else
				{
					// Convert.ChangeType without a format provider parses with the current
					// culture. Text that is not a number throws FormatException, and a value out
					// of T's range throws OverflowException.
					value = (T)Convert.ChangeType(groups[groupName].Value, typeof(T));
				}
            }

			return value;
		}
    }

	/// <summary>
	/// Marker logic over three selectable traces (RF envelope, max hold, min hold) of the owning
	/// FlexibleCaptureMeasurement. Marker x is kept as an absolute position and scaled by the
	/// measured sample interval.
	/// </summary>
	public class FlexCapRFEnvelopeMarkerDataHandler : MarkerDataHandlerTimeDomain
	{
        public const int TOTAL_MARKER_NUM = 12;
        public delegate void MarkerImmDelIndex(int indexOne);
        public delegate void MarkerImmDel();

		/// <summary>
		/// Source of trace data, point count and sample interval for every marker calculation
		/// below.
		/// </summary>
		private FlexibleCaptureMeasurement m_meas;

		public FlexCapRFEnvelopeMarkerDataHandler(int markerCount, IDataDictionary dic, IMeasurement theMeas)
			: base(markerCount, dic)
		{
			m_meas = theMeas as FlexibleCaptureMeasurement;
		}

		/// <summary>
		/// Adds a handler for trace-selection changes after the base class has registered its own
		/// events.
		/// </summary>
		protected override void InitializeEvents()
		{
			base.InitializeEvents();
			_eventConnectionManager.Add(MarkerTraceDataArray, MarkerTraceValueChanged);
		}

		/// <summary>
		/// Keeps a marker off a hold trace whose hold state is off by restoring the marker's
		/// previous trace selection. The RF envelope trace is always allowed.
		/// </summary>
		private void MarkerTraceValueChanged(object sender, EventArgs args)
		{
			int index = MarkerTraceDataArray.FindIndex(sender);
			FLexCapMarkerTraceType traceType = (FLexCapMarkerTraceType)MarkerTraceDataArray[index].Value;
			switch (traceType)
			{
				case FLexCapMarkerTraceType.Maxhold:
					IBooleanParameter maxHold = _dataDictionary["RF Env MaxHoldState"] as IBooleanParameter;
					if (!maxHold.Value)
					{
						MarkerTraceDataArray[index].Value = MarkerTraceDataArray[index].PreviousValue;
					}
					break;
				case FLexCapMarkerTraceType.Minhold:
					IBooleanParameter minHold = _dataDictionary["RF Env MinHoldState"] as IBooleanParameter;
					if (!minHold.Value)
					{
						MarkerTraceDataArray[index].Value = MarkerTraceDataArray[index].PreviousValue;
					}
					break;
				case FLexCapMarkerTraceType.Rfenvelope:
					break;
				default:
					AssertUtil.DebugAssert("SequenceAnalyzer", false, "Unknown Marker Trace Type", "", null);
					break;
			}
		}

		#region Marker functions implementaion
		/// <summary>
		/// scpiIndex is 1-based. The marker is switched on if needed and then moved to the largest
		/// sample. The strict &gt; keeps the earliest of equal maxima, so a trace of 1, 3, 3 gives
		/// index 1. With zero points, or only NaN samples, no comparison succeeds and -1 is stored.
		/// </summary>
		public void MarkerMax(int scpiIndex)
		{
			int markerIndex = scpiIndex - 1;
			if (!GetMarkerState(markerIndex))
			{
				MarkerStateDataArray[markerIndex].Value = true;
			}

			int tracePoint;
			ArraySegmentEx<float> traceData = GetTraceData(markerIndex, out tracePoint);
			if (traceData == null) return;

			float maxVal = float.MinValue;
			int maxIndex = -1;
			for (int i = 0; i < tracePoint; i++)
			{
				if (traceData[i] > maxVal)
				{
					maxVal = traceData[i];
					maxIndex = i;
				}
			}
			// This stores a sample index; MarkerAbsXFromXIndex below maps such an index to
			// absolute x by multiplying by the sample interval.
			MarkerXIndexDataArray[markerIndex].Value = maxIndex;
		}

		/// <summary>
		/// Mirror of MarkerMax: moves to the first smallest sample, and stores -1 when there are no
		/// points.
		/// </summary>
		public void MarkerMin(int scpiIndex)
		{
			int markerIndex = scpiIndex - 1;
			if (!GetMarkerState(markerIndex))
			{
				MarkerStateDataArray[markerIndex].Value = true;
			}

			int tracePoint;
			ArraySegmentEx<float> traceData = GetTraceData(markerIndex, out tracePoint);
			if (traceData == null) return;

			float minVal = float.MaxValue;
			int minIndex = -1;
			for (int i = 0; i < tracePoint; i++)
			{
				if (traceData[i] < minVal)
				{
					minVal = traceData[i];
					minIndex = i;
				}
			}
			MarkerXIndexDataArray[markerIndex].Value = minIndex;
		}

		/// <summary>
		/// A marker is in range when its absolute x lies in [0, interval × points). For example, a
		/// 1e-6 interval and 1000 points give [0, 1e-3). It is out of range when the trace is
		/// missing or the interval is zero.
		/// </summary>
		private bool IsMarkerInRange(int index)
		{
			int tracePoint;
			ArraySegmentEx<float> traceData = GetTraceData(index, out tracePoint);
			if (traceData == null) return false;

			double sampleInterval = m_meas.RFEnvelopeResultManager.ActualSampleInterval;
			if (sampleInterval == 0) return false;

			if (0 <= GetMarkerAbsXPosition(index) && 
				GetMarkerAbsXPosition(index) < sampleInterval * tracePoint)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Returns NaN when there is no trace, the marker is off, the trace is empty or the index
		/// is outside 0 to points - 1. Otherwise it reads the sample nearest the fractional index.
		/// Math.Round rounds halves to even, so 2.5 reads sample 2 and 3.5 reads sample 4.
		/// </summary>
		public override double GetMarkerAbsYPosition(int index)
		{
			int tracePoint;
			ArraySegmentEx<float> traceData = GetTraceData(index, out tracePoint);
			if (traceData == null) return double.NaN;

			if (!GetMarkerState(index) || tracePoint == 0)
			{
				return double.NaN;
			}

			double xIndex = GetMarkerXIndex(index);
			if (xIndex >= 0 && xIndex <= tracePoint - 1)
			{
				return traceData[(int)Math.Round(xIndex)];
			}
			else
			{
				return double.NaN;
			}
		}

		/// <summary>
		/// Delta markers report their Y minus the reference marker's Y. The reference is stored
		/// 1-based, hence the subtraction. Both markers must pass IsMarkerInRange, otherwise the
		/// result is NaN. Marker types other than Abs and Delta give NaN.
		/// </summary>
		public override double GetMarkerScpiY(int index)
		{
			MarkerDepInfos.MarkerType type = GetMarkerType(index);
			switch (type)
			{
				case MarkerDepInfos.MarkerType.Abs:
					return GetMarkerAbsYPosition(index);
				case MarkerDepInfos.MarkerType.Delta:
					int refOne = GetMarkerReference(index) - 1;
					if (IsMarkerInRange(index) && IsMarkerInRange(refOne))
					{
						return GetMarkerAbsYPosition(index) - GetMarkerAbsYPosition(refOne);
					}
					else
					{
						return double.NaN;
					}
				default:
					return double.NaN;
			}
		}

		/// <summary>
		/// Converts absolute x to a fractional sample index. For example, x = 2.5e-6 with a 1e-6
		/// interval gives 2.5. The result is NaN when the marker is off, there is no trace, the
		/// interval is zero, or the index falls outside 0 to points - 1.
		/// </summary>
		public override double GetMarkerXIndex(int index)
		{
			if (!GetMarkerState(index))
			{
				return double.NaN;
			}
			int tracePoint;
			ArraySegmentEx<float> traceData = GetTraceData(index, out tracePoint);
			if (traceData == null) return double.NaN;

			double markerInterval = m_meas.RFEnvelopeResultManager.ActualSampleInterval;
			if (0 == markerInterval) return double.NaN;
			double xIndex = GetMarkerAbsXPosition(index) / markerInterval;
			if (xIndex > (tracePoint - 1) || xIndex < 0)
			{
				return double.NaN;
			}
			else
			{
				return xIndex;
			}
		}

		/// <summary>
		/// Places a new marker at the middle of the trace. For example, a 1e-6 interval and 1000
		/// points give 5e-4. A NaN interval falls back to 0.
		/// </summary>
		protected override double MarkerDefaultPosition()
		{
			double markerInterval = m_meas.RFEnvelopeResultManager.ActualSampleInterval;
			int tracePoint = m_meas.RFEnvelopeResultManager.NumOfIQPairs;
			return double.IsNaN(markerInterval) ? 0.0 : markerInterval * tracePoint / 2;
		}

		/// <summary>
		/// Inverse of GetMarkerXIndex: index 2.5 with a 1e-6 interval maps to 2.5e-6. A zero
		/// interval yields NaN.
		/// </summary>
		protected override double MarkerAbsXFromXIndex(int markerIndex, double xIndex)
		{
			double scale = m_meas.RFEnvelopeResultManager.ActualSampleInterval;
			if (0 == scale) return double.NaN;
			return scale * xIndex;
		}
		#endregion

		#region Traces creat/destory/update related
		/// <summary>
		/// Picks the trace the marker is assigned to. tracePoint is always the IQ pair count,
		/// whichever trace is chosen. An unknown trace type trips a debug assert and returns null,
		/// which every caller above treats as no data.
		/// </summary>
		public ArraySegmentEx<float> GetTraceData(int index, out int tracePoint)
		{
			ArraySegmentEx<float> traceData = null;
			tracePoint = m_meas.RFEnvelopeResultManager.NumOfIQPairs;

			FLexCapMarkerTraceType traceType = (FLexCapMarkerTraceType)GetMarkerTrace(index);
			switch (traceType)
			{
				case FLexCapMarkerTraceType.Rfenvelope:
					traceData = m_meas.RFEnvelopeResultManager.RFEnvelopeTrace;
					break;
				case FLexCapMarkerTraceType.Maxhold:
					traceData = m_meas.RFEnvelopeResultManager.MaxHoldTrace;
					break;
				case FLexCapMarkerTraceType.Minhold:
					traceData = m_meas.RFEnvelopeResultManager.MinHoldTrace;
					break;
				default:
					AssertUtil.DebugAssert("SequenceAnalyzer", false, "Unknown Marker Trace Type", "", null);
					break;
			}

			return traceData;
		}

		#endregion
    }
}
