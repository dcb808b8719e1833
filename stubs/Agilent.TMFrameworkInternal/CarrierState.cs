// Stand-in for the host platform's services: CarrierState (Agilent.TMFrameworkInternal).
namespace Agilent.TMFrameworkInternal
{
    public enum CarrierState
    {
        OnlyActiveCC,
    }
}
