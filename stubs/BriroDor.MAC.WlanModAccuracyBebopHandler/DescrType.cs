// Stand-in for the host platform's measurement engines and signal processing: DescrType (BriroDor.MAC.WlanModAccuracyBebopHandler).
namespace BriroDor.MAC.WlanModAccuracyBebopHandler
{
    public class DescrType
    {
    }
}
