namespace BriroDor.Measurements.ComplexSpectrum
{
    /// <summary>
    /// Constant parameters for SA
    /// </summary>
    public class Limits
    {
        public const int MAX_FFT_POINTS = 524288;   // max fft points in meas
        /// <summary>
        /// Pre-FFT bandwidth is this ratio times the span in GetIFBwFromSpan.
        /// </summary>
        public const double IFBW_TO_SPAN_RATIO = 1.0;
        public const double MIN_SPAN = 10.0;            // in Hz
        public const double MIN_WIDE_BAND_SPAN = 10000000.0;  // minimum span for wide band e.g.10MHz for L/R, 10Mhz for M3602A
        public const double MAX_SAMPLE_RATE = 300000000.0; // 300MHz
    }

    public class Constants
    {
        /// <summary>
        /// 3 dB bandwidth of each FFT window in FFT bins (times the window length gives the
        /// bandwidth in Hz), indexed by the window shape's value; the shape enum holds only
        /// FlatTop. The flat top figure is the project's own: its flat top noise bandwidth of
        /// 3.8193596326113513 bins (FLATTOP_ENBW of the marker handlers) over its flat top
        /// noise-to-3 dB bandwidth ratio of 1.013 (FFT_NormFactor_Flattop), about 3.770 bins.
        /// </summary>
        public static readonly double[] WindowBw3dB = { 3.8193596326113513 / 1.013 };
    }

    public class Defaults
    {
        public const double DEFAULT_CENTERFREQ = 1e9;
        public const double RFINPUT2_CENTERFREQ = 50e9;
        public const double DEFAULT_SPAN = 8.0e6;
        public const double DEFAULT_WIDE_BAND_SPAN = 1.85e9;
        public const double DEFAULT_IFBW = 8.0e6;  // Average between the max and min
                                                     // about this many FFT bins across a
                                                     // 3dB-BW resolution bandwidth
        public const double SPAN_TO_RESBW_RATIO = 50.0;
    }
}
