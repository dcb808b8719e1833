using System;

namespace BriroDor.Measurements.WLANFlexibleCaptureMeasurement
{
	/// <summary>
	/// Defines the tokens in the Flex Cap Acquisition Group.  Also used by SCPI to return the named acquisition group value.
	/// </summary>
	class FlexCapAcquisitionGroupName
	{
		/// <summary>
		/// Each value must stay equal to the named group it labels in the acquisition patterns,
		/// since group lookups by this name find nothing if the two differ.
		/// </summary>
		public const string AcqNum = "AcqNum";
		public const string RadioStd = "RadioStd";
		public const string Band = "Band";
		public const string Device = "Device";
		public const string ChanFreq = "ChanFreq";
		public const string Average = "Average" ;
		public const string PeakPwr = "PeakPwr";
		public const string InstGain = "InstGain";
		/// <summary>
		/// The misspelling is part of the group name in both acquisition patterns, so changing it
		/// here without changing every lookup breaks field extraction.
		/// </summary>
		public const string Transistion = "Transistion";
		public const string Duration = "Duration";
		public const string InputTriggerType = "InputTriggerType";
		public const string TriggerLevel = "TriggerLevel";
		public const string TriggerDelay = "TriggerDelay" ;
		public const string OutputTriggerType = "OutputTriggerType";
		/// <summary>
		/// Only the 1.1.0 acquisition pattern has this group, so a 1.0.0 line never yields a value
		/// for it.
		/// </summary>
		public const string ElecAtten = "ElecAtten" ;
	}

	/// <summary>
	/// Defines the tokens in the Flex Cap Analysis Step Group. Also used by SCPI command to return the named analysis step group value.
	/// </summary>
	class FlexCapAnalysisStepGroupName
	{
		/// <summary>
		/// Each value must stay equal to the named group it labels in the analysis step patterns,
		/// since group lookups by this name find nothing if the two differ.
		/// </summary>
		public const string AnalysisStepNum = "AnalysisStepNum";
		public const string Offset = "Offset";
		public const string Interval = "Interval";
		/// <summary>
		/// The pattern allows digits only here, so a bitmap written with a sign, hex or a decimal
		/// point makes the whole line fail to match.
		/// </summary>
		public const string Bitmap = "Bitmap";
		public const string ExpPower = "ExpPower";
	}

	/// <summary>
	/// defines the version of the spreadsheet analyzer and the analysis step line Regex
	/// </summary>
	class FlexCapRegexPattern
	{
		// for version, the flex cap spreadsheet analyzer must have the same version number.
		// any change to analysis step line would increment minor version number
        
        // any change other than the analysis step line would increment the major version number

        public static readonly Version SPREADSHEET_ANALYZER_VERSION1_0_0 = new Version(1, 0, 0) ;
        /// <summary>
        /// 1.1.0 differs from 1.0.0 by the extra electronic attenuation column, which also moves
        /// the analysis step columns one place to the right.
        /// </summary>
        public static readonly Version SPREADSHEET_ANALYZER_VERSION1_1_0 = new Version(1, 1, 0) ;
        /// <summary>
        /// The current version is 1.1.0, so new sequence files are expected to carry the electronic
        /// attenuation column.
        /// </summary>
        public static readonly Version SPREADSHEET_ANALYZER_VERSION = SPREADSHEET_ANALYZER_VERSION1_1_0 ;

		//     Regex        Regex.Match result Group Name
		//-----------------------------------------------------
		//^                      This match the beginning of line

		//                       acquisition group
		//  \d+                  AcqNum
		//  \t
		//  \S+                  RadioStd e.g. "WLAN"
		//  \t
		//  \S+                  Band e.g. "A"
		//  \t
		//  \S+                  Device e.g. "802.11a"
		//  \t
		//  \S+                  ChanFreq e.g. "5200e6"
		//  \t
		//  \d+                  Average e.g. "5"
		//  \t
		//  \S+                  PeakPwr e.g. "-200"
		//  \t
		//  \S+                  InstGain e.g. "16"
		//  \t
		//  \S+                  Transitin e.g. "1"
		//  \t
		//  \S+                  Duration e.g. "200e-6"
		//  \t
		//  \S+                  InputTriggerType e.g. "internal" 
		//  \t
		//  \S+                  TriggerLevel e.g. "-1" (dBm)
		//  \t
		//  \S+                  TriggerDelay e.g. "+26e-6"
		//  \t
		//  \S+                  OutputTriggerType e.g. "none"
		//                       $

		/// <summary>
		/// for acquisition line in ver.1.0.0
		/// the multiple group are given names 
		/// Regex expression for line of acquisition must match acq line in sequence file.
		/// </summary>
		public const string AcqRegPattern1_0_0 =
			@"^ *(?<" + FlexCapAcquisitionGroupName.AcqNum + @">\d+)" +
			@"\t" +
			@" *(?<" + FlexCapAcquisitionGroupName.RadioStd + @">\S+)" +
			@"\t" +
			@" *(?<" + FlexCapAcquisitionGroupName.Band + @">\S+)" +
			@"\t" +
			@" *(?<" + FlexCapAcquisitionGroupName.Device + @">\S+)" +
			@"\t" +
			@" *(?<" + FlexCapAcquisitionGroupName.ChanFreq + @">\S+)" +
			@"\t" +
			@" *(?<" + FlexCapAcquisitionGroupName.Average + @">\d+)" +
			@"\t" +
			@" *(?<" + FlexCapAcquisitionGroupName.PeakPwr + @">\S+)" +
			@"\t" +
			@" *(?<" + FlexCapAcquisitionGroupName.InstGain + @">\S+)" +
			@"\t" +
			@" *(?<" + FlexCapAcquisitionGroupName.Transistion + @">\S+)" +
			@"\t" +
			@" *(?<" + FlexCapAcquisitionGroupName.Duration + @">\S+)" +
			@"\t" +
			@" *(?<" + FlexCapAcquisitionGroupName.InputTriggerType + @">\S+)" +
			@"\t" +
			@" *(?<" + FlexCapAcquisitionGroupName.TriggerLevel + @">\S+)" +
			@"\t" +
			@" *(?<" + FlexCapAcquisitionGroupName.TriggerDelay + @">\S+)" +
			@"\t" +
			@" *(?<" + FlexCapAcquisitionGroupName.OutputTriggerType + @">\S+)" +
			@"$" ;

        /// <summary>
        /// for acquisition line in ver.1.1.0 "Elec. Atten." is added
        /// </summary>
		public const string AcqRegPattern1_1_0 =
			@"^ *(?<" + FlexCapAcquisitionGroupName.AcqNum + @">\d+)" +
			@"\t" +
			@" *(?<" + FlexCapAcquisitionGroupName.RadioStd + @">\S+)" +
			@"\t" +
			@" *(?<" + FlexCapAcquisitionGroupName.Band + @">\S+)" +
			@"\t" +
			@" *(?<" + FlexCapAcquisitionGroupName.Device + @">\S+)" +
			@"\t" +
			@" *(?<" + FlexCapAcquisitionGroupName.ChanFreq + @">\S+)" +
			@"\t" +
			@" *(?<" + FlexCapAcquisitionGroupName.Average + @">\d+)" +
			@"\t" +
			@" *(?<" + FlexCapAcquisitionGroupName.PeakPwr + @">\S+)" +
			@"\t" +
			@" *(?<" + FlexCapAcquisitionGroupName.InstGain + @">\S+)" +
			@"\t" +
			@" *(?<" + FlexCapAcquisitionGroupName.Transistion + @">\S+)" +
			@"\t" +
			@" *(?<" + FlexCapAcquisitionGroupName.Duration + @">\S+)" +
			@"\t" +
			@" *(?<" + FlexCapAcquisitionGroupName.InputTriggerType + @">\S+)" +
			@"\t" +
			@" *(?<" + FlexCapAcquisitionGroupName.TriggerLevel + @">\S+)" +
			@"\t" +
			@" *(?<" + FlexCapAcquisitionGroupName.TriggerDelay + @">\S+)" +
			@"\t" +
			@" *(?<" + FlexCapAcquisitionGroupName.OutputTriggerType + @">\S+)" +
			@"\t" +
			@" *(?<" + FlexCapAcquisitionGroupName.ElecAtten + @">\S+)" +
			@"$" ;

		//     Regex        Regex.Match result Group Name
		//-------------------------------------------------------
		//^                      This match the beginning of line

		//                       analysis step group
		//  ( *\t){14}           the old Sequence.csv file has 14 columns before "Analysis Step".
		//                       For the old Sequence.csv file, this Regex.Match result Group Name is ignored.
		//  ( *\t){15}           the new Sequence.csv file has 15 columns before "Analysis Step".
		//                       For the new Sequence.csv file, this Regex.Match result Group Name is ignored.
		//  \d+                  AnalysisStepNum
		//  \t
		//  \S+                  offset e.g. "0"
		//  \t
		//  \S+                  interval e.g. "10"
		//  \t
		//  \d+                  bitmap within int32, e.g. "67108864"
		//  \t
		//  \S+                  expected power e.g. "-55", (dBm, usually INST_GAIN - 72)
		//                       $

		/// <summary>
		/// for analysis step line in ver 1.0.0
		/// the multiple group are given names.  13 tokens before the Analysis Step Number for old Sequence.csv file.
		/// Regex expression for line of analysis step must match analysis step line in sequence file.
		/// </summary>
		public const string AnalysisStepRegPattern1_0_0 =
			@"^( *\t){14} *(?<" + FlexCapAnalysisStepGroupName.AnalysisStepNum + @">\d+)\t" +
			@" *(?<" + FlexCapAnalysisStepGroupName.Offset + @">\S+)" +
			@"\t" +
			@" *(?<" + FlexCapAnalysisStepGroupName.Interval + @">\S+)" +
			@"\t" +
			@" *(?<" + FlexCapAnalysisStepGroupName.Bitmap + @">\d+)" +
			@"\t" +
			@" *(?<" + FlexCapAnalysisStepGroupName.ExpPower + @">\S+)" +
			@"$" ;

		/// <summary>
		/// for analysis step line in ver 1.1.0
		/// the multiple group are given names.  14 tokens before the Analysis Step Number in Sequence file.
		/// Regex expression for line of analysis step must match analysis step line in sequence file.
		/// </summary>
		public const string AnalysisStepRegPattern1_1_0 =
			@"^( *\t){15} *(?<" + FlexCapAnalysisStepGroupName.AnalysisStepNum + @">\d+)\t" +
			@" *(?<" + FlexCapAnalysisStepGroupName.Offset + @">\S+)" +
			@"\t" +
			@" *(?<" + FlexCapAnalysisStepGroupName.Interval + @">\S+)" +
			@"\t" +
			@" *(?<" + FlexCapAnalysisStepGroupName.Bitmap + @">\d+)" +
			@"\t" +
			@" *(?<" + FlexCapAnalysisStepGroupName.ExpPower + @">\S+)" +
			@"$" ;

    }
}
