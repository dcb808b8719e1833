// Stand-in for the host platform's data model: NonClippingList (BriroDor.DataDictionary).
namespace BriroDor.DataDictionary
{
    public class NonClippingList
    {
    }
}
