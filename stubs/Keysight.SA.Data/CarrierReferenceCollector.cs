// Stand-in for the host platform's data model: CarrierReferenceCollector (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class CarrierReferenceCollector
    {
    }
}
