// Stand-in for the host platform's services: RFCalibrator (BriroDor.Application), the internal
// amplitude reference that can be switched to the RF input.
namespace BriroDor.Application
{
    public enum RFCalibrator
    {
        Off,
        OFF = Off,
        Ref000,
        Ref080,
        Ref64,
    }
}
