// Stand-in for the host platform's data model: GpsaObjKey (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class GpsaObjKey
    {
    }
}
