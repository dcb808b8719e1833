namespace BriroDor.Measurements
{
	/// <summary>
	/// Interface for exporting a TraceResult
	/// </summary>
	public interface ITraceExporter
	{
		/// <summary>
		/// Export to a file.
		/// </summary>
		/// <param name="filename">Filename to export to.</param>
		/// <param name="traceResults">TraceResults to export.</param>
		/// <returns>True if the export succeeds, false otherwise.</returns>
		bool ExportTo(string filename, TraceResult[] traceResults);

		/// <summary>
		/// Exports in MDF format rather than the default format, and returns true on success.
		/// </summary>
		bool ExportToMdf(string filename, TraceResult[] traceResults);
	}
}
