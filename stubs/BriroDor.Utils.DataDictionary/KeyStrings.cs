// Stand-in for the host platform's services: KeyStrings (BriroDor.Utils.DataDictionary).
namespace BriroDor.Utils.DataDictionary
{
    public class KeyStrings
    {
    }
}
