// Stand-in for the host platform's command (SCPI) and UI layer: DVBAmpcorHandler (Keysight.Ccl.Api.UI).
namespace Keysight.Ccl.Api.UI
{
    public delegate void DVBAmpcorHandler();
}
