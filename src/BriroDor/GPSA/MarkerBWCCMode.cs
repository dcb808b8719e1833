namespace BriroDor.GPSA
{
    /// <summary>
    /// Marker Bandwidth modes.
    /// </summary>
    public enum MarkerBWCCMode
    {
	    /// <summary>
		/// Classic Marker Peak BW mode.
		/// </summary>
		Normal,
		/// <summary>
		/// Classic Marker Delta BW mode.
		/// </summary>
		Delta,
		/// <summary>
		/// Menu option under "Mode" soft key.
		/// </summary>
		Fixed,
		/// <summary>
		/// Mode off.
		/// </summary>
		Off,
		/// <summary>
		/// Displays "BWSPAN" to the marker readout.  "BW" is a hardkey
		/// that toggles between "SPAN" and "BAND" modes.
		/// </summary>
		Span,
		/// <summary>
		/// Displays "BWBAND" to the marker readout.  "BW" is a hardkey
		/// that toggles between "SPAN" and "BAND" modes.
		/// </summary>
		Band
    }
}
