// Stand-in for the host platform's data model: LegacyDataSerializer (BriroDor.Serialize).
namespace BriroDor.Serialize
{
    public class LegacyDataSerializer
    {
    }
}
