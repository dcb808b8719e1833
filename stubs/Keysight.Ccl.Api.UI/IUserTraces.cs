// Stand-in for the host platform's command (SCPI) and UI layer: IUserTraces (Keysight.Ccl.Api.UI).
namespace Keysight.Ccl.Api.UI
{
    public interface IUserTraces
    {
    }
}
