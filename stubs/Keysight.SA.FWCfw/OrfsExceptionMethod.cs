// Stand-in for the host platform's services: OrfsExceptionMethod (Keysight.SA.FWCfw).
namespace Keysight.SA.FWCfw
{
    public enum OrfsExceptionMethod
    {
    }
}
