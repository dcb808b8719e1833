// Stand-in for the host platform's data model: SetupAnnotation (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class SetupAnnotation
    {
    }
}
