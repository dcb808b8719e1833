// Stand-in for the host platform's data model: FlexCapLteTddCevmMeasurement (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class FlexCapLteTddCevmMeasurement
    {
        public FlexCapLteTddCevmMeasurement(object p0) { }
    }
}
