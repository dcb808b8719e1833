// Stand-in for the host platform's measurement engines and signal processing: IMacEngine (BriroDor.MAC).
namespace BriroDor.MAC
{
    public interface IMacEngine
    {
        bool Enabled { get; set; }
        BriroDor.MAC.IVariables Variables { get; }
    }
}
