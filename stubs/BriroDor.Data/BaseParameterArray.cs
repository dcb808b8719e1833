// Stand-in for the host platform's data model: BaseParameterArray (BriroDor.Data).
namespace BriroDor.Data
{
    public class BaseParameterArray
    {
    }
}
