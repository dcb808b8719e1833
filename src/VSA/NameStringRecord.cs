/*
 * Lists the string names for recording, playback and record-trigger settings as public static
 * readonly fields. RecordStateFactory assigns most of them to its parameters' Key properties and
 * passes some to its sharing table, so changing a value changes the key those parameters carry.
 * Two entries take their values from StateKey instead of literals.
 */
using System.ComponentModel;

using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.NativeMemory.Arrays;

using Keysight.SA.Data;
using Keysight.SA.Application;

using BriroDor.Measurements.VSA;

namespace BriroDor.Measurements.VSA
{
	#region NameStringRecord

	[DesignerCategory("")]
	public class NameStringRecord
	{
		#region Constants
		/// <summary>
		/// These are static readonly fields rather than const, despite the region name.
		/// </summary>
		public static readonly string PlayLoop = "PlayLoop";
		public static readonly string PlaybackOn = "PlaybackOn";
		public static readonly string RecTrigChannel = "RecTrigChannel";    
		public static readonly string RecTrigDelay = "RecTrigDelay";
		/// <summary>
		/// RecTrigDelayMxa and RecTrigHoldoffMxa are kept separate from RecTrigDelay and
		/// RecTrigHoldoff. In RecordStateFactory only the names without Mxa get SCPI commands.
		/// </summary>
		public static readonly string RecTrigDelayMxa = "RecTrigDelayMxa";
		public static readonly string RecTrigDelayEnable = "RecTrigDelayEnable";
		public static readonly string RecTrigHoldoff = "RecTrigHoldoff";
		public static readonly string RecTrigHoldoffMxa = "RecTrigHoldoffMxa";
		public static readonly string RecTrigHoldoffEnable = "RecTrigHoldoffEnable";
		public static readonly string RecTrigHoldoffType = "RecTrigHoldoffType";
		public static readonly string RecTrigLevel = "RecTrigLevel";
		public static readonly string RecTrigMagLevel = "RecTrigMagLevel";
		public static readonly string RecTrigSlope = "RecTrigSlope";
		public static readonly string RecTrigType = "RecTrigType";
		public static readonly string RecordFile = "RecordFile";
		public static readonly string RecordMaxSize = "RecordMaxSize";
		public static readonly string RecordSettle = "RecordSettle";
		public static readonly string RecordSize = "RecordSize";
		public static readonly string RecordSizeUnit = "RecordSizeUnit";
		/// <summary>
		/// These two take their values from StateKey at type initialisation, so their strings are
		/// whatever StateKey defines there.
		/// </summary>
		public static readonly string RolePlayback = StateKey.PLAYBACK_ROLE;
		public static readonly string CrtnData = StateKey.CRTN_DATA;

		#endregion
	}	// End of public class NameStringRecord (WITH KEYWORDS)

	#endregion	// End of public class NameStringRecord (WITH KEYWORDS)
}
