// Stand-in for the host platform's data model: SADoubleDataElement (Keysight.SA.Data), the data
// element of a double parameter.
namespace Keysight.SA.Data
{
    public class SADoubleDataElement : Keysight.Ccl.Api.UI.DoubleDataElement
    {
    }
}
