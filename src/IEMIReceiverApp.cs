using Keysight.SA.Data;

namespace BriroDor.Measurements
{
	/// <summary>
	/// The interface for EMI Receiver App.
	/// </summary>
    public interface IEMIReceiverApp
    {
        /// <summary>
        /// Get the Trace Display control.
        /// </summary>
		Agilent.Common.MemoryManager.SpannedArray<float>[] TraceData{get;set;}

		/// <summary>
		/// Get the Trace X data for the trace on the Active Graph.
		/// </summary>
		Agilent.Common.MemoryManager.SpannedArray<double> TraceXData{get;set;}

		/// <summary>
		/// Get the DAN Trace data for Traces 1 to 3
		/// </summary>
		Agilent.Common.MemoryManager.SpannedArray<float>[] DanTraceData{get;set;}

		/// <summary>
		/// Validates the FSC Trace data array for Traces 1 to 3. Set to false to force the FSC Trace data recalc.
		/// </summary>
		bool FSCTraceDataValid{get;set;}

		/// <summary>
		/// Validates the DAN Trace data array for Traces 1 to 3. Set to false to force the DAN Trace data recalc.
		/// </summary>
		bool DANTraceDataValid{get;set;}

		/// <summary>
		/// Get the Signal List State Factory.
		/// </summary>
		EmiSignalListStateFactory EmiSignalListStateFactory{get;}

		/// <summary>
		/// Gets interface for the Trace1 Disp button in Meas Setup
		/// </summary>
		Keysight.SA.Data.IBooleanParameterArray TraceDisplayFreqScan { get; set; }
    }
}
