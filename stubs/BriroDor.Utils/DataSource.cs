// Stand-in for the host platform's services: DataSource (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class DataSource
    {
        public enum LocationType
        {
        }
        public enum SimulationType
        {
        }
    }
}
