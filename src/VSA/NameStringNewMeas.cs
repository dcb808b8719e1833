/*
 * Holds a fixed set of string names for measurement settings as public static readonly fields,
 * with an empty constructor and no instance state. Callers read them through the type, so an
 * instance is never needed. Because the fields are static readonly rather than const, each value
 * is read at run time instead of being copied into calling assemblies. For some fields the string
 * differs from the field name, and only the string value is ever seen by code that reads it.
 */
using System.Windows.Forms;
using System.ComponentModel;

using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.NativeMemory.Arrays;

using Keysight.SA.Application;
using Keysight.SA.Data;
using Keysight.SA.UI;



using BriroDor.Measurements;

namespace BriroDor.Measurements.VSA
{
	#region NameStringNewMeas

	[System.ComponentModel.DesignerCategory("")]
	public class NameStringNewMeas
	{
		#region Constructors

		/// <summary>
		/// Every member is static, so an instance created here carries no data.
		/// </summary>
		public NameStringNewMeas ()
		{
		}

		#endregion

		#region Fields
		
		/// <summary>
		/// Values match their field names, except where noted below.
		/// </summary>
		public static readonly string PauseResume = "PauseResume";
		public static readonly string FullSpan = "FullSpan";
		public static readonly string AutoFreqPoints = "AutoFreqPoints";
		public static readonly  string FftWindowType = "FftWindowType";
		public static readonly string AvgType = "AvgType";
		public static readonly string AvgEnable = "AvgEnable";
		public static readonly string AvgMode = "AvgMode";
		/// <summary>
		/// The value "ExtRefLockBW" does not match the field name, so searching for the field name
		/// will not find the stored string.
		/// </summary>
		public static readonly string ExtFreqRefLockBwHw = "ExtRefLockBW";
		public static readonly string GateWindowType = "GateWindowType";
		/// <summary>
		/// The Scpi suffix appears only in the field name; the value is "PhNoiseOpt".
		/// </summary>
		public static readonly string PhNoiseOptScpi = "PhNoiseOpt";

		/// <summary>
		/// Start and stop frequency names form a pair, and both values match their field names.
		/// </summary>
		public static readonly string StartFrequency = "StartFrequency";
		public static readonly string StopFrequency = "StopFrequency";
		public static readonly string RangeInDbm = "RangeInDbm";
		/// <summary>
		/// For the video, external and protocol trigger delay, holdoff and external level entries,
		/// the value carries an Mxa suffix that the field name lacks. Their Enable and Type
		/// companions have no such suffix.
		/// </summary>
		public static readonly string TriggerVidDelay = "TriggerVidDelayMxa";
		public static readonly string TriggerExtDelay = "TriggerExtDelayMxa";
		public static readonly string TriggerVidDelayEnable = "TriggerVidDelayEnable";
		public static readonly string TriggerExtDelayEnable = "TriggerExtDelayEnable";
		public static readonly string TriggerProtEventDelay = "TriggerProtEventDelayMxa";
		public static readonly string TriggerProtChDetDelay = "TriggerProtChDetDelayMxa";
		public static readonly string TriggerProtFrameDelay = "TriggerProtFrameDelayMxa";
		/// <summary>
		/// These three field names end in En, but their values spell out Enable in full.
		/// </summary>
		public static readonly string TriggerProtEventDelayEn = "TriggerProtEventDelayEnable";
		public static readonly string TriggerProtChDetDelayEn = "TriggerProtChDetDelayEnable";
		public static readonly string TriggerProtFrameDelayEn = "TriggerProtFrameDelayEnable";
		public static readonly string TriggerVidHoldoff = "TriggerVidHoldoffMxa";
		public static readonly string TriggerExtHoldoff = "TriggerExtHoldoffMxa";
		public static readonly string TriggerVidHoldoffEnable = "TriggerVidHoldoffEnable";
		public static readonly string TriggerExtHoldoffEnable = "TriggerExtHoldoffEnable";
		public static readonly string TriggerVidHoldoffType = "TriggerVidHoldoffType";
		public static readonly string TriggerExtHoldoffType = "TriggerExtHoldoffType";
		public static readonly string TriggerExtLevel = "TriggerExtLevelMxa";
		public static readonly string TriggerVidSlope = "TriggerVidSlope";
		public static readonly string TriggerExtSlope = "TriggerExtSlope";
		public static readonly string TriggerRefLine = "TriggerRefLine";
		/// <summary>
		/// Same pattern as above: the value matches the field name.
		/// </summary>
		public static readonly string FixedEQMode = "FixedEQMode";
		public static readonly string FreqPoints = "FreqPoints";
		public static readonly string UpdateEnable = "UpdateEnable";
		#endregion

	}	// End of public class NameStringNewMeas

	#endregion
}
