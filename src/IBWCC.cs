using Keysight.Ccl.Api.UI;


namespace BriroDor.Measurements
{
	/// <summary>
	/// The <see cref="IBWCC"/> interface is used by the frameworks to set or query results from an
	/// existing block wizard.  This allows the framework to guarantee that the developer implements
	/// the necessary information.
	/// </summary>
	public interface IBWCC
	{
		/// <summary>
		/// This method is called by a framework marker UI update to set marker state.
		/// </summary>
		/// <param name="intSuffix">Used to transform the method call to the correct instance.</param>
		/// <param name="bState">The marker state to be applied.</param>
		void MarkerNormalStateUIAction(int intSuffix, bool bState);

		/// <summary>
		/// This method is called by a framework marker UI update to get marker state.
		/// </summary>
		/// <param name="suffix">Used to transform the method call to the correct instance.</param>
		/// <returns>Current marker state.</returns>
		bool MarkerNormalStateQueryUIAction(int suffix);

		/// <summary>
		/// This method is called by a framework marker UI update to query the marker amplitude.
		/// </summary>
		/// <param name="suffix">Used to transform the method call to the correct instance.</param>
		/// <returns>The current marker amplitude in y-axis units</returns>
		double markerNormalYQueryUIAction(int suffix);

		/// <summary>
		/// This method is called by a framework marker UI update to set the marker x axis position.
		/// </summary>
		/// <param name="intSuffix">Used to transform the method call to the correct instance.</param>
		/// <param name="value">The new marker position.</param>
		void markerNormalXNodeUIAction(int intSuffix, double value);

		/// <summary>
		/// This method is called by a framework marker UI update to get the marker position.
		/// </summary>
		/// <param name="suffix">Used to transform the method call to the correct instance.</param>
		/// <returns>The current marker position</returns>
		double markerNormalXQueryUIAction(int suffix);

		/// <summary>
		/// This method is called by a framework marker UI update to set marker state.
		/// </summary>
		/// <param name="intSuffix">Used to transform the method call to the correct instance.</param>
		/// <param name="bState">The marker state to be applied.</param>
		void MarkerDeltaStateUIAction(int intSuffix, bool bState);

		/// <summary>
		/// This method is called by a framework marker UI update to query marker state.
		/// </summary>
		/// <param name="intSuffix">Used to transform the method call to the correct instance.</param>
		/// <returns>Current marker state.</returns>
		bool MarkerDeltaStateQueryUIAction(int intSuffix);

		/// <summary>
		/// This method is called by a framework marker UI update to set marker x axis position.
		/// </summary>
		/// <param name="intSuffix">Used to transform the method call to the correct instance.</param>
		/// <param name="value">The new marker position.</param>
		void markerDeltaXNodeUIAction(int intSuffix, double value);

		/// <summary>
		/// This method is called by the framework marker UI updates to query the delta marker x value.
		/// </summary>
		/// <param name="intSuffix">Used to transform the method call to the correct instance.</param>
		/// <returns>The delta marker x value</returns>
		double markerDeltaXQueryUIAction(int intSuffix);

		/// <summary>
		/// This method is called by the framework marker UI updates to query the delta marker y value.
		/// </summary>
		/// <param name="intSuffix">Used to transform the method call to the correct instance.</param>
		/// <returns>The delta marker y value</returns>
		double markerDeltaYQueryUIAction(int intSuffix);

		/// <summary>
		/// Do load trace method. Causes new trace data be loaded for stored trace.
		/// </summary>
		/// <remarks>This method is called by a VerticalTrace instance when the instance <see cref="IbwTraceTitle"/> 
		/// is set to this BWCC instance and the trace control "Do Load" is executed. The 
		/// new data is to be provided at the call.</remarks>
		/// <param name="traceNum">Indicates which trace needs the new data.</param>
		/// <param name="traceData">A ListValue with trace contents to be loaded.</param>
		void DoLoadTrace( EmiWhichTrace traceNum, ListValue traceData );

		/// <summary>
		/// Callback to query the contents of the app trace you have designated as the TraceQueryTitle.
		/// </summary>
		/// <param name="traceNum">Selects which app trace's contents to return.</param>
		/// <returns>The ListValue that contains the raw trace data.</returns>
		ListValue TraceQueryCallback(EmiWhichTrace traceNum);

	}
}
