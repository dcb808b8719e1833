// Stand-in for the host platform's services: ApplicationRecallType (Agilent.TMFramework).
namespace Agilent.TMFramework
{
    public enum ApplicationRecallType
    {
        Measurement,
    }
}
