// Stand-in for the host platform's data model: NameConversionTable (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class NameConversionTable
    {
    }
}
