// Stand-in for the host platform's data model: RfPreselCalibratorType (BriroDor.Types).
namespace BriroDor.Types
{
    public class RfPreselCalibratorType
    {
        public object ToPhysics() { return default; }
    }
}
