// Stand-in for the host platform's data model: NameStringMeasEx (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class NameStringMeasEx
    {
    }
}
