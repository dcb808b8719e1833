// Stand-in for the host platform's measurement engines and signal processing: ResultRecord (BriroDor.MAC.SpuriousEmissionEngine).
namespace BriroDor.MAC.SpuriousEmissionEngine
{
    public class ResultRecord
    {
    }
}
