namespace BriroDor.Measurements.CombinedFixWimax
{
	/// <summary>
	/// The Class defines the string Names for Results, that could be displayed by markers, used by the UI
	/// </summary>
	[System.ComponentModel.DesignerCategory("")]
	public class NameStringResults
	{
		/// <summary>
		/// Result key for the output power array; the result factory sizes that array at 144
		/// values, each shown with three decimals.
		/// </summary>
		public const string OutputPwr = "TXP_OutputPwr"; // first 6 numbers/subframe * 18 subframe, then max EVM CF freq, mean frequency error, Max EVM CF Inband emission

		/// <summary>
		/// Result key for the emission-mask power array, laid out as subframes by rows by mask
		/// columns.
		/// </summary>
		public const string OutputSemPwr = "TXP_OutputSemPwr";

		/// <summary>
		/// Software postprocesses the values in the result, This is the reformatted results array name.
		/// </summary>
        public const string ModScalerReslutsArray = "ModScalerReslutsArray";
	}
}
