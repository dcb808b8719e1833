// Stand-in for the host platform's data model: SimpleEnumParameterArray (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class SimpleEnumParameterArray<T>
    {
    }
}
