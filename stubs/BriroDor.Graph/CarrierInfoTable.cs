// Stand-in for the host platform's graphs and drawing engine: CarrierInfoTable (BriroDor.Graph).
namespace BriroDor.Graph
{
    public class CarrierInfoTable
    {
        public enum CarrierFreqAnnotType
        {
        }
    }
}
