// Stand-in for the host platform's data model: SADoubleDataElement (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class SADoubleDataElement
    {
    }
}
