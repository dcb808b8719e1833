// Stand-in for the host platform's measurement engines and signal processing: MacPref (BriroDor.MAC.Global).
namespace BriroDor.MAC.Global
{
    public class MacPref
    {
    }
}
