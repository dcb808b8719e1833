// Stand-in for the host platform's services: Trigger (Agilent.TM.DeviceLib.SpectrumAcquisition).
namespace Agilent.TM.DeviceLib.SpectrumAcquisition
{
    public class Trigger
    {
    }
}
