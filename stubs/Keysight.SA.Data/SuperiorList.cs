// Stand-in for the host platform's data model: SuperiorList (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class SuperiorList
    {
    }
}
