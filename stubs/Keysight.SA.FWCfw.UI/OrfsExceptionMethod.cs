// Stand-in for the host platform's services: OrfsExceptionMethod (Keysight.SA.FWCfw.UI).
namespace Keysight.SA.FWCfw.UI
{
    public enum OrfsExceptionMethod
    {
        None,
    }
}
