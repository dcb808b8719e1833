// Stand-in for the host platform's services: DefaultFormattedValues (BriroDor.Strings).
namespace BriroDor.Strings
{
    public class DefaultFormattedValues
    {
    }
}
