// Stand-in for the host platform's measurement engines and signal processing: SchemeTypeWrapper (BriroDor.MAC.DIMacGeneratedData).
namespace BriroDor.MAC.DIMacGeneratedData
{
    public class SchemeTypeWrapper
    {
    }
}
