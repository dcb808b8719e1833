// Stand-in for the host platform's services: Formats (BriroDor.Strings).
namespace BriroDor.Strings
{
    public class Formats
    {
    }
}
