/*
 * Collects string constants used by transmit power code: soft key and title labels, SCPI keywords,
 * and two data dictionary key names. Several constants share identical text yet stay separate, so
 * each can change alone.
 */
namespace BriroDor.Measurements.TxPower
{
	public class NameStringCommon
	{
		public const string SoftKeyStringBPow = "Burst Power";
		public const string SoftKeyStringGMSK = "Transmit Power";
		public const string SoftKeyStringEDGE = "Transmit Power";
		public const string SoftKeyStringTDSCDMA = "Transmit Power";
		public const string TitleStringGMSK = "Transmit Power";
		public const string TitleStringEDGE = "Transmit Power";
		public const string TitleStringTDSCDMA = "Transmit Power";

		public const string ScpiStringTXP = "TXPower";
		public const string ScpiStringEDGE = "TXPower";
		public const string ScpiStringBPOW = "BPOWer";

		public const string SavedMechAttenAuto = "_SavedMechAttenAuto";
		/// <summary>
		/// SetupMac uses this as the dictionary key of the flag that forces auto attenuation, and
		/// clears the flag after one forced pass.
		/// </summary>
		public const string EnforceAutoAtten = "_EnforceAutoAtten";
	}
}
