// Stand-in for the host platform's data model: IXYZData (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class IXYZData
    {
    }
}
