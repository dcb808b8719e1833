// Stand-in for the host platform's command (SCPI) and UI layer: FactoryRegisteredSaveType (Keysight.Ccl.Api).
namespace Keysight.Ccl.Api
{
    public enum FactoryRegisteredSaveType
    {
        Setup,
    }
}
