namespace BriroDor.Measurements.Lte.TddScp.Basic
{
    public interface IUplinkChDataGenerator
    {
        /// <summary>
        /// Fills arrays supplied by the caller, so they must already be sized for the channel.
        /// </summary>
        void CalDataToIQ(double[] dataArrayI, double[] dataArrayQ, double IQMagnitudeScale);
    }
}
