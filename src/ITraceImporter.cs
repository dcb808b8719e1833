namespace BriroDor.Measurements
{
	/// <summary>
	/// Interface of a TraceImporter object.
	/// </summary>
	public interface ITraceImporter
	{
		/// <summary>
		/// Reads in trace data from a file
		/// </summary>
		/// <param name="filename">The file to read.</param>
		/// <param name="destTrace">The output trace to put the data in.</param>
		/// <param name="srcResult">Output the TraceResult containing the file contents.</param>
		/// <param name="metaDataResult">Output the meta data contained in the file.</param>
		/// <returns>True if file import succeeded; False otherwise.</returns>
		bool ImportFrom(string filename, int destTrace, out TraceResult srcResult, out IMetaDataResult metaDataResult); 
	}
}
