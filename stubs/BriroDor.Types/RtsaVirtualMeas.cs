// Stand-in for the host platform's data model: RtsaVirtualMeas (BriroDor.Types).
namespace BriroDor.Types
{
    public enum RtsaVirtualMeas
    {
        Pvt,
        PVT,
        ResultSpectrum,
        RealTimeSpectrum,
    }
}
