// Stand-in for the host platform's data model: StandardPreset (BriroDor.Data).
namespace BriroDor.Data
{
    public class StandardPreset
    {
    }
}
