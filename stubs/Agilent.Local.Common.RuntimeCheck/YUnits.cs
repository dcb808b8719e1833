// Stand-in for the host platform's services: YUnits (Agilent.Local.Common.RuntimeCheck).
namespace Agilent.Local.Common.RuntimeCheck
{
    public enum YUnits
    {
        Linear,
    }
}
