// Stand-in for the host platform's measurement engines and signal processing: WLANDSSSOFDMInterface (BriroDor.GpsaEngine).
namespace BriroDor.GpsaEngine
{
    public class WLANDSSSOFDMInterface
    {
    }
}
