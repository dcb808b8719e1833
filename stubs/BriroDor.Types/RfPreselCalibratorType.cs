// Stand-in for the host platform's data model: RfPreselCalibratorType (BriroDor.Types), an enum the
// measurements cast from the host's "Rf Presel Calibrator" setting; its physics mapping below.
namespace BriroDor.Types
{
    public enum RfPreselCalibratorType
    {
        Off,
    }

    public static class RfPreselCalibratorTypeExtensions
    {
        public static global::Agilent.Physics.RFPresel_CalPathEnum ToPhysics(this RfPreselCalibratorType a) { return default; }
    }
}
