// Stand-in for the host platform's measurement engines and signal processing: SAInputOutputCurrentProxy (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class SAInputOutputCurrentProxy
    {
    }
}
