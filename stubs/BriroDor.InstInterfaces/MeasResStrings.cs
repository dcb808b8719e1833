// Stand-in for the host platform's data model: MeasResStrings (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class MeasResStrings
    {
    }
}
