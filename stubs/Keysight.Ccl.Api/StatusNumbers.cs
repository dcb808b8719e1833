// Stand-in for the host platform's command (SCPI) and UI layer: StatusNumbers (Keysight.Ccl.Api).
namespace Keysight.Ccl.Api
{
    public class StatusNumbers
    {
    }
}
