// Stand-in for the host platform's command (SCPI) and UI layer: StateSaveRecallTypes (Keysight.Ccl.Api).
namespace Keysight.Ccl.Api
{
    public enum StateSaveRecallTypes
    {
        Meas,
    }
}
