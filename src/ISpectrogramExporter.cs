namespace BriroDor.Measurements
{
	/// <summary>
	/// Interface for exporting a SpectrogramResult
	/// </summary>
	public interface ISpectrogramExporter
	{
		/// <summary>
		/// Export to a file.
		/// </summary>
		/// <param name="filename">Filename to export to.</param>
		/// <param name="result">Spectrogram result to export.</param>
		/// <returns>True if the export succeeds, false otherwise.</returns>
		bool ExportTo(string filename, SpectrogramResult result);
	}
}
