namespace BriroDor.Measurements.Pulse
{
    /// <summary>
    /// Raster color coded variables enum.
    /// </summary>
    public enum RasterColorCoding 
    {
        /// <summary>
        /// No raster color coding.
        /// </summary>
        Off,
        /// <summary>
        /// Amplitude color coding for raster.
        /// </summary>
        Amplitude,
        /// <summary>
        /// Frequency color coding for raster.
        /// </summary>
        Frequency,
        /// <summary>
        /// Width color coding for raster.
        /// </summary>
        Width
    }
}
