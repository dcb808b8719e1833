// Stand-in for the host platform's data model: Parent (BriroDor.DataDictionary).
namespace BriroDor.DataDictionary
{
    public class Parent
    {
    }
}
