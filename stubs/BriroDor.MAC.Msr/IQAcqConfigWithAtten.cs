// Stand-in for the host platform's measurement engines and signal processing: IQAcqConfigWithAtten (BriroDor.MAC.Msr).
namespace BriroDor.MAC.Msr
{
    public class IQAcqConfigWithAtten
    {
    }
}
