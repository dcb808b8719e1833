namespace BriroDor.Measurements.Trfl
{
    /// <summary>
    /// Unit factors of the tuned RF level measurements.
    /// </summary>
    public static class Constants
    {
        // Frequencies are held in Hz; the band tables are looked up in MHz.
        public const double MHzInHz = 1.0e6;
    }
}
