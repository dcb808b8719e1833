namespace BriroDor.Measurements.Lte.TddScp.Basic
{
    public interface IDownlinkDataGenerator
    {
        void CalDataToIQ(int dataSymbolIndex, out double[] dataArrayI, out double[] dataArrayQ, double IQMagnitudeScale);
    }
}
