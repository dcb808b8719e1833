// Stand-in for the host platform's services: DataSource (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class DataSource
    {
        public enum LocationType
        {
            Hardware,
            Instrument,
            LocationLocal,
            Main,
            Requested,
            Simulated,
            Wrapped,
        }
        public enum SimulationType
        {
        }
    }
}
