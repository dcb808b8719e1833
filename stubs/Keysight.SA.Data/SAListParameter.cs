// Stand-in for the host platform's data model: SAListParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class SAListParameter<T>
    {
    }
}
