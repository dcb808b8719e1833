// Stand-in for the host platform's data model: ResultArrayIndex (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class ResultArrayIndex
    {
        public static int CarrierPowerIndex { get; set; }
        public static int PsdIndex { get; set; }
    }
}
