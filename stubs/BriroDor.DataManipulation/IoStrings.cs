// Stand-in for the host platform's data model: IoStrings (BriroDor.DataManipulation).
namespace BriroDor.DataManipulation
{
    public class IoStrings
    {
    }
}
