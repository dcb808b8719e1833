// Stand-in for the host platform's measurement engines and signal processing: MacEnumConverter (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class MacEnumConverter
    {
    }
}
