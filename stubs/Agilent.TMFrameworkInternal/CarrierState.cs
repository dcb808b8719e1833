// Stand-in for the host platform's services: CarrierState (Agilent.TMFrameworkInternal).
namespace Agilent.TMFrameworkInternal
{
    public static class CarrierState
    {
        public const int OnlyActiveCC = 1;
    }
}
