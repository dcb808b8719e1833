namespace BriroDor.Measurements.Trfl
{
    /// <summary>
    /// Unit factors and sensor data of the tuned RF level measurements.
    /// </summary>
    public static class Constants
    {
        // Frequencies are held in Hz; the band tables are looked up in MHz.
        public const double MHzInHz = 1.0e6;

        // The sensor's insertion loss in dB for each band (Band0 to Band15), indexed like the
        // database arrays. No calibration table is given, so each band's loss is 0 dB.
        public static readonly double[] SensorInsertionLoss = new double[16];
    }
}
